using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using static System.Math;
namespace PRITARIO
{
    /// <summary>
    /// this is a bounding area, in the shape of a axis aligned bounding box, this is sutalbe for use for both collisions and collisions area
    /// </summary>
    public class PRITARIOBoundingAABB : PRITARIOBounds
    {
        private Vector2 m_min;
        private Vector2 m_max;

        /// <summary>
        /// Repair runs first so min/max are ordered before the centre is taken from them.
        /// </summary>
        public PRITARIOBoundingAABB(Vector2 min, Vector2 max) : base(BoundType.eAABB)
        {
            m_min = min;
            m_max = max;
            Repair();
            m_center = (m_min + m_max) * 0.5f;
        }

        /// <summary>
        /// A zero-size box at the origin. The centre is left untouched until Update sets it.
        /// </summary>
        public PRITARIOBoundingAABB() : base(BoundType.eAABB)
        {
            m_min = Vector2.Zero;
            m_max = Vector2.Zero;
        }

        /// <summary>
        /// fixes the bounding box, makes sure it has the correct overlapp, i.e min is the min, and max is the max
        /// </summary>
        private void Repair()
        {
            float temp;
            if (m_min.X > m_max.X)
            {
                temp = m_min.X;
                m_min.X = m_max.X;
                m_max.X = temp;
            }

            if (m_min.Y > m_max.Y)
            {
                temp = m_min.Y;
                m_min.Y = m_max.Y;
                m_max.Y = temp;
            }

        }

        public override float Width
        {
            get { return Abs(m_max.X - m_min.X); }
            set
            {
                // Keeps the centre and rebuilds the edges around it. For example, centre x 10 and
                // width 4 gives x 8..12.
                m_min.X = m_center.X - value * 0.5f;
                m_max.X = m_center.X + value * 0.5f;
            }
        }

        public override float Height
        {
            get { return Abs(m_max.Y - m_min.Y); }
            set
            {
                m_min.Y = m_center.Y - value * 0.5f;
                m_max.Y = m_center.Y + value * 0.5f;
            }
        }

        public Vector2 Min
        {
            get
            {
                return m_min;
            }
        }
        public Vector2 Max
        {
            get { return m_max; }
        }

        /// <summary>
        /// this is a function to that checks to see if a point is in side off another point
        /// is the point that has been passed into the function inside the box
        /// NOTE: this !!!!! NOT !!!! CHECK TO SEE IF BOUNDING S COLLIDE
        /// </summary>
        /// <param name="point"></param>
        /// <returns></returns>
        public override bool IsPointInside(Vector2 point)
        {
            // Edges are inclusive, so a point exactly on the border counts as inside.
            if (point.X > m_max.X)
            {
                return false;
            }
            if (point.Y > m_max.Y)
            {
                return false;
            }
            if (point.X < m_min.X)
            {
                return false;
            }
            if (point.Y < m_min.Y)
            {
                return false;
            }
            return true;
        }


        /// <summary>
        /// updates the bouding area, this must be called to update the bounding are eah frame to allow moving bounds
        /// </summary>
        /// <param name="position"></param>
        /// <param name="orientation"></param>
        public override void Update(Vector2 position, float orientation)
        {
            // Orientation is not used; the box stays axis aligned and only moves to the new
            // centre.
            m_center = position;
            float width = Width;
            float height = Height;
            // The sizes are read before writing because the setters rebuild min/max around the new
            // centre. This moves the box without resizing it.
            Width = width;
            Height = height;
        }

        /// <summary>
        /// returns the verticies off the bounding area
        /// </summary>
        /// <returns></returns>
        public override List<Vector2> GetVerticies()
        {
            // Corners go around in order, so each consecutive pair, and last to first, forms an
            // edge. The polygon test relies on this.
            var list = new List<Vector2>();
            list.Add(m_min);
            list.Add(new Vector2(m_max.X, m_min.Y));
            list.Add(m_max);
            list.Add(new Vector2(m_min.X, m_max.Y));
            return list;
        }
    }
}
