/*
 * A circle bound whose only own state is its radius. Its centre lives in the base class and
 * follows the owning object through Update, which ignores orientation. Width and Height both map
 * to the diameter, so setting either one replaces the radius with half that value, and the last
 * one set wins.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;

namespace PRITARIO
{
    public class PRITARIOBoundingCircle : PRITARIOBounds
    {
        float m_radius;

        public PRITARIOBoundingCircle() : base(BoundType.eCIRCLE)
        {
            m_radius = 0.0f;
        }

        public PRITARIOBoundingCircle(float radius, Vector2 center) : base(BoundType.eCIRCLE)
        {
            m_radius = radius;
            m_center = center;
        }

        public float Radius
        {
            get
            {
                return m_radius;
            }
            set
            {
                m_radius = value;
            }
        }

        public override float Width
        {
            get
            {
                return m_radius * 2;
            }
            set
            {
                m_radius = value * 0.5f;
            }
        }

        public override float Height
        {
            get
            {
                return m_radius * 2;
            }
            set
            {
                m_radius = value * 0.5f;
            }
        }

        /// <summary>
        /// Compares squared distances so no square root is needed, and a point on the rim counts as
        /// inside: radius 2 and distance 2 give 4 &lt;= 4.
        /// </summary>
        public override bool IsPointInside(Vector2 point)
        {
            float sqDist = (m_center - point).LengthSquared();

            if (sqDist <= m_radius * m_radius)
                return true;
            return false;
        }

        public override void Update(Vector2 position, float orientation)
        {
            m_center = position;
        }

        /// <summary>
        /// Returns a one-element list holding the centre, because a circle has no corners to
        /// report.
        /// </summary>
        public override List<Vector2> GetVerticies()
        {
            List<Vector2> verticies = new List<Vector2>();
            verticies.Add(m_center);
            return verticies;
        }
    }
}
