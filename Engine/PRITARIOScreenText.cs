/*
 * Draws one string using a font loaded through a ContentManager when the object is built. The four
 * constructors differ only in how much of position, origin, rotation and colour they accept;
 * anything left out defaults to zero, white and empty text. Properties can change any of these
 * between draws, and Draw wraps a single DrawString call in its own Begin/End.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using System;
namespace PRITARIO
{
    /// <summary>
    /// used to output font text to the screen
    /// </summary>
    public class PRITARIOScreenText
    {
        /// <summary>
        /// Not checked for null here; it is first used in Draw.
        /// </summary>
        SpriteBatch spriteBatch;
        SpriteFont spriteFont;
        Vector2 position;
        /// <summary>
        /// Origin given to DrawString: rotation turns the text about this point, and Position says
        /// where it lands. With center (50,10) and position (400,300), the text's point (50,10) is
        /// drawn at (400,300).
        /// </summary>
        Vector2 center;
        string text;
        Color colour;
        float rotation;


        public Vector2 Position
        {
            get { return position; }
            set{
                position = value;
            }
        }

        public SpriteFont Font
        {
            get { return spriteFont; }
            set { spriteFont = value; }
        }

        public string Text
        {
            get { return text; }
            set {
                text = value;
            }
        }

        public Color Colour
        {
            get
            {
                return colour;
            }
            set { colour = value; }
        }

        public float Rotation
        {
            get { return rotation; }
            set { rotation = value; }
        }

        public Vector2 Center
        {
            get { return center; }
            set { center = value; }
        }


        public PRITARIOScreenText(SpriteBatch spriteBatch, 
                             ContentManager content,
                             string fontName)
            
        {
            position = Vector2.Zero;
            center = Vector2.Zero;
            this.spriteBatch = spriteBatch;
            colour = Color.White;
            rotation = 0.0f;
            // Text starts empty, so drawing before Text is set shows nothing.
            text = "";

            //load in the font
            if(content == null)
            {
                throw new Exception("Error: contnt manager is null");
            }
            spriteFont = content.Load<SpriteFont>(fontName);
        }

        public PRITARIOScreenText(SpriteBatch spriteBatch,
                             ContentManager content,
                             string fontName, Vector2 pos)
        {
            position = pos;
            center = Vector2.Zero;
            this.spriteBatch = spriteBatch;
            colour = Color.White;
            rotation = 0.0f;
            text = "";

            //load in the font
            if (content == null)
            {
                throw new Exception("Error: contnt manager is null");
            }
            spriteFont = content.Load<SpriteFont>(fontName);
        }

        public PRITARIOScreenText(SpriteBatch spriteBatch,
                     ContentManager content,
                     string fontName, Vector2 pos, Vector2 centerPoint)
        {
            position = pos;
            center = centerPoint;
            this.spriteBatch = spriteBatch;
            colour = Color.White;
            rotation = 0.0f;
            text = "";

            //load in the font
            if (content == null)
            {
                throw new Exception("Error: contnt manager is null");
            }
            spriteFont = content.Load<SpriteFont>(fontName);
        }

        public PRITARIOScreenText(SpriteBatch spriteBatch,
                     ContentManager content,
                     string fontName, Vector2 pos, Vector2 centerPoint, float rotation, Color colour)
        {
            position = pos;
            center = centerPoint;
            this.spriteBatch = spriteBatch;
            // `this.` is needed because the parameters share their names with the fields.
            this.rotation = rotation;
            this.colour = colour;
            text = "";

            //load in the font
            if (content == null)
            {
                throw new Exception("Error: contnt manager is null");
            }
            spriteFont = content.Load<SpriteFont>(fontName);
        }

        public void Draw()
        {
            // Begins its own batch, so Draw cannot run while another Begin is open on the same
            // SpriteBatch.
            spriteBatch.Begin();
            // Draws at scale 1 with no flipping and a layer depth of 1. The default Begin sorts
            // deferred, which ignores the depth.
            spriteBatch.DrawString(spriteFont, text, position, 
                                    colour, rotation, center, 1.0f,
                                    SpriteEffects.None, 1.0f);
            spriteBatch.End();
        }



    }
}
