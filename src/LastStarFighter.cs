/*
 * Builds the game window, links its controls to the shared model from Program.getModel(), and
 * drives the game loop from a UI timer. Option handlers write straight into the model, and newGame
 * copies the model's ship count and level back into their number boxes. Every 30 ms, tick polls
 * both pads, advances the simulation once the game has begun, repaints the three views and
 * refreshes the stats labels. Key presses arrive through ProcessCmdKey and releases through
 * keyReleased, and both go through gameKey. The window and the views all reach the same model, so
 * there is no other state to keep in step.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using UWBGL_XNA_Lib13;

namespace LastStarFighter
{
    /// <summary>
    /// The main window: the game view, the two player views, the status box and the stats. A
    /// timer polls the pads, advances the model and repaints; the keyboard flies both ships.
    /// </summary>
    public class LastStarFighter : Form
    {
        /// <summary>
        /// Polled for both pads on every tick, before the simulation step, so pad input takes
        /// effect in the same tick.
        /// </summary>
        private Controller mController;
        private Timer mTimer;
        private PlayerViewHandler mGameView;
        private Label mPlayer1Stats;
        internal Label mPlayer2Stats;
        private Label mGameStats;

        internal ComboBox mPlayers;
        internal ComboBox mPlayer1Ship;
        internal ComboBox mPlayer2Ship;
        internal Button mPlayer2Color;
        internal ComboBox mBounds;
        internal NumericUpDown mEnemies;
        internal NumericUpDown mLevel;

        /// <summary>
        /// Kept copies of each player's shown stats, which the model's shouldUpdatePlayer methods
        /// compare and overwrite. Lives start at -1, the same value playersChanged puts back for
        /// player 2.
        /// </summary>
        private int mP1Lives = -1, mP1Deaths, mP1Kills, mP1MissilesLeft;
        private int mP2Lives = -1, mP2Deaths, mP2Kills, mP2MissilesLeft;

        public LastStarFighter()
        {
            Text = "Last Star Fighter";
            ClientSize = new Size(1080, 660);
            // With KeyPreview the form's KeyUp handler runs before the focused control's, so
            // releases reach gameKey even while a combo box has focus.
            KeyPreview = true;
            KeyUp += keyReleased;

            // The game view's zero width and height are only placeholders, because drawView
            // replaces them with the model's game view bounds on every paint.
            mGameView = new PlayerViewHandler(0, 0, 0);
            mGameView.SetBounds(10, 10, 800, 400);
            // Each sub view shows 120 x 80 world units in 250 x 160 pixels, about 2.08 pixels per
            // unit across and 2 down. They live in static fields, so the view code can reach them.
            PlayerViewHandler.mSubWindow1 = new PlayerViewHandler(1, 120, 80);
            PlayerViewHandler.mSubWindow1.SetBounds(820, 10, 250, 160);
            PlayerViewHandler.mSubWindow2 = new PlayerViewHandler(2, 120, 80);
            PlayerViewHandler.mSubWindow2.SetBounds(820, 180, 250, 160);
            TextBox echo = new TextBox();
            echo.ReadOnly = true;
            echo.SetBounds(10, 420, 800, 20);
            UWB_Utility.mEchoTextBox = echo;
            mPlayer1Stats = addLabel(10, 450);
            mPlayer2Stats = addLabel(200, 450);
            mGameStats = addLabel(390, 450);
            Controls.AddRange(new Control[] { mGameView, PlayerViewHandler.mSubWindow1, PlayerViewHandler.mSubWindow2, echo });

            // Row indices place each option down the right-hand column, as addOption works out.
            mPlayers = addChoice("Players", 0, 0, playersChanged, "1", "2");
            mPlayer1Ship = addChoice("Player 1 ship", 1, 0, shipChanged, "Classic", "Bird Wing", "V-Wing");
            // The 0, 0 position is a placeholder, because addOption moves the button into its row.
            addOption("Player 1 colour", 2, addButton("Choose...", 0, 0, chooseColor));
            mPlayer2Ship = addChoice("Player 2 ship", 3, 0, shipChanged, "Classic", "Bird Wing", "V-Wing");
            mPlayer2Color = addButton("Choose...", 0, 0, chooseColor);
            addOption("Player 2 colour", 4, mPlayer2Color);
            // The game starts with one player, matching mPlayers' first item, so player 2's ship
            // and colour stay off until two players are picked.
            mPlayer2Ship.Enabled = mPlayer2Color.Enabled = false;
            mBounds = addChoice("World bounds", 5, 1, boundsChanged, "Scrolling", "Bounded", "Wrapped");
            // The number boxes must exist before newGame runs below, because newGame writes into
            // them. Their ranges are 1 to 4 enemies and 1 to 100 levels.
            mEnemies = addNumber("Enemy ships (on Restart level)", 6, 4, enemiesChanged);
            mLevel = addNumber("Level (on Restart level)", 7, 100, levelChanged);
            addButton("New game", 820, 600, newGame);
            addButton("Restart level", 905, 600, restartLevel);
            addButton("Pause", 990, 600, pause);

            // setNumberPlayers(1) matches the "1" selected in mPlayers, whose handler has not
            // fired at this point. newGame then starts play and fills the number boxes.
            mController = new Controller();
            Program.getModel().setNumberPlayers(1);
            newGame(null, EventArgs.Empty);

            mTimer = new Timer();
            // A Windows Forms timer ticks on the UI thread, so tick never runs at the same time as
            // the key or control handlers. A 30 ms interval gives about 33 frames per second.
            mTimer.Interval = 30;
            mTimer.Tick += tick;
            mTimer.Start();
        }

        private Label addLabel(int x, int y)
        {
            Label label = new Label();
            label.SetBounds(x, y, 185, 150);
            Controls.Add(label);
            return label;
        }

        private void addOption(string text, int row, Control control)
        {
            Label label = new Label();
            label.Text = text;
            // Rows are 31 pixels apart, with the control 2 pixels above its label. For example,
            // row 7 puts the label at y = 569 and the control at 567, just above the buttons at
            // 600.
            label.SetBounds(820, 352 + row * 31, 140, 30);
            control.SetBounds(965, 350 + row * 31, 105, 24);
            Controls.Add(label);
            Controls.Add(control);
        }

        private ComboBox addChoice(string text, int row, int selected, EventHandler changed, params string[] items)
        {
            ComboBox choice = new ComboBox();
            choice.DropDownStyle = ComboBoxStyle.DropDownList;
            choice.Items.AddRange(items);
            // The selection is set before the handler is attached, so building the form fires no
            // handler. playersChanged, for example, would otherwise run before mPlayer2Ship
            // exists. For the same reason the "Bounded" start of mBounds never reaches
            // setWorldBounds until the user changes it.
            choice.SelectedIndex = selected;
            choice.SelectedIndexChanged += changed;
            addOption(text, row, choice);
            return choice;
        }

        private NumericUpDown addNumber(string text, int row, int maximum, EventHandler changed)
        {
            NumericUpDown number = new NumericUpDown();
            // A new NumericUpDown starts at 0, so setting Minimum to 1 lifts its value to 1.
            // ValueChanged is attached afterwards, so that change reaches no handler.
            number.Minimum = 1;
            number.Maximum = maximum;
            number.ValueChanged += changed;
            addOption(text, row, number);
            return number;
        }

        private Button addButton(string text, int x, int y, EventHandler click)
        {
            Button button = new Button();
            button.Text = text;
            button.SetBounds(x, y, 80, 26);
            button.Click += click;
            Controls.Add(button);
            return button;
        }

        // A new game with one or two players; player 2's ship, colour and stats act only with two.
        private void playersChanged(object sender, EventArgs e)
        {
            // Index 0 means one player and index 1 means two.
            Program.getModel().setNumberPlayers(mPlayers.SelectedIndex + 1);
            mPlayer2Ship.Enabled = mPlayer2Color.Enabled = (mPlayers.SelectedIndex == 1);
            // Clears player 2's stats and forgets the kept values, so that with two players the
            // next refresh shows them again.
            mPlayer2Stats.Text = "";
            mP2Lives = -1;
            newGame(sender, e);
        }

        private void shipChanged(object sender, EventArgs e)
        {
            // The index follows the item order: 0 is Classic, 1 is Bird Wing, 2 is V-Wing.
            if (sender == mPlayer1Ship)
                Program.getModel().setPlayer1ShipType(mPlayer1Ship.SelectedIndex);
            else
                Program.getModel().setPlayer2ShipType(mPlayer2Ship.SelectedIndex);
        }

        private void chooseColor(object sender, EventArgs e)
        {
            using (ColorDialog dialog = new ColorDialog())
            {
                // Player 1's button is kept in no field, so any sender other than mPlayer2Color
                // colours player 1.
                if (dialog.ShowDialog(this) == DialogResult.OK)
                    setShipColor(sender == mPlayer2Color ? 2 : 1, dialog.Color);
            }
        }

        internal void setShipColor(int player, System.Drawing.Color color)
        {
            // Only red, green and blue are copied, and the XNA three-component constructor makes
            // the colour opaque.
            Microsoft.Xna.Framework.Graphics.Color shipColor = new Microsoft.Xna.Framework.Graphics.Color(color.R, color.G, color.B);
            // Any player number other than 1 sets player 2's colour.
            if (player == 1)
                Program.getModel().setPlayer1ShipColor(shipColor);
            else
                Program.getModel().setPlayer2ShipColor(shipColor);
        }

        private void boundsChanged(object sender, EventArgs e)
        {
            // The index follows the item order: 0 is Scrolling, 1 is Bounded, 2 is Wrapped.
            Program.getModel().setWorldBounds(mBounds.SelectedIndex);
        }

        // Both take effect when the level restarts; a new game sets them back.
        private void enemiesChanged(object sender, EventArgs e)
        {
            Program.getModel().setNumberAIShips((int)mEnemies.Value);
        }

        private void levelChanged(object sender, EventArgs e)
        {
            Program.getModel().setP1LevelValue((int)mLevel.Value);
        }

        internal void restartLevel(object sender, EventArgs e)
        {
            // The model restarts first and the stopwatch is reset afterwards. Enemy and level
            // values written earlier by the number boxes apply from this point.
            Program.getModel().restartModel();
            Program.getModel().resetStopWatch();
        }

        internal void pause(object sender, EventArgs e)
        {
            Program.getModel().togglePause();
        }

        internal void newGame(object sender, EventArgs e)
        {
            Program.getModel().restartGameplay();
            Program.getModel().resetStopWatch();
            // These must lie within the boxes' ranges (1 to 4 and 1 to 100), or the Value setter
            // throws. A changed value fires enemiesChanged or levelChanged, which write the same
            // number back into the model.
            mEnemies.Value = Program.getModel().getNumberOfShips();
            mLevel.Value = Program.getModel().getLevelOfDifficulty();
        }

        internal void tick(object sender, EventArgs e)
        {
            Model model = Program.getModel();
            // Pads are polled and views repainted even before the game begins. Only the simulation
            // step waits for gameHasBegun.
            mController.pollPlayer1();
            mController.pollPlayer2();
            if (model.gameHasBegun())
                model.updateSimulation();
            mGameView.Invalidate();
            PlayerViewHandler.mSubWindow1.Invalidate();
            PlayerViewHandler.mSubWindow2.Invalidate();
            updateStats();
        }

        private void updateStats()
        {
            Model model = Program.getModel();
            // A label is rewritten only when the model reports a change, and the model refreshes
            // the kept values through the refs. The game stats below are rebuilt on every tick.
            if (model.shouldUpdatePlayerOne(ref mP1Lives, ref mP1Deaths, ref mP1Kills, ref mP1MissilesLeft))
                mPlayer1Stats.Text = playerStats(1, mP1Lives, mP1Deaths, mP1Kills, mP1MissilesLeft);
            if (model.shouldUpdatePlayerTwo(ref mP2Lives, ref mP2Deaths, ref mP2Kills, ref mP2MissilesLeft))
                mPlayer2Stats.Text = playerStats(2, mP2Lives, mP2Deaths, mP2Kills, mP2MissilesLeft);
            // Points always come from player 1.
            mGameStats.Text = String.Format("Ships destroyed: {0}\nBlasters fired: {1}\nMissiles fired: {2}\nShips left: {3}\nPoints: {4}\nNumber of ships: {5}\nLevel: {6}",
                model.getNumShipsDestroyed(), model.getNumBlasterFire(), model.getNumMissileFire(), model.getShipsLeft(),
                model.getPlayer1Points(), model.getNumberOfShips(), model.getLevelOfDifficulty());
        }

        private static string playerStats(int player, int lives, int deaths, int kills, int missilesLeft)
        {
            return String.Format("Player {0}\nLives: {1}\nDeaths: {2}\nKills: {3}\nMissiles left: {4}", player, lives, deaths, kills, missilesLeft);
        }

        // Arrows, Tab and Space reach the game here before any control can take them.
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // Returning true stops the key here, so arrows, Tab and Space never move focus or
            // change a combo box. keyData carries modifiers, so Shift+Tab matches no case and goes
            // to the base handler. Key auto-repeat calls this again and again, so holding Tab
            // steps through targets at the repeat rate.
            return gameKey(keyData, true) || base.ProcessCmdKey(ref msg, keyData);
        }

        private void keyReleased(object sender, KeyEventArgs e)
        {
            // KeyCode drops modifiers, so a key pressed with Shift held is never pressed in the
            // game, yet its release still counts. For example, Up with Shift sets no acceleration,
            // but releasing Up clears it.
            e.Handled = gameKey(e.KeyCode, false);
        }

        // Player 1 flies with the arrows, Space and E, Tab picks the next target; player 2 flies
        // the ship the second pad drives with A, D, W, S, F and Q.
        internal bool gameKey(Keys key, bool pressed)
        {
            Model model = Program.getModel();
            // The second player's ship is the model's target ship, which can be null. Tab changes
            // which ship that is.
            StarShip player2 = model.getTargetShip();
            switch (key)
            {
                case Keys.Left:
                    // Turning is -1 for left, 1 for right and 0 for none. Releasing either arrow
                    // sets 0, so holding Left, pressing Right and then releasing Right leaves the
                    // ship not turning.
                    model.getPlayer1().setTurning(pressed ? -1 : 0);
                    break;
                case Keys.Right:
                    model.getPlayer1().setTurning(pressed ? 1 : 0);
                    break;
                case Keys.Up:
                    model.getPlayer1().setIsAccel(pressed);
                    break;
                case Keys.Down:
                    model.player1Reduce(pressed);
                    break;
                case Keys.Space:
                    model.setPlayer1Fire(pressed);
                    break;
                case Keys.E:
                    model.setPlayer1Missile(pressed);
                    break;
                case Keys.Tab:
                    // Only the press selects the next target; releasing Tab does nothing.
                    if (pressed)
                        model.selectNextShip();
                    break;
                case Keys.A:
                case Keys.D:
                    // With no target ship, A, D and W do nothing, yet they still count as handled
                    // and are swallowed.
                    if (player2 != null)
                        player2.setTurning(pressed ? (key == Keys.A ? -1 : 1) : 0);
                    break;
                case Keys.W:
                    if (player2 != null)
                        player2.setIsAccel(pressed);
                    break;
                case Keys.S:
                    model.player2Reduce(pressed);
                    break;
                case Keys.F:
                    model.setPlayer2Fire(pressed);
                    break;
                case Keys.Q:
                    model.setPlayer2Missile(pressed);
                    break;
                default:
                    // Keys not listed here go back to normal form and control handling.
                    return false;
            }
            return true;
        }
    }
}
