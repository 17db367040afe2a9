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
        private Controller mController;
        private Timer mTimer;
        private PlayerViewHandler mGameView;
        private Label mPlayer1Stats;
        private Label mPlayer2Stats;
        private Label mGameStats;

        private int mP1Lives = -1, mP1Deaths, mP1Kills, mP1MissilesLeft;
        private int mP2Lives = -1, mP2Deaths, mP2Kills, mP2MissilesLeft;

        public LastStarFighter()
        {
            Text = "Last Star Fighter";
            ClientSize = new Size(1080, 660);
            KeyPreview = true;
            KeyUp += keyReleased;

            mGameView = new PlayerViewHandler(0, 0, 0);
            mGameView.SetBounds(10, 10, 800, 400);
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

            mController = new Controller();
            Program.getModel().setNumberPlayers(1);
            newGame(null, EventArgs.Empty);

            mTimer = new Timer();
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

        internal void newGame(object sender, EventArgs e)
        {
            Program.getModel().restartGameplay();
            Program.getModel().resetStopWatch();
        }

        internal void tick(object sender, EventArgs e)
        {
            Model model = Program.getModel();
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
            if (model.shouldUpdatePlayerOne(ref mP1Lives, ref mP1Deaths, ref mP1Kills, ref mP1MissilesLeft))
                mPlayer1Stats.Text = playerStats(1, mP1Lives, mP1Deaths, mP1Kills, mP1MissilesLeft);
            if (model.shouldUpdatePlayerTwo(ref mP2Lives, ref mP2Deaths, ref mP2Kills, ref mP2MissilesLeft))
                mPlayer2Stats.Text = playerStats(2, mP2Lives, mP2Deaths, mP2Kills, mP2MissilesLeft);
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
            return gameKey(keyData, true) || base.ProcessCmdKey(ref msg, keyData);
        }

        private void keyReleased(object sender, KeyEventArgs e)
        {
            e.Handled = gameKey(e.KeyCode, false);
        }

        // Player 1 flies with the arrows, Space and E, Tab picks the next target; player 2 flies
        // the ship the second pad drives with A, D, W, S, F and Q.
        internal bool gameKey(Keys key, bool pressed)
        {
            Model model = Program.getModel();
            StarShip player2 = model.getTargetShip();
            switch (key)
            {
                case Keys.Left:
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
                    if (pressed)
                        model.selectNextShip();
                    break;
                case Keys.A:
                case Keys.D:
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
                    return false;
            }
            return true;
        }
    }
}
