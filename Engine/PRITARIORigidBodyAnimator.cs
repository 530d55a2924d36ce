/*
 * Moves the object given through AddParent as a 2D rigid body. During a frame, forces and torque
 * are added up; Update then clamps them, turns them into accelerations using the cached inverse
 * mass and inertia, and folds those into velocities. The velocities are damped and clamped, then
 * applied to the object's Position and Orientation. Update reads the parent directly, so AddParent
 * must be called first, and Reset clears the parent again. Forces are cleared at the end of every
 * Update, so they must be added again each frame.
 */
using Microsoft.Xna.Framework;
using System;

namespace PRITARIO
{
    public class PRITARIORigidBodyAnimator : PRITARIOAnimator
    {

        private Vector2 m_linearVelocity;         // m/ts
        private Vector2 m_linearAcc;              // m/ts^2
        private Vector2 m_linearForce;            // F.K

        private float m_mass;                     //Kg
        /// <summary>
        /// The setters keep this reciprocal in step with m_mass, so Update multiplies instead of
        /// dividing.
        /// </summary>
        private float m_inverseMass;
        private float m_inertia;
        private float m_inverseInertia;

        private float m_torque;                   // T = torque
        private float m_angularVelocity;          // angle/ts
        private float m_angularAcc;               // angle/ts^2  

        private float m_maxLinearSpeed;
        private float m_maxLinearForce;
        private float m_maxTorque;
        private float m_maxAngularVelocity;

        private float m_linearDamping;
        private float m_angularDamping;

        private Matrix m_transformation;
        private bool m_isStatic;
        private bool m_isCollidable;


        /// <summary>
        /// Reset supplies the defaults: mass 1, inertia 1000, damping 0.99, and limits of
        /// float.MaxValue, which leave forces and speeds unclamped.
        /// </summary>
        public PRITARIORigidBodyAnimator() : base(AnimatorFlags.ePHYSICS )
        {
            Reset();
        }

        /// <summary>
        /// updates the transofrmation based on the position of the object
        /// </summary>
        protected void UpdateTransformation()
        {
            if (m_userObject == null)
            {
                throw new Exception("Error: No parent added to Rigid body animator");
            }

            //calculate the objects transformation
            m_transformation = Matrix.CreateRotationZ(m_userObject.Orientation);
            // XNA matrices keep translation in the fourth row, so the position goes into M41 and
            // M42 on top of the Z rotation.
            m_transformation.M41 = m_userObject.Position.X;
            m_transformation.M42 = m_userObject.Position.Y;
        }

        /// <summary>
        /// resets all the vaule to there default states
        /// </summary>
        public void Reset()
        {
            m_angularAcc = 0.0f;
            m_angularDamping = 0.99f;
            m_linearDamping = 0.99f;
            m_angularVelocity = 0.0f;
            m_inertia = 1000.0f;
            m_inverseInertia = 1.0f / m_inertia;
            m_mass = 1.0f;
            m_inverseMass = 1.0f / m_mass;
            m_linearAcc = Vector2.Zero;
            m_linearForce = Vector2.Zero;
            m_linearVelocity = Vector2.Zero;
            m_maxAngularVelocity = float.MaxValue;
            m_maxLinearForce = float.MaxValue;
            m_maxLinearSpeed = float.MaxValue;
            m_maxTorque = float.MaxValue;
            m_torque = 0.0f;
            m_userObject = null;
            m_transformation = Matrix.Identity;
            m_isCollidable = true;
        }


        public bool IsStatic
        {
            get { return m_isStatic; }
            set
            {
                m_isStatic = value;
                //makes it a wall
                if (m_isStatic == true)
                {
                    // An inverse mass of 1 / float.MaxValue, about 2.9e-39, leaves added forces
                    // with almost no acceleration.
                    Mass = float.MaxValue;
                    Inertia = float.MaxValue;
                }
                else
             //makes it a dynamic object
                {
                    // A dynamic body gets inertia 1 here, not the 1000 that Reset gives.
                    Mass = 1.0f;
                    Inertia = 1.0f;
                }
            }
        }

        public bool IsCollidable
        {
            get { return m_isCollidable; }
            set { m_isCollidable = value;  }
        }

        public Vector2 Position
        {
            get { return m_userObject.Position; }
            set { m_userObject.Position = value; }
        }

        public float LinearDamping
        {
            get { return m_linearDamping; }
            // A value of 1.5 becomes 1, which keeps full velocity. A value of -0.2 becomes 0,
            // which zeroes the velocity on every Update.
            set { m_linearDamping = MathHelper.Clamp(value, 0.0f, 1.0f);  }
        }

        public float AngularDamping
        {
            get { return m_angularDamping; }
            set { m_angularDamping = MathHelper.Clamp(value, 0.0f, 1.0f); }
        }

        public PRITARIOObject UserObject
        {
            get { return m_userObject; }
        }

        public Vector2 LinearVelocity
        {
            get
            {
                return m_linearVelocity;
            }
            set
            {
                m_linearVelocity = value;
            }
        }

        public float AngularVelocity
        {
            get
            {
                return m_angularVelocity;
            }
            set
            {
                m_angularVelocity = value;
            }
        }

