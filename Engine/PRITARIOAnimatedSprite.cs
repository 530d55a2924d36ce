/*
 * Draws one frame at a time from a horizontal strip of equal-sized frames in a texture, choosing
 * the frame from elapsed game time. SetAnimaition loads the texture an animation names, resets the
 * timing state, copies the frame size, frame count and loop flag, and points Source at the current
 * frame. Update adds milliseconds to a timer and steps the frame each time the timer passes the
 * interval. A non-looping animation pauses itself after wrapping back to frame 0. Source is then
 * recomputed as the rectangle at x = currentFrame * frameWidth, y = 0, and Draw renders that
 * region inside its own Begin/End pair.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
using System;

namespace PRITARIO
{
    /// <summary>
    /// this sprite contains all the data needed to draw a animatable sprite, i.e a sprite that IS animated
    /// </summary>
    public class PRITARIOAnimatedSprite : PRITARIOSprite
    {
        /// <summary>
        /// Milliseconds gathered since the last frame change; Update compares it against
        /// m_interval.
        /// </summary>
        float m_timer;
        /// <summary>
        /// Milliseconds per frame. Initialize sets 40, which FPS reports as 25.
        /// </summary>
        float m_interval;
        int m_frameCount;
        int m_currentFrame;
        int m_frameWidth;
        int m_frameHeight;
        bool m_isPaused;
        bool m_loop;


        //gets the animation data
        public bool IsPaused
        {
            get {
                return m_isPaused;
            }
            set{
                m_isPaused = value;
            }
        }

        public int CurrentFrame
        {
            get { return m_currentFrame; }
            set
            {
                // With 8 frames, setting 10 stores 7 and setting -1 stores 0.
                m_currentFrame = (int)MathHelper.Clamp(value, 0, m_frameCount - 1);
            }

        }

        public int TotalFrames
        {
            get { return m_frameCount; }
            set
            {
                m_frameCount = value;
            }
        }

        public int FPS
        {
            // An interval of 40 gives 1000 / 40 = 25, and setting FPS to 10 stores an interval of
            // 100. The cast truncates, so an interval of 30 reads back as 33.
            get { return (int)(1000.0f / m_interval); }

            set
            {
                m_interval = 1000.0f / value;
            }
        }

        public void SetAnimaition(PRITARIOAnimation animation)
        {
            TextureName = animation.TextureName;
            // Calls the base Reload rather than this class's override, so Source is not built from
            // the old frame size; Source is set at the end of this method instead.
            base.Reload();
            // Resets the timer, frame, pause and loop state, and sets the interval back to 40 ms,
            // before the animation's values are copied in, so playback starts unpaused at frame 0.
            Initialize();
            m_frameWidth = animation.FrameWidth;
            m_frameHeight = animation.FrameHeight;
            m_frameCount = animation.FrameCount;
            m_loop = animation.Loop;
            Source = new Rectangle(m_currentFrame * m_frameWidth, 0, m_frameWidth, m_frameHeight);
        }


        public PRITARIOAnimatedSprite(SpriteBatch spriteBatch, ContentManager content,
                                 Vector2 position)
                                    : base(spriteBatch, content, position)
        {
            // Frame size and count stay 0 here, so Source stays an empty rectangle until
            // SetAnimaition is called.
            Initialize();
        }

        public PRITARIOAnimatedSprite(SpriteBatch spriteBatch, ContentManager content,
                                 Vector2 position, PRITARIOAnimation animation)
                                    : base(spriteBatch, content, position)
        {
            SetAnimaition(animation);
        }

        private void Initialize()
        {
            m_timer = 0.0f;
            m_interval = 40.0f;
            m_frameCount = 0;
            m_currentFrame = 0;
            m_frameWidth = 0;
            m_frameHeight = 0;
            m_isPaused = false;
            m_loop = false;
        }

        /// <summary>
        /// reloads the texture from this sprite, keeping its animation on the current frame
        /// </summary>
        public override void Reload()
        {
            base.Reload();
            // Rebuilds Source from the frame that was showing, so reloading the texture does not
            // restart the animation.
            Source = new Rectangle(m_currentFrame * m_frameWidth, 0, m_frameWidth, m_frameHeight);
        }


        public override void Update(GameTime gameTime)
        {

            if (m_isPaused == false)
            {
                m_timer = m_timer + (float)(gameTime.ElapsedGameTime.TotalMilliseconds);
                // The test is strictly greater than. With a 40 ms interval and 16 ms updates, the
                // frame advances on the third update at 48 ms. Setting the timer to 0 then drops
                // the extra 8 ms.
                if (m_timer > m_interval)
                {
                    m_currentFrame++;

                    // With 4 frames, stepping from 3 to 4 wraps to 0. Without looping, m_isPaused
                    // is then set, so the sprite stays on frame 0.
                    if (m_currentFrame > m_frameCount - 1)
                    {
                        if(m_loop == false)
                        {
                            m_isPaused = true;
                        }
                        m_currentFrame = 0;
                    }

                    m_timer = 0.0f;
                }
            }

            // Source is only refreshed once a texture is loaded.
            if (m_texture != null)
                Source = new Rectangle(m_currentFrame * m_frameWidth, 0, m_frameWidth, m_frameHeight);
            base.Update(gameTime);
        }

        /// <summary>
        /// draws the sprite
        /// </summary>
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
            SpriteEffects flipEffect = SpriteEffects.None;
            if (m_flip == true)
            {
                flipEffect = SpriteEffects.FlipHorizontally;
            }

            // Each sprite opens and closes its own batch, so Draw cannot be called between another
            // Begin and End on the same SpriteBatch.
            m_spriteBatch.Begin();
            m_spriteBatch.Draw(m_texture, m_position, m_source, Color.White, m_orientation, m_origin, m_scale, flipEffect, 0.0f);
            m_spriteBatch.End();
        }
    }
}
