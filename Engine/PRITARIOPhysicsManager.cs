/*
 * Steps every non-static rigid body, then finds each object's deepest overlap with any other
 * object. It pushes that pair apart with an impulse and a position correction and then passes the
 * contact to an optional callback. Every object handed in needs a rigid-body animator under the
 * physics flag and a bounding volume, because both are fetched without checks. Pairs are resolved
 * at most once per update through a symmetric table. Each object takes only its single deepest
 * contact per pass, so other overlaps are left for later frames.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;

namespace PRITARIO
{
    public class PRITARIOPhysicsManager
    {
        public delegate void CollisionCallbackFunc(PRITARIOContactData data); // A signatures available for assignmnet to the collision callback;

        PRITARIOCollision m_collisionDetector;
        /// <summary>
        /// When this is null, contacts are resolved without notifying anyone.
        /// </summary>
        CollisionCallbackFunc m_collisionCallback; // A variable that holds a method reference

        public PRITARIOPhysicsManager()
        {
            m_collisionDetector = new PRITARIOCollision();
            m_collisionCallback = null;
        }


        public CollisionCallbackFunc CollisionCallback
        {
           get
            {
                return m_collisionCallback;
            }
            set
            {
                m_collisionCallback = value;
            }
        }

        public void Update(GameTime gameTime, ref List<PRITARIOObject> objects)
        {
            int count = objects.Count;

            for (int i = 0; i < count; i++)
            {
                // GetAnimator throws if the physics animator is missing, and the cast fails if
                // that animator is not a rigid body.
                PRITARIORigidBodyAnimator body = (PRITARIORigidBodyAnimator)objects[i].GetAnimator(PRITARIOAnimator.AnimatorFlags.ePHYSICS);

                if (!body.IsStatic)
                {
                    body.Update(gameTime);
                }
            }

            // Indexed by list position; a nonzero entry marks a pair already resolved in this
            // update.
            uint[,] solvedPairs = new uint[objects.Count,objects.Count];

            PRITARIOContactData data = new PRITARIOContactData();
            count = objects.Count;

            for (int i = 0; i < count; i++)
            {
                PRITARIOContactData deepestData = new PRITARIOContactData();
                // Starting at the lowest float lets the first contact win, and because the
                // comparison is strict, ties keep the earlier j.
                deepestData.depth = float.MinValue;
                deepestData.collision = false;

                int handle = -1;

                for (int j = 0; j < count; j++)
                {
                    // Skips the object itself by ID, and skips any pair an earlier i already
                    // resolved.
                    if (objects[i].ID == objects[j].ID || solvedPairs[i,j] > 0)
                        continue;

                    // Passing object i's bounds first makes the normal point from i towards j.
                    data = m_collisionDetector.TestIntersection(objects[i].Bounds, objects[j].Bounds);

                    if (data.collision)
                    {
                        if (data.depth > deepestData.depth)
                        {
                            handle = j;
                            deepestData = data;
                        }
                    }
                }

                if (deepestData.collision)
                {
                    // Both entries are marked so that the reverse pair is skipped when the loop
                    // reaches handle.
                    solvedPairs[handle, i] = solvedPairs[i, handle] |= 1;

                    // The contact is resolved before the callback runs, but the callback still
                    // gets the depth and normal measured before the bodies moved. It fires even
                    // when ResolveContact returns early for a non-collidable body.
                    ResolveContact(objects[i], objects[handle], ref deepestData);

                    if (m_collisionCallback != null)
                    {
                        m_collisionCallback(deepestData);
                    }
                }
            }
        }

        /// <summary>
        /// Applies an impulse along the contact normal to both bodies' linear and angular
        /// velocities, then moves the non-static bodies apart in proportion to their inverse
        /// masses.
        /// </summary>
        private void ResolveContact(PRITARIOObject objA, PRITARIOObject objB, ref PRITARIOContactData contact) // Conditional rigid body checker
        {
            PRITARIORigidBodyAnimator bodyA = (PRITARIORigidBodyAnimator)objA.GetAnimator(PRITARIOAnimator.AnimatorFlags.ePHYSICS);
            PRITARIORigidBodyAnimator bodyB = (PRITARIORigidBodyAnimator)objB.GetAnimator(PRITARIOAnimator.AnimatorFlags.ePHYSICS);

            if (bodyA.IsCollidable == false || bodyB.IsCollidable == false)
                return;

            // Linear and Angular Velocity
            // Collision Normal
            // Contact Point Calc
            Vector2 rapn = new Vector2(-(contact.worldContact.Y - objA.Bounds.Center.Y), (contact.worldContact.X - objA.Bounds.Center.X));
            // rapn and rbpn are each body's arm from its bound centre to the contact, turned 90
            // degrees as (-y, x), which is the direction spin moves the contact point; an arm of
            // (2,0) gives (0,2).
            Vector2 rbpn = new Vector2(-(contact.worldContact.Y - objB.Bounds.Center.Y), (contact.worldContact.X - objB.Bounds.Center.X));

            // Relative velocity of the contact point on A compared with B, including each body's
            // spin.
            Vector2 totalVelocity = (bodyA.LinearVelocity + bodyA.AngularVelocity * rapn - (bodyB.LinearVelocity + bodyB.AngularVelocity * rbpn));

            //  Angular Velocity
            //  (-2 (velocity along line)) / (((1 / mass A ) + (1 / mass B)) * (line on line) + ((perpendicular)^2 / inertiaA) + ((perpendicular)^2 / inertiaB))

            // Impulse applied
            float numerator = -2.0f * (Vector2.Dot(totalVelocity, contact.normal));
            // Multiplies by the squared length of the normal, which is 1 for the unit normals the
            // tests return.
            float sum1 = ((bodyA.InverseMass + bodyB.InverseMass) * (Vector2.Dot(contact.normal, contact.normal)));
            float sum2 = ((Vector2.Dot(rapn, contact.normal) * Vector2.Dot(rapn, contact.normal)) * bodyA.InverseInertia);
            float sum3 = ((Vector2.Dot(rbpn, contact.normal) * Vector2.Dot(rbpn, contact.normal)) * bodyB.InverseInertia);
            float denominator = (sum1 + sum2 + sum3);

            // Bodies that already move apart take none
            float impulse = Math.Min(numerator / denominator, 0.0f);

            // New Linear Velocity (Calculate for each object)
            Vector2 newLinearVelocity_objA = bodyA.LinearVelocity + impulse * contact.normal * bodyA.InverseMass;
            // Example: unit masses, no spin or arms, A moving at (1,0), B still, normal (1,0). The
            // numerator is -2 and the denominator 2, so the impulse is -1, A stops at (0,0) and B
            // leaves at (1,0).
            Vector2 newLinearVelocity_objB = bodyB.LinearVelocity - impulse * contact.normal * bodyB.InverseMass;

            // New Angular Velocity
            float newAngularVelocity_objA = bodyA.AngularVelocity + Vector2.Dot(rapn, (impulse * contact.normal)) * bodyA.InverseInertia;
            float newAngularVelocity_objB = bodyB.AngularVelocity - Vector2.Dot(rbpn, (impulse * contact.normal)) * bodyB.InverseInertia;

            // Apply new Linear and Angular velocity to the bodies.
            if (!bodyA.IsStatic)
            {
                bodyA.LinearVelocity = newLinearVelocity_objA;
                bodyA.AngularVelocity = newAngularVelocity_objA;
            }

            if (!bodyB.IsStatic)
            {
                bodyB.LinearVelocity = newLinearVelocity_objB;
                bodyB.AngularVelocity = newAngularVelocity_objB;
            }

            // DEPTH CHANGES            
            float totalInverseMass = bodyA.InverseMass + bodyB.InverseMass;

            // Two bodies with no inverse mass can't be moved, and returning here avoids dividing
            // by zero.
            if (totalInverseMass <= 0)
                return;

            // The depth is shared by inverse mass: A moves back against the normal and B moves
            // along it. Depth 1 with inverse masses 1 and 1 moves each body 0.5.
            Vector2 changeDepth = contact.normal * (-contact.depth / totalInverseMass);

            if (!bodyA.IsStatic)
                bodyA.Position += changeDepth * bodyA.InverseMass;

            if (!bodyB.IsStatic)
                bodyB.Position += changeDepth * -bodyB.InverseMass;
        }

        // Draw is used for debugging physics
        public void Draw()
        {
        }


    }
}