        public float Mass
        {
            get
            {
                return m_mass;
            }
            set
            {
                m_mass = value;
                m_inverseMass = 1.0f / m_mass;
            }
        }

        public float Inertia
        {
            get
            {
                return m_inertia;
            }
            set
            {
                m_inertia = value;
                m_inverseInertia = 1.0f / m_inertia;
            }
        }

        public float InverseMass
        {
            get
            {
                return m_inverseMass;
            }
        }

        public float InverseInertia
        {
            get
            {
                return m_inverseInertia;
            }
        }

        /// <summary>
        /// The argument order differs from the order of the assignments below, so match callers
        /// against the parameter names.
        /// </summary>
        public void SetMaxValues(float maxAngularVelocity, float maxTorque,
                                    float maxLinearForce,  float maxLinearSpeed)
        {
            m_maxAngularVelocity = maxAngularVelocity;
            m_maxLinearForce = maxLinearForce;
            m_maxLinearSpeed = maxLinearSpeed;
            m_maxTorque = maxTorque;
        }



        /// <summary>
        /// resets all the forces.. they have to be added into the frame before they are used
        /// </summary>
        void ResetForces()
        {
            m_linearForce = Vector2.Zero;
            m_torque = 0.0f;
        }

        /// <summary>
        /// Adds a force to the object
        /// </summary>
        /// <param name="force"></param>
        public void AddForce( Vector2 force )
        {
            // Forces build up until the next Update uses them and clears them.
            m_linearForce = m_linearForce + force;
        }


        /// <summary>
        /// Add a force to a specific point on a object, this will cause torque to be on the object
        /// </summary>
        /// <param name="pointOfContact"></param>
        /// <param name="force"></param>
        public void AddForceAtPoint(Vector2 pointOfContact, Vector2 force)
        {
            //add linear force
            m_linearForce = m_linearForce + force;

            //add torque
            Vector2 worldPoint = pointOfContact - m_userObject.Position;
            // The 2D cross product r × F, computed as the dot of the perpendicular (-r.Y, r.X)
            // with F. For r = (2,0) and F = (0,3), the torque is 6. pointOfContact is in world
            // space; the offset is taken from the parent's position.
            m_torque = m_torque + Vector2.Dot(new Vector2(-worldPoint.Y, worldPoint.X), force);
        }
        
        /// <summary>
        /// This class needs to know if its a wall or a moving object
        /// well if its infinite mass then its a wall
        /// </summary>
        /// <param name="gameTime"></param>
        public override void Update(GameTime gameTime)
        {
            // Converts milliseconds to seconds, so 16 ms gives 0.016.
            float deltaTime = (float)gameTime.ElapsedGameTime.TotalMilliseconds / 1000.0f;

            //limit max lin force
            if( m_linearForce.LengthSquared() > m_maxLinearForce*m_maxLinearForce )
            {
                // Comparing squared lengths avoids a square root. A force of (30,40) has length
                // 50; with a limit of 10 it becomes (0.6,0.8) * 10 = (6,8).
                m_linearForce.Normalize();
                m_linearForce = m_linearForce * m_maxLinearForce;
            }

            //limit max torque
            if(Math.Abs(m_torque) > m_maxTorque)
            {
                // Math.Sign keeps the direction: a torque of -7 with a limit of 5 becomes -5.
                m_torque = Math.Sign(m_torque) * m_maxTorque;
            }

            //update accelrations
            m_linearAcc = m_linearForce * m_inverseMass;
            // Both accelerations come from the forces gathered during this frame only.
            m_angularAcc = m_torque * m_inverseInertia;

            //update velociity
            //calc acceleration from forces
            m_linearVelocity = m_linearVelocity + m_linearAcc * deltaTime;
            m_angularVelocity = m_angularVelocity + m_angularAcc * deltaTime;

            //0.99f drag between 0 - 1
            m_linearVelocity = m_linearVelocity * m_linearDamping;
            // Damping is applied once per Update whatever deltaTime is. At 0.99, 60 updates leave
            // about 0.547 of the starting velocity.
            m_angularVelocity = m_angularVelocity * m_angularDamping;

            // The speed limit is applied after damping, using the same squared test as the force
            // limit.
            if( m_linearVelocity.LengthSquared() > m_maxLinearSpeed*m_maxLinearSpeed )
            {
                m_linearVelocity.Normalize();
                m_linearVelocity = m_linearVelocity * m_maxLinearSpeed;
            }

            if(Math.Abs(m_angularVelocity) > m_maxAngularVelocity)
            {
                m_angularVelocity = Math.Sign(m_angularVelocity) * m_maxAngularVelocity;
            }

            //upadte position
            m_userObject.Position = m_userObject.Position + m_linearVelocity * deltaTime + m_linearAcc * deltaTime * deltaTime * 0.5f;
            // Uses the velocity already updated this step plus half a·dt². With ω = 2 and α = 10
            // over 0.1 s, the angle grows by 0.2 + 0.05 = 0.25.
            m_userObject.Orientation = m_userObject.Orientation + m_angularVelocity * deltaTime + m_angularAcc * deltaTime * deltaTime * 0.5f;
            // Rebuilds the matrix from the new orientation and position.
            UpdateTransformation();

            // Clearing here means a force counts for exactly one Update unless it is added again.
            ResetForces();

        }
    }
}
