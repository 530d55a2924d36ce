/*
 * An oriented box bound stored as a full width and height around a centre, turned by an angle
 * about the Z axis. GetVerticies builds the four corners in local space and moves them to world
 * space with one rotation-plus-translation matrix. IsPointInside applies the inverse of that same
 * matrix to the point and tests it against the unrotated half extents. Both methods must build the
 * matrix the same way, or corners and point tests stop agreeing.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;

namespace PRITARIO
{
    public class PRITARIOBoundingOBB : PRITARIOBounds
    {
        private Vector2 m_size; // Full width and height

        public PRITARIOBoundingOBB() : base(BoundType.eOBB)
        {
            m_size = Vector2.Zero;
        }

        public PRITARIOBoundingOBB(Vector2 center, float width, float height, float orientation) : base(BoundType.eOBB)
        {
            m_center = center;
            m_size = new Vector2(width, height);
            m_orientation = orientation;
        }

        public override float Height
        {
            get
            {
                return m_size.Y;
            }
            set
            {
                m_size.Y = value;
            }
        }

        public override float Width
        {
            get
            {
                return m_size.X;
            }
            set
            {
                m_size.X = value;
            }
        }

        public override List<Vector2> GetVerticies()
        {
            // Corners start centred on the origin, so a 4 by 2 box gives min (-2,-1) and max
            // (2,1).
            Vector2 min = m_size * -0.5f;
            Vector2 max = m_size * 0.5f;
            // Inital local box points
            List<Vector2> verticies = new List<Vector2>();
            // The corners are added in order around the box, which the edge loops in the collision
            // code need so that neighbouring entries form real edges.
            verticies.Add(min);
            verticies.Add(new Vector2(max.X, min.Y));
            verticies.Add(max);
            verticies.Add(new Vector2(min.X, max.Y));

            // Transformations
            Matrix trans = Matrix.CreateFromAxisAngle(new Vector3(0, 0, 1), m_orientation);
            // Writing the centre into the translation row lets a single Vector2.Transform both
            // rotate and place each corner.
            trans.M41 = m_center.X;
            trans.M42 = m_center.Y;

            for (int i = 0; i < 4; i++)
            {
                   verticies[i] = Vector2.Transform(verticies[i], trans);                 
            }

            return verticies;
        }

        public override void Update(Vector2 position, float orientation)
        {
            m_center = position;
            m_orientation = orientation;
        }

        public override bool IsPointInside(Vector2 point)
        {
            Matrix rot_trans = Matrix.CreateFromAxisAngle(new Vector3(0, 0, 1), m_orientation);
            rot_trans.M41 = m_center.X;
            rot_trans.M42 = m_center.Y;

            // Mapping the point into box space turns the oriented test into a plain range check on
            // each axis.
            Vector2 local_point = Vector2.Transform(point, Matrix.Invert(rot_trans));
            Vector2 min = m_size * -0.5f;
            Vector2 max = m_size * 0.5f;

            // Only strictly larger or smaller coordinates reject the point, so a point lying
            // exactly on an edge counts as inside.
            if (local_point.X > max.X)
                return false;
            if (local_point.Y > max.Y)
                return false;
            if (local_point.X < min.X)
                return false;
            if (local_point.Y < min.Y)
                return false;
            return true;
        }
    }
}
