/*
 * Defines a StarShip variant with a single fast-cycling nose blaster, two missiles per missile
 * count, and four exhaust streams. Like BirdWing, each firing and exhaust method builds a draw
 * helper from the ship's transform to turn fixed ship-local offsets into world positions. It then
 * appends the results to the model returned by Program.getModel(). Sounds play only for callers
 * that pass isAIship as false.
 */
using UWBGL_XNA_Lib13;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;


namespace LastStarFighter
{
    class VWingShip:StarShip
    {
        public VWingShip(Vector3 theCenter, Color theColor, float scale)
        {
            mColor = theColor;
            mIsAccel = false;
            mTurning = 0.0f;

            mXFormInfo.setTranslation(theCenter);
            // Only X and Y are scaled; Z stays 1.
            mXFormInfo.setScale(new Vector3(scale, scale, 1));

            mVelocity = Vector3.Zero;
            mType = 2;
            mPrimitive = new PrimitiveVWing(mColor);

            // Thrust per second added in updateType; higher than BirdWing's 25.
            mAccel = 30;

            //player 1
            mRotationSpeed = 20;                                   //rotation speed of the ship
            // A 0.05 wait lets this ship fire far more often than BirdWing's 0.45, but each shot
            // does 5 damage instead of 10.
            mPrimaryReload = 0.05f;                                //time to reload primary weapons
            mSecondaryReload = 10f;                                //time to reload secondary weapons
            // Starts at 7, below the 10 secondary reload.
            mTimeSinceSecondary = 7;        //current time since last secondary fire

            //universal variables//
            mHealth = 100.0f;

            ////blaster variables
            mBlasterSpeed = 50;                                    //blaster speed
            mBlasterDamage = 5;                                    //blaster damage
            mBlasterSize = 1.2f;                                   //blaster size
            // Shots live 1.0 against BirdWing's 3.0.
            mBlasterTime = 1.0f;                                   //length of life and distance traveled for blaster before death

            ////missile variables
            mMissileSize = 1.2f;                                   //missile size
            mMissileDamage = 40f;
            // Much higher than BirdWing's 5, paired with a boost time of 1 instead of 40.
            mMissileAccel = 150f;                                     //missile max speed 
            mMissileBoostTime = 1f;                                  //how long the missile boosts
            // The cap is 1.
            mMissileCap = 1;                      //number of missiles total
        }

        public override void getBlasterFire(bool isAIship)
        {
            // Nothing fires until mTimeSincePrimary reaches mPrimaryReload; a call when
            // mTimeSincePrimary is 0.03 returns here.
            if (mPrimaryReload > mTimeSincePrimary)
            {
                return;
            }

            // Resetting to zero restarts the 0.05 wait.
            mTimeSincePrimary = 0.0f;

            UWB_XNADrawHelper helper = new UWB_XNADrawHelper();
            helper.initializeModelTransform();
            // The model stack now holds the ship's translation, rotation and scale, so
            // transformPoint yields world coordinates.
            mXFormInfo.setupModelStack(helper);

            // One blaster from the nose, 4.8 units forward in ship space.
            Vector3 center = new Vector3(0.0f, 4.8f, 0.0f);

            helper.transformPoint(ref center);

            Blaster blaster = new Blaster(center, mBlasterTime, mBlasterSize);
            blaster.setDamage(mBlasterDamage);
            blaster.setFlatColor(new Color(255, 255, 255));
            // The shot inherits the ship's velocity on top of 50 times normalVector().
            blaster.setVelocity( normalVector() * mBlasterSpeed + mVelocity );
            blaster.setShadeMode(eShadeMode.FLAT);

            Program.getModel().appendFreeParticles(blaster);
            if (!isAIship)
            {
                Program.getModel().playSoundBlaster();
            }
        }

