/*
 * Defines a StarShip variant that fires paired wing blasters and a single missile from its nose,
 * and trails one stream of exhaust. Each firing and exhaust method builds a draw helper from the
 * ship's transform so fixed ship-local offsets become world positions. It then hands the new
 * particles to the model returned by Program.getModel(). Sounds play only when the caller passes
 * isAIship as false.
 */
using UWBGL_XNA_Lib13;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;


namespace LastStarFighter
{
    class BirdWing : StarShip
    {
        public BirdWing(Vector3 theCenter, Color theColor, float scale)
        {
            mColor = theColor;
            mIsAccel = false;
            mTurning = 0.0f;

            mXFormInfo.setTranslation(theCenter);
            // Only X and Y are scaled; Z stays 1.
            mXFormInfo.setScale(new Vector3(scale, scale, 1));

            mVelocity = Vector3.Zero;
            // mType is 1 here and 2 in VWingShip.
            mType = 1;
            mPrimitive = new PrimitiveBirdWing(mColor);

            // updateType multiplies this by elapsed seconds to add thrust to mVelocity.
            mAccel = 25;               
          
            //player 1
            mRotationSpeed = 15;                                        //rotation speed of the ship
            mPrimaryReload = 0.45f;                               //time to reload primary weapons
            mSecondaryReload = 1.5f;                              //time to reload secondary weapons
            // Starts at 3, already above the 1.5 secondary reload.
            mTimeSinceSecondary = 3;                          //current time since last secondary fire

            //universal variables//
            mHealth = 100.0f;                                        //health of ship

            ////blaster variables
            mBlasterSpeed = 70;                                        //blaster speed
            mBlasterDamage = 10;                                        //blaster damage
            mBlasterSize = 1.2f;                                           //blaster size
            mBlasterTime = 3.0f;                                         //length of life and distance traveled for blaster before death

            ////missile variables
            mMissileSize = .5f;                                        //missile size
            mMissileDamage = 8f;
            mMissileAccel = 5;                                        //missile max speed 
            mMissileBoostTime = 40;                                  //how long the missile boosts
            mMissileCap = 10;                                        //number of missiles total
            // The ship starts with 5 of a cap of 10 missiles, and getMissileFire spends one per
            // shot.
            mMissileCount = 5;
        }

        /*overriden blaster fire to reflect firing of birdwing blasters*/
        public override void getBlasterFire(bool isAIship)
        {
            // Nothing fires until mTimeSincePrimary reaches mPrimaryReload; with a reload of 0.45,
            // a call when mTimeSincePrimary is 0.3 returns here.
            if (mPrimaryReload > mTimeSincePrimary)
            {
                return;
            }

            // Resetting to zero starts the reload wait over, so a pair of shots needs another full
            // 0.45 before the next.
            mTimeSincePrimary = 0.0f;

            UWB_XNADrawHelper helper = new UWB_XNADrawHelper();
            helper.initializeModelTransform();
            // The model stack now holds the ship's translation, rotation and scale, so
            // transformPoint maps local offsets to world coordinates.
            mXFormInfo.setupModelStack(helper);

            // Mirrored wing gun offsets, 5 units left and right of the centre line and 1.5
            // forward.
            Vector3 center = new Vector3(-5.0f, 1.5f, 0.0f);
            Vector3 center2 = new Vector3(5.0f, 1.5f, 0.0f);

            helper.transformPoint(ref center);
            helper.transformPoint(ref center2);

            Blaster blaster = new Blaster(center, mBlasterTime, mBlasterSize);
            Blaster blaster2 = new Blaster(center2, mBlasterTime, mBlasterSize);

            blaster.setDamage(mBlasterDamage);
            blaster2.setDamage(mBlasterDamage);

            blaster.setFlatColor(new Color(255, 255, 255));
            // Adding mVelocity lets the shot inherit the ship's motion on top of 70 times
            // normalVector().
            blaster.setVelocity(normalVector() * mBlasterSpeed + mVelocity);
            blaster.setShadeMode(eShadeMode.FLAT);

            blaster2.setFlatColor(new Color(255, 255, 255));
            blaster2.setVelocity(normalVector() * mBlasterSpeed + mVelocity);
            blaster2.setShadeMode(eShadeMode.FLAT);

            Program.getModel().appendFreeParticles(blaster);
            Program.getModel().appendFreeParticles(blaster2);
            if (!isAIship)
            {
                Program.getModel().playSoundBlaster();
            }
        }

        /*derived getMissileFire to reflect firing of 1 missile rapidly*/
        public override void getMissileFire(bool isAIship)
        {
            // A count of zero stops firing; each missile costs one count.
            if (mMissileCount == 0)
            {
                return;
            }

            mMissileCount--;

            UWB_XNADrawHelper helper = new UWB_XNADrawHelper();
            helper.initializeModelTransform();
            mXFormInfo.setupModelStack(helper);

            // Nose launch point, 6 units forward in ship space.
            Vector3 center = new Vector3(0.0f, 6.0f, 0.0f);

            helper.transformPoint(ref center);

            Missile missile = new Missile(center, mMissileSize, mMissileAccel, mMissileBoostTime);
            missile.setTargetShip(mOppShip);

            missile.setDamage(mMissileDamage);

            // The missile starts with the ship's velocity plus 20 times normalVector().
            missile.setVelocity(mVelocity + normalVector() * 20);

            // Copying the ship's rotation makes the missile face the same way as the ship at
            // launch.
            missile.getXFormInfo().setRotationRadians(mXFormInfo.getRotationInRadians());

            Program.getModel().appendMissiles(missile);
            if (!isAIship)
            {
                Program.getModel().playSoundMissile();
            }

        }

        /*reduce speed of bird wing*/
        public override void reduceSpeed()
        {
            // Each call keeps 80% of the speed; a velocity of 50 drops to 40, then to 32 on a
            // second call.
            mVelocity *= 0.8f;
        }

        /*update birdwing to create correct exaust*/
        public override void updateType(float elapsedSeconds, bool isAIship)
        {
            // Only the player ship gains thrust here; for a 0.02 second frame it adds 25 × 0.02 =
            // 0.5 times normalVector() to mVelocity.
            if (!isAIship)
            {
                Vector3 tempVelocity = normalVector();

                tempVelocity *= mAccel;
                mVelocity += tempVelocity * elapsedSeconds;
            }

            UWB_XNADrawHelper helper = new UWB_XNADrawHelper();
            helper.initializeModelTransform();
            mXFormInfo.setupModelStack(helper);
            // Emits 10 exhaust particles per call.
            for (int i = 0; i < 10; i++)
            {
                // Exhaust runs opposite normalVector(), jittered by up to 0.2 on X and Y so the
                // particles spread.
                Vector3 normVec = -normalVector();

                normVec.X += UWB_Utility.UWB_RandomNumber(-.2f, .2f);
                normVec.Y += UWB_Utility.UWB_RandomNumber(-.2f, .2f);

                // The tail point is rebuilt each pass because transformPoint overwrites it in
                // place.
                Vector3 exaustCenter = new Vector3(0, -4.55f, 0);

                //transform point
                helper.transformPoint(ref exaustCenter);

                Burn burn = new Burn(exaustCenter, new Color(255, 200, 0), 4, 0.25f);

                // Each particle gets its own random speed from 1 to 50 along the jittered
                // direction, plus the ship's velocity.
                burn.setVelocity(normVec * UWB_Utility.UWB_RandomNumber(1.0f, 50.0f) + mVelocity);
                burn.setShadeMode(eShadeMode.FLAT);

                Program.getModel().appendExaust(burn);
            }
        }
    }
}
