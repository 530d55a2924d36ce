/*
 * These xUnit tests drive the editor form and the game together without calling Run, except in the
 * test that checks closing the form ends it. Each test gets a fresh form and a SteppedGame, joined
 * as the program joins them. The tests change the UI through named controls, then advance the game
 * by calling Update and Draw with a chosen elapsed time. They read the game's private entity list
 * by reflection. The assembly attribute makes xUnit run the tests one after another.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using XNA3Editor;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    // Game1 with its protected loop steps callable, as Run would call them.
    class SteppedGame : Game1
    {
        /// <summary>
        /// The game is given the picture box's size, so tests that compare positions with
        /// pctSurface.Height / 2 use the same frame as the game.
        /// </summary>
        public SteppedGame(formMain form) : base(form.getDrawSurface(), form.pctSurface.Width, form.pctSurface.Height, 50)
        {
        }

        public void Start()
        {
            // Initialize must run once before any Step; the fixture constructor calls Start for
            // this.
            Initialize();
        }

        public void Step(int milliseconds)
        {
            // Only the elapsed part is set and total time stays zero; movement scales with it,
            // e.g. 100 ms moves a shape 5 px at 50 px per second.
            GameTime gameTime = new GameTime(TimeSpan.Zero, TimeSpan.FromMilliseconds(milliseconds));
            Update(gameTime);
            Draw(gameTime);
        }

        public List<BaseEntity> Entities
        {
            // GetValue returns the live list object, so later removals and position changes show
            // through it; a renamed field would make GetField return null and this would throw.
            get { return (List<BaseEntity>)typeof(Game1).GetField("m_entities", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(this); }
        }

        public Shape Find(Shape.TYPE type, BaseEntity.TEAM team)
        {
            // Cast throws if any entity is not a Shape, and First throws when no shape matches the
            // type and team.
            return Entities.Cast<Shape>().First(s => s.ShapeType == type && s.Team == team);
        }
    }

    /// <summary>
    /// xUnit builds a new instance for each fact and disposes it afterwards, so no test sees
    /// another's shapes or control values.
    /// </summary>
    public class SteeringTests : IDisposable
    {
        readonly formMain m_form;
        readonly SteppedGame m_game;

        // Joined as Program.Main joins them.
        public SteeringTests()
        {
            m_form = new formMain();
            m_form.Show();
            m_game = new SteppedGame(m_form);
            m_form.MyGame = m_game;
            m_game.Start();
        }

        public void Dispose()
        {
            m_form.Dispose();
        }

        T Control<T>(string name) where T : Control
        {
            // Controls[name] searches only the form's direct children by Name; a missing name
            // gives null and fails at first use.
            return (T)m_form.Controls[name];
        }

        void Choose(string combo, string item)
        {
            // Setting the property raises the same selection change a user's pick would, so the
            // form's handlers run.
            Control<ComboBox>(combo).SelectedItem = item;
        }

        void ChooseAll(string seek, string flee)
        {
            // Builds the six names such as cboSquareSeek and cboCircleFlee, so all six combo boxes
            // get a choice.
            foreach (string shape in new[] { "Square", "Circle", "Triangle" })
            {
                Choose("cbo" + shape + "Seek", seek);
                Choose("cbo" + shape + "Flee", flee);
            }
        }

        void Click(string button)
        {
            // PerformClick does nothing unless the button can be selected, so the start button
            // needs all six choices made first.
            Control<Button>(button).PerformClick();
        }

        [Fact]
        public void StartShowsTenEnemiesInTheLowerHalfAndHidesTheGameWindow()
        {
            Assert.Equal("Raid Manager Prototype", m_form.Text);
            Assert.Equal("10 shapes remaining", Control<Label>("teamCounter").Text);
            Assert.Equal(10, m_game.NumberOfShapes());
            Assert.Equal(2, m_game.NumberOfShapes(Shape.TYPE.SQUARE, BaseEntity.TEAM.COMPUTER));
            Assert.Equal(2, m_game.NumberOfShapes(Shape.TYPE.CIRCLE, BaseEntity.TEAM.COMPUTER));
            // The ten enemies split 2 + 2 + 6 by type.
            Assert.Equal(6, m_game.NumberOfShapes(Shape.TYPE.TRIANGLE, BaseEntity.TEAM.COMPUTER));
            // Height / 2 is integer division, so for an odd height the split line is rounded down.
            Assert.All(m_game.Entities, e => Assert.True(e.Position.Y >= m_form.pctSurface.Height / 2));
            m_game.Step(16);

            // Under XNA on Windows the game window is a WinForms form, so FromHandle returns it.
            Form gameWindow = (Form)System.Windows.Forms.Control.FromHandle(m_game.Window.Handle);
            // The window is shown on purpose and DoEvents runs pending messages, so the assertion
            // checks that the game hides it again.
            gameWindow.Show();
            Application.DoEvents();
            Assert.False(gameWindow.Visible);
        }

        [Fact]
        public void TeamCountersAddAndRemoveBlueShapesUpToTen()
        {
            Control<NumericUpDown>("numSquares").Value = 3;
            Control<NumericUpDown>("numCircles").Value = 4;
            Control<NumericUpDown>("numTriangles").Value = 3;
            Assert.Equal(3, m_game.NumberOfShapes(Shape.TYPE.SQUARE, BaseEntity.TEAM.PLAYER));
            Assert.Equal(4, m_game.NumberOfShapes(Shape.TYPE.CIRCLE, BaseEntity.TEAM.PLAYER));
            // 3 + 4 + 3 is ten blue shapes, the cap, so none remain.
            Assert.Equal("0 shapes remaining", Control<Label>("teamCounter").Text);
            Assert.All(m_game.Entities.Where(e => e.Team == BaseEntity.TEAM.PLAYER),
                       e => Assert.True(e.Position.Y < m_form.pctSurface.Height / 2));

            Control<NumericUpDown>("numTriangles").Value = 4;
            // Raising triangles to 4 would make eleven, so the value falls back to 3.
            Assert.Equal(3, Control<NumericUpDown>("numTriangles").Value);
            Assert.Equal(3, m_game.NumberOfShapes(Shape.TYPE.TRIANGLE, BaseEntity.TEAM.PLAYER));

            Control<NumericUpDown>("numCircles").Value = 1;
            Assert.Equal(1, m_game.NumberOfShapes(Shape.TYPE.CIRCLE, BaseEntity.TEAM.PLAYER));
            // Lowering circles from 4 to 1 removes three: 10 enemies plus 3 + 1 + 3 blue gives 17,
            // and 10 - 7 leaves 3 remaining.
            Assert.Equal(17, m_game.NumberOfShapes());
            Assert.Equal("3 shapes remaining", Control<Label>("teamCounter").Text);
        }

        [Fact]
        public void GoIsEnabledOnlyOnceEveryComboBoxHasAChoice()
        {
            Assert.False(Control<Button>("startButton").Enabled);
            Choose("cboSquareSeek", "Triangles");
            Choose("cboSquareFlee", "Circles");
            Choose("cboCircleSeek", "Squares");
            Choose("cboCircleFlee", "Triangles");
            Choose("cboTriangleSeek", "Circles");
            Assert.False(Control<Button>("startButton").Enabled);
            Choose("cboTriangleFlee", "Squares");
            Assert.True(Control<Button>("startButton").Enabled);
        }

        [Fact]
        public void GoPauseAndResumeRunAndStopTheActionWithTheChosenTargets()
        {
            Control<NumericUpDown>("numSquares").Value = 1;
            ChooseAll("Triangles", "Circles");
            Shape blue = m_game.Find(Shape.TYPE.SQUARE, BaseEntity.TEAM.PLAYER);

            Click("startButton");
            Assert.Equal(Game1.STATE.ACTION, m_game.State);
            Assert.Equal("Pause", Control<Button>("startButton").Text);
            Assert.Equal(Shape.TYPE.TRIANGLE, blue.SeekTo);
            Vector2 before = blue.Position;
            m_game.Step(100);
            // 100 ms gives 5 px, i.e. 50 px per second; the 1100 ms step below gives 55 px, so a
            // long step is not cut short. Both are compared to 3 decimals.
            Assert.Equal(5f, (blue.Position - before).Length(), 3);
            before = blue.Position;
            m_game.Step(1100);
            Assert.Equal(55f, (blue.Position - before).Length(), 3);

            Click("startButton");
            Assert.Equal(Game1.STATE.PAUSED, m_game.State);
            Assert.Equal("Resume", Control<Button>("startButton").Text);
            // Pausing enables the combo boxes again, so targets can change before resuming.
            Assert.True(Control<ComboBox>("cboSquareSeek").Enabled);
            before = blue.Position;
            m_game.Step(100);
            Assert.Equal(before, blue.Position);

            // A choice made while paused applies only on resume, when SeekTo is read back as
            // CIRCLE.
            Choose("cboSquareSeek", "Circles");
            Click("startButton");
            Assert.Equal(Game1.STATE.ACTION, m_game.State);
            Assert.Equal(Shape.TYPE.CIRCLE, blue.SeekTo);
        }

        [Fact]
        public void RestartGoesBackToSetUpWithTheSameEnemies()
        {
            // Positions are taken before blue circles are added, so after restart the list must
            // again hold just the same enemies in the same order and places.
            Vector2[] start = m_game.Entities.Select(e => e.Position).ToArray();
            Control<NumericUpDown>("numCircles").Value = 2;
            ChooseAll("Squares", "Triangles");
            Click("startButton");
            m_game.Step(500);

            Click("restartButton");
            Assert.Equal(Game1.STATE.SETUP, m_game.State);
            Assert.Equal("Start", Control<Button>("startButton").Text);
            Assert.Equal(0, Control<NumericUpDown>("numCircles").Value);
            Assert.True(Control<NumericUpDown>("numCircles").Enabled);
            Assert.Equal(start, m_game.Entities.Select(e => e.Position).ToArray());
        }

        [Fact]
        public void ClosingTheFormEndsRun()
        {
            formMain form = new formMain();
            form.Show();
            // A plain Game1 is used here because the real Run loop is under test.
            form.MyGame = new Game1(form.getDrawSurface(), form.pctSurface.Width, form.pctSurface.Height, 50);
            Timer closer = new Timer { Interval = 200 };
            // A WinForms Timer ticks only while this thread pumps messages, so the form closes
            // from inside Run. If Run never returns, the test hangs instead of failing.
            closer.Tick += delegate { closer.Stop(); form.Close(); };
            closer.Start();

            form.MyGame.Run();

            Assert.True(form.IsDisposed);
        }

        [Fact]
        public void EachShapeIsKnockedOutOnlyByTheEnemyKindItIsWeakAgainst()
        {
            SpriteBatch spriteBatch = new SpriteBatch(m_game.GraphicsDevice);
            Func<Shape.TYPE, BaseEntity.TEAM, Shape> make = (type, team) => new Shape(type, Vector2.Zero, spriteBatch, m_game.Content, team);
            // Each pair lists a winner and the kind it knocks out: circle beats square, square
            // beats triangle, triangle beats circle.
            var beats = new[]
            {
                new[] { Shape.TYPE.CIRCLE, Shape.TYPE.SQUARE },
                new[] { Shape.TYPE.SQUARE, Shape.TYPE.TRIANGLE },
                new[] { Shape.TYPE.TRIANGLE, Shape.TYPE.CIRCLE }
            };
            // All nine type pairings are tried. Shapes sit at the origin and OnCollision is called
            // directly, so distance plays no part.
            foreach (Shape.TYPE winner in Enum.GetValues(typeof(Shape.TYPE)))
            {
                foreach (Shape.TYPE loser in Enum.GetValues(typeof(Shape.TYPE)))
                {
                    Shape victim = make(loser, BaseEntity.TEAM.PLAYER);
                    Shape teammate = make(loser, BaseEntity.TEAM.PLAYER);
                    victim.OnCollision(make(winner, BaseEntity.TEAM.PLAYER));
                    // A hit from the same team never knocks a shape out, even from a winning kind.
                    Assert.False(victim.Dead);
                    teammate.OnCollision(make(winner, BaseEntity.TEAM.COMPUTER));
                    // Only the listed pairs kill, e.g. a red circle kills a blue square, while a
                    // red square leaves a blue circle and same-type hits leave their target alive.
                    Assert.Equal(beats.Any(pair => pair[0] == winner && pair[1] == loser), teammate.Dead);
                }
            }
        }

        [Fact]
        public void ShapesSeekTheNearestEnemyOfTheirTypeAndFleeAtHalfSpeedWithinFiftyPixels()
        {
            Control<NumericUpDown>("numSquares").Value = 1;
            Shape blue = m_game.Find(Shape.TYPE.SQUARE, BaseEntity.TEAM.PLAYER);
            // The type filter alone is enough because no blue triangles were added, so these are
            // the six enemy triangles.
            Shape[] triangles = m_game.Entities.Cast<Shape>().Where(s => s.ShapeType == Shape.TYPE.TRIANGLE).ToArray();
            Shape circle = m_game.Find(Shape.TYPE.CIRCLE, BaseEntity.TEAM.COMPUTER);
            blue.SeekTo = Shape.TYPE.TRIANGLE;
            blue.FleeFrom = Shape.TYPE.CIRCLE;
            blue.Position = new Vector2(100, 100);
            foreach (Shape triangle in triangles)
                triangle.Position = new Vector2(500, 400);
            triangles[0].Position = new Vector2(100, 320);
            triangles[1].Position = new Vector2(300, 100);
            circle.Position = new Vector2(100, 151);
            // Zero elapsed time lets Update set velocity without moving anything, so the distances
            // below stay as placed.
            GameTime still = new GameTime(TimeSpan.Zero, TimeSpan.Zero);

            // From (100,100) triangle 1 is 200 px away, triangle 0 is 220 and the rest are 500 (a
            // 400-by-300 offset).
            Assert.Same(triangles[1], m_game.FindNearestEnemyOfType(Shape.TYPE.TRIANGLE, blue));
            blue.Update(still, m_game);
            // The circle is 51 px off, beyond the flee range, so blue seeks triangle 1 along (1,0)
            // at full speed 50.
            Assert.Equal(new Vector2(50, 0), blue.Velocity);

            circle.Position = new Vector2(100, 140);
            blue.Update(still, m_game);
            // At 40 px the circle is in range; the flee direction (100,100) minus (100,140)
            // normalises to (0,-1), and half speed gives (0,-25).
            Assert.Equal(new Vector2(0, -25), blue.Velocity);

            m_game.RemoveShape(Shape.TYPE.SQUARE, BaseEntity.TEAM.COMPUTER);
            m_game.RemoveShape(Shape.TYPE.SQUARE, BaseEntity.TEAM.COMPUTER);
            blue.SeekTo = Shape.TYPE.SQUARE;
            circle.Position = new Vector2(100, 151);
            blue.Update(still, m_game);
            // With both red squares gone there is no square to seek, and the circle is back out of
            // range, so blue stands still.
            Assert.Equal(Vector2.Zero, blue.Velocity);
        }

        [Fact]
        public void ShapesWithinTwentyFourPixelsKnockOutTheWeakOneWhichIsRemovedNextUpdate()
        {
            Control<NumericUpDown>("numCircles").Value = 1;
            Shape blue = m_game.Find(Shape.TYPE.CIRCLE, BaseEntity.TEAM.PLAYER);
            Shape red = m_game.Find(Shape.TYPE.SQUARE, BaseEntity.TEAM.COMPUTER);
            blue.Position = new Vector2(200, 200);
            red.Position = new Vector2(200, 225);
            // Setting the state directly skips the combo choices that Go would need.
            m_game.State = Game1.STATE.ACTION;

            m_game.Step(0);
            // 25 px apart is outside the 24 px hit range.
            Assert.False(red.Dead);

            red.Position = new Vector2(200, 223);
            m_game.Step(0);
            Assert.True(red.Dead);
            // The dead shape is still in the list for one more update, so the count stays 11 until
            // the next step drops it to 10.
            Assert.Equal(11, m_game.NumberOfShapes());
            m_game.Step(0);
            Assert.Equal(10, m_game.NumberOfShapes());
            Assert.DoesNotContain(red, m_game.Entities);
        }
    }
}
