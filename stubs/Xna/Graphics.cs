// Stand-in for the XNA Framework 4.0 (Microsoft.Xna.Framework.Graphics): draws with System.Drawing
// on a back buffer the size of the target control, shown on that control after each frame.
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Windows.Forms;

namespace Microsoft.Xna.Framework.Graphics
{
    public class PresentationParameters
    {
        public IntPtr DeviceWindowHandle { get; set; }
    }

    public class GraphicsDevice
    {
        Control m_target;
        Bitmap m_backBuffer;
        internal System.Drawing.Graphics Surface;

        internal GraphicsDevice(Control target)
        {
            m_target = target;
            Surface = System.Drawing.Graphics.FromImage(m_backBuffer = new Bitmap(1, 1));
        }

        /// <summary>
        /// In this stub Clear also resizes the back buffer to the control's client size, keeping
        /// the old buffer while the control has zero width or height, whereas XNA's Clear only
        /// fills the current render target.
        /// </summary>
        public void Clear(Color colour)
        {
            Size size = m_target.ClientSize;
            if (size != m_backBuffer.Size && size.Width > 0 && size.Height > 0)
            {
                Surface.Dispose();
                m_backBuffer.Dispose();
                m_backBuffer = new Bitmap(size.Width, size.Height);
                Surface = System.Drawing.Graphics.FromImage(m_backBuffer);
                Surface.InterpolationMode = InterpolationMode.NearestNeighbor;
                Surface.PixelOffsetMode = PixelOffsetMode.Half;
            }
            Surface.Clear(ToDrawing(colour));
        }

        internal void Present()
        {
            using (System.Drawing.Graphics screen = m_target.CreateGraphics())
            {
                screen.DrawImageUnscaled(m_backBuffer, 0, 0);
            }
        }

        internal static System.Drawing.Color ToDrawing(Color colour)
        {
            return System.Drawing.Color.FromArgb(colour.A, colour.R, colour.G, colour.B);
        }
    }

    public enum SpriteEffects
    {
        None,
        FlipHorizontally
    }

    public class Texture2D
    {
        internal readonly Bitmap Bitmap;

        internal Texture2D(Bitmap bitmap)
        {
            Bitmap = bitmap;
        }

        public int Width
        {
            get { return Bitmap.Width; }
        }

        public int Height
        {
            get { return Bitmap.Height; }
        }
    }

    public class SpriteFont
    {
        internal readonly Font Font;

        internal SpriteFont(Font font)
        {
            Font = font;
        }
    }

    // Draws at once on the device's back buffer: Begin and End mark the batch and hold nothing.
    public class SpriteBatch : IDisposable
    {
        GraphicsDevice m_device;

        public SpriteBatch(GraphicsDevice graphicsDevice)
        {
            m_device = graphicsDevice;
        }

        /// <summary>
        /// XNA's Begin throws if it is called again before End, but this stub checks nothing.
        /// </summary>
        public void Begin()
        {
        }

        public void End()
        {
        }

        public void Draw(Texture2D texture, Vector2 position, Rectangle sourceRectangle, Color colour, float rotation,
                         Vector2 origin, Vector2 scale, SpriteEffects effects, float layerDepth)
        {
            System.Drawing.Graphics surface = PlaceAt(position, rotation, origin, scale);
            int width = sourceRectangle.Width, height = sourceRectangle.Height;
            if (effects == SpriteEffects.FlipHorizontally)
            {
                surface.TranslateTransform(width, 0);
                surface.ScaleTransform(-1, 1);
            }
            ColorMatrix tint = new ColorMatrix();
            tint.Matrix00 = colour.R / 255f;
            tint.Matrix11 = colour.G / 255f;
            tint.Matrix22 = colour.B / 255f;
            tint.Matrix33 = colour.A / 255f;
            using (ImageAttributes attributes = new ImageAttributes())
            {
                attributes.SetColorMatrix(tint);
                surface.DrawImage(texture.Bitmap, new System.Drawing.Rectangle(0, 0, width, height),
                                  sourceRectangle.X, sourceRectangle.Y, width, height, GraphicsUnit.Pixel, attributes);
            }
            surface.ResetTransform();
        }

        public void DrawString(SpriteFont spriteFont, string text, Vector2 position, Color colour, float rotation,
                               Vector2 origin, float scale, SpriteEffects effects, float layerDepth)
        {
            System.Drawing.Graphics surface = PlaceAt(position, rotation, origin, new Vector2(scale, scale));
            using (SolidBrush brush = new SolidBrush(GraphicsDevice.ToDrawing(colour)))
            {
                surface.DrawString(text, spriteFont.Font, brush, 0, 0);
            }
            surface.ResetTransform();
        }

        // Local (0, 0) at the origin's place: scaled, rotated about the origin, then moved to the position.
        System.Drawing.Graphics PlaceAt(Vector2 position, float rotation, Vector2 origin, Vector2 scale)
        {
            System.Drawing.Graphics surface = m_device.Surface;
            surface.TranslateTransform(position.X, position.Y);
            surface.RotateTransform(rotation * 180f / (float)Math.PI);
            surface.ScaleTransform(scale.X, scale.Y);
            surface.TranslateTransform(-origin.X, -origin.Y);
            return surface;
        }

        /// <summary>
        /// Dispose frees nothing in this stub, unlike XNA's SpriteBatch, which releases its
        /// graphics resources.
        /// </summary>
        public void Dispose()
        {
        }
    }
}
