/*
 * Maps two gamepads onto the game model each frame. Pad one drives the model's player-1 ship and
 * pad two drives the target ship. Held inputs (fire, triggers, stick) are read as levels. Other
 * buttons act once per press, by comparing the stored previous state with a fresh read. A pad only
 * counts as connected after checkConnections sees it, so checkConnections must run before polling
 * takes effect.
 */
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework;

namespace LastStarFighter
{
    public class Controller
    {
        /// <summary>
        /// The last state read for each pad. The press checks compare against these, so they must
        /// hold the previous frame.
        /// </summary>
        private GamePadState mPlayer1;
        private GamePadState mPlayer2; 

        /// <summary>
        /// These flags change only in checkConnections. A pad plugged in later is ignored until
        /// that runs again.
        /// </summary>
        private bool mP1Connected;
        private bool mP2Connected;

        public Controller()
        {
            mPlayer1 = GamePad.GetState(PlayerIndex.One);
            mPlayer2 = GamePad.GetState(PlayerIndex.Two);
            checkConnections();
        }
        public void checkConnections()
        {
            // Reads the pads afresh, so a pad plugged in since the last check is found and polled.
            mPlayer1 = GamePad.GetState(PlayerIndex.One);
            mP1Connected = mPlayer1.IsConnected;

            mPlayer2 = GamePad.GetState(PlayerIndex.Two);
            mP2Connected = mPlayer2.IsConnected;
            
        }

        public void pollPlayer1()
        {
            if (mP1Connected)
            {
                GamePadState state = GamePad.GetState(PlayerIndex.One);
                // Fire stays set for as long as X is held, not just on the press.
                Program.getModel().setPlayer1Fire(state.Buttons.X == ButtonState.Pressed);
                Program.getModel().getPlayer1().setIsAccel(state.Triggers.Right > 0);
                // Any pull of the left trigger slows the ship on every poll while it is held.
                if (state.Triggers.Left > 0)
                    Program.getModel().getPlayer1().reduceSpeed();
                // The stick's X runs from -1 to 1 and is passed on unscaled.
                Program.getModel().getPlayer1().setTurning(state.ThumbSticks.Left.X);
                // The ship changes only on the frame Y goes from released to pressed, so holding Y
                // does not cycle through ships.
                if (mPlayer1.Buttons.Y == ButtonState.Released)
                {
                    if (state.Buttons.Y == ButtonState.Pressed)
                        Program.getModel().selectNextShip();
                }
                if (mPlayer1.Buttons.B == ButtonState.Released && state.Buttons.B == ButtonState.Pressed)
                {
                    Program.getModel().getPlayer1().getMissileFire(false);
                }
                if (mPlayer1.Buttons.Start == ButtonState.Released && state.Buttons.Start == ButtonState.Pressed)
                {
                    Program.getModel().togglePause();
                }
                if (mPlayer1.Buttons.LeftShoulder == ButtonState.Released && state.Buttons.LeftShoulder == ButtonState.Pressed)
                {
                    // Dividing by 1.5 and later multiplying by 1.5 restore the size: a width of
                    // 300 goes to 200 and back to 300.
                    PlayerViewHandler.mSubWindow1.setHeight(PlayerViewHandler.mSubWindow1.height() / 1.5f);
                    PlayerViewHandler.mSubWindow1.setWidth(PlayerViewHandler.mSubWindow1.width() / 1.5f);
                }
                if (mPlayer1.Buttons.RightShoulder == ButtonState.Released && state.Buttons.RightShoulder == ButtonState.Pressed)
                {
                    PlayerViewHandler.mSubWindow1.setHeight(PlayerViewHandler.mSubWindow1.height() * 1.5f);
                    PlayerViewHandler.mSubWindow1.setWidth(PlayerViewHandler.mSubWindow1.width() * 1.5f);
                }
                // The state is saved only after every comparison. Saving it earlier would make
                // each press check compare a state with itself.
                mPlayer1 = state; // save the new state
            }
        }
        /// <summary>
        /// Mirrors pollPlayer1 for the target ship, without the Y ship selection.
        /// </summary>
        public void pollPlayer2()
        {
            if (mP2Connected)
            {
                GamePadState state = GamePad.GetState(PlayerIndex.Two);
                Program.getModel().setPlayer2Fire(state.Buttons.X == ButtonState.Pressed);
                Program.getModel().getTargetShip().setIsAccel(state.Triggers.Right > 0);
                if (state.Triggers.Left > 0)
                    Program.getModel().getTargetShip().reduceSpeed();
                Program.getModel().getTargetShip().setTurning(state.ThumbSticks.Left.X);
                
                if (mPlayer2.Buttons.B == ButtonState.Released && state.Buttons.B == ButtonState.Pressed)
                {
                    Program.getModel().getTargetShip().getMissileFire(false);
                }
                if (mPlayer2.Buttons.Start == ButtonState.Released && state.Buttons.Start == ButtonState.Pressed)
                {
                    Program.getModel().togglePause();
                }
                if (mPlayer2.Buttons.LeftShoulder == ButtonState.Released && state.Buttons.LeftShoulder == ButtonState.Pressed)
                {
                    PlayerViewHandler.mSubWindow2.setHeight(PlayerViewHandler.mSubWindow2.height() / 1.5f);
                    PlayerViewHandler.mSubWindow2.setWidth(PlayerViewHandler.mSubWindow2.width() / 1.5f);
                }
                if (mPlayer2.Buttons.RightShoulder == ButtonState.Released && state.Buttons.RightShoulder == ButtonState.Pressed)
                {
                    PlayerViewHandler.mSubWindow2.setHeight(PlayerViewHandler.mSubWindow2.height() * 1.5f);
                    PlayerViewHandler.mSubWindow2.setWidth(PlayerViewHandler.mSubWindow2.width() * 1.5f);
                }
                mPlayer2 = state; // save the new state
            }
        }
    }
}
