/*
 * Draws a non-animated sprite, tinting it with a per-sprite alpha; loading, position, source, flip
 * and visibility come from the base sprite. Both constructors start Alpha at 1, and Update only
 * calls the base class.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;

namespace PRITARIO
{
    /// <summary>
    /// this is a simple sprite taht cannot be animated, 
    /// it also containts a Alpha speciyfing the alpha value (i.e transparency)
    /// </summary>
    public class PRITARIOStaticSprite : PRITARIOSprite
    {
        /// <summary>
        /// Stored as given with no range check, and passed straight to the Color constructor in
        /// Draw.
        /// </summary>
        protected float m_aplha;

        public float Alpha
        {
            get { return m_aplha; }
            set { m_aplha = value; }
        }

        public PRITARIOStaticSprite(SpriteBatch spriteBatch, ContentManager content,
                                 string textureName, Vector2 position)
                                    : base( spriteBatch,  content,
                                              textureName, position)
        {
            m_aplha = 1.0f;
        }

        public PRITARIOStaticSprite(SpriteBatch spriteBatch, ContentManager content,
                         string textureName, Vector2 position, Vector2 scale)
                            : base(spriteBatch, content, textureName, position, scale)
        {
            m_aplha = 1.0f;
        }


        public override void Update(GameTime gameTime)
        {
            base.Update(gameTime);
        }

        public override void Draw()
        {
            if (IsVisible == false)
            {
                return;
            }
            if (m_spriteBatch == null)
            {
                throw new Exception("Error: spriteBatch is null");
            }
            if (m_texture == null)
            {
                throw new Exception("Error: texture is null");
            }
            // Only horizontal flipping is supported; m_flip chooses between it and no effect.
            SpriteEffects flipEffect = SpriteEffects.None;
            if (m_flip == true)
            {
                flipEffect = SpriteEffects.FlipHorizontally;
            }

            // Opens and closes its own batch for this one draw, as the animated sprite does.
            m_spriteBatch.Begin();
            // White keeps the texture's own colours and only the alpha changes, so 0.5 draws the
            // sprite at half opacity.
            Color colour = new Color(Color.White, m_aplha);
            m_spriteBatch.Draw(m_texture, m_position, m_source, colour, m_orientation, m_origin, m_scale, flipEffect, 0.0f);
            m_spriteBatch.End();
        }
    }
}
