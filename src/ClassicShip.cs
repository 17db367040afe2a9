/*
 * Defines a ship type whose construction fixes its speed, turn, health, blaster and missile
 * values, which the overridden fire and movement methods then read. Each fire method maps fixed
 * model-space muzzle points through a fresh draw helper loaded with the ship's own transform, so
 * shots start at the right world position and heading. It then hands the new Blaster or Missile
 * objects to the shared model. updateType adds forward thrust for the player only, and every call
 * also emits exhaust particles from two rear nozzles.
 */
using System.Windows.Forms;

using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Media;
using Microsoft.Xna.Framework.Storage;
using UWBGL_XNA_Lib13;

namespace LastStarFighter
    {
    // A classic star ship made of the basic star ship components
    class ClassicShip : StarShip
        {
        /// <summary>
        /// Places the ship at theCenter, scaling x and y uniformly while z stays 1, and starts it
        /// at rest; the values below are copied onto each shot or used as rates, e.g. mAccel 28 is
        /// the per-second thrust applied in updateType.
        /// </summary>
        public ClassicShip(Vector3 theCenter, Color theColor, float scale)
            {
            mColor = theColor;
            mIsAccel = false;
            mTurning = 0.0f;
            mXFormInfo.setTranslation(theCenter);
            mXFormInfo.setScale(new Vector3(scale, scale, 1));
            mVelocity = Vector3.Zero;
            mType = 0;
            mPrimitive = new PrimitiveStarShip(mColor);

            //SHIP PARAMETERS
            mAccel = 28.0f;
            mRotationSpeed = 10.0f;
            mPrimaryReload = 0.25f;
            mSecondaryReload = 2f;

            //DELIBERATE USE OF REPEAT STATIONARY IF CLOAKED
            mTimeSinceSecondary = 5;
            mHealth = 100.0f;

            //BLASTER PARAMETERS
            mBlasterSpeed = 70.0f;
            mBlasterDamage = 7.0f;
            mBlasterSize = 1;
            mBlasterTime = 1.8f;

            //MISSILE PARAMETERS
            mMissileSize = .75f;
            mMissileDamage = 16.0f;
            mMissileAccel = 10.0f;
            mMissileBoostTime = 20.0f;
            mMissileCap = 5;
            mMissileCount = 5;
            }
        public override void getBlasterFire(bool isAIship)
            {
            // Fires only once mTimeSincePrimary has reached mPrimaryReload (0.25 here), then
            // zeroes it, so the next pair waits until that counter grows by 0.25 again.
            if (mPrimaryReload > mTimeSincePrimary)
                return;
            mTimeSincePrimary = 0;
            UWB_XNADrawHelper helper = new UWB_XNADrawHelper();
            helper.initializeModelTransform();
            mXFormInfo.setupModelStack(helper);
            // Two muzzles 2.5 units either side of the centre line and 0.85 forward in model
            // space; transforming them through the ship's stack keeps them on the wings at any
            // rotation or scale.
            Vector3 offset = new Vector3(-2.5f, .85f, 0);
            Vector3 offset2 = new Vector3(2.5f, .85f, 0);
            helper.transformPoint(ref offset);
            helper.transformPoint(ref offset2);
            Blaster tempBlaster = new Blaster(offset, mBlasterTime, mBlasterSize);
            Blaster tempBlaster2 = new Blaster(offset2, mBlasterTime, mBlasterSize);
            tempBlaster.setDamage(mBlasterDamage);
            tempBlaster2.setDamage(mBlasterDamage);
            tempBlaster.setFlatColor(new Color(255, 255, 255));
            // Bolts inherit the ship's velocity: heading times 70 plus mVelocity, so a ship moving
            // forward at 10 fires bolts at 80.
            tempBlaster.setVelocity(normalVector() * mBlasterSpeed + mVelocity);
            tempBlaster.setShadeMode(eShadeMode.SH_CONSTANT);
            tempBlaster2.setFlatColor(new Color(255, 255, 255));
            tempBlaster2.setVelocity(normalVector() * mBlasterSpeed + mVelocity);
            tempBlaster2.setShadeMode(eShadeMode.SH_CONSTANT);
            Program.getModel().appendFreeParticles(tempBlaster);
            Program.getModel().appendFreeParticles(tempBlaster2);
            // Only the player's shots play the blaster sound; AI ships fire silently.
            if (!isAIship)
                Program.getModel().playSoundBlaster();
            }
        
        public override void getMissileFire(bool isAIship)
            {
            // With the count at zero nothing is fired; starting from 5, five missiles can be
            // launched before this returns.
            if (mMissileCount == 0)
                return;
            mMissileCount--;
            UWB_XNADrawHelper helper = new UWB_XNADrawHelper();
            helper.initializeModelTransform();
            mXFormInfo.setupModelStack(helper);
            // Launch point is 6 units ahead of the centre in model space, at the nose.
            Vector3 offset = new Vector3(0, 6, 0);
            helper.transformPoint(ref offset);

            //POSITION MISSLE, DAMAGE, BOOSTTIME
            Missile theMissile = new Missile(offset, mMissileSize,mMissileAccel, mMissileBoostTime);
            theMissile.setTargetShip(mOppShip);
            theMissile.setDamage(mMissileDamage);
            theMissile.setDamage(mMissileDamage);
            // The missile starts at ship velocity plus 20 along the heading, and its rotation is
            // copied so it points where the ship points.
            theMissile.setVelocity(mVelocity + normalVector() * 20f);
            theMissile.getXFormInfo().setRotationRadians(mXFormInfo.getRotationInRadians());
            Program.getModel().appendMissiles(theMissile);
            if (!isAIship)
                Program.getModel().playSoundMissile();

            }
        public override void reduceSpeed()
            {
            // Each call keeps 90% of the velocity, so 100 becomes 90 and then 81.
            mVelocity *= .9f; //padding

            }
        public override void updateType(float elapsedSeconds, bool isAIship)
            {
            //MOVEMENT
            if (!isAIship)
            {
            // Thrust is added only for the player; with mAccel 28 and a 0.016 s frame the speed
            // along the heading rises by about 0.45.
            Vector3 normalVectorHolder = normalVector();
            normalVectorHolder *= mAccel;
            mVelocity += normalVectorHolder * elapsedSeconds;
            }

            //EXHAUST
            UWB_XNADrawHelper tempXNA = new UWB_XNADrawHelper();
            tempXNA.initializeModelTransform();
            mXFormInfo.setupModelStack(tempXNA);
            // Five passes of two Burns each give ten exhaust particles per call, spawned whether
            // or not the ship is thrusting.
            for (int i = 0; i < 5; ++i)
                {
                // Backward direction with up to ±0.2 random jitter on x and y, not renormalized;
                // both nozzles in a pass share it but get separate random speeds of 1 to 20 plus
                // the ship velocity.
                Vector3 exhaustDirection = -normalVector();
                exhaustDirection.X += UWB_Utility.UWB_RandomNumber(-.2f, .2f);
                exhaustDirection.Y += UWB_Utility.UWB_RandomNumber(-.2f, .2f);
                Vector3 offset = new Vector3(-1.2f, -4.5f, 0);
                Vector3 offset2 = new Vector3(1.2f, -4.5f, 0);
                tempXNA.transformPoint(ref offset);
                tempXNA.transformPoint(ref offset2);
                Burn tempBurn = new Burn(offset, new Color(255, 200, 0), 4.0f, .25f);
                Burn tempBurn2 = new Burn(offset2, new Color(255, 200, 0), 4.0f, .25f);
                tempBurn.setVelocity(exhaustDirection * UWB_Utility.UWB_RandomNumber(1.0f,20.0f) + mVelocity);
                tempBurn.setShadeMode(eShadeMode.SH_CONSTANT);
                tempBurn2.setVelocity(exhaustDirection * UWB_Utility.UWB_RandomNumber(1.0f, 20.0f) + mVelocity);
                tempBurn2.setShadeMode(eShadeMode.SH_CONSTANT);
                Program.getModel().appendExaust(tempBurn);
                Program.getModel().appendExaust(tempBurn2);
                }
            }
        }
    }
