/*
 * Scene object drawn from a texture loaded through the content manager. It tracks a source
 * rectangle and a scale, and m_size is the source size times the scale truncated to whole pixels.
 * Changing Source or Scale recomputes that size and, if a bound exists, replaces it with a new
 * bound of the same type fitted to the new size. Bounds are placed so that their centre sits half
 * their size past the position, less the origin, which makes Position the top-left corner when the
 * origin is zero.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace PRITARIO
{
    public abstract class PRITARIOSprite : PRITARIOObject
    {
        protected SpriteBatch m_spriteBatch;
        protected ContentManager m_contentManager;

        protected Vector2 m_scale;
        protected Rectangle m_source;

        protected Texture2D m_texture;
        private string m_textureName;

        /// <summary>
        /// Only Width and Height are used, and the X and Y set here are always 0.
        /// </summary>
        protected Rectangle m_size;
        protected bool m_flip;

        protected Vector2 m_origin;      

        public Rectangle Size
        {
            get
            {
                return m_size;
            }
        }

        public Vector2 Origin
        {
            get
            {
                return m_origin;
            }
            set
            {
                m_origin = value;
            }
        }

        /// <summary>
        /// Resizing copies the sprite's pixel size and orientation into the bound before placing
        /// it. For a circle the height is written last, so a 40 by 20 sprite gets radius 10.
        /// </summary>
        public override void SetBoundingVolume(PRITARIOBounds bounds, bool resizeToObject)
        {
            m_boundingVolume = bounds;
            if (resizeToObject)
            {
                m_boundingVolume.Width = m_size.Width;
                m_boundingVolume.Height = m_size.Height;
                m_boundingVolume.Orientation = m_orientation;
            }

            SynchronizeBounds();
        }

        public Rectangle Source
        {
            get
            {
                return m_source;
            }
            set
            {
                m_source = value;

                // The new source is already stored when this throws.
                if (m_texture == null)
                    throw new Exception("Error: trying to change the source size of a null texture. Check your texture has been loaded.");

               // For example, a 32 by 16 source at scale (1.5,1.5) gives a 48 by 24 size.
               m_size = new Rectangle(0, 0, (int)(m_source.Width * m_scale.X), (int)(m_source.Height * m_scale.Y));
               if (m_boundingVolume != null)
               {
                   // This builds a new bound instance, so any reference to the old bound held
                   // elsewhere stops following this sprite.
                   GenerateBounds(m_boundingVolume.BoundingType);
               }
            }
        }

        public Vector2 Scale
        {
            get
            {
                return m_scale;
            }
            set
            {
                m_scale = value;

                // Unlike Source, this setter doesn't need a loaded texture.
                m_size = new Rectangle(0, 0, (int)(m_source.Width*m_scale.X), (int)(m_source.Height*m_scale.Y));
                if (m_boundingVolume != null)
                {
                    GenerateBounds(m_boundingVolume.BoundingType);
                }
            }
        }

        public bool Flip
        {
            get
            {
                return m_flip;
            }
            set
            {
                m_flip = value;
            }
        }

        public string TextureName
        {
            get
            {
                return m_textureName;
            }
            set
            {
                m_textureName = value;
            }
        }

        private void Initialize()
        {
            m_texture = null;
            m_spriteBatch = null;
            m_contentManager = null;
            m_origin = new Vector2(0, 0);
            // Replaces the dictionary the base constructor made with a new empty one; no animators
            // can exist yet, so none are lost.
            m_animators = new System.Collections.Generic.Dictionary<uint, PRITARIOAnimator>();
        }

        /// <summary>
        /// Leaves the sprite batch, content manager and texture name null and the scale at zero, so
        /// Reload throws and setting Source throws until a texture exists.
        /// </summary>
        public PRITARIOSprite() 
        {
            Initialize();
        }

        /// <summary>
        /// No texture is loaded here, so TextureName must be set and Reload called before Source
        /// can be set.
        /// </summary>
        public PRITARIOSprite(SpriteBatch spriteBatch, ContentManager content, Vector2 position) 
        {
            if (spriteBatch == null)
                throw new Exception("Error: spriteBatch is null");

            if (content == null)
                throw new Exception("Error: content manager is null");

            Initialize();

            m_spriteBatch = spriteBatch;
            m_contentManager = content;
            m_position = position;
            m_scale = new Vector2(1,1);
            m_textureName = null;
            m_size = new Rectangle(0, 0, 0, 0);
            m_source = new Rectangle(0, 0, 0, 0);
            m_flip = false;
        }

        public PRITARIOSprite(SpriteBatch spriteBatch, ContentManager content, string textureName, Vector2 position) 
        {
            if (spriteBatch == null)
                throw new Exception("Error: spriteBatch is null");

            if (content == null)
                throw new Exception("Error: content manager is null");

            if (textureName == null)
                throw new Exception("Error: texture name is null");

            Initialize();

            m_spriteBatch = spriteBatch;
            m_contentManager = content;
            m_position = position;
            m_scale = new Vector2(1, 1);;
            m_textureName = textureName;
            m_texture = m_contentManager.Load<Texture2D>(m_textureName);
            // Size is the texture size times the scale, while the source covers the whole texture
            // at its unscaled size.
            m_size = new Rectangle(0,0,(int)(m_texture.Width*m_scale.X), (int)(m_texture.Height*m_scale.Y));
            m_source = new Rectangle(0, 0, m_texture.Width, m_texture.Height);
            m_flip = false;
        }

        public PRITARIOSprite(SpriteBatch spriteBatch, ContentManager content, string textureName, Vector2 position, Vector2 scale) 
        {
            if (spriteBatch == null)
                throw new Exception("Error: spriteBatch is null");

            if (content == null)
                throw new Exception("Error: content manager is null");

            if (textureName == null)
                throw new Exception("Error: texture name is null");

            Initialize();

            m_spriteBatch = spriteBatch;
            m_contentManager = content;
            m_position = position;
            m_scale = scale;
            m_textureName = textureName;
            m_texture = m_contentManager.Load<Texture2D>(m_textureName);
            m_size = new Rectangle(0, 0, (int)(m_texture.Width * m_scale.X), (int)(m_texture.Height * m_scale.Y));
            m_source = new Rectangle(0, 0, m_texture.Width, m_texture.Height);
            m_flip = false;
        }

        /// <summary>
        /// Any type other than circle or OBB produces a PRITARIOBoundingAABB. Each call replaces
        /// the current bound and fits it to the sprite.
        /// </summary>
        public void GenerateBounds(PRITARIOBounds.BoundType type)
        {
            if (type == PRITARIOBounds.BoundType.eCIRCLE)
            {
                PRITARIOBoundingCircle circle = new PRITARIOBoundingCircle();
                SetBoundingVolume(circle, true);
            }
            else if (type == PRITARIOBounds.BoundType.eOBB)
            {
                PRITARIOBoundingOBB obb = new PRITARIOBoundingOBB();
                SetBoundingVolume(obb, true);
            }
            else 
            {
                PRITARIOBoundingAABB aabb = new PRITARIOBoundingAABB();
                SetBoundingVolume(aabb, true);
            }
        }

        /// <summary>
        /// Reloading resets the source to the whole texture, discarding any custom Source, and
        /// leaves the current bound at its old size.
        /// </summary>
        public virtual void Reload()
        {          
            if (m_contentManager == null)
                throw new Exception("Error: content manager is null");

            if (m_textureName == null)
                throw new Exception("Error: texture name is null");

            m_texture = m_contentManager.Load<Texture2D>(m_textureName);
            m_size = new Rectangle(0, 0, (int)(m_texture.Width * m_scale.X), (int)(m_texture.Height * m_scale.Y));
            m_source = new Rectangle(0, 0, m_texture.Width, m_texture.Height);
        }

        /// <summary>
        /// Example: position (100,50), a 40 by 20 bound and a zero origin put the bound centre at
        /// (120,60); an origin of (20,10) puts it at (100,50). The offset is not rotated by the
        /// orientation.
        /// </summary>
        protected override void SynchronizeBounds()
        {
            if (m_boundingVolume != null)
            {
                // Objects position is centered within bounds
                m_boundingVolume.Update(Position + new Vector2(m_boundingVolume.Width, m_boundingVolume.Height)*0.5f - m_origin, m_orientation);
            }
        }

        public override void Update(GameTime gameTime)
        {
            base.Update(gameTime);
        }
    }
}
