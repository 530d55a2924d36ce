/*
 * Base of every scene object. It holds a position, an orientation, visibility, user data, an
 * optional bounding volume and animators keyed by their flag. Adding an animator ORs its flag into
 * m_flags, and the scene manager tests those bits to find physics objects. Update runs every
 * animator and then moves the bound to the current position and orientation. Setting Position
 * moves the bound at once, but setting Orientation only takes effect on the next Update or
 * position change.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace PRITARIO
{
    public abstract class PRITARIOObject
    {
        public enum BaseFlags
        {
            eNONE = 0x0, //000000
            eHAS_PHYSICS = 0x1, //000001 flags for physics
        };
        
        /// <summary>
        /// Static counter shared by all subclasses; each construction takes the next value, so IDs
        /// count up from 0.
        /// </summary>
        private static int m_idCounter;
        protected int m_id;
        /// <summary>
        /// Holds the OR of the flags of every animator added, and it is public so the scene manager
        /// can test the bits directly.
        /// </summary>
        public uint m_flags;

        protected Vector2 m_position;
        protected float m_orientation;
        protected PRITARIOBounds m_boundingVolume;
        protected bool m_isVisible;
        protected Object m_userData;

        protected Dictionary<uint,PRITARIOAnimator> m_animators;

        public PRITARIOObject()
        {
            m_id = m_idCounter++;
            m_flags = 0;
            m_boundingVolume = null;
            m_animators = new Dictionary<uint, PRITARIOAnimator>();
            m_isVisible = true;
        }

        public bool IsVisible
        {
            get
            {
                return m_isVisible;
            }
            set
            {
                m_isVisible = value;
            }
        }

        public Object UserData
        {
            get
            {
                return m_userData;
            }
            set
            {
                m_userData = value;
            }
        }

        /// <summary>
        /// The base version ignores resizeToObject and does not place the bound; the bound catches
        /// up on the next Update or Position set.
        /// </summary>
        public virtual void SetBoundingVolume(PRITARIOBounds bounds, bool resizeToObject)
        {
            m_boundingVolume = bounds;
        }

        public PRITARIOBounds Bounds
        {
            get
            {
                return m_boundingVolume;
            }
        }

        public int ID
        {
            get
            {
                return m_id;
            }
        }

        public Vector2 Position
        {
            get
            {
                return m_position;
            }
            set
            {
                m_position = value;
                SynchronizeBounds();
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

        public PRITARIOAnimator GetAnimator(PRITARIOAnimator.AnimatorFlags flag)
        {
            // A missing flag throws rather than returning null, so callers such as the physics
            // manager need no null check.
            if (!m_animators.ContainsKey((uint)flag))
                throw new Exception("Error: Get animator failed. Subscript out of range.");

            return m_animators[(uint)flag];
        }

        public void AddAnimator(PRITARIOAnimator anim)
        {
            // Dictionary.Add throws on a duplicate flag before the parent and flags are touched,
            // which leaves the object unchanged.
            m_animators.Add(anim.AnimatorFlag, anim);
            anim.AddParent(this);
            m_flags |= anim.AnimatorFlag;
        }


        protected void UpdateAnimators(GameTime gameTime)
        {
            foreach (PRITARIOAnimator anim in m_animators.Values)
            {
                anim.Update(gameTime);
            }
        }

        protected virtual void SynchronizeBounds()
        {
            if (m_boundingVolume != null)
            {
                m_boundingVolume.Update(Position, m_orientation);
            }
        }

        public virtual void Update(GameTime gameTime)
        {
            // Animators run first so that the bound ends up at the position and orientation they
            // just set.
            UpdateAnimators(gameTime);
            SynchronizeBounds();
        }

        public abstract void Draw();
    }
}
