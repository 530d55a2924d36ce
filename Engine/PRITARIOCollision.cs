/*
 * Detects overlap between two bounds and returns a contact record holding a hit flag, a normal, a
 * depth, a world contact point and, for circle tests, local contacts. TestIntersection dispatches
 * on the two bound types to one of three tests: circle against circle, circle against a box
 * described by its centre, width, height and orientation, or a separating-axis test over the
 * corners both bounds report. The class keeps no state, so one instance can serve any number of
 * tests.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;

namespace PRITARIO
{
    public class PRITARIOCollision
    {
        // Circle to Circle Collision
        private PRITARIOContactData CircleCircle(PRITARIOBoundingCircle circleA, PRITARIOBoundingCircle circleB)
        {
            // The record starts marked as no collision, so each early return reports a miss.
            PRITARIOContactData data = new PRITARIOContactData();
            data.collision = false;

            // Calculate translational difference
            Vector2 difference = circleB.Center - circleA.Center;

            float distDifference = difference.Length();
            float combinedRadii = circleA.Radius + circleB.Radius;
            // Depth is the amount of overlap. For example, radii 3 and 2 with centres 4 apart give
            // depth 1, while centres 6 apart give -1 and no contact.
            float depth = combinedRadii - distDifference;

            // Circles that exactly touch, with depth 0, still count as a contact.
            if (depth < 0)
                return data;

            // Circles on one centre part along X
            if (distDifference == 0)
            {
                // Coincident centres have no direction between them, so the unit X axis stands in
                // for it; this avoids dividing by zero below.
                difference = new Vector2(1, 0);
                distDifference = 1;
            }

            data.collision = true;
            // Each local contact is the point on that circle's rim facing the other circle,
            // measured from its own centre; the normal points from A towards B.
            data.localContactA = (difference / distDifference) * circleA.Radius;
            data.localContactB = (difference / distDifference) * -circleB.Radius;
            data.worldContact = circleA.Center + data.localContactA;
            data.normal = Vector2.Normalize(difference);
            data.depth = depth;
            return data;
        }

        private PRITARIOContactData CircleBox(PRITARIOBoundingCircle circle, PRITARIOBounds box)
        {
            PRITARIOContactData data = new PRITARIOContactData();
            data.collision = false;

            // Width and Height are read through the base properties, so any bound type can serve
            // as the box here.
            Vector2 boxHalfExtents = new Vector2(box.Width * 0.5f, box.Height * 0.5f);
            float circleRadius = circle.Radius;
            Vector2 circleCenter = circle.Center;

            // Rotation Transformations
            Matrix boxTransform = Matrix.CreateFromAxisAngle(new Vector3(0, 0, 1), box.Orientation);
            // Putting the box centre in the translation row makes this matrix map box-local points
            // to world space; its inverse does the reverse.
            boxTransform.M41 = box.Center.X;
            boxTransform.M42 = box.Center.Y;

            // Convert the circles world center position into the box's local space
            Matrix inverseBoxTrasform = Matrix.Invert(boxTransform);
            Vector2 circleLocalCenter = Vector2.Transform(circleCenter, inverseBoxTrasform);

            // This is a quick reject for centres that lie further beyond a face than the radius
            // along either local axis. Near a corner this check can pass while there is still no
            // contact, and the exact distance test below settles that case.
            if (Math.Abs(circleLocalCenter.X) - circleRadius > boxHalfExtents.X ||
                Math.Abs(circleLocalCenter.Y) - circleRadius > boxHalfExtents.Y)
            {
                return data;
            }

            // Calulaute closest point, checking in all directions (no need for extremities)
            Vector2 closestPoint = Vector2.Zero;
            float extent = 0.0f;

            // Clamping each local coordinate into the half extents gives the nearest box point.
            // For example, half extents (2,1) and centre (3,0.5) give (2,0.5).
            extent = circleLocalCenter.X;
            if (extent > boxHalfExtents.X)
                extent = boxHalfExtents.X;

            if (extent < -boxHalfExtents.X)
                extent = -boxHalfExtents.X;

            closestPoint.X = extent;

            extent = circleLocalCenter.Y;
            if (extent > boxHalfExtents.Y)
                extent = boxHalfExtents.Y;

            if (extent < -boxHalfExtents.Y)
                extent = -boxHalfExtents.Y;

            closestPoint.Y = extent;

            // Calculate distance difference (comparing squre distances first)
            float distDiffSpared = (closestPoint - circleLocalCenter).LengthSquared();

            // Is the distance from the closest point on the box less than the radius of the circle
            if (distDiffSpared > circleRadius * circleRadius)
            {
                return data;
            }

            // A centre inside the box (or on its edge) leaves through the nearest face: its distance is then negative
            float distance = (float)Math.Sqrt(distDiffSpared);
            Vector2 faceNormal = Vector2.Zero;

            // A zero distance means clamping left the centre where it was, so the centre is inside
            // the box. The face nearest to it then supplies the normal.
            if (distance == 0)
            {
                // Compares the gaps to the X and Y faces, and the smaller gap wins; ties go to Y.
                // For example, half extents (2,1) and centre (1.5,0.2) give an X gap of 0.5 and a
                // Y gap of 0.8, so the contact moves out to (2,0.2) on the +X face.
                if (boxHalfExtents.X - Math.Abs(closestPoint.X) < boxHalfExtents.Y - Math.Abs(closestPoint.Y))
                {
                    faceNormal.X = closestPoint.X < 0 ? -1 : 1;
                    closestPoint.X = faceNormal.X * boxHalfExtents.X;
                }
                else
                {
                    faceNormal.Y = closestPoint.Y < 0 ? -1 : 1;
                    closestPoint.Y = faceNormal.Y * boxHalfExtents.Y;
                }
                // The distance becomes negative (-0.5 in that example), so the depth below is the
                // radius plus the distance the centre must travel to leave the box.
                distance = -(closestPoint - circleLocalCenter).Length();
            }

            // Circle
            data.collision = true;
            data.worldContact = Vector2.Transform(closestPoint, boxTransform);
            // Outside the box, the normal runs from the contact point to the circle centre.
            // Inside, transforming a point one unit out along the face normal and subtracting the
            // world contact rotates that unit normal into world space, because the translations
            // cancel.
            if (distance > 0)
                data.normal = Vector2.Normalize(circleCenter - data.worldContact);
            else
                data.normal = Vector2.Transform(closestPoint + faceNormal, boxTransform) - data.worldContact;
            data.localContactA = data.normal * -circle.Radius;
            // This contact is left in box-local coordinates and is not rotated into world space.
            data.localContactB = closestPoint;
            data.depth = circleRadius - distance;
            return data;
        }

        /// <summary>
        /// Writes the smallest and largest dot product of the vertices with the axis into min and
        /// max; the list must hold at least one point.
        /// </summary>
        private void ProjectPolygon(Vector2 axis, List<Vector2> verticies, ref float min, ref float max)
        {
            float dp = Vector2.Dot(axis, verticies[0]);

            min = dp;
            max = dp;

            int count = verticies.Count;

            for (int i = 1; i < count; i++)
            {
                dp = Vector2.Dot(axis, verticies[i]);
                if (dp < min)
                {
                    min = dp;
                }
                else if (dp > max)
                {
                    max = dp;
                }
            }
        }

        // Returns zero or less if overlapping
        private float IntervalDistance(float minA, float maxA, float minB, float maxB)
        {
            // Measures the gap starting from whichever interval begins first. For example, A [0,2]
            // and B [1,3] give 1-2 = -1, an overlap of 1, while A [0,2] and B [3,4] give 1, a gap.
            if (minA < minB)
            {
                return minB - maxA;
            }
            return minA - maxB;
        }

        /// <summary>
        /// Separating-axis test over the edge normals of both polygons. It keeps the axis with the
        /// smallest overlap as the normal, flipped so that it points from B's centre towards A's,
        /// and takes its overlap as the depth. The contact point is an average of corners or edge
        /// crossings, and the local contacts are left unset.
        /// </summary>
        private PRITARIOContactData ConvexPolygonTest(PRITARIOBounds objectA, PRITARIOBounds objectB)
        {
            List<Vector2> axisA = new List<Vector2>();
            List<Vector2> axisB = new List<Vector2>();

            List<Vector2> verticiesA = objectA.GetVerticies();
            List<Vector2> verticiesB = objectB.GetVerticies();


            // Calculate Axis with verticies A (normals)
            int verticiesCountA = verticiesA.Count;
            int verticiesCountB = verticiesB.Count;

            // i trails j by one and starts at the last vertex, so the final pass wraps back to the
            // first corner and closes the polygon.
            for (int i = verticiesCountA - 1, j = 0; j < verticiesCountA; i = j++)
            {
                    axisA.Add(Vector2.Normalize(verticiesA[j] - verticiesA[i]));
            }

            // Calculate Axis with verticies B (normals)
            for (int i = verticiesCountB - 1, j = 0; j < verticiesCountB; i = j++)
            {
                    axisB.Add(Vector2.Normalize(verticiesB[j] - verticiesB[i]));
            }

            // Get quantities
            int axisACount = axisA.Count;
            int axisBCount = axisB.Count;

            PRITARIOContactData data = new PRITARIOContactData();
            // Depth starts at the largest float so that the first overlapping axis always replaces
            // it.
            data.depth = float.MaxValue;
            data.collision = false;

            // Test the intervals of all axis already calculated        
            for (int i = 0; i < axisACount + axisBCount; i++)
            {
                Vector2 currentAxes;

                if (i < axisACount)
                    currentAxes = axisA[i];
                else
                    currentAxes = axisB[i - axisACount];


                // Orthagonal axis (edges)          
                Vector2 orthagonalEdge = new Vector2(-currentAxes.Y, currentAxes.X); // rotational transforms
                // Turning the edge direction by 90 degrees gives that face's normal, which is the
                // axis the shapes are projected onto.
                orthagonalEdge.Normalize();

                float minA = 0.0f;
                float maxA = 0.0f;
                float minB = 0.0f;
                float maxB = 0.0f;
                // Project points of the polygon along the axis (comparing dot products)
                ProjectPolygon(orthagonalEdge, verticiesA, ref minA, ref maxA);
                ProjectPolygon(orthagonalEdge, verticiesB, ref minB, ref maxB);

                // If result is greater than 0, we know there is NO collision
                float intervalDist = IntervalDistance(minA, maxA, minB, maxB);

                // A positive gap on any single axis proves the shapes are apart, so the test stops
                // there.
                if (intervalDist > 0)
                    return data;

                intervalDist = Math.Abs(intervalDist);

                if (intervalDist < data.depth)
                {
                    data.depth = intervalDist;
                    data.normal = orthagonalEdge;

                    // Flipping when the normal opposes the line from B's centre to A's keeps the
                    // normal pointing towards A.
                    Vector2 d = objectA.Center - objectB.Center;

                    if (Vector2.Dot(d, data.normal) < 0.0f)
                        data.normal = -data.normal;
                }
            }

            // The contact point is the average of every corner of either bound that lies inside
            // the other.
            Vector2 midPointSum = Vector2.Zero;
            float midPointCount = 0.0f;

            for (int i = 0; i < verticiesCountA; i++)
            {
                if (objectB.IsPointInside(verticiesA[i]))
                {
                    midPointSum += verticiesA[i];
                    midPointCount++;
                }
            }

            for (int i = 0; i < verticiesCountB; i++)
            {
                if (objectA.IsPointInside(verticiesB[i]))
                {
                    midPointSum += verticiesB[i];
                    midPointCount++;
                }
            }

            // Crossing boxes have no corner inside the other: there the edges' crossings make the contact
            if (midPointCount == 0)
            {
                for (int i = verticiesCountA - 1, j = 0; j < verticiesCountA; i = j++)
                {
                    for (int k = verticiesCountB - 1, l = 0; l < verticiesCountB; k = l++)
                    {
                        Vector2 edgeA = verticiesA[j] - verticiesA[i];
                        Vector2 edgeB = verticiesB[l] - verticiesB[k];
                        Vector2 start = verticiesB[k] - verticiesA[i];
                        float cross = edgeA.X * edgeB.Y - edgeA.Y * edgeB.X;

                        // Parallel edges have a zero cross product and can't cross, and skipping
                        // them avoids a division by zero.
                        if (cross == 0)
                            continue;

                        // t and u are the fractions along edge A and edge B at which the two lines
                        // meet, found from 2D cross products; both within [0,1] means the segments
                        // themselves cross.
                        float t = (start.X * edgeB.Y - start.Y * edgeB.X) / cross;
                        float u = (start.X * edgeA.Y - start.Y * edgeA.X) / cross;

                        if (t >= 0 && t <= 1 && u >= 0 && u <= 1)
                        {
                            midPointSum += verticiesA[i] + edgeA * t;
                            midPointCount++;
                        }
                    }
                }
            }

            // If every axis overlapped but no corner or crossing was found, the record stays
            // marked as no collision.
            if (midPointCount == 0)
                return data;

            data.collision = true;
            // For example, two inside corners at (1,1) and (3,1) give the contact (2,1).
            data.worldContact = midPointSum / midPointCount;

            return data;
        }

        /// <summary>
        /// Picks the test for the pair of bound types. Arguments are swapped and circle-box normals
        /// are negated so that the normal is arranged to point away from objectA towards objectB. A
        /// type without a case throws.
        /// </summary>
        public PRITARIOContactData TestIntersection(PRITARIOBounds objectA, PRITARIOBounds objectB)
        {
            switch (objectA.BoundingType)
            {
                case PRITARIOBounds.BoundType.eAABB:
                    if (objectB.BoundingType == PRITARIOBounds.BoundType.eCIRCLE)
                    {
                        // When the circle lies outside the box, CircleBox's normal already runs
                        // from the box (objectA) towards the circle (objectB).
                        return CircleBox((PRITARIOBoundingCircle)objectB, objectA);
                    }
                    else
                    {
                        // ConvexPolygonTest points its normal from its second argument towards its
                        // first, so passing objectB first makes the normal face from objectA
                        // towards objectB.
                        return ConvexPolygonTest(objectB, objectA);
                    }
                

                case PRITARIOBounds.BoundType.eCIRCLE:
                {
                    PRITARIOContactData data;
                    switch (objectB.BoundingType)
                    {
                        case PRITARIOBounds.BoundType.eCIRCLE:
                            data = CircleCircle((PRITARIOBoundingCircle)objectA, (PRITARIOBoundingCircle)objectB);
                            break;

                        case PRITARIOBounds.BoundType.eAABB:       
                            data = CircleBox((PRITARIOBoundingCircle)objectA, objectB);
                            // Negated so that the normal runs from the circle, objectA, towards
                            // the box.
                            data.normal = data.normal * -1;
                            break;

                        case PRITARIOBounds.BoundType.eOBB:
                            data = CircleBox((PRITARIOBoundingCircle)objectA, objectB);
                            data.normal = data.normal * -1;
                            break;
                        default:
                            throw new Exception("Error: No bounds to test intersection");
                    }

                    return data;
                }

                case PRITARIOBounds.BoundType.eOBB:
                    if (objectB.BoundingType == PRITARIOBounds.BoundType.eCIRCLE)
                    {
                        return CircleBox((PRITARIOBoundingCircle)objectB, objectA);
                    }
                    else
                    {
                        return ConvexPolygonTest(objectB, objectA);
                    }

                default:
                    throw new Exception("Error: No bounds to test intersection");
            }
        }
    }
}
