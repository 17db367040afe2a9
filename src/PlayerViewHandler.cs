using System.Windows.Forms;
using Microsoft.Xna.Framework;
using UWBGL_XNA_Lib13;

namespace LastStarFighter
{
    /// <summary>
    /// A view of the game on the main window. The game view shows the model's whole game view
    /// with the health bars; mSubWindow1 follows player 1's ship and mSubWindow2 the target ship,
    /// each showing width() x height() world units around it.
    /// </summary>
    public class PlayerViewHandler : PictureBox
    {
        public static PlayerViewHandler mSubWindow1;
        public static PlayerViewHandler mSubWindow2;

        private int mPlayer; // 0: the game view, 1: player 1's ship, 2: the target ship
        private float mWidth;
        private float mHeight;

        public PlayerViewHandler(int player, float width, float height)
        {
            mPlayer = player;
            mWidth = width;
            mHeight = height;
            BackColor = System.Drawing.Color.Black;
            Paint += drawView;
        }

        public float width()
        {
            return mWidth;
        }

        public float height()
        {
            return mHeight;
        }

        public void setWidth(float width)
        {
            mWidth = width;
        }

        public void setHeight(float height)
        {
            mHeight = height;
        }

        private void drawView(object sender, PaintEventArgs e)
        {
            Model model = Program.getModel();
            Vector3 center = Vector3.Zero;
            if (mPlayer == 0)
                model.getGameViewBounds(ref mWidth, ref mHeight);
            else
            {
                StarShip ship = (mPlayer == 1) ? model.getPlayer1() : model.getTargetShip();
                if (ship == null)
                    return;
                // drawModel shifts the scene by the game view's centre
                center = ship.getXFormInfo().getTranslation() - model.getGameViewBounds().getCenter();
            }
            Vector3 half = new Vector3(mWidth / 2, mHeight / 2, 0);
            UWB_DrawHelper.setRenderTarget(e.Graphics, ClientSize, center - half, center + half);
            model.drawModel();
            if (mPlayer == 0)
            {
                model.drawHealth(1);
                model.drawHealth(2);
            }
            UWB_DrawHelper.setRenderTarget(null, ClientSize, center - half, center + half);
        }
    }
}
