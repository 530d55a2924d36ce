using System.Collections.Generic;
using Microsoft.Xna.Framework;

namespace PRITARIO
{
    /// <summary>
    /// Base for collision volumes. Each subclass fixes its BoundType at construction, and it never
    /// changes afterwards.
    /// </summary>
    public abstract class PRITARIOBounds
    {
        public enum BoundType
        {
            eAABB,  // Axis-Aligned Bounding Box
            eOBB,   // Oriented Bounding Box
            eCIRCLE // Bounding circle
        };

        private BoundType m_boundingType;
        protected float m_orientation;
        protected Vector2 m_center;

        /// <summary>
        /// Every volume starts at the origin with zero orientation.
        /// </summary>
        public PRITARIOBounds(BoundType type)
        {
            m_boundingType = type;
            m_orientation = 0.0f;
            m_center = Vector2.Zero;
        }

        public BoundType BoundingType
        {
            get
            {
                return m_boundingType;
            }
        }

        public Vector2 Center
        {
            get
            {
                return m_center;
            }
            set
            {
                m_center = value;
            }
        }

        public float Orientation
        {
            get
            {
                return m_orientation;
            }
            set
            {
                m_orientation = value;
            }
        }

        // Will automatically use the correct test based on type of object
        public PRITARIOContactData Intersects(PRITARIOBounds other)
        {
            // A new tester is made for every call, and this volume is passed before the other.
            PRITARIOCollision col = new PRITARIOCollision();
            return col.TestIntersection(this, other);
        }

        /// <summary>
        /// Plain stored values. The circle and the box override both to use their own size fields
        /// instead.
        /// </summary>
        public virtual float Width { get; set; }

        public virtual float Height { get; set; }

        // Does the point touch the volume?
        public abstract bool IsPointInside(Vector2 point);

        // Called every frame by parent object 
        public abstract void Update(Vector2 position, float orientation);

        // Returns the points of a bounds, circles return their center
        public abstract List<Vector2> GetVerticies();
    }
}
