/*
 * Builds the LastStarFighter window inside a using block, fetches the game Model through
 * Program.getModel, and drives the game by calling tick and gameKey directly. Each check reads
 * player 1's StarShip, the blaster fire count, the target ship or the player view's sub-window
 * width back from that model. The pad test feeds input through GamePad.setState and resets the pad
 * state in finally, so later tests start with no pad connected.
 */
using System;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Xunit;
using ButtonState = Microsoft.Xna.Framework.Input.ButtonState;

namespace LastStarFighter.Tests
{
    public class WindowTests
    {
        [Fact]
        public void OpeningTheWindowStartsAGameThatATickAdvances()
        {
            using (LastStarFighter window = new LastStarFighter())
            {
                Model model = Program.getModel();
                Assert.True(model.gameHasBegun());
                StarShip player = model.getPlayer1();
                player.setVelocity(new Vector3(100, 0, 0));
                float before = player.getXFormInfo().getTranslation().X;
                Thread.Sleep(20);
                // The null sender and empty args are enough to advance the game one step outside
                // any timer.
                window.tick(null, EventArgs.Empty);
                Assert.True(player.getXFormInfo().getTranslation().X > before);
            }
        }

        [Fact]
        public void KeysTurnAndFireTheShipUntilReleased()
        {
            using (LastStarFighter window = new LastStarFighter())
            {
                Model model = Program.getModel();
                StarShip player = model.getPlayer1();
                float heading = player.getXFormInfo().getRotationInDegrees();
                int fired = model.getNumBlasterFire();

                // gameKey reports whether the game handles the key, which is why Z below returns
                // false.
                Assert.True(window.gameKey(Keys.Left, true));
                Assert.True(window.gameKey(Keys.Space, true));
                // One tick with Left and Space held both turns the ship and fires a single blaster
                // shot.
                window.tick(null, EventArgs.Empty);
                Assert.True(player.getXFormInfo().getRotationInDegrees() > heading);
                Assert.Equal(fired + 1, model.getNumBlasterFire());

                // Once Space is released, the next tick adds no shot, so firing depends on the key
                // being held.
                window.gameKey(Keys.Space, false);
                window.tick(null, EventArgs.Empty);
                Assert.Equal(fired + 1, model.getNumBlasterFire());
                Assert.False(window.gameKey(Keys.Z, true));
            }
        }

        [Fact]
        public void TabMovesTheTargetToTheNextEnemy()
        {
            using (LastStarFighter window = new LastStarFighter())
            {
                Model model = Program.getModel();
                model.setNumberAIShips(2);
                // restartModel comes after setNumberAIShips so that the game starts again with two
                // enemy ships.
                model.restartModel();
                StarShip first = model.getTargetShip();
                window.gameKey(Keys.Tab, true);
                Assert.NotSame(first, model.getTargetShip());
                // With two enemies, a second Tab wraps round to the first target again.
                window.gameKey(Keys.Tab, true);
                Assert.Same(first, model.getTargetShip());
            }
        }

        [Fact]
        public void APluggedInPadFiresAndZoomsPlayerOnesView()
        {
            GamePadState pad = new GamePadState();
            pad.IsConnected = true;
            GamePad.setState(PlayerIndex.One, pad);
            try
            {
                using (LastStarFighter window = new LastStarFighter())
                {
                    Model model = Program.getModel();
                    int fired = model.getNumBlasterFire();
                    float width = PlayerViewHandler.mSubWindow1.width();
                    // The X button fires like Space, and LeftShoulder divides the view's width by
                    // 1.5.
                    pad.Buttons.X = ButtonState.Pressed;
                    pad.Buttons.LeftShoulder = ButtonState.Pressed;
                    GamePad.setState(PlayerIndex.One, pad);
                    window.tick(null, EventArgs.Empty);
                    Assert.Equal(fired + 1, model.getNumBlasterFire());
                    Assert.Equal(width / 1.5f, PlayerViewHandler.mSubWindow1.width());

                    // a pad plugged in after the start is polled once the connections are checked
                    GamePad.setState(PlayerIndex.One, new GamePadState());
                    // This Controller is created while no pad is connected, so it only finds the
                    // pad through checkConnections.
                    Controller controller = new Controller();
                    GamePad.setState(PlayerIndex.One, pad);
                    controller.checkConnections();
                    pad.Buttons.RightShoulder = ButtonState.Pressed;
                    GamePad.setState(PlayerIndex.One, pad);
                    controller.pollPlayer1();
                    // RightShoulder undoes the 1.5 zoom, and the width is compared to three
                    // decimal places because the float divide and multiply need not give back the
                    // exact start value.
                    Assert.Equal(width, PlayerViewHandler.mSubWindow1.width(), 3);
                }
            }
            finally
            {
                GamePad.setState(PlayerIndex.One, new GamePadState());
            }
        }
    }
}
