/*
 * Runs the setup and control panel for a game drawn on the form's picture box. Three numeric
 * counters set how many player squares, circles and triangles exist, with their total capped at
 * Game1.SHAPES_PER_TEAM. Each change is applied to the game at once by adding or removing shapes
 * until the game's count matches the counter. Six combo boxes choose what each shape type seeks
 * and flees, and the start button stays disabled until all six hold text. The start button pushes
 * those choices into the game and toggles between action and pause, while restart resets both the
 * game and the controls. MyGame must be assigned before the counters or buttons are used.
 */
using System;
using System.Windows.Forms;
using Microsoft.Xna.Framework;

namespace XNA3Editor
{
    public partial class formMain : Form
    {
        public formMain()
        {
            InitializeComponent();
        }
        // pass back the applications window handle
        // used to assign to the graphic device
        public IntPtr getDrawSurface()
        {
            return pctSurface.Handle;
        }

        Game1 m_game;
        public Game1 MyGame
        {
            get
            {
                return m_game;
            }
            set
            {
                m_game = value;
            }
        }

        private void formMain_FormClosed(object sender, FormClosedEventArgs e)
        {
            // exit the application after closing the window
            Application.Exit();
        }

        /// <summary>
        /// Sums the counters as shown on the form rather than the game's counts, so the total
        /// already includes a value the user has just entered.
        /// </summary>
        private int GetTotalPlayerShapes()
        {
            return (int)(numSquares.Value + numTriangles.Value + numCircles.Value);
        }

        /// <summary>
        /// Keeps the game's player squares in line with the counter. Because the old count comes
        /// from the game, a jump of several steps, such as typing 5 over 2, adds three squares in
        /// the loop.
        /// </summary>
        private void numSquares_ValueChanged(object sender, EventArgs e)
        {
            int oldValue = MyGame.NumberOfShapes(Shape.TYPE.SQUARE, BaseEntity.TEAM.PLAYER);
            int newValue = (int)numSquares.Value;

            if (GetTotalPlayerShapes() > Game1.SHAPES_PER_TEAM)
            {
                // Stepping the counter back raises ValueChanged again, and that nested call does
                // the syncing. With a cap of 10, raising squares from 3 to 4 while circles and
                // triangles total 7 gives 11, so the value returns to 3 and the nested call finds
                // the game already holding 3. A larger overshoot steps back once per nested call
                // until the total fits.
                numSquares.Value--;
            }
            else if (newValue > oldValue)
            {
                for (; oldValue < newValue; ++oldValue)
                {
                    MyGame.AddShape(Shape.TYPE.SQUARE, BaseEntity.TEAM.PLAYER);
                }
            }
            else if (newValue < oldValue)
            {
                for (; oldValue > newValue; --oldValue)
                {
                    MyGame.RemoveShape(Shape.TYPE.SQUARE, BaseEntity.TEAM.PLAYER);
                }
            }

            UpdateTeamCounter();
        }

        /// <summary>
        /// Same logic as numSquares_ValueChanged, applied to player circles.
        /// </summary>
        private void numCircles_ValueChanged(object sender, EventArgs e)
        {
            int oldValue = MyGame.NumberOfShapes(Shape.TYPE.CIRCLE, BaseEntity.TEAM.PLAYER);
            int newValue = (int)numCircles.Value;

            if (GetTotalPlayerShapes() > Game1.SHAPES_PER_TEAM)
            {
                numCircles.Value--;
            }
            else if (newValue > oldValue)
            {
                for (; oldValue < newValue; ++oldValue)
                {
                    MyGame.AddShape(Shape.TYPE.CIRCLE, BaseEntity.TEAM.PLAYER);
                }
            }
            else if (newValue < oldValue)
            {
                for (; oldValue > newValue; --oldValue)
                {
                    MyGame.RemoveShape(Shape.TYPE.CIRCLE, BaseEntity.TEAM.PLAYER);
                }
            }

            UpdateTeamCounter();
        }

        /// <summary>
        /// Same logic as numSquares_ValueChanged, applied to player triangles.
        /// </summary>
        private void numTriangles_ValueChanged(object sender, EventArgs e)
        {
            int oldValue = MyGame.NumberOfShapes(Shape.TYPE.TRIANGLE, BaseEntity.TEAM.PLAYER);
            int newValue = (int)numTriangles.Value;

            if (GetTotalPlayerShapes() > Game1.SHAPES_PER_TEAM)
            {
                numTriangles.Value--;
            }
            else if (newValue > oldValue)
            {
                for (; oldValue < newValue; ++oldValue)
                {
                    MyGame.AddShape(Shape.TYPE.TRIANGLE, BaseEntity.TEAM.PLAYER);
                }
            }
            else if (newValue < oldValue)
            {
                for (; oldValue > newValue; --oldValue)
                {
                    MyGame.RemoveShape(Shape.TYPE.TRIANGLE, BaseEntity.TEAM.PLAYER);
                }
            }

            UpdateTeamCounter();
        }

        /// <summary>
        /// Shows how many more player shapes the cap allows, based on the counters. With a cap of
        /// 10 and counters of 2, 3 and 1, it shows 4 shapes remaining.
        /// </summary>
        private void UpdateTeamCounter()
        {
            teamCounter.Text = (Game1.SHAPES_PER_TEAM - GetTotalPlayerShapes()) + " shapes remaining";
        }

