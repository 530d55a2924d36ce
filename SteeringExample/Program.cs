/*
 * Shows the main form, then runs a Game1 that draws onto the form's surface at its size.
 */
using System.Windows.Forms;
using Microsoft.Xna.Framework;
using PRITARIO;

namespace XNA3Editor
{
    static class Program
    {
        /// <summary>
        /// Game1.Reset reseeds with this value, so each reset lays the shapes out identically.
        /// </summary>
        public const int RANDOM_SEED = 50;

        static void Main(string[] args)
        {
            formMain form = new formMain();
            form.Show();
            form.MyGame = new Game1(form.getDrawSurface(), form.pctSurface.Width, form.pctSurface.Height, RANDOM_SEED);

            form.MyGame.Run();

        }
    }
}
