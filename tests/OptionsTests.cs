/*
 * These tests work the LastStarFighter window's controls directly: the player-count, ship-type and
 * bounds lists, the enemies and level spinners, setShipColor, and the pause, restartLevel, newGame
 * and tick handlers. They then read the static Model and the stats text boxes. tick refreshes the
 * stats text and, when the game is not paused, moves the ships, so several checks call it before
 * reading text. Two helpers read what the model keeps: the flat colour of a ship's first hull
 * primitive and, by reflection, the private mOppShip field. Kills and deaths come from
 * ModelTests.destroy.
 */
using System;
using Microsoft.Xna.Framework;
using UWBGL_XNA_Lib13;
using Xunit;

namespace LastStarFighter.Tests
{
    // Each control is set as a player sets it, so its own handler runs.
    public class OptionsTests
    {
        private static Microsoft.Xna.Framework.Graphics.Color hullColor(StarShip ship)
        {
            // The hull is taken as primitive 0 of the ship's primitive list. The cast throws if a
            // ship's primitive is not a UWB_PrimitiveList.
            return ((UWB_PrimitiveList)ship.getPrimitive()).primitiveAt(0).getFlatColor();
        }

        // The ship that this ship's missiles home on, and that its AI flies at.
        private static StarShip opponent(StarShip ship)
        {
            // GetField finds the field by name on StarShip itself. If the field is renamed or
            // moved to a base class, GetField returns null and this line throws.
            return (StarShip)typeof(StarShip).GetField("mOppShip", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(ship);
        }

        [Fact]
        public void TwoPlayersPutPlayerTwosShipOnTheFieldAndItsStatsCount()
        {
            using (LastStarFighter window = new LastStarFighter())
            {
                Model model = Program.getModel();
                // Player 2 exists only once the player count is set to two, at index 1. Player 2's
                // ship list is enabled at the same time.
                Assert.Null(model.getPlayer2());
                window.mPlayers.SelectedIndex = 1;
                Assert.NotNull(model.getPlayer2());
                Assert.True(window.mPlayer2Ship.Enabled);
                // The stats text is written by tick, not by the count change, and player 2 starts
                // with two lives.
                window.tick(null, EventArgs.Empty);
                Assert.Contains("Lives: 2", window.mPlayer2Stats.Text);

                // one player shows no player 2 stats; two again show them at the next refresh
                window.mPlayers.SelectedIndex = 0;
                window.tick(null, EventArgs.Empty);
                Assert.Equal("", window.mPlayer2Stats.Text);
                window.mPlayers.SelectedIndex = 1;
                window.tick(null, EventArgs.Empty);
                Assert.Contains("Lives: 2", window.mPlayer2Stats.Text);

                // a destroyed player 2 is a death for player 2 and a kill for player 1
                ModelTests.destroy(model.getPlayer2());
                window.tick(null, EventArgs.Empty);
                Assert.Contains("Deaths: 1", window.mPlayer2Stats.Text);
                // The -1 starting values tell a ref the call wrote apart from one it left alone.
                int lives = -1, deaths = -1, kills = -1, missiles = -1;
                // Player 1's kill count becomes 1 because player 2 was destroyed.
                model.shouldUpdatePlayerOne(ref lives, ref deaths, ref kills, ref missiles);
                Assert.Equal(1, kills);
            }
        }

        [Fact]
        public void PlayerOnesShipTypeAndColourShowAtOnce()
        {
            using (LastStarFighter window = new LastStarFighter())
            {
                Model model = Program.getModel();
                // Index 1 of the ship list is the bird wing, and the change shows in the model at
                // once, with no tick.
                window.mPlayer1Ship.SelectedIndex = 1;
                Assert.IsType<PrimitiveBirdWing>(model.getPlayer1().getPrimitive());
                window.setShipColor(1, System.Drawing.Color.Blue);
                // Blue arrives on the hull's flat colour as bytes 0, 0, 255.
                Assert.Equal(new Microsoft.Xna.Framework.Graphics.Color(0, 0, 255), hullColor(model.getPlayer1()));

                // while paused, against the second of two enemies: the new ship keeps the target
                // and every enemy flies at it
                model.setNumberAIShips(2);
                model.restartModel();
                // selectNextShip moves the target off the first enemy before the game is paused
                // and player 1's ship is swapped.
                model.selectNextShip();
                window.pause(null, EventArgs.Empty);
                window.mPlayer1Ship.SelectedIndex = 2;
                // The new ship must fight the current target, and the target must fight it back.
                Assert.Same(model.getTargetShip(), opponent(model.getPlayer1()));
                Assert.Same(model.getPlayer1(), opponent(model.getTargetShip()));
                // The other enemy, once it is the target, also flies at the new ship.
                model.selectNextShip();
                Assert.Same(model.getPlayer1(), opponent(model.getTargetShip()));
            }
        }

        [Fact]
        public void PlayerTwosShipTypeAndColourActOnTheShipItFlies()
        {
            using (LastStarFighter window = new LastStarFighter())
            {
                Model model = Program.getModel();
                window.mPlayers.SelectedIndex = 1;
                window.mPlayer2Ship.SelectedIndex = 2;
                // Index 2 of player 2's list is the V wing. With two players, the model's target
                // is player 2 itself.
                Assert.IsType<PrimitiveVWing>(model.getPlayer2().getPrimitive());
                Assert.Same(model.getPlayer2(), model.getTargetShip());
                window.setShipColor(2, System.Drawing.Color.Lime);
                // Lime arrives as 0, 255, 0.
                Assert.Equal(new Microsoft.Xna.Framework.Graphics.Color(0, 255, 0), hullColor(model.getPlayer2()));

                // while paused too, the two ships fly at each other
                window.pause(null, EventArgs.Empty);
                // Swapping player 2's ship while paused must still leave the two ships aimed at
                // each other.
                window.mPlayer2Ship.SelectedIndex = 0;
                Assert.Same(model.getPlayer2(), opponent(model.getPlayer1()));
                Assert.Same(model.getPlayer1(), opponent(model.getPlayer2()));
            }
        }

        [Fact]
        public void WorldBoundsScrollTheViewWrapOrStopTheShip()
        {
            using (LastStarFighter window = new LastStarFighter())
            {
                Model model = Program.getModel();
                StarShip player = model.getPlayer1();
                player.setVelocity(Vector3.Zero);

                // Index 0 scrolls. The view reaches 300 and 150 either way of its centre, as the
                // checks at the end show. A ship at Y 160 is 10 past the top, so drawing moves the
                // view centre up to Y 10 and puts the ship on its top edge.
                window.mBounds.SelectedIndex = 0;
                player.getXFormInfo().setTranslation(new Vector3(0, 160, 0));
                model.drawModel();
                Assert.Equal(10f, model.getGameViewBounds().getCenter().Y);

                // Index 2 wraps: a ship above the top comes back on the negative side after one
                // update.
                window.mBounds.SelectedIndex = 2;
                model.updateSimulation();
                Assert.True(player.getXFormInfo().getTranslation().Y < 0);

                // Index 1 is Bounded: a still ship at Y 145 is pulled back to 140, ten units
                // inside the top edge at 150. The last argument rounds both values to whole units.
                window.mBounds.SelectedIndex = 1;
                player.setVelocity(Vector3.Zero);
                player.getXFormInfo().setTranslation(new Vector3(0, 145, 0));
                model.updateSimulation();
                Assert.Equal(140f, player.getXFormInfo().getTranslation().Y, 0);

                // scrolling moves the view alone; Bounded puts it back on the world
                window.mBounds.SelectedIndex = 0;
                player.getXFormInfo().setTranslation(new Vector3(0, 160, 0));
                model.drawModel();
                // Switching back to Bounded, with no draw or update, returns the view to the
                // world's bounds of -300 to 300 by -150 to 150.
                window.mBounds.SelectedIndex = 1;
                Assert.Equal(new Vector3(-300, -150, 0), model.getGameViewBounds().getMin());
                Assert.Equal(new Vector3(300, 150, 0), model.getGameViewBounds().getMax());
                Assert.Equal(new Vector3(-300, -150, 0), model.getWorldBounds().getMin());
                Assert.Equal(new Vector3(300, 150, 0), model.getWorldBounds().getMax());
            }
        }

        [Fact]
        public void RestartLevelBringsTheChosenEnemiesAndLevelAndKeepsLives()
        {
            using (LastStarFighter window = new LastStarFighter())
            {
                Model model = Program.getModel();
                // One death leaves player 1 a single life, which the level restart keeps.
                ModelTests.destroy(model.getPlayer1());
                window.mEnemies.Value = 3;
                window.mLevel.Value = 21;
                // Setting the spinners changes nothing by itself: the count still shows the one
                // enemy of the opening game.
                Assert.Equal(1, model.getShipsLeft());

                // restartLevel takes up the spinners: three enemies and difficulty 21.
                window.restartLevel(null, EventArgs.Empty);
                Assert.Equal(3, model.getShipsLeft());
                Assert.Equal(21, model.getLevelOfDifficulty());
                int lives = -1, deaths = -1, kills = -1, missiles = -1;
                model.shouldUpdatePlayerOne(ref lives, ref deaths, ref kills, ref missiles);
                Assert.Equal(1, lives);
            }
        }

        [Fact]
        public void NewGameResetsLivesPointsAndEnemies()
        {
            using (LastStarFighter window = new LastStarFighter())
            {
                Model model = Program.getModel();
                // The target and player 1 both die first, so the new game has points, a death and
                // a changed spinner to undo.
                ModelTests.destroy(model.getTargetShip());
                ModelTests.destroy(model.getPlayer1());
                window.mEnemies.Value = 3;

                // newGame brings lives back to 2 and points to 0, and sets the enemies spinner
                // back to 1 along with its single enemy.
                window.newGame(null, EventArgs.Empty);
                int lives = -1, deaths = -1, kills = -1, missiles = -1;
                model.shouldUpdatePlayerOne(ref lives, ref deaths, ref kills, ref missiles);
                Assert.Equal(2, lives);
                Assert.Equal(0, model.getPlayer1Points());
                Assert.Equal(1, model.getShipsLeft());
                Assert.Equal(1, window.mEnemies.Value);
            }
        }

        [Fact]
        public void PauseStopsTheGameAndResumesIt()
        {
            using (LastStarFighter window = new LastStarFighter())
            {
                Model model = Program.getModel();
                StarShip player = model.getPlayer1();
                // A velocity of 100 along X would move the ship on any running tick. While the
                // game is paused, its X must not change.
                player.setVelocity(new Vector3(100, 0, 0));
                window.pause(null, EventArgs.Empty);
                Assert.Equal("Game Paused", UWB_Utility.mEchoTextBox.Text);
                float x = player.getXFormInfo().getTranslation().X;
                window.tick(null, EventArgs.Empty);
                Assert.Equal(x, player.getXFormInfo().getTranslation().X);

                // A second pause resumes, and the game that began is still running.
                window.pause(null, EventArgs.Empty);
                Assert.Equal("Game Resumed", UWB_Utility.mEchoTextBox.Text);
                Assert.True(model.gameHasBegun());
            }
        }
    }
}
