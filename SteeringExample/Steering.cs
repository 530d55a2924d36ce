using System;
using System.Linq; 
using Microsoft.Xna.Framework;
using PRITARIO;

namespace XNA3Editor
{
    /// <summary>
    /// This object contains all the methods required to move and orient an object to face a 
    /// given target location.
    /// </summary>
    class Steering
    {
        /// <summary>
        /// Seek to the location given.
        /// implements the Seek action of "seeker" that seeks towards 
        /// the target "target".
        /// </summary>
        /// <param name="seeker">The seeking object.</param>
        /// <param name="target">The object it is seeking.</param>
        /// <returns></returns>
        public static Vector2 Seek(BaseEntity seeker, BaseEntity target)
        {
            
            // For example, seeker (0,0) and target (3,4) give (3,4), normalized to (0.6,0.8), then
            // scaled to length MAX_SPEED.
            Vector2 direction = target.Position - seeker.Position;

            // Normalizing a zero vector divides by zero length and yields NaN, so coincident
            // positions return zero instead.
            if (direction.Y == 0 && direction.X == 0)
            {
                return direction;
            }

            // Normalize() turns a vector into a unit vector (i.e. gives it a length of 1)
            direction.Normalize();

            // now we make the seeker still move towards the target, but at "MAX_SPEED"
            direction *= BaseEntity.MAX_SPEED;
            return direction;
        }

        /// <summary>
        /// Mirror of Seek: a MAX_SPEED vector pointing away from the target, or zero when both
        /// share a position.
        /// </summary>
        public static Vector2 Flee(BaseEntity seeker, BaseEntity target)
        {
            Vector2 direction = seeker.Position - target.Position;

            if (direction.Y == 0 && direction.X == 0)
            {
                return direction;
            }

            direction.Normalize();

            // now we make the seeker move away from the target, but at "MAX_SPEED"
            direction *= BaseEntity.MAX_SPEED;
            return direction;
        }
    }
}