        public override void getMissileFire(bool isAIship)
        {
            // A count of zero stops firing.
            if (mMissileCount == 0)
            {
                return;
            }

            // One count is spent, but two missiles launch below, so a count of 1 yields a pair.
            mMissileCount--;

            UWB_XNADrawHelper helper = new UWB_XNADrawHelper();
            helper.initializeModelTransform();
            mXFormInfo.setupModelStack(helper);

            // Mirrored launch points 3.5 units left and right and 3.5 forward.
            Vector3 center = new Vector3(-3.5f, 3.5f, 0.0f);
            Vector3 center2 = new Vector3(3.5f, 3.5f, 0.0f);

            helper.transformPoint(ref center);
            helper.transformPoint(ref center2);

            Missile missile = new Missile(center, mMissileSize, mMissileAccel, mMissileBoostTime);
            missile.setTargetShip(mOppShip);
            Missile missile2 = new Missile(center2, mMissileSize, mMissileAccel, mMissileBoostTime);
            missile2.setTargetShip(mOppShip);

            missile.setDamage(mMissileDamage);
            missile2.setDamage(mMissileDamage);

            // Both missiles start with the ship's velocity plus 20 times normalVector().
            missile2.setVelocity(mVelocity + normalVector() * 20);
            missile.setVelocity(mVelocity + normalVector() * 20);



            // Both missiles face the ship's heading at launch.
            missile.getXFormInfo().setRotationRadians(mXFormInfo.getRotationInRadians());
            missile2.getXFormInfo().setRotationRadians(mXFormInfo.getRotationInRadians());

            Program.getModel().appendMissiles(missile);
            Program.getModel().appendMissiles(missile2);
            if (!isAIship)
            {
                Program.getModel().playSoundMissile();
            }
        }


        /*reduce speed of v wing*/
        public override void reduceSpeed()
        {
            // Each call keeps 95% of the speed; 50 drops to 47.5, a gentler loss than BirdWing's
            // 80%.
            mVelocity *= 0.95f;
        }

        /*create v wing exaust*/
        public override void updateType(float elapsedSeconds, bool isAIship)
        {
            // Only the player ship gains thrust here; a 0.02 second frame adds 30 × 0.02 = 0.6
            // times normalVector() to mVelocity.
            if (!isAIship)
            {
                Vector3 tempVelocity = normalVector();

                tempVelocity *= mAccel;
                mVelocity += tempVelocity * elapsedSeconds;
            }

            UWB_XNADrawHelper helper = new UWB_XNADrawHelper();
            helper.initializeModelTransform();
            mXFormInfo.setupModelStack(helper);
            // Five passes of four burns each give 20 exhaust particles per call.
            for (int i = 0; i < 5; i++)
            {
                // All four burns in a pass share this backward direction, jittered by up to 0.2 on
                // X and Y.
                Vector3 normVec = -normalVector();

                normVec.X += UWB_Utility.UWB_RandomNumber(-.2f, .2f);
                normVec.Y += UWB_Utility.UWB_RandomNumber(-.2f, .2f);

                // Four nozzle points: two outer ones at ±3.25 and two inner ones at ±1.9, further
                // back.
                Vector3 leftCenter = new Vector3(-3.25f, -3.2f, 0);
                Vector3 rightCenter = new Vector3(3.25f, -3.2f, 0);
                Vector3 leftIn = new Vector3(-1.9f, -5.2f, 0);
                Vector3 rightIn = new Vector3(1.9f, -5.2f, 0);

                //transform point
                helper.transformPoint(ref leftCenter);
                // Rebuilt each pass because transformPoint overwrites the vectors in place.
                helper.transformPoint(ref rightCenter);
                helper.transformPoint(ref leftIn);
                helper.transformPoint(ref rightIn);

                Burn burnLC = new Burn(leftCenter, new Color(255, 200, 0), 4, 0.25f);
                Burn burnRC = new Burn(rightCenter, new Color(255, 200, 0), 4, 0.25f);
                Burn burnLI = new Burn(leftIn, new Color(255, 200, 0), 4, 0.25f);
                Burn burnRI = new Burn(rightIn, new Color(255, 200, 0), 4, 0.25f);

                // Each burn draws its own random speed from 1 to 50, so the four streams spread
                // apart along the shared direction.
                burnLC.setVelocity(normVec * UWB_Utility.UWB_RandomNumber(1.0f, 50.0f) + mVelocity);
                burnLC.setShadeMode(eShadeMode.FLAT);
                burnRC.setVelocity(normVec * UWB_Utility.UWB_RandomNumber(1.0f, 50.0f) + mVelocity);
                burnRC.setShadeMode(eShadeMode.FLAT);
                burnLI.setVelocity(normVec * UWB_Utility.UWB_RandomNumber(1.0f, 50.0f) + mVelocity);
                burnLI.setShadeMode(eShadeMode.FLAT);
                burnRI.setVelocity(normVec * UWB_Utility.UWB_RandomNumber(1.0f, 50.0f) + mVelocity);
                burnRI.setShadeMode(eShadeMode.FLAT);

                Program.getModel().appendExaust(burnLC);
                Program.getModel().appendExaust(burnRC);
                Program.getModel().appendExaust(burnLI);
                Program.getModel().appendExaust(burnRI);
            }
        }
    }
}
