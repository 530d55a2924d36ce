/*
 * Holds five plain values describing an animation: a frame count, the width and height of one
 * frame, a texture name and a loop flag. It has no checks or behaviour of its own, so any code
 * that reads these values must cope with zero or negative sizes and a null name.
 */
using System;
using Microsoft.Xna.Framework;

namespace PRITARIO
{
    public class PRITARIOAnimation
    {
        private int m_frameCount;
        private int m_frameWidth;
        private int m_frameHeight;
        private string m_textureName;
        private bool m_loop;

        /// <summary>
        /// Leaves every field at its default: zero count and sizes, a null texture name and no
        /// looping. The properties must be set before use.
        /// </summary>
        public PRITARIOAnimation()
        {
        }

        /// <summary>
        /// Sets the sizes and name through their properties but writes the loop flag straight to
        /// its field; the effect is the same because the setters only store the value.
        /// </summary>
        public PRITARIOAnimation(int frameCount, int frameWidth, int frameHeight, String textureName, bool loop)
        {
            FrameCount = frameCount;
            FrameWidth = frameWidth;
            FrameHeight = frameHeight;
            TextureName = textureName;
            m_loop = loop;
        }

        public bool Loop
        {
            get
            {
                return m_loop;
            }
            set
            {
                m_loop = value;
            }
        }

        public int FrameCount
        {
            get
            {
                return m_frameCount;
            }
            set
            {
                m_frameCount = value;
            }
        }

        public int FrameWidth
        {
            get
            {
                return m_frameWidth;
            }
            set
            {
                m_frameWidth = value;
            }
        }

        public int FrameHeight
        {
            get
            {
                return m_frameHeight;
            }
            set
            {
                m_frameHeight = value;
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
    }
}
