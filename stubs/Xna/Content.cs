// Stand-in for the XNA Framework 4.0 (Microsoft.Xna.Framework.Content): loads art from files beside the program
// instead of built .xnb content: <RootDirectory>/<name>.png and <RootDirectory>/<name>.spritefont.
using System;
using System.Drawing;
using System.Linq;
using System.IO;
using System.Xml.Linq;
using Microsoft.Xna.Framework.Graphics;

namespace Microsoft.Xna.Framework.Content
{
    public class ContentManager
    {
        internal ContentManager()
        {
            RootDirectory = "";
        }

        public string RootDirectory { get; set; }

        public T Load<T>(string assetName)
        {
            string path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, RootDirectory, assetName);
            if (typeof(T) == typeof(Texture2D))
            {
                // Copied to 32-bit ARGB: Mono's System.Drawing applies a colour's alpha only to images that have alpha.
                using (Bitmap file = new Bitmap(path + ".png"))
                    return (T)(object)new Texture2D(new Bitmap(file));
            }
            if (typeof(T) == typeof(SpriteFont))
            {
                // XNA's font description: FontName and Size pick the font.
                XDocument description = XDocument.Load(path + ".spritefont");
                return (T)(object)new SpriteFont(new Font((string)description.Descendants("FontName").Single(),
                                                          (float)description.Descendants("Size").Single()));
            }
            throw new NotSupportedException("Cannot load content of type " + typeof(T).Name);
        }
    }
}
