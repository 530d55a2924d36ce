/*
 * Defines a game entity that is one of three shape types arranged in a cycle where each type loses
 * to one other: square to circle, circle to triangle and triangle to square. The constructor sets
 * up that cycle and picks a blue or red sprite by team. It gives default seek and flee target
 * types only to non-player shapes. Each Update asks the game for the nearest enemy of each target
 * type, sets Velocity through the Steering helpers, and then hands over to the base update.
 * OnCollision marks this shape dead when it touches an enemy of the type it is weak against.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
using PRITARIO;

namespace XNA3Editor
{
    public class Shape : BaseEntity
    {
        public enum TYPE
        {
            SQUARE,
            CIRCLE,
            TRIANGLE
        }

        /// <summary>
        /// RADIUS is passed to the base constructor for every shape. FLEERADIUS is the distance
        /// under which a flee target overrides seeking in Update.
        /// </summary>
        public static float RADIUS = 48.0f;
        public static float SEEKRADIUS = 1000f;
        public static float FLEERADIUS = 50f;

        /// <summary>
        /// These are the target types Update looks for. For player shapes the constructor leaves
        /// both at the enum default, SQUARE, so until they are assigned a player shape seeks and
        /// flees enemy squares.
        /// </summary>
        TYPE m_seekTo;
        TYPE m_fleeFrom;

        /// <summary>
        /// m_weakAgainst is the type whose enemies kill this shape in OnCollision. m_strongAgainst
        /// is the reverse link of the same cycle.
        /// </summary>
        protected TYPE m_shape;
        protected TYPE m_weakAgainst;
        protected TYPE m_strongAgainst;

        public Shape(TYPE shape, Vector2 pos, SpriteBatch spriteBatch, ContentManager content, TEAM team)
            : base(pos, spriteBatch, content, team, RADIUS)
        {
            m_shape = shape;

            string shapePath = null;
            switch (shape)
            {
                case TYPE.SQUARE:
                    m_weakAgainst = TYPE.CIRCLE;
                    m_strongAgainst = TYPE.TRIANGLE;

                    if (team == TEAM.PLAYER)
                    {
                        shapePath = "BlueSquare";
                    }
                    else
                    {
                        shapePath = "RedSquare";
                        m_seekTo = TYPE.TRIANGLE;
                        m_fleeFrom = TYPE.CIRCLE;
                    }
                    break;

                case TYPE.CIRCLE:
                    m_weakAgainst = TYPE.TRIANGLE;
                    m_strongAgainst = TYPE.SQUARE;

                    if (team == TEAM.PLAYER)
                    {
                        shapePath = "BlueCircle";
                    }
                    else
                    {
                        shapePath = "RedCircle";
                        m_seekTo = TYPE.SQUARE;
                        m_fleeFrom = TYPE.TRIANGLE;
                    }
                    break;

                case TYPE.TRIANGLE:
                    m_weakAgainst = Shape.TYPE.SQUARE;
                    m_strongAgainst = Shape.TYPE.CIRCLE;

                    if (team == TEAM.PLAYER)
                    {
                        shapePath = "BlueTriangle";
                    }
                    else
                    {
                        shapePath = "RedTriangle";
                        m_seekTo = TYPE.CIRCLE;
                        m_fleeFrom = TYPE.SQUARE;
                    }
                    break;
            }

            // The sprite is built after the switch because it needs the chosen asset name. It is
            // placed at m_position and given an axis-aligned bounding box.
            m_sprite = new PRITARIOStaticSprite(spriteBatch, content, shapePath, m_position);
            m_sprite.GenerateBounds(PRITARIOBounds.BoundType.eAABB);
        }

        /// <summary>
        /// Setting ShapeType changes only m_shape. The weak and strong types, the seek and flee
        /// defaults and the sprite chosen in the constructor stay as they were.
        /// </summary>
        public TYPE ShapeType
        {
            get
            {
                return m_shape;
            }
            set
            {
                m_shape = value;
            }
        }

        // Update.
        public override void Update(GameTime gameTime, Game1 game)
        {
            // Find enemy shapes to seek and flee.
            Shape seekPlayer = game.FindNearestEnemyOfType(m_seekTo, this);
            // Both nearest enemies are looked up again every frame, and either may be null when no
            // such enemy exists.
            Shape fleePlayer = game.FindNearestEnemyOfType(m_fleeFrom, this);

            if (seekPlayer != null)
            {
                // When both targets exist, fleeing wins only when the flee target is closer than
                // FLEERADIUS. A flee target 30 units away makes this shape flee, while at 80 units
                // it seeks instead.
                if (fleePlayer != null)
                {
                    Vector2 vectorToFleePlayer = fleePlayer.Position - Position;
                    if (vectorToFleePlayer.Length() < FLEERADIUS)
                    {
                        Velocity = Steering.Flee(this, fleePlayer);
                        Vector2 newVelocity = Velocity;
                        // The flee direction from Steering is scaled per component, so a result of
                        // (1, 0) becomes (FLEE_SPEED, 0).
                        newVelocity.X *= FLEE_SPEED;
                        newVelocity.Y *= FLEE_SPEED;
                        Velocity = newVelocity;
                    }
                    else
                    {
                        Velocity = Steering.Seek(this, seekPlayer);
                    }
                }
                else
                {
                    Velocity = Steering.Seek(this, seekPlayer);
                }
            }
            else if (fleePlayer != null)
            {
                // With only a flee target, the shape flees when inside FLEERADIUS and otherwise
                // stands still rather than wandering.
                Vector2 vectorToFleePlayer = fleePlayer.Position - Position;
                if (vectorToFleePlayer.Length() < FLEERADIUS)
                {
                    Velocity = Steering.Flee(this, fleePlayer);
                    Vector2 newVelocity = Velocity;
                    newVelocity.X *= FLEE_SPEED;
                    newVelocity.Y *= FLEE_SPEED;
                    Velocity = newVelocity;
                }
                else
                {
                    Velocity = new Vector2(0f, 0f);
                }
            }

            if (seekPlayer == null && fleePlayer == null)
            {
                // Remove velocity completely.
                Velocity = new Vector2(0f, 0f);
            }

            // The base update runs last, so it sees the Velocity just chosen above.
            base.Update(gameTime, game);
        }

        public TYPE SeekTo
        {
            get
            {
                return m_seekTo;
            }
            set
            {
                m_seekTo = value;
            }
        }

        public TYPE FleeFrom
        {
            get
            {
                return m_fleeFrom;
            }
            set
            {
                m_fleeFrom = value;
            }
        }

        public override void OnCollision(BaseEntity collidedWith)
        {
            // The exact-type test matches Shape itself and not subclasses. Only this shape can be
            // marked dead here: an enemy circle touching a square kills the square, while an enemy
            // triangle touching it does nothing in this call.
            if(collidedWith.GetType() == typeof(Shape))
            {
                Shape s = (Shape)collidedWith;
                if(s.Team != Team && s.ShapeType == this.m_weakAgainst)
                {
                    m_dead = true;
                }
            }
        }
    }
}