        /// <summary>
        /// Maps combo box text to a shape type. The match is exact and case-sensitive, and any
        /// other text throws.
        /// </summary>
        private Shape.TYPE TextToType(string shapeType)
        {
            switch(shapeType)
            {
                case "Squares":
                    return Shape.TYPE.SQUARE;

                case "Circles":
                    return Shape.TYPE.CIRCLE;

                case "Triangles":
                    return Shape.TYPE.TRIANGLE;
            }

            throw new Exception("Unknown type.");
        }

        private void StartButton_Click(object sender, EventArgs e)
        {
            // The combo choices are sent to the game on every click, including the click that
            // pauses, before the current state is checked.
            MyGame.ChangeShapeSeekType(Shape.TYPE.SQUARE, TextToType(cboSquareSeek.Text));
            MyGame.ChangeShapeFleeType(Shape.TYPE.SQUARE, TextToType(cboSquareFlee.Text));
            MyGame.ChangeShapeSeekType(Shape.TYPE.CIRCLE, TextToType(cboCircleSeek.Text));
            MyGame.ChangeShapeFleeType(Shape.TYPE.CIRCLE, TextToType(cboCircleFlee.Text));
            MyGame.ChangeShapeSeekType(Shape.TYPE.TRIANGLE, TextToType(cboTriangleSeek.Text));
            MyGame.ChangeShapeFleeType(Shape.TYPE.TRIANGLE, TextToType(cboTriangleFlee.Text));

            // From setup or pause the game starts running and every input is locked. From action
            // it pauses and only the seek and flee boxes reopen, so targets can change but shape
            // counts stay fixed until restart. Any other state leaves the form unchanged.
            switch(MyGame.State)
            {
                case Game1.STATE.SETUP:
                case Game1.STATE.PAUSED:
                    {
                        numCircles.Enabled = false;
                        numSquares.Enabled = false;
                        numTriangles.Enabled = false;
                        cboTriangleFlee.Enabled = false;
                        cboTriangleSeek.Enabled = false;
                        cboCircleFlee.Enabled = false;
                        cboCircleSeek.Enabled = false;
                        cboSquareFlee.Enabled = false;
                        cboSquareSeek.Enabled = false;

                        startButton.Text = "Pause";
                        MyGame.State = Game1.STATE.ACTION;
                        MyGame.ResetElapsedTime();
                    }
                    break;

                case Game1.STATE.ACTION:
                    {
                        numCircles.Enabled = false;
                        numSquares.Enabled = false;
                        numTriangles.Enabled = false;
                        cboTriangleFlee.Enabled = true;
                        cboTriangleSeek.Enabled = true;
                        cboCircleFlee.Enabled = true;
                        cboCircleSeek.Enabled = true;
                        cboSquareFlee.Enabled = true;
                        cboSquareSeek.Enabled = true;

                        startButton.Text = "Resume";
                        MyGame.State = Game1.STATE.PAUSED;
                    }
                    break;
            }
        }

        private void formMain_Load(object sender, EventArgs e)
        {
            UpdateTeamCounter();
        }

        /// <summary>
        /// Enables the start button only when all six combo boxes hold some text. The check covers
        /// only non-empty text; TextToType is what rejects anything other than the three item
        /// names.
        /// </summary>
        private void UpdateGoButton()
        {
            if(cboCircleSeek.Text.Length > 0 &&
                cboCircleFlee.Text.Length > 0 &&
                cboSquareFlee.Text.Length > 0 &&
                cboSquareSeek.Text.Length > 0 &&
                cboTriangleFlee.Text.Length > 0 &&
                cboTriangleSeek.Text.Length > 0)
            {
                startButton.Enabled = true;
            }
            else
            {
                startButton.Enabled = false;
            }
        }

        /// <summary>
        /// Each of the six selection handlers just re-runs the start button check.
        /// </summary>
        private void cboSquareSeek_SelectedIndexChanged(object sender, EventArgs e)
        {
            UpdateGoButton();
        }

        private void cboSquareFlee_SelectedIndexChanged(object sender, EventArgs e)
        {
            UpdateGoButton();
        }

        private void cboCircleSeek_SelectedIndexChanged(object sender, EventArgs e)
        {
            UpdateGoButton();
        }

        private void cboCircleFlee_SelectedIndexChanged(object sender, EventArgs e)
        {
            UpdateGoButton();
        }

        private void cboTriangleSeek_SelectedIndexChanged(object sender, EventArgs e)
        {
            UpdateGoButton();
        }

        private void cboTriangleFlee_SelectedIndexChanged(object sender, EventArgs e)
        {
            UpdateGoButton();
        }

        private void restartButton_Click(object sender, EventArgs e)
        {
            // Resets the game, reopens every input and returns the state to setup.
            MyGame.Reset();

            numCircles.Enabled = true;
            numSquares.Enabled = true;
            numTriangles.Enabled = true;
            cboTriangleFlee.Enabled = true;
            cboTriangleSeek.Enabled = true;
            cboCircleFlee.Enabled = true;
            cboCircleSeek.Enabled = true;
            cboSquareFlee.Enabled = true;
            cboSquareSeek.Enabled = true;

            startButton.Text = "Start";
            MyGame.State = Game1.STATE.SETUP;
            // Zeroing each non-zero counter raises ValueChanged, which removes any player shapes
            // the game still counts and refreshes the remaining-shapes label.
            numCircles.Value = 0;
            numTriangles.Value = 0;
            numSquares.Value = 0;
        }
    }
}
