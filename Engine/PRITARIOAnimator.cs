using Microsoft.Xna.Framework;
using System;

namespace PRITARIO
{
    /// <summary>
    /// This base animator contains all the basic data
    /// each derived animator can contain data that is specfic to it
    /// </summary>
    public abstract class PRITARIOAnimator
    {
        public enum AnimatorFlags
        {
            eNONE = 0,
            ePHYSICS = 1
        }

        protected UInt32 m_flag;

        //object from which the animator trasforms physically
        protected PRITARIOObject m_userObject;

        //force the published class to have a update function that takes in the gameTime
        //therfor creating virtual class and simulating interface
        public abstract  void Update(GameTime gameTime);

        /// <summary>
        /// The flag is kept as a bit mask that starts at zero, so only the passed flag is set. For
        /// example, ePHYSICS gives 1 and eNONE gives 0.
        /// </summary>
        public PRITARIOAnimator(AnimatorFlags flag)
        {
            m_flag = 0;
            m_flag |= (UInt32)flag;
        }

        //the flags specifing the requierments of the animator
        public UInt32 AnimatorFlag
        {
            get { return m_flag; }
        }

        /// <summary>
        /// specfies the user object that this animator applies to 
        /// </summary>
        /// <param name="obj"></param>
        public void AddParent(PRITARIOObject obj)
        {
            // A null parent throws instead of being stored. A later call replaces the earlier
            // parent.
            if( obj == null)
            {
                throw new Exception("Error: No parent added to animator");
            }
            m_userObject = obj;
        }
    }
}
