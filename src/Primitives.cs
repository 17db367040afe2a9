/*
 * Builds two scene nodes for the game's solar systems. SunnySystem sets a textured background, a
 * hidden 30-radius core at the origin and three textured planets pivoting on it. On each update it
 * sprays sun-burst particles whose size and colour follow mSunStage, which rises by a fixed step
 * per update. Once mSunStage passes 510, three ordered collapse steps run: a 120-particle blast,
 * fireworks, then the core becomes a visible BlackHole. Ring is a Planet drawn as a band of random
 * rocks and points, whose invisible 160-radius circle serves as the collision sphere in
 * interactAll.
 */
using System;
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
    public class SunnySystem : SolarSystem
        {
        public SunnySystem(UWB_BoundingBox bounds, float factor)
            {
            // Per-update stage step: factor 1 gives 0.03, so the colour shift up to 255 takes 8500
            // updates and reaching 510 takes 17000.
            mSunStageFactor = factor * 3.0f/100.0f;
            mWorldBounds = bounds;
            mBackground = new UWB_PrimitiveRectangle();
            // The lower-left corner is twice the bounds minimum and the top is raised by another
            // max.Y; with bounds (-300,-200) to (300,200) the rectangle spans (-600,-400) to
            // (300,400).
            mBackground.setCorners(mWorldBounds.getMin() * 2.0f, mWorldBounds.getMax() + new Vector3(0, mWorldBounds.getMax().Y, 0));
            mBackground.enableTexturing(true);
            mBackground.setTextureFileName("background2");
            mSolar = new Planet();
            mSunStage = 0;
            mCollapseStep = 0;

            // The core circle starts hidden; the bursts come from its location, and setStage or
            // the last collapse step makes a visible core appear.
            Vector3 location = Vector3.Zero;
            UWB_PrimitiveCircle planet = new UWB_PrimitiveCircle();
            planet.setCenter(location);
            planet.setRadius(30.0f);
            planet.enableTexturing(true);
            planet.setTextureFileName("BlackHole");
            planet.setVisible(false);
            mSolar.setPrimitive(planet);

            // Each planet is a child of the core node with its pivot at the origin, at distances
            // 80, 140 and 220 with radii 5, 8 and 15.
            Planet p1 = new Planet();
            UWB_PrimitiveCircle pc1 = new UWB_PrimitiveCircle();
            pc1.setCenter(new Vector3(80, 0, 0));
            pc1.setRadius(5.0f);
            pc1.setFlatColor(new Color(118, 120, 68));
            pc1.enableTexturing(true);
            pc1.setTextureFileName("BigPlanetGrey");
            pc1.setShadeMode(eShadeMode.SH_CONSTANT);
            p1.setPrimitive(pc1);
            p1.setRotation(10);
            p1.getXFormInfo().setPivot(location);
            mSolar.insertChildNode(p1);

            Planet p2 = new Planet();
            UWB_PrimitiveCircle pc2 = new UWB_PrimitiveCircle();
            pc2.setCenter(new Vector3(0, 140, 0));
            pc2.setRadius(8.0f);
            pc2.setFlatColor(new Color(33, 88, 127));
            pc2.enableTexturing(true);
            pc2.setTextureFileName("BigPlanetBlue");
            pc2.setShadeMode(eShadeMode.SH_CONSTANT);
            p2.setPrimitive(pc2);
            p2.setRotation(5);
            p2.getXFormInfo().setPivot(location);
            mSolar.insertChildNode(p2);

            Planet p3 = new Planet();
            UWB_PrimitiveCircle pc3 = new UWB_PrimitiveCircle();
            pc3.setCenter(new Vector3(-220, 0, 0));
            pc3.setRadius(15.0f);
            pc3.setFlatColor(new Color(139, 69, 19));
            pc3.enableTexturing(true);
            pc3.setTextureFileName("BigPlanet");
            pc3.setShadeMode(eShadeMode.SH_CONSTANT);
            p3.setPrimitive(pc3);
            p3.setRotation(2);
            p3.getXFormInfo().setPivot(location);
            mSolar.insertChildNode(p3);
            }
        public override void update(float elapsedSeconds)
            {
            // The base update runs first, then this update's bursts use the current stage before
            // it is advanced.
            base.update(elapsedSeconds);
            // Bursts stop once mCollapseStep reaches 3, which happens either after the collapse or
            // from setStage(true).
            if (mCollapseStep < 3)
                {
                createSunBurst(mSolar.getPrimitive().getLocation(), 10, mSunStage);
                mSunStage += mSunStageFactor;
                }
            }
        public override void setStage(bool stage)
            {
            // Passing false leaves the system unchanged; true jumps to the end state and makes the
            // node held in mSolar visible.
            if (stage)
                {
                mCollapseStep = 3;
                mSolar.setVisible(true);
                }
            }
        public override void draw(eLevelofDetail lod, UWB_XNADrawHelper drawhelper)
            {
            base.draw(lod, drawhelper);
            }

        public void createSunBurst(Vector3 center, int number, float sunStage)
            {
            Vector3 tempVector;
            SunBurst tempBlaster;

            for (int i = 0; i < number; ++i)
                {
                // Particle size grows with the stage: 0.5 at stage 0, 1.0 at 255 and 1.5 at 510.
                tempBlaster = new SunBurst(center, .5f * (1 + sunStage/255), 4.0f);
                // First band fades green out of the colour, yellow to red; stage 100 gives
                // (255,155,0).
                if (sunStage <= 255)
                    tempBlaster.setFlatColor(new Color(255, (byte)(255 - sunStage), 0, 100));
                else if (sunStage < 255 * 2)
                    {
                    // Second band is flat red with a shading colour that darkens from 255 toward 0
                    // grey; stage 400 gives a shade of 110.
                    tempBlaster.setFlatColor(new Color(255, 0, 0, 100));
                    tempBlaster.setShadingColor(new Color((byte)(255 * 2 - sunStage), (byte)(255 * 2 - sunStage), (byte)(255 * 2 - sunStage), 100));
                    }
                else
                    {
                    // Each collapse step runs once. It returns from the whole call, so only one
                    // step can happen per update, and mCollapseStep enforces the order.
                    if (sunStage > 255 * 2 && mCollapseStep == 0)
                        {
                        // Past 510 the first loop pass enters this branch and always returns, so
                        // the SunBurst built at the top of that pass is never added; at exactly
                        // 510 no step matches and the call just returns. Step 0 sends 120 white
                        // bursts of size 10 outward at speed 100 with damage 1000.
                        for (int j = 0; j < 120; ++j)
                            {
                            tempBlaster = new SunBurst(center, 10.0f, 15.0f);
                            tempBlaster.setFlatColor(new Color(255, 255, 255, 100));
                            tempBlaster.setShadingColor(new Color(0, 0, 0, 100));
                            tempVector = new Vector3(UWB_Utility.UWB_RandomNumber(-1.0f, 1.0f), UWB_Utility.UWB_RandomNumber(-1.0f, 1.0f), 0);
                            tempVector.Normalize();
                            tempBlaster.setVelocity(tempVector * 100.0f);
                            tempBlaster.setDamage(1000);
                            Program.getModel().appendFreeParticles(tempBlaster);
                            }
                        mCollapseStep++;
                        return;
                        }
                    // Step 1 waits for the stage to pass 520; at 0.03 per update that is about 333
                    // updates after 510.
                    if (sunStage > 255 * 2 + 10 && mCollapseStep == 1)
                        {
                        Burn.addFireWorksToModel(center, 100, 4f, 3f, 30, new Color(255, 150, 200));
                        mCollapseStep++;
                        return;
                        }
                    if (sunStage > 255 * 2 + 30 && mCollapseStep == 2)
                        {
                        // Swaps the central node for a BlackHole with a visible copy of the
                        // 30-radius primitive. mCollapseStep then reaches 3, which stops update from
                        // calling here again.
                        mSolar = new BlackHole();
                        Vector3 location = Vector3.Zero;
                        UWB_PrimitiveCircle planet = new UWB_PrimitiveCircle();
                        planet.setCenter(location);
                        planet.setRadius(30.0f);
                        planet.enableTexturing(true);
                        planet.setTextureFileName("BlackHole");
                        mSolar.setPrimitive(planet);
                        mCollapseStep++;
                        }
                    return;
                    }

                // A regular burst flies in a random unit direction in the plane at speed 30 to 50
                // and carries damage 50.
                tempVector = new Vector3(UWB_Utility.UWB_RandomNumber(-1.0f, 1.0f), UWB_Utility.UWB_RandomNumber(-1.0f, 1.0f), 0);
                tempVector.Normalize();
                tempBlaster.setVelocity(tempVector * UWB_Utility.UWB_RandomNumber(30.0f, 50.0f));
                tempBlaster.isBlendingEnabled();
                tempBlaster.setShadeMode(eShadeMode.SH_CONSTANT);
                tempBlaster.setDamage(50);
                Program.getModel().appendFreeParticles(tempBlaster);
                }
            }

        public override Vector3[] getStartingLocations()
            {
            // Four opponent starts share x = 275 on the side opposite the player, spread from y =
            // -80 to 130.
            Vector3[] locations = new Vector3[4];
            locations[0] = new Vector3(275, 130, 0);
            locations[1] = new Vector3(275, -80, 0);
            locations[2] = new Vector3(275, -10, 0);
            locations[3] = new Vector3(275, 60, 0);
            return locations;
            }

        public override Vector3 getPlayer1Start()
            {
            // The player starts at x = -275, across the origin from the opponent starts.
            return new Vector3(-275, 0, 0);
            }

        public override UWB_BoundingSphere getBoundingSphere()
            {
            // A fixed sphere of radius 100 at the origin, independent of the planets' orbits.
            UWB_BoundingSphere boundingSphere = new UWB_BoundingSphere(Vector3.Zero, 100);
            return boundingSphere;
            }
        }

    /// <summary>
    /// A ring of debris around a pivot that kills ships touching its collision circle and ignores
    /// explosions.
    /// </summary>
    class Ring : Planet
        {
        public Ring(int quantity, Vector3 pivot)
            {
            // The invisible circle must be the first entry: interactAll reads primitiveAt(0) as
            // the collision shape.
            UWB_PrimitiveList parentList = new UWB_PrimitiveList();
            UWB_PrimitiveCircle pc1 = new UWB_PrimitiveCircle();
            pc1.setRadius(160);
            pc1.setVisible(false);
            pc1.setCenter(pivot);
            parentList.append(pc1);

            mXFormInfo.setPivot(pivot);
            // Integer division sets the rock count; quantity 12 gives 2 rocks, and any quantity
            // below 5 gives none.
            for (int i = 0; i < quantity / 5; ++i)
                {
                float angle = UWB_Utility.UWB_RandomNumber(-3.149f, 3.149f);
                Vector3 normalVector = new Vector3((float)Math.Cos(angle), (float)Math.Sin(angle), 0);
                normalVector.Normalize();
                normalVector *= UWB_Utility.UWB_RandomNumber(150, 160);
                Vector3 tempVector = pivot + normalVector;
                byte rgbcolor = (byte)(UWB_Utility.UWB_RandomNumber(120, 220));
                UWB_PrimitiveCircle tempPC = new UWB_PrimitiveCircle();
                tempPC.setCenter(tempVector);
                tempPC.setRadius(UWB_Utility.UWB_RandomNumber(1, 5));
                tempPC.setFlatColor(new Color(rgbcolor, rgbcolor, rgbcolor));
                tempPC.setShadeMode(eShadeMode.SH_CONSTANT);
                parentList.append(tempPC);
                }

            // Points fall 150 to 160 from the pivot; brightness peaks at 220 in the middle of the
            // band and drops to 120 at both edges, e.g. 152.5 or 157.5 give 170.
            for (int i = 0; i < quantity * 5; ++i)
                {
                float angle = UWB_Utility.UWB_RandomNumber(-3.149f, 3.149f);
                float radius = UWB_Utility.UWB_RandomNumber(150.0f, 160f);
                Vector3 normalVector = new Vector3((float)Math.Cos(angle), (float)Math.Sin(angle), 0);
                normalVector.Normalize();
                normalVector *= radius;
                Vector3 tempVector = pivot + normalVector;
                UWB_PrimitivePoint pc2 = new UWB_PrimitivePoint();
                radius -= 150;
                byte rgbcolor;
                if (radius > 5)
                    rgbcolor = (byte)(120 + 100 * (1- (radius - 5)/5.0f));
                else
                    rgbcolor = (byte)(120 + 100 * (radius/5));
                pc2.setFlatColor(new Color(rgbcolor, rgbcolor, rgbcolor));
                pc2.setLocation(tempVector);
                parentList.append(pc2);
                }

            mPrimitive = parentList;
            }
        public override void explodePlanet(Vector3 center, float radius)
            {
            // Does nothing, so explosions leave a Ring intact.
            return;
            }

        public override void shipIntersect(StarShip ship, UWB_BoundingSphere nbs)
            {
            // A touching ship is stopped dead and set to explode.
            if (ship.getXformedBounds().intersects(nbs))
                {
                ship.setVelocity(Vector3.Zero);
                ship.setExplode(true, 5, false);
                }
            }

        public override void interactAll(UWB_XNADrawHelper helper, UWB_PrimitiveList freeParticles, UWB_PrimitiveList missiles, UWB_Array<StarShip> AIList, StarShip player1, float elapsedSeconds)
            {
            //TRANSFORM THE PLANET INTO WORLD COORDINATE
            helper.pushModelTransform();
            // The ring's own transform is pushed so the circle centre can be mapped to world
            // space; the matching pop is at the end.
            mXFormInfo.setupModelStack(helper);

            UWB_PrimitiveList holder = (UWB_PrimitiveList)mPrimitive;
            // Relies on the constructor's order: index 0 is the collision circle.
            UWB_PrimitiveCircle pc = ((UWB_PrimitiveCircle)holder.primitiveAt(0));
            Vector3 center = pc.getLocation();
            helper.transformPoint(ref center);
            // The sphere covers the whole 160-radius disk, so a ship anywhere inside the ring, not
            // only on the debris band, is caught.
            UWB_BoundingSphere nbs = new UWB_BoundingSphere(center, pc.getRadius());

            // CHECK AGAINST PLAYER
            if (!player1.isExploded())
                {
                shipIntersect(player1, nbs);
                }
            // CHECK AGAINST AI SHIPS
            int max = AIList.count();
            for (int y = 0; y < max; ++y)
                {
                if (!AIList.getItem(y).isExploded())
                    {
                    shipIntersect(AIList.getItem(y), nbs);
                    }
                }

            //////////////////////////
            // HANDLE FREE PARTICLES
            max = freeParticles.count();
            // Shots and missiles are removed only while the circle is visible; the constructor
            // hides it, so as built this block is skipped.
            if (pc.isVisible())
                {
                for (int x = 0; x < max; ++x)
                    {
                    // Casts every free particle to Blaster, so each item in that list must be a
                    // Blaster or derive from it.
                    Blaster tempBlaster = (Blaster)freeParticles.primitiveAt(x);
                    UWB_BoundingVolume bv = tempBlaster.getBoundingVolume(eLevelofDetail.LL_FULL);
                    if (bv.intersects(nbs))
                        tempBlaster.destroy();
                    }
                //////////////////////////
                // /HANDLE MISSILES
                max = missiles.count();
                for (int x = 0; x < max; ++x)
                    {
                    Missile tempMissile = (Missile)missiles.primitiveAt(x);
                    UWB_BoundingVolume bv = tempMissile.getBoundingVolume(eLevelofDetail.LL_FULL);
                    if (nbs.intersects(bv))
                        tempMissile.setIsDead(true);
                    }
                }
            //////////////////////////
            //CALL INTERACTIONS TO ALL CHILDREN
            max = mChildNodes.count();
            // Children are processed while this ring's transform is still pushed, so their
            // positions are taken relative to it.
            for (int x = 0; x < max; ++x)
                {
                Planet tempPlanet = (Planet)mChildNodes.getItem(x);
                tempPlanet.interactAll(helper, freeParticles, missiles, AIList, player1, elapsedSeconds);
                }
            // Pops the transform pushed above, so the helper returns to the caller's state.
            helper.popModelTransform();
            }

        public override void draw(eLevelofDetail lod, UWB_DrawHelper drawHelper)
            {
            drawHelper.pushModelTransform();
            mXFormInfo.setupModelStack(drawHelper);
            // The ring's own primitive always draws at full detail whatever lod is passed;
            // children receive the requested lod.
            if (mPrimitive != null) mPrimitive.draw(eLevelofDetail.LL_FULL, drawHelper);
            int iCount = mChildNodes.count();
            for (int i = 0; i < iCount; i++)
                mChildNodes.getItem(i).draw(lod, drawHelper);
            if (mPivotVisible) mXFormInfo.drawPivot(drawHelper, 0.2f);
            drawHelper.popModelTransform();
            }
        }
}
