/*
 * Models one ship, either player-controlled or AI-driven, as a scene node. Its primitive, handling
 * and reload times come from a type number, and it fires blasters and missiles into the shared
 * game model. `update` is called once per frame. It advances the reload and missile timers and
 * steers the ship from player input or from `updateAIShip`. It then clamps or wraps the position
 * against the view bounds and moves the ship by its velocity. Health falling below zero starts an
 * explosion, after which input and firing stop until `isDead` reports that the explosion countdown
 * has run out.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using UWBGL_XNA_Lib13;

namespace LastStarFighter {
    public class StarShip : UWB_SceneNode {
        // protected
        protected Color mColor;
        /// <summary>
        /// Thrust constant passed to the type-specific `updateType` overrides; `setNewType` sets it
        /// to 1.8, 1.5 or 2.0.
        /// </summary>
        protected float mAccel;
        /// <summary>
        /// Degrees turned per `update` call at full turn input; it is not scaled by elapsed time.
        /// </summary>
        protected float mRotationSpeed;
        /// <summary>
        /// Set by `setIsAccel` for the player ship; while true, each `update` plays the booster
        /// sound and calls `updateType`.
        /// </summary>
        protected bool mIsAccel;
        /// <summary>
        /// Player turn input, multiplied by `mRotationSpeed` and subtracted from the rotation in
        /// degrees, so a positive value turns clockwise.
        /// </summary>
        protected float mTurning;
        /// <summary>
        /// Seconds required between blaster volleys; `getBlasterFire` fires only once
        /// `mTimeSincePrimary` has reached this value.
        /// </summary>
        protected float mPrimaryReload;
        protected float mTimeSincePrimary;
        /// <summary>
        /// Seconds between missile reloads. `update` resets `mTimeSinceSecondary` to 0 each time it
        /// exceeds this value and adds one missile, up to `mMissileCap`.
        /// </summary>
        protected float mSecondaryReload;
        protected float mTimeSinceSecondary;
        /// <summary>
        /// Selects the hull in `setNewType`, the hardpoint layout in both fire methods and the
        /// damping in `reduceSpeed`; cases 0 to 2 are handled everywhere, and 3 only in
        /// `reduceSpeed`.
        /// </summary>
        protected int mType;
        /// <summary>
        /// True once the ship has started exploding; from then on `update` only animates the
        /// primitive and counts down `mTimeRemaining`.
        /// </summary>
        protected bool mExplode;
        /// <summary>
        /// Explosion countdown in seconds, starting at 3. `isDead` turns true once it drops below
        /// zero.
        /// </summary>
        protected float mTimeRemaining;
        /// <summary>
        /// Damage at or above the current value drives it below zero, and the next `update` then
        /// starts the explosion.
        /// </summary>
        protected float mHealth;
        protected float mBlasterSpeed;
        protected float mBlasterDamage;
        protected float mMissileSize;
        protected float mMissileDamage;
        protected float mMissileAccel;
        protected float mMissileBoostTime;
        protected int mMissileCap;
        protected int mMissileCount;
        protected float mBlasterSize;
        protected float mBlasterTime;
        /// <summary>
        /// Target of the AI logic and of every missile fired; `updateAIShip` dereferences it, so an
        /// AI ship needs `setOpponentShip` called before its first `update`.
        /// </summary>
        protected StarShip mOppShip;
        /// <summary>
        /// True while the AI is steering around the sun; it keeps the sun-avoidance branch from
        /// re-running every frame during one overlap.
        /// </summary>
        protected bool mAIavoidance;
        // public
        public StarShip()
            : base() {
            // The ship starts intact, with the explosion countdown full at 3 seconds.
            mExplode = false;
            mTimeRemaining = 3.0f;
            // Copies whatever `mMissileCap` holds at construction time; later changes to the cap
            // are only reached through the reload step in `update`.
            mMissileCount = mMissileCap;
            mAIavoidance = false;
        }

        /// <summary>
        /// Fires one volley if the primary reload has elapsed. Hardpoints are given in ship-local
        /// coordinates and pushed through a draw helper loaded with this node's transform, so they
        /// follow the ship's position and rotation. Each bolt travels at 50 units per second along
        /// `normalVector` plus the ship's own velocity. For example, a ship at rest facing +Y
        /// launches bolts with velocity (0, 50, 0).
        /// </summary>
        public virtual void getBlasterFire(bool isAIship) {
            if (mPrimaryReload <= mTimeSincePrimary) { // if can shoot
                // Restarting the timer here is what enforces `mPrimaryReload`, because `update`
                // keeps adding elapsed time to it.
                mTimeSincePrimary = 0;

                UWB_XNADrawHelper aLocalDrawHelper = new UWB_XNADrawHelper();
                aLocalDrawHelper.initializeModelTransform();
                // Loads the node's translation and rotation onto the helper's model stack so
                // `transformPoint` maps local hardpoints into world space.
                mXFormInfo.setupModelStack(aLocalDrawHelper);
                Vector3 x1, x2;
                Blaster blaster, blaster2;
                switch (mType) {
                    // two blasters
                    case 0:
                        // Wing hardpoints for type 0, 2.5 units to each side of the centre line
                        // and slightly forward.
                        x1 = new Vector3(-2.5f, 0.85f, 0);
                        x2 = new Vector3(2.5f, 0.85f, 0);
                        aLocalDrawHelper.transformPoint(ref x1);
                        aLocalDrawHelper.transformPoint(ref x2);
                        blaster = new Blaster(x1, 1.2f, 1f);
                        blaster2 = new Blaster(x2, 1.2f, 1f);
                        blaster.setFlatColor(new Color(255, 255, 255));
                        blaster.setVelocity(normalVector() * 50 + mVelocity);
                        blaster.setShadeMode(eShadeMode.FlatColor);
                        blaster.setDamage(5f);
                        blaster2.setDamage(5f);
                        blaster2.setFlatColor(new Color(255, 255, 255));
                        blaster2.setVelocity(normalVector() * 50 + mVelocity);
                        blaster2.setShadeMode(eShadeMode.FlatColor);
                        Program.getModel().appendFreeParticles(blaster);
                        Program.getModel().appendFreeParticles(blaster2);
                        break;
                    // two blasters
                    case 1:
                        x1 = new Vector3(-5.0f, 1.5f, 0);
                        x2 = new Vector3(5.0f, 1.5f, 0);
                        aLocalDrawHelper.transformPoint(ref x1);
                        aLocalDrawHelper.transformPoint(ref x2);
                        blaster = new Blaster(x1, 2.0f, 1f);
                        blaster2 = new Blaster(x2, 2.0f, 1f);
                        blaster.setDamage(5f);
                        blaster2.setDamage(5f);
                        blaster.setFlatColor(new Color(255, 255, 255));
                        blaster.setVelocity(normalVector() * 50 + mVelocity);
                        blaster.setShadeMode(eShadeMode.FlatColor);
                        blaster2.setFlatColor(new Color(255, 255, 255));
                        blaster2.setVelocity(normalVector() * 50 + mVelocity);
                        blaster2.setShadeMode(eShadeMode.FlatColor);
                        Program.getModel().appendFreeParticles(blaster);
                        Program.getModel().appendFreeParticles(blaster2);
                        break;
                    // one blaster
                    case 2:
                        // Type 2 has a single nose gun well forward on the centre line.
                        x1 = new Vector3(0.0f, 4.8f, 0);
                        aLocalDrawHelper.transformPoint(ref x1);
                        blaster = new Blaster(x1, 0.8f, 1f);
                        blaster.setDamage(5f);
                        blaster.setFlatColor(new Color(255, 255, 255));
                        blaster.setVelocity(normalVector() * 50 + mVelocity);
                        blaster.setShadeMode(eShadeMode.FlatColor);
                        Program.getModel().appendFreeParticles(blaster);
                        break;
                }
            }

        }

        /// <summary>
        /// Launches missiles homing on `mOppShip` once the secondary timer has reached
        /// `mSecondaryReload`. Launch points are transformed from ship-local space like the blaster
        /// hardpoints, and each missile deals 20 damage. Types 0 and 1 fire one missile from the
        /// nose; type 2 fires a pair from hardpoints 3.5 units to either side.
        /// </summary>
        public virtual void getMissileFire(bool isAIship) {
            if (mSecondaryReload <= mTimeSinceSecondary) {
                // Resets the same timer that `update` uses for missile reloads, so firing also
                // restarts the reload period.
                mTimeSinceSecondary = 0;

                UWB_XNADrawHelper aLocalDrawHelper = new UWB_XNADrawHelper();
                aLocalDrawHelper.initializeModelTransform();
                mXFormInfo.setupModelStack(aLocalDrawHelper);
                Vector3 x1;
                Missile missile;
                switch (mType) {
                    // one missile center hardpoint
                    case 0:
                        x1 = new Vector3(0.0f, 6.0f, 0);
                        aLocalDrawHelper.transformPoint(ref x1);
                        missile = new Missile(x1, 0.5f, 0.4f, mMissileBoostTime);
                        missile.setTargetShip(mOppShip);
                        missile.setDamage(20f);
                        Program.getModel().appendMissiles(missile);
                        break;
                    // one missile center hardpoint
                    case 1:
                        x1 = new Vector3(0.0f, 6.0f, 0);
                        aLocalDrawHelper.transformPoint(ref x1);
                        missile = new Missile(x1, 0.75f, 0.4f, mMissileBoostTime);
                        missile.setTargetShip(mOppShip);
                        missile.setDamage(20f);
                        Program.getModel().appendMissiles(missile);
                        break;
                    // two
                    case 2:
                        Vector3 x2;
                        x1 = new Vector3(-3.5f, 3.5f, 0);
                        x2 = new Vector3(3.5f, 3.5f, 0);
                        aLocalDrawHelper.transformPoint(ref x1);
                        aLocalDrawHelper.transformPoint(ref x2);
                        missile = new Missile(x1, 0.6f, 0.4f, mMissileBoostTime);
                        Missile missile2 = new Missile(x2, 0.6f, 0.4f, mMissileBoostTime);
                        missile.setTargetShip(mOppShip);
                        missile.setDamage(20f);
                        missile2.setTargetShip(mOppShip);
                        missile2.setDamage(20f);
                        Program.getModel().appendMissiles(missile);
                        Program.getModel().appendMissiles(missile2);
                        break;
                }
            }
        }      

        /// <summary>
        /// Damps velocity by a per-type factor each call. Type 0 keeps 90% and type 1 keeps 95%,
        /// type 2 is not slowed at all, and type 3 keeps 80%. The factors compound per call rather
        /// than per second: for example, speed 20 after three type 0 calls is 20 × 0.9³ ≈ 14.6.
        /// </summary>
        public virtual void reduceSpeed() {
            switch (mType) {
                    // slow friction
                case 0:
                    mVelocity *= 0.9f;
                    break;
                case 1:
                    mVelocity *= 0.95f;
                    break;
                case 2:
                    break;
                case 3:
                    mVelocity *= 0.8f;
                    break;
            }
            
        }

        public void setTurning(float t) {
            mTurning = t;
        }

        public void setIsAccel(Boolean ia) {
            mIsAccel = ia;
        }

        /// <summary>
        /// Switches hull and handling. The new primitive is built with the current `mColor`, so
        /// `setColor` must be called first for the colour to apply. `mTimeSinceSecondary` is set
        /// equal to the reload so a missile is ready immediately. Type values other than 0 to 2
        /// change only `mType`.
        /// </summary>
        public void setNewType(int type) {
            mType = type;
            switch (type) {
                case 0:
                    mPrimitive = new PrimitiveStarShip(mColor);
                    mAccel = 1.8f;
                    mRotationSpeed = 10f;
                    mPrimaryReload = 0.25f;
                    mSecondaryReload = 5f;
                    mTimeSinceSecondary = 5f;
                    break;
                case 1:
                    mPrimitive = new PrimitiveBirdWing(mColor);
                    mAccel = 1.5f;
                    mRotationSpeed = 15f;
                    mPrimaryReload = 0.45f;
                    mSecondaryReload = 3f;
                    mTimeSinceSecondary = 3f;
                    break;
                case 2:
                    mPrimitive = new PrimitiveVWing(mColor);
                    mAccel = 2.0f;
                    mRotationSpeed = 20.0f;
                    mPrimaryReload = 0.05f;
                    mSecondaryReload = 7.0f;
                    mTimeSinceSecondary = 7.0f;
                    break;
        }
        }

        /// <summary>
        /// Hook for type-specific thrust; the base version does nothing, so a plain `StarShip`
        /// never accelerates through it.
        /// </summary>
        public virtual void updateType(float elapsedSeconds, bool isAIship) {
        }

        /// <summary>
        /// Per-frame step. Health below zero first triggers the explosion, with burst size 10.
        /// While exploding, only the primitive animation and the countdown advance. Otherwise the
        /// timers, missile reload and steering run. After that, in every case, the position is
        /// corrected for the world edges and moved by velocity times elapsed time, so an exploding
        /// ship still drifts.
        /// </summary>
        public virtual void update(float elapsedSeconds, bool isAIship) {
            if (!mExplode && mHealth < 0 ) {
                setExplode(true, 10, isAIship);
            }
            if (mExplode == true) {
                mPrimitive.update(elapsedSeconds);
                mTimeRemaining -= elapsedSeconds;
            }
            else {
                // if not exploding check auto reload check
                mTimeSincePrimary += elapsedSeconds;
                mTimeSinceSecondary += elapsedSeconds;

                // auto reload missiles
                if (mTimeSinceSecondary > mSecondaryReload) {
                    mTimeSinceSecondary = 0;
                    if (mMissileCount < mMissileCap) {
                        mMissileCount++;
                    }
                }

                if (!isAIship) {
                    // Example: a rotation speed of 10 and turn input 1 remove 10 degrees per call,
                    // independent of frame time.
                    mXFormInfo.setRotationDegrees(mXFormInfo.getRotationInDegrees() - mRotationSpeed * mTurning);

                    // if ship is accelerating which will call updateType which is virutal
                    // function so all child classess will implement this
                    if (mIsAccel) {
                        Program.getModel().playSoundBooster();
                        updateType(elapsedSeconds, false); // update ship based on whatever type
                    }
                }
                // else if it is an AI ship do this
                else {
                    updateAIShip(elapsedSeconds);
                }

            }

            Vector3 myPostion;
            // Wrapped worlds wrap or clamp at the view edges. Non-scrolling worlds clamp through
            // `checkBoundary`. Scrolling worlds leave the position as it is.
            if (Program.getModel().getWrappedBounds()) {
                myPostion = checkWrappedBoundsPosition();
            }
            else if (!Program.getModel().isScroll()) {
                myPostion = checkBoundary();
            }
            else {
                myPostion = mXFormInfo.getTranslation();
            }

            // Simple Euler step; any velocity change made by the boundary helpers above takes
            // effect in this same frame.
            mXFormInfo.setTranslation(myPostion + mVelocity * elapsedSeconds);
            
        }
        
        /// <summary>
        /// Tests the centre point as a tiny sphere of radius 0.001 against the world bound. A
        /// centre outside that bound is returned unchanged; otherwise `boundaryHelper` clamps it to
        /// the view bounds.
        /// </summary>
        public Vector3 checkBoundary() { // if world is not wrapped, use this
            Vector3 currCenter = mXFormInfo.getTranslation();
            UWB_BoundingSphere tempSphere = new UWB_BoundingSphere(currCenter, 0.001f);
            if (!tempSphere.intersects(Program.getModel().getWorldBound()))
                return currCenter;
            return boundaryHelper(currCenter);
        }

        /// <summary>
        /// Clamps the position 10 units inside the view rectangle and zeroes the velocity component
        /// pointing into the edge it hit. Only the first matching edge in the first chain applies.
        /// The corner checks then override it, setting both coordinates and stopping the ship
        /// completely. Example: width 200, height 100 and centre (95, 20) give position (90, 20),
        /// with velocity X set to 0. Centre (95, 48) gives (90, 40) and zero velocity. This has the
        /// side effect of writing `mVelocity`.
        /// </summary>
        public Vector3 boundaryHelper (Vector3 currCenter) {
            float width = 0; float height = 0;
            Program.getModel().getGameViewBounds(ref width, ref height);
            // Working copy so that only the clamped components are zeroed before writing back.
            Vector3 vel = mVelocity;
            // increments by 10, so ship won't be deep in space border
            Vector3 position = currCenter;
            if (currCenter.X > (width / 2 - 10)) {
                position = new Vector3(width / 2 - 10, currCenter.Y, 0.0f);
                vel.X = 0;
            }
            else if (currCenter.X < (-(width / 2) + 10)) {
                position = new Vector3((-(width / 2) + 10), currCenter.Y, 0.0f);
                vel.X = 0;
            }
            else if (currCenter.Y > (height / 2 - 10)) {
                position = new Vector3(currCenter.X, (height / 2 - 10), 0.0f);
                vel.Y = 0;
            }
            else if (currCenter.Y < (-(height / 2) + 10)) {
                position = new Vector3(currCenter.X, (-(height / 2) + 10), 0.0f);
                vel.Y = 0;
            }

            if (currCenter.X > (width / 2 - 10) && currCenter.Y > (height / 2 - 10)) {
                position = new Vector3(width / 2 - 10, height / 2 - 10, 0.0f);
                vel = Vector3.Zero;
            }
            else if (currCenter.X > (width / 2 - 10) && currCenter.Y < (-(height / 2) + 10)) {
                position = new Vector3(width / 2 - 10, (-(height / 2) + 10), 0.0f);
                vel = Vector3.Zero;
            }
            else if (currCenter.X < (-(width / 2) + 10) && currCenter.Y > (height / 2 - 10)) {
                position = new Vector3((-(width / 2) + 10), height / 2 - 10, 0.0f);
                vel = Vector3.Zero;
            }
            else if (currCenter.X < (-(width / 2) + 10) && currCenter.Y < (-(height / 2) + 10)) {
                position = new Vector3((-(width / 2) + 10), (-(height / 2) + 10), 0.0f);
                vel = Vector3.Zero;
            }
            // also reset ship velocity so it doesn't keep going at max speed that makes it look like it is bouncing
            mVelocity = vel;
            return position;
        }

        /// <summary>
        /// Handles leaving the view rectangle. On X, the ship wraps to 2 units inside the opposite
        /// edge when the solar system allows X wrapping, and otherwise is clamped by
        /// `boundaryHelper`. On Y it always wraps. The 2-unit inset keeps the new position from
        /// matching the opposite edge test on the next frame. Example: width 200 and X = 100 with
        /// wrapping returns X = −98.
        /// </summary>
        public Vector3 checkWrappedBoundsPosition() { // if world is wrapped, use this
            float width = 0; float height = 0;
            Program.getModel().getGameViewBounds(ref width, ref height); // output screen w/h
            Vector3 currCenter = mXFormInfo.getTranslation();
            if (currCenter.X >= width / 2) {
                if (!Program.getModel().getSolar().isWrapX()) {
                    return boundaryHelper(currCenter);
                }
                else {
                    return new Vector3(-(width / 2) + 2, currCenter.Y, 0);
                }
            }
            else if (currCenter.X <= -(width / 2)) {
                if (!Program.getModel().getSolar().isWrapX()) {
                    return boundaryHelper(currCenter);
                }
                else {
                    return new Vector3(width / 2 - 2, currCenter.Y, 0);
                }
            }
            else if (currCenter.Y >= height / 2) {
                return new Vector3(currCenter.X, -(height / 2) + 2, 0);
            }
            else if (currCenter.Y <= -(height / 2)) {
                return new Vector3(currCenter.X, height / 2 - 2, 0);
            }
            return currCenter;
        }


        /// <summary>
        /// Builds world-space collision spheres from the primitive's low-detail sphere list, which
        /// the cast requires to be a `BoundingSphereList`. Only the centres pass through the model
        /// transform; radii are copied as they are. The result is used for hit tests and for the
        /// explosion burst positions.
        /// </summary>
        public BoundingSphereList getXformedBounds() {
            UWB_XNADrawHelper aLocalDrawHelper = new UWB_XNADrawHelper();
            aLocalDrawHelper.initializeModelTransform();
            mXFormInfo.setupModelStack(aLocalDrawHelper);
            BoundingSphereList tempBounds = (BoundingSphereList)mPrimitive.getBoundingVolume(eLevelofDetail.Low);
            UWB_Array<UWB_BoundingSphere> tempList = tempBounds.getSphereList();
            UWB_Array<UWB_BoundingSphere> t = new UWB_Array<UWB_BoundingSphere>();
            for (int i = 0, n = tempList.count(); i < n; ++i) { // for each sphere, transform each bounding sphere
                UWB_BoundingSphere boundingSphere = tempList.getItem(i);
                Vector3 c = boundingSphere.getCenter();
                aLocalDrawHelper.transformPoint(ref c);
                UWB_BoundingSphere b = new UWB_BoundingSphere(c, boundingSphere.getRadius());
                t.append(b);
            }
            // A fresh list is returned, so the primitive's own sphere list is never modified.
            return new BoundingSphereList(t, Vector3.Zero);
        }

        public int getType() {
            return mType;
        }

        /// <summary>
        /// Forward direction. Adding 1.57 (about π/2) to the rotation makes rotation 0 face roughly
        /// (0, 1, 0), matching hardpoints placed along local +Y.
        /// </summary>
        public Vector3 normalVector() {
            return new Vector3((float)System.Math.Cos(mXFormInfo.getRotationInRadians() + 1.57f), (float)System.Math.Sin(mXFormInfo.getRotationInRadians() + 1.57f), 0);
        }

        public void setColor(Color color) {
            mColor = color;
        }

        /// <summary>
        /// Starts the explosion: plays the sound for the player ship only, switches the primitive
        /// into its exploding state and emits one firework burst per transformed collision sphere.
        /// Each burst inherits the ship's current velocity so the debris keeps moving with it.
        /// </summary>
        public void setExplode(bool ex, int size, bool isAIship) {
            if (!isAIship) {
                Program.getModel().playSoundExplode();
            }
            mExplode = ex;
            mPrimitive.explodePrimitive();
            // for the bounding spheres create a bunch correspondingly
            UWB_Array<UWB_BoundingSphere> sphereList = getXformedBounds().getSphereList();
            for (int i = 0, n = sphereList.count(); i < n; ++i) {
                Vector3 c = sphereList.getItem(i).getCenter();
                Burn.addFireWorksToModel(c, mVelocity, size, 1f, 2f, 20f);
            }
        }

        public bool isExploded() {
            return mExplode;
        }

        /// <summary>
        /// True only after `update` has counted the 3-second explosion time below zero; before that
        /// the ship may be exploding but not yet dead.
        /// </summary>
        public bool isDead() {
            return (mTimeRemaining < 0);
        }

        public float getHealth() {
            return mHealth;
        }

        public void setHealth(float health) {
            mHealth = health;
            // Both health setters raise the model's health-bar flag so the display is refreshed.
            Program.getModel().mUpdateHealthBar = true;
        }

        /// <summary>
        /// Virtual so derived ships can change how damage applies; both collision loops go through
        /// it.
        /// </summary>
        public virtual void reduceHealth(float amount) {
            mHealth -= amount;
            Program.getModel().mUpdateHealthBar = true;
        }

        /// <summary>
        /// Applies hits from enemy blasters in `bList` and enemy missiles in `mList`; every element
        /// must be a `Blaster` or `Missile` respectively, or the casts throw. A distance under 20
        /// units from the ship's origin acts as a quick filter before the sphere-list intersection.
        /// A blaster hit destroys the blaster. A missile counts only when armed and is then marked
        /// dead. The hit sound plays only for a player ship that is not already exploding.
        /// </summary>
        public void collidePrimatives(UWB_PrimitiveList bList, UWB_PrimitiveList mList, bool isAIship) {
            BoundingSphereList playerBoundingSpheres = getXformedBounds();
            int numPrimitives = bList.count();
            // if the enemy blaster bounding sphere intersects then reduce health of the ship
            // and destroy the blaster takes it off of the UWB list
            for (int i = 0; i < numPrimitives; ++i) {
                Blaster secondaryBlaster = (Blaster)bList.primitiveAt(i);
                UWB_BoundingVolume blasterBounds = secondaryBlaster.getBoundingVolume(eLevelofDetail.Low);
                Vector3 vDist = blasterBounds.getCenter() - mXFormInfo.getTranslation();
                if (( vDist.Length() < 20.0) && playerBoundingSpheres.intersects(blasterBounds)) {
                    reduceHealth(secondaryBlaster.getDamage());
                    secondaryBlaster.destroy();
                    if (!isAIship && !mExplode) {
                        Program.getModel().playSoundShipHit();
                    }
                }
            }
            numPrimitives = mList.count();
            // check for missile collision
            for (int i = 0; i < numPrimitives; ++i) {
                Missile secondaryMissile = (Missile)mList.primitiveAt(i);
                UWB_BoundingVolume missileBounds = secondaryMissile.getBoundingVolume(eLevelofDetail.Low);
                if ((missileBounds.getCenter() - mXFormInfo.getTranslation()).Length() < 20.0f 
                        && playerBoundingSpheres.intersects(missileBounds) && secondaryMissile.armed()) {
                    reduceHealth(secondaryMissile.getDamage());
                    secondaryMissile.setIsDead(true);
                    if (!isAIship && !mExplode) {
                        Program.getModel().playSoundShipHit();
                    }
                }
            }
        }

        // for AI ships only

        public void updateAIShip(float elapsedSeconds) { 
            // update fires first
            Vector3 vel = Vector3.Zero;
            if (!mOppShip.isExploded()) {
                getMissileFire(true);
            }
            if (getDistance(mOppShip) < 100) {
                if(mOppShip != null) { // point toward the enemy
                    vel = towardTarget(mOppShip.getXFormInfo().getTranslation());
                }
                if(!mOppShip.isExploded()) { // and fire
                    getBlasterFire(true); 
                }
            }
            else {
                if(!mAIavoidance) { // if not in evasive mode, just get velocity facing toward target and go max speed
                    if (mOppShip != null) {
                        // towardTarget turns the ship as a side effect. The direction it returns
                        // is then replaced by the normalized current velocity, so the ship keeps
                        // its heading of travel; a ship at rest has none and keeps the returned one.
                        vel = towardTarget(mOppShip.getXFormInfo().getTranslation());
                    }
                    Vector3 tempVel = mVelocity;
                    tempVel.Normalize();
                    if (mVelocity.Length() > 0)
                        vel = tempVel;
                }          
            }
            
            // evasive avoidance
            UWB_BoundingSphere solarBounds = Program.getModel().getSolar().getBoundingSphere();
            Vector3 nv = normalVector();

            // once it is not intersecting the ship shouldn't get confused and try to go some other way
            if (!intersectSolar(solarBounds)) {
                mAIavoidance = false;
            }
            if (!mAIavoidance) {
                if (intersectSolar(solarBounds)) {
                    // May overwrite `mVelocity` with a 10-unit-scaled sidestep direction before
                    // the thrust below is added.
                    getTargetAwayFromSun(solarBounds); // gets new quadrant target based on solar system
                    towardTarget(mOppShip.getXFormInfo().getTranslation()); // sets it towards target
                    updateType(elapsedSeconds, true); // this accelerates so will update velocity with rotation vector * t
                    mAIavoidance = true;
                }
                else if (getDistance(mOppShip) < 100) { // if close enough to opps ship
                    // In range, the ship slows by its type's damping so it stays near the opponent
                    // longer.
                    reduceSpeed(); // reduce speed so it engages for a little bit more
                    mAIavoidance = false;
                }
                else if (getDistance(mOppShip) > 75) { // slightly back up so we can re-engage
                    mVelocity = new Vector3(15f, 15f, 0f); // initial velocity which avoids ship being stuck from max speed
                    mVelocity *= vel;
                    updateType(elapsedSeconds, true); // accelerates ship again so still increments after the first boost
                }
                else { // so when ship is not avoiding intersecting the sun, keep it strictly toward its target
                    mVelocity *= vel;
                }
            }
            mVelocity += nv; // conslidated both approaches to make it easier to modify rather than confusing nested struture
        }

        public float getDistance(UWB_SceneNode worldObject) { //used in AI to make decisions on when to fire/what to do
            return (mXFormInfo.getTranslation() - worldObject.getXFormInfo().getTranslation()).Length();
        }

        public bool intersectSolar (UWB_BoundingSphere solarObjectBounds) { // avoid sun if intersects
            UWB_BoundingSphere worldObjectBounds = new UWB_BoundingSphere(mXFormInfo.getTranslation(), 8.0f);
            return worldObjectBounds.intersects(solarObjectBounds);
        }

        /// <summary>
        /// Turns the ship by the dot product of the unit direction to the target and a unit vector
        /// pointing roughly opposite the rotation-0 direction, so each call turns by at most one
        /// radian. Example: rotation 0 gives v2 ≈ (−1, 0). A target straight along −X gives a dot
        /// of 1, and the rotation becomes 1 radian. The normalized direction to the target is
        /// returned.
        /// </summary>
        public Vector3 towardTarget (Vector3 target) { // gets new target, targets that by the dot product btw the opp ship and ai ship
            Vector3 dTarget = target - mXFormInfo.getTranslation();
            dTarget.Normalize();
            // rotation
            float angle = mXFormInfo.getRotationInRadians();
            Vector3 v2 = new Vector3((float)System.Math.Cos(angle + 3.14f), (float)System.Math.Sin(angle + 3.14f), 0f);
            v2.Normalize();
            float dot = 0f;
            Vector3.Dot(ref v2, ref dTarget, out dot);
            mXFormInfo.setRotationRadians(angle + dot);
            return dTarget;
        }

        /// <summary>
        /// Chooses a sidestep at right angles to the direction of the sun. The sign of the Z
        /// component of the cross product of the opponent direction and the sun direction picks
        /// which perpendicular is used. If that perpendicular does not point away from the
        /// opponent, velocity is set to it scaled component by component by 10. Example: opponent
        /// direction (10, 10) and sun direction (0, 50) give cross Z −500, target (−50, 0), dot
        /// −500, so velocity is untouched; an opponent direction of (−10, 10) gives target (50, 0),
        /// dot −500 again.
        /// </summary>
        public Vector3 getTargetAwayFromSun(UWB_BoundingSphere solarBounds) {
            Vector3 shipPosition = mXFormInfo.getTranslation();
            Vector3 oppShipPosition = mOppShip.getXFormInfo().getTranslation() - shipPosition;
            Vector3 sunVector = solarBounds.getCenter() - shipPosition;
            Vector3 crossProduct = Vector3.Cross(oppShipPosition, sunVector);
            crossProduct.Normalize(); // normalize - see direction
            Vector3 target;
            // if z is negative, + to x and - to y
            if (crossProduct.Z < 0) {
                // Rotates the sun vector 90° counter-clockwise; the other branch rotates it
                // clockwise.
                target = new Vector3(-1 * sunVector.Y, sunVector.X, 0.0f);
            }
            else { // otherwise swap them
                target = new Vector3(sunVector.Y, -1 * sunVector.X, 0.0f);
            }
            // if the angle between the opps ship position and the target is at most pi/2, that
            // is a dot product that is not negative, the target goes that way towards it
            float dot = Vector3.Dot(oppShipPosition, target); 
            if (dot >= 0) {
                target.Normalize();
                mVelocity = new Vector3(10.0f, 10.0f, 0f); // temp velocity
                mVelocity *= target;
            }
            return target;
        }

        public void setOpponentShip(StarShip ship) {
            mOppShip = ship;
        }

        /// <summary>
        /// Missiles currently held; the reload step in `update` raises it toward `mMissileCap`.
        /// </summary>
        public int getMissileCount() {
            return mMissileCount;
        }
    }
}
