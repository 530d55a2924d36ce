using System;
using System.Linq; 
using PRITARIO;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;

namespace XNA3Editor
{
    /// <summary>
    /// Derived classes must assign m_sprite before Update, Draw or Bounds are used, because this
    /// constructor leaves it null.
    /// </summary>
    public abstract class BaseEntity : PRITARIOObject        // inherits from PRITARIOObject for message pump and rendering
    {
        protected PRITARIOStaticSprite m_sprite;             // the sprite to render the unit image
        protected Vector2 m_velocity;                   // the movement direction of this entity
        int m_ID;                                       // to identify the object
        TEAM m_team;                                    // the team this belongs to
        protected bool m_dead;                          // is this an entity dead and removeable
        float m_radius;                                 // distance away from "object" for seeing/fleeing

        static int NEXT_ID = 0;
        public static float MAX_SPEED = 50;             // the maximum speed a shape can travel.
        public static float FLEE_SPEED = 0.5f;          // the rate at which the shape flees

        /// <summary>
        /// They should both either seek or flee, as defined in their overriden OnCollision methods.
        /// </summary>
        /// <param name="collidedWith">The object we have collided with (seek or avoid)</param>
        public abstract void OnCollision(BaseEntity collidedWith);

        /// <summary>
        /// Constructor for the BaseEntity
        /// </summary>
        /// <param name="pos">Starting position of the entity</param>
        /// <param name="spriteBatch">The graphics device to allow us to load the correct images for the shape</param>
        /// <param name="content">The content manager to load assets and textures</param>
        /// <param name="team">The team this entity belongs to</param>
        /// <param name="radius">Radius of sight/flee</param>
        public BaseEntity(Vector2 pos, SpriteBatch spriteBatch, ContentManager content, TEAM team, float radius)
        {
            // IDs start at 0 and rise by one for each entity created, shared across all
            // subclasses.
            m_ID = NEXT_ID++;
            m_radius = radius;
            // THis might be a bit of a cheat, we're storing the positin in this class in a buffer along
            // with the sprite.
            m_position = pos;
            m_velocity = new Vector2(0, 0);
            
            // Dead has no setter, so subclasses mark an entity for removal through m_dead.
            m_dead = false;
            m_team = team;
        }

        /// <summary>
        /// Has an extra param to allow it to access the other shapes/entities
        /// </summary>
        public virtual void Update(GameTime gameTime, Game1 game)
        {
            //position
            base.Position = base.Position + (Velocity * ((float)gameTime.ElapsedGameTime.TotalMilliseconds / 1000f));
            // Position is clamped to 0–700 horizontally and 0–500 vertically. Velocity is left
            // unchanged, so an entity heading outward keeps pressing against the edge.
            if (base.Position.X < 0)
            {
                this.Position = new Vector2(0, this.Position.Y);
            }
            if (base.Position.X > 700)
            {
                this.Position = new Vector2(700, this.Position.Y);
            }
            if (base.Position.Y < 0)
            {
                this.Position = new Vector2(this.Position.X, 0);
            }
            if (base.Position.Y > 500)
            {
                this.Position = new Vector2(this.Position.X, 500);
            }
            // The sprite takes the clamped position, so it is drawn where the entity was held.
            m_sprite.Position = base.Position;
            m_sprite.Update(gameTime);
            base.Update(gameTime);
        }

        /// <summary>
        /// Draw the sprite object
        /// </summary>
        public override void Draw()
        {
            m_sprite.Draw();
        }

        /// <summary>
        /// provide access to the collision bounds of the sprite
        /// </summary>
        public PRITARIOBounds Bounds
        {
            get { return m_sprite.Bounds; }
        }

        /// <summary>
        /// Accessor for velocity of the unit
        /// </summary>
        public Vector2 Velocity
        {
            get { return m_velocity; }
            set { m_velocity = value; }
        }

        /// <summary>
        /// Accessor for which team the unit belongs to (for shooting)
        /// </summary>
        public TEAM Team
        {
            get { return m_team; }
        }

        /// <summary>
        /// Defines if the element is to be removed
        /// </summary>
        public bool Dead
        {
            get { return m_dead; }
        }

        /// <summary>
        /// Unique identifier of the entity
        /// </summary>
        public int ID
        {
            get { return m_ID; }
        }

        /// <summary>
        /// Enum to represent which team the entity belongs to
        /// </summary>
        public enum TEAM      // teams bullets/targets belong to
        {
            /// <summary>
            /// PLAYER is 1 by implicit numbering.
            /// </summary>
            COMPUTER = 0,
            PLAYER
        }
    }
}
