using System;
using System.Collections.Generic;
using System.Linq; 
using PRITARIO;

using System.Windows.Forms;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace XNA3Editor
{
    /// <summary>
    /// Hosts the game inside a WinForms surface. Every shape is held in m_entities and in exactly
    /// one team list, so adding or removing a shape must update both lists.
    /// </summary>
    public class Game1 : Microsoft.Xna.Framework.Game
    {
        public enum STATE {           // Possible game states
            SETUP,
            ACTION,
            PAUSED,
            FINISHED
        };
        /// <summary>
        /// A collision happens when two centres are closer than 24. This is half of Shape.RADIUS,
        /// so sprites overlap before they collide.
        /// </summary>
        public const float COLLISION_RADIUS = 24;
        /// <summary>
        /// Limits the player's total in formMain. Reset builds the computer team to the same size:
        /// 2 squares, 2 circles and 6 triangles.
        /// </summary>
        public const int SHAPES_PER_TEAM = 10;
        private STATE m_state;      // current state of the game

        GraphicsDeviceManager m_graphicsDevice;     // the main graphics device for the game
        SpriteBatch m_spriteBatch;                  // the sprite object used to draw shapes

        IntPtr m_pDrawSurface;
        Random m_random;                            // controllable random number generator

        List<BaseEntity> m_entities;                // all movable PRITARIOObjects
        List<Shape> m_playerTeam;                   // players shapes
        List<Shape> m_enemyTeam;                    // enemy's shapes

        // Sprite objects
        public PRITARIOStaticSprite m_squareSprite;
        public PRITARIOStaticSprite m_circleSprite;
        public PRITARIOStaticSprite m_triangleSprite;

        int m_fieldWidth, m_fieldHeight;            // width and height of whole screen
        int m_randomSeed;                           // seed for the random number generator

        PRITARIOCollision m_collisionDetection;

        /// <summary>Current state of the game</summary>
        public STATE State    
        {
            get { return m_state; }
            set { m_state = value; }
        }

        /// <summary>
        /// Initialize the graphics manager.
        /// </summary>
        /// <param name="drawSurface">Handle to the surface to be drawn on in the game (window)</param>
        /// <param name="fieldWidth">Total width of the field</param>
        /// <param name="fieldHeight">Total height of the field</param>
        /// <param name="randomSeed">Seed for the random number generator</param>
        public Game1(IntPtr drawSurface, int fieldWidth, int fieldHeight, int randomSeed)
        {
            m_graphicsDevice = new GraphicsDeviceManager(this);
            Content.RootDirectory = "Content";

            m_pDrawSurface = drawSurface;
            // This must be subscribed before the device is created, so that the device draws into
            // drawSurface rather than the game's own window.
            m_graphicsDevice.PreparingDeviceSettings += new EventHandler<PreparingDeviceSettingsEventArgs>(graphics_PreparingDeviceSettings);
            // The game's own form is hidden whenever it becomes visible, so only the host form
            // shows.
            Control.FromHandle(this.Window.Handle).VisibleChanged += new EventHandler(Game1_VisibleChanged);

            m_fieldHeight = fieldHeight;
            m_fieldWidth = fieldWidth;
            m_collisionDetection = new PRITARIOCollision();
            m_randomSeed = randomSeed;
        }

        /// <summary>
        /// Resets game to a pre-defined state and recreates positions of all shapes
        /// </summary>
        public void Reset()
        {
            m_state = STATE.SETUP;
            // Re-seeding on every Reset gives the computer team the same layout each time.
            m_random = new Random(m_randomSeed);

            m_entities = new List<BaseEntity>();
            m_playerTeam = new List<Shape>();
            m_enemyTeam = new List<Shape>();

            // The player team starts empty. formMain adds player shapes through AddShape.
            AddShape(Shape.TYPE.SQUARE, BaseEntity.TEAM.COMPUTER);
            AddShape(Shape.TYPE.SQUARE, BaseEntity.TEAM.COMPUTER);
            AddShape(Shape.TYPE.CIRCLE, BaseEntity.TEAM.COMPUTER);
            AddShape(Shape.TYPE.CIRCLE, BaseEntity.TEAM.COMPUTER);
            AddShape(Shape.TYPE.TRIANGLE, BaseEntity.TEAM.COMPUTER);
            AddShape(Shape.TYPE.TRIANGLE, BaseEntity.TEAM.COMPUTER);
            AddShape(Shape.TYPE.TRIANGLE, BaseEntity.TEAM.COMPUTER);
            AddShape(Shape.TYPE.TRIANGLE, BaseEntity.TEAM.COMPUTER);
            AddShape(Shape.TYPE.TRIANGLE, BaseEntity.TEAM.COMPUTER);
            AddShape(Shape.TYPE.TRIANGLE, BaseEntity.TEAM.COMPUTER);
        }

        /// <summary>
        /// Makes the XNA GraphicsDevice use an existing window.
        /// This is necessary for continued use of WinForms elements in the
        /// main window along with the XNA graphics.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">A <see cref="PreparingDeviceSettingsEventArgs"/> that contains the event data.</param>
        void graphics_PreparingDeviceSettings(object sender, PreparingDeviceSettingsEventArgs e)
        {
            e.GraphicsDeviceInformation.PresentationParameters.DeviceWindowHandle = m_pDrawSurface;
        }

        /// <summary>
        /// Returns the number of shapes currently in the world
        /// </summary>
        public int NumberOfShapes()
        {
            return m_entities.Count;
        }

        /// <summary>
        /// Does a basic circle collision between 2 different positions
        /// </summary>
        /// <param name="collider">The BaseEntity doing the collision</param>
        /// <param name="collidee">The object collided with</param>
        private void CollisionCheck( BaseEntity collider, BaseEntity collidee)
        {
            // Only the collider's OnCollision is called. Update visits each pair in both orders,
            // so both sides get their call.
            if ((collidee.Position - collider.Position).Length() < COLLISION_RADIUS)
            {
                collider.OnCollision(collidee);
            }
        }

        /// <summary>
        /// Finds the number of shapes of a certain type on a certain team.
        /// </summary>
        public int NumberOfShapes(Shape.TYPE shapeType, BaseEntity.TEAM team)
        {
            List<Shape> dest;
            // Any team other than PLAYER counts the computer team.
            if (team == BaseEntity.TEAM.PLAYER)
            {
                dest = m_playerTeam;
            }
            else
            {
                dest = m_enemyTeam;
            }

            int Num = 0;
            foreach(Shape s in dest)
            {
                if (s.ShapeType == shapeType)
                {
                    Num++;
                }
            }
            return Num;
        }

        /// <summary>
        /// Adds a shape to the world.
        /// </summary>
        /// <param name="shapeType">The sort of shape to add, circle, square or triangle</param>
        /// <param name="team">The team that the shape belongs to.</param>
        public void AddShape(Shape.TYPE shapeType, BaseEntity.TEAM team)
        {
            Shape insertedShape;
            if (team == BaseEntity.TEAM.PLAYER)
            {
                // Player shapes spawn in the top half and computer shapes in the bottom half, with
                // a RADIUS gap on each side of the middle. For example, with fieldHeight 600,
                // player y is 0..251 and computer y is 348..599, because Random.Next excludes the
                // upper bound. If fieldHeight is below 96, the upper bound for player y is
                // negative and Random.Next throws. This needs m_spriteBatch and m_random, so call
                // it only after LoadContent.
                insertedShape = new Shape(shapeType, new Vector2(m_random.Next(0,m_fieldWidth),m_random.Next(0, (int)(m_fieldHeight/2 - Shape.RADIUS))), m_spriteBatch, Content, team);
                m_playerTeam.Add(insertedShape);
            }
            else
            {
                insertedShape = new Shape(shapeType, new Vector2(m_random.Next(0, m_fieldWidth), m_random.Next((int)(m_fieldHeight / 2 + Shape.RADIUS), m_fieldHeight)), m_spriteBatch, Content, team);
                m_enemyTeam.Add(insertedShape);
            }
            
            m_entities.Add(insertedShape);
        }

        /// <summary>
        /// Removes a shape of the correct type from the world.
        /// </summary>
        /// <param name="shapeType">The sort of shape to remove</param>
        /// <param name="team">The team the shape should belong to.</param>
        public void RemoveShape(Shape.TYPE shapeType, BaseEntity.TEAM team)
        {
            List<Shape> dest;
            if (team == BaseEntity.TEAM.PLAYER)
            {
                dest = m_playerTeam;
            }
            else
            {
                dest = m_enemyTeam;
            }

            // Returning right after Remove stops the enumeration of the list just modified. Going
            // on would throw InvalidOperationException. Only the first match is removed. If there
            // is no match, nothing changes.
            foreach (Shape s in dest)
            {
                if(s.ShapeType == shapeType)
                {
                    dest.Remove(s);
                    m_entities.Remove(s);
                    return;
                }
            }
        }

        /// <summary>
        /// Removes a shape from the world
        /// </summary>
        /// <param name="shape">The shape to remove</param>
        public void RemoveShape(Shape shape)
        {
            if (shape.Team == Shape.TEAM.PLAYER)
            {
                // List.Remove returns false and does nothing if the shape is absent.
                m_playerTeam.Remove(shape);
            }
            else
            {
                m_enemyTeam.Remove(shape);
            }
            m_entities.Remove(shape);
        }

        /// <summary>
        /// Changes the seek behaviour of shapes of a certain type to 
        /// a provided target type.
        /// </summary>
        /// <param name="shapeType">The type of shape need changing.</param>
        /// <param name="seekType">The target shape type tobe sought</param>
        public void ChangeShapeSeekType(Shape.TYPE shapeType, Shape.TYPE seekType)
        {
            
            // Only player shapes change. Computer shapes keep the targets set in the Shape
            // constructor.
            foreach (Shape s in m_playerTeam)
            {
                if (s.ShapeType == shapeType)
                {
                    s.SeekTo = seekType;
                }
            }
        }

        /// <summary>
        /// Changes the flee behaviour of shapes of a certain type to
        /// a provided target type.
        /// </summary>
        /// <param name="shapeType">The type of shape need changing.</param>
        /// <param name="fleeType">The target shape type tobe fled</param>
        public void ChangeShapeFleeType(Shape.TYPE shapeType, Shape.TYPE fleeType)
        {
            foreach (Shape s in m_playerTeam)
            {
                if (s.ShapeType == shapeType)
                {
                    s.FleeFrom = fleeType;
                }
            }
        }

        /// <summary>
        /// Finds the nearest enemy from a given shape using pythagorean
        /// distance.
        /// </summary>
        /// <param name="toThisShape">The shape to look from</param>
        /// <returns>The nearest enemy shape</returns>
        public Shape FindNearestEnemy(Shape toThisShape)
        {
            List<Shape> dest;
            if (toThisShape.Team == Shape.TEAM.COMPUTER)
            {
                dest = m_playerTeam;
            }
            else
            {
                dest = m_enemyTeam;
            }
            // Squared distances give the same ordering without a square root. Returns null if the
            // opposing team is empty. On a tie the first shape in the list wins. Dead shapes stay
            // in the lists until the end of the current Update, so they can still be returned.
            float minSquaredDist = float.PositiveInfinity;
            Shape closestShape = null;
            Vector2 dist;
            float squaredDist;

            foreach (Shape s in dest)
            {

                dist = toThisShape.Position - s.Position;
                
                squaredDist = (float)Math.Pow(dist.X, 2) + (float)Math.Pow(dist.Y, 2);
                if (squaredDist < minSquaredDist)
                {
                    minSquaredDist = squaredDist;
                    closestShape = s;
                }
            }
            return closestShape;
        }

        /// <summary>
        /// Finds the nearest enemy of a certain type from a given shape using pythagorean
        /// distance.
        /// </summary>
        /// <param name="type">The enemy type to find</param>
        /// <param name="toThisShape">The shape to look from</param>
        /// <returns>The nearest enemy shape</returns>
        public Shape FindNearestEnemyOfType(Shape.TYPE type, Shape toThisShape)
        {
            List<Shape> dest;
            if (toThisShape.Team == Shape.TEAM.COMPUTER)
            {
                dest = m_playerTeam;
            }
            else
            {
                dest = m_enemyTeam;
            }
            float minSquaredDist = float.PositiveInfinity;
            Shape closestShape = null;
            Vector2 dist;
            float squaredDist;

            // With no shape of the requested type, the result is null.
            foreach (Shape s in dest)
            {
                if (s.ShapeType == type)
                {
                    dist = toThisShape.Position - s.Position;

                    squaredDist = (float)Math.Pow(dist.X, 2) + (float)Math.Pow(dist.Y, 2);
                    if (squaredDist < minSquaredDist)
                    {
                        minSquaredDist = squaredDist;
                        closestShape = s;
                    }
                }

            }
            return closestShape;
        }

        /// <summary>
        /// Do a hard call to close the main window and force the "Form"
        /// to close.
        /// </summary>
        private void Game1_VisibleChanged(object sender, EventArgs e)
        {
            //  from http://forums.create.msdn.com/forums/p/42892/272676.aspx for the
            //  "VisibleChanged" event
            //  and http://forums.create.msdn.com/forums/t/68419.aspx for info on using
            //  the Form object of the window handle in general.

            Control gameForm = Control.FromHandle(this.Window.Handle);
            // Hiding the form raises VisibleChanged again, but the Visible check ends that second
            // call.
            if (gameForm.Visible == true)
            {
                gameForm.Visible = false;
            }
        }

        /// <summary>
        /// Seed the random number generator.
        /// </summary>
        protected override void Initialize()
        {
            // Reset, reached through base.Initialize and LoadContent, replaces this with a
            // generator seeded from randomSeed.
            m_random = new Random();
            base.Initialize();
        }

        /// <summary>
        /// Do configuration that requires the game to be already connected
        /// to a window and so on
        /// </summary>
        protected override void LoadContent()
        {
            // The sprite batch must exist before Reset, because AddShape passes it to every new
            // Shape.
            m_spriteBatch = new SpriteBatch(GraphicsDevice);
            Reset();
        }

        /// <summary>
        /// Because we're not using the content manager to unload anything things must be done manually
        /// </summary>
        protected override void UnloadContent()
        {
            m_spriteBatch.Dispose();
        }

        /// <summary>
        /// Update all objects by calling update on references in an IEnumerable.
        /// </summary>
        /// <param name="gameTime">Amount of time since it has last been called</param>
        protected override void Update(GameTime gameTime)
        {
            // Shapes move and collide only in ACTION. In SETUP, PAUSED and FINISHED they stay
            // where they are.
            if (m_state == STATE.ACTION)
            {
                List<Shape> removals = new List<Shape>();
                foreach (BaseEntity ent in m_entities)
                {
                    // A shape killed by its own collision checks still runs Update this frame. It
                    // is removed on the next pass that sees it as Dead.
                    if (!ent.Dead)
                    {
                        foreach (BaseEntity others in m_entities)
                        {
                            // Every live entity is tested against every other one, so the cost
                            // grows with the square of the count. Dead ones can still be collidees
                            // here.
                            if (others != ent)
                            {
                                CollisionCheck(ent, others);
                            }
                        }
                        ent.Update(gameTime, this);
                    }
                    else
                    {
                        // The exact-type test means a subclass of Shape would never be removed.
                        if (ent.GetType() == typeof(Shape))
                        {
                            removals.Add((Shape)ent);
                        }
                    }
                }
                // Removal is deferred to here because removing from m_entities inside its own
                // foreach would throw.
                foreach (Shape s in removals)
                {
                    RemoveShape(s);
                }
            }
            base.Update(gameTime);
        }

        /// <summary>
        /// Draw all objects in IEnumerable containing PRITARIOObjects. Since they will all be 
        /// PRITARIOObjects the can simply call Draw() to draw themselves.
        /// </summary>
        /// <param name="gameTime">Amount of time since it has lasted called (used more for moving objects than static)</param>
        protected override void Draw(GameTime gameTime)
        {
            // Drawing runs in every state, so the setup and paused scenes stay visible.
            m_graphicsDevice.GraphicsDevice.Clear(Color.CornflowerBlue);
            foreach (BaseEntity entity in m_entities)
            {
                entity.Draw();
            }
            base.Draw(gameTime);
        }
    }
}
