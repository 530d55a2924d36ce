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
                return (T)(object)new Texture2D(new Bitmap(path + ".png"));
            if (typeof(T) == typeof(SpriteFont))
            {
                // XNA's font description: FontName and Size pick the font.
                XElement description = XDocument.Load(path + ".spritefont").Descendants("FontDescription").Single();
                return (T)(object)new SpriteFont(new Font((string)description.Element("FontName"), (float)description.Element("Size")));
            }
            throw new NotSupportedException("Cannot load content of type " + typeof(T).Name);
        }
    }
}
