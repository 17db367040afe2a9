/*
 * Each test builds a scene in the static Model reached through Program.getModel, runs
 * updateSimulation and checks what the model and its statics then report: ship health, the motor
 * speed GamePad records, points, ships left, difficulty level, the echo text box and an enemy's
 * velocity. The destroy helper is shared with OptionsTests. It kills a ship through its health and
 * elapsed time alone, so every kill and death goes through the model's own bookkeeping. Each using
 * block disposes the window when its test ends.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using UWBGL_XNA_Lib13;
using Xunit;

namespace LastStarFighter.Tests
{
    // The Model is one static instance: the runner runs these one at a time, and each test
    // opens the window, which starts a new one-player game.
    public class ModelTests
    {
        // Explodes a ship and lets its 3 seconds run out, then lets the model see it.
        internal static void destroy(StarShip ship)
        {
            ship.setHealth(-1f);
            Program.getModel().updateSimulation();
            // 3.1 seconds is just past the explosion's 3, so the second updateSimulation finds the
            // ship's explosion over rather than still running.
            ship.update(3.1f, false);
            Program.getModel().updateSimulation();
        }

        [Fact]
        public void BoltsHitAShipWhereItsHullIsAndOnlyWithinTwentyUnitsAndRumbleThePad()
        {
            using (new LastStarFighter())
            {
                Model model = Program.getModel();
                StarShip enemy = model.getTargetShip();
                // The enemy starts with 100 health, as the missile test asserts, so the 95 below
                // means exactly one 5-damage bolt counted.
                enemy.getXFormInfo().setTranslation(new Vector3(160, -40, 0));
                Blaster hit = new Blaster(new Vector3(160, -40, 0), 2f, 1f);
                hit.setDamage(5f);
                // a big bolt that meets the hull, but from 25 units away
                Blaster far = new Blaster(new Vector3(185, -40, 0), 2f, 30f);
                far.setDamage(5f);
                model.appendFreeParticles(hit);
                model.appendFreeParticles(far);

                model.resetStopWatch();
                model.updateSimulation();

                // Both bolts carry 5 damage, but only the one on the hull's position counts. The
                // other lies 25 units off on X, past the 20-unit reach.
                Assert.Equal(95f, enemy.getHealth());
                // a hit rumbles player 1's pad
                Assert.Equal(0.5f, GamePad.getVibration(PlayerIndex.One, 0));
                // The bolt that hit is used up, and the one out of reach keeps flying.
                Assert.False(hit.stillAlive());
                Assert.True(far.stillAlive());
            }
        }

        [Fact]
        public void AMissileHitsOnlyOnceArmedAfterOneSecond()
        {
            using (new LastStarFighter())
            {
                Model model = Program.getModel();
                StarShip enemy = model.getTargetShip();
                enemy.getXFormInfo().setTranslation(new Vector3(160, -40, 0));
                // The missile starts right on the enemy, so only its arming delay keeps the first
                // update from hitting.
                Missile missile = new Missile(new Vector3(160, -40, 0), 0.5f, 0.4f, 20f);
                missile.setDamage(20f);
                model.appendMissiles(missile);

                // A new missile has had no time yet, so it is unarmed and health stays at 100.
                model.updateSimulation();
                Assert.Equal(100f, enemy.getHealth());
                Assert.False(missile.armed());

                // Advancing the missile's own clock by 1.1 seconds takes it past the one-second
                // arming time.
                missile.update(1.1f);
                model.resetStopWatch();
                model.updateSimulation();
                // 20 damage from 100 leaves 80, and the missile is spent on the hit.
                Assert.Equal(80f, enemy.getHealth());
                Assert.True(missile.isDead());
            }
        }

        [Fact]
        public void DestroyedEnemiesFlyApartAndScoreByKillsInARowAndTheLastAdvancesTheLevel()
        {
            using (new LastStarFighter())
            {
                Model model = Program.getModel();
                // The enemy count takes effect only once the model is restarted.
                model.setNumberAIShips(3);
                model.restartModel();
                StarShip first = model.getTargetShip();
                // The first piece of the hull's primitive list is recorded, so the test can check
                // that the wreck's parts move apart.
                UWB_Primitive part = ((UWB_PrimitiveList)first.getPrimitive()).primitiveAt(0);
                Vector3 before = part.getLocation();

                destroy(first);
                Assert.NotEqual(before, part.getLocation());
                // The first kill scores 100 and leaves 2 of the 3 enemies. The target passes to
                // another ship, and the level stays at 1.
                Assert.Equal(100, model.getPlayer1Points());
                Assert.Equal(2, model.getShipsLeft());
                Assert.NotSame(first, model.getTargetShip());
                Assert.Equal(1, model.getLevelOfDifficulty());

                destroy(model.getTargetShip());
                // A second kill in a row adds 200, twice the first, for 300 in all. The new target
                // is not exploding.
                Assert.Equal(300, model.getPlayer1Points());
                Assert.False(model.getTargetShip().isExploded());

                // player 1's death ends the run of kills
                destroy(model.getPlayer1());
                // After player 1's death the run starts over, so this kill adds only 100: 300 +
                // 100 = 400. It is the last of the three enemies, and the level goes from 1 to 11.
                destroy(model.getTargetShip());
                Assert.Equal(400, model.getPlayer1Points());
                Assert.Equal("Advanced to Next Level!", UWB_Utility.mEchoTextBox.Text);
                Assert.Equal(11, model.getLevelOfDifficulty());
            }
        }

        [Fact]
        public void TheSecondDeathEndsTheGameOrInTwoPlayerModeGivesPlayerTwoTheWin()
        {
            using (new LastStarFighter())
            {
                Model model = Program.getModel();
                // One player starts with two lives, so the first death leaves the game running and
                // the second ends it.
                destroy(model.getPlayer1());
                Assert.True(model.gameHasBegun());
                destroy(model.getPlayer1());
                Assert.False(model.gameHasBegun());
                Assert.Equal("Game Over!", UWB_Utility.mEchoTextBox.Text);

                // The change to two players takes effect through restartGameplay. Player 1 then
                // loses both lives again.
                model.setNumberPlayers(2);
                model.restartGameplay();
                destroy(model.getPlayer1());
                destroy(model.getPlayer1());
                Assert.False(model.gameHasBegun());
                Assert.Equal("Player 2 Wins!", UWB_Utility.mEchoTextBox.Text);
            }
        }

        [Fact]
        public void AnEnemyTurnsAsideFromTheSunTowardsItsOpponentAndStartsFromRest()
        {
            using (new LastStarFighter())
            {
                Model model = Program.getModel();
                StarShip enemy = model.getTargetShip();
                // at rest, far from its opponent and clear of the sun
                enemy.getXFormInfo().setTranslation(new Vector3(250, 120, 0));
                enemy.setVelocity(Vector3.Zero);
                model.getPlayer1().getXFormInfo().setTranslation(new Vector3(-250, -120, 0));
                // A zero velocity gives NaN components if it is normalised. The position must
                // still be a number after one step from rest, and the ship must begin to move.
                enemy.update(0.01f, true);
                Assert.False(float.IsNaN(enemy.getXFormInfo().getTranslation().X));
                Assert.True(enemy.getVelocity().Length() > 0);

                // heading into the sun with its opponent off to one side
                UWB_BoundingSphere sun = model.getSolar().getBoundingSphere();
                // The enemy is five units outside the sun's radius on its +X side, at rotation 0,
                // moving at 20 on -X straight toward the sun's centre.
                Vector3 edge = sun.getCenter() + new Vector3(sun.getRadius() + 5, 0, 0);
                enemy.getXFormInfo().setTranslation(edge);
                enemy.getXFormInfo().setRotationDegrees(0f);
                enemy.setVelocity(new Vector3(-20, 0, 0));
                model.getPlayer1().getXFormInfo().setTranslation(edge + new Vector3(0, 120, 0));
                enemy.update(0.01f, true);
                Vector3 velocity = enemy.getVelocity();
                // Player 1 is 120 units up, so after one 0.01-second step the velocity must point
                // more along Y than along X.
                Assert.True(velocity.Y > System.Math.Abs(velocity.X));
            }
        }

        [Fact]
        public void AStationStartsWithItsStrengthAndExplodesBelowOneHealth()
        {
            using (new LastStarFighter())
            {
                // With 10 health to start, 9 damage leaves 1, which is not below one. A further
                // 0.5 leaves 0.5, and the station explodes. Both hits land on the same station, so
                // the damage adds up.
                Station station = new Station(4, 10f);
                station.setRotation(17);
                Assert.False(hitAtOrigin(station, 9f));
                Assert.True(hitAtOrigin(station, 0.5f));
            }
        }

        // One bolt of this damage at the origin, through interactAll as the solar system runs it.
        private static bool hitAtOrigin(Planet planet, float damage)
        {
            UWB_XNADrawHelper helper = new UWB_XNADrawHelper();
            helper.initializeModelTransform();
            UWB_PrimitiveList bolts = new UWB_PrimitiveList();
            Blaster bolt = new Blaster(Vector3.Zero, 2f, 1f);
            bolt.setDamage(damage);
            bolts.append(bolt);
            // Only the bolt list holds anything. The second list and the ship array are empty, so
            // the result depends on the bolt alone.
            planet.interactAll(helper, bolts, new UWB_PrimitiveList(), new UWB_Array<StarShip>(), Program.getModel().getPlayer1(), 0f);
            return planet.isDead();
        }
    }
}
