/*
 * Starts the game window and holds the single Model that Burn and Missile reach through getModel
 * to add particles.
 */
using System;
using System.Windows.Forms;
using Microsoft.Xna.Framework;

namespace LastStarFighter
{
    static class Program
    {
        static private Model model = new Model();

        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new LastStarFighter());
        }

        public static Model getModel()
        {
            return Program.model; 
        }
    }
}
