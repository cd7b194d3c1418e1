using System;
using UnityEngine;

namespace jumpship {
    public class MathUtils {
        const float pi = 3.14159274f;
        const float tau = 6.28318548f;
        const float flatsin = 0.0837942f;
        public static Vector3 CalcFlatElipsePath(float anim, float radiusX, float radiusZ) {
            // anim of 1 is one full turn; the unit circle is then stretched to the two radii.
            Quaternion rot = Quaternion.AngleAxis(anim * 360f, Vector3.up);
            Vector3 physical = rot * Vector3.forward;
            return new Vector3(physical.x * radiusX, 0, physical.z * radiusZ);
        }

        // Used to compare distances between points, faster than magnitude
        public static bool VectorDifferenceCompare(Vector3 vecA, Vector3 vecB, float maxDifference) {
            return (vecA - vecB).sqrMagnitude <= maxDifference * maxDifference;
        }

        public static float GetSideOfLine(Vector2 LineA, Vector2 LineB, Vector2 Position) {
            return (LineB.x - LineA.x) * (Position.y - LineA.y) - (LineB.y - LineA.y) * (Position.x - LineA.x);
        }

        public static bool HaveSameSignOrBothZero(float a, float b) {
            if (a < 0 && b < 0)
                return true;
            if (a > 0 && b > 0)
                return true;
            if (a == 0 && b == 0)
                return true;
            return false;
        }

        public static float Vec3LengthSqr(Vector3 v) {
            return v.x * v.x + v.y * v.y + v.z * v.z;
        }

        public static float Vec3Dot(Vector3 u, Vector3 v) {
            return v.x * u.x + v.y * u.y + v.z * u.z;
        }

        public static float Vec3DotIgnoreY(Vector3 u, Vector3 v) {
            return v.x * u.x + v.z * u.z;
        }

        public static float Vec3DistanceIgnoreY(Vector3 u, Vector3 v) {
            float zSqr = (u.z - v.z);
            zSqr *= zSqr;
            float xSqr = (u.x - v.x);
            xSqr *= xSqr;
            return Mathf.Sqrt(zSqr + xSqr);
        }

        public static float AngleIgnoreY(Vector3 u, Vector3 v) {
            u.y = 0;
            v.y = 0;
            return Vector3.Angle(u, v);
        }

        public static float SignedAngle(Vector3 myPosition, Vector3 myLook, Vector3 targetPosition) {
            Vector3 inbetween = targetPosition - myPosition;

            return Vector3.SignedAngle(inbetween, myLook, Vector3.up);
        }

        public static float Angle(Vector3 myPosition, Vector3 myLook, Vector3 targetPosition) {
            Vector3 inbetween = targetPosition - myPosition;
            return Vector3.Angle(inbetween, myLook);
        }

        public static Vector3 InverseScale(Vector3 a, Vector3 b) {
            a.x = a.x / b.x;
            a.y = a.y / b.y;
            a.z = a.z / b.z;
            return a;
        }

        // From http://mathworld.wolfram.com/Sphere-LineIntersection.html
        public static int RayIntersectsSphere(Ray ray, Vector3 sphereCenter, float sphereRadius, out float distance) {
            distance = Mathf.Infinity;
            const int noIntersections = 0;
            const int oneIntersection = 1;
            const int twoIntersections = 2;

            Vector3 originToCenter = sphereCenter - ray.origin;
            float originToCenter_distSqr = originToCenter.sqrMagnitude;

            float sphereRadius_Sqr = sphereRadius * sphereRadius;

            // Direction is not normalized here, so t is in units of direction length, not world
            // distance.
            float a = ray.direction.sqrMagnitude;//Not sure why other implementations say this is 1.0 after normalization (this is not always normalized)
            // Equals -2 * dot(direction, originToCenter), the linear term of the quadratic in t.
            float b = 2.0f * (Vec3Dot(ray.origin, ray.direction) - Vec3Dot(ray.direction, sphereCenter));
            float c = originToCenter_distSqr - sphereRadius_Sqr;

            // Quadratic discriminant for |origin + t*dir - center|^2 = r^2; negative means the
            // line misses, zero means it only touches.
            float discriminant = b * b - 4 * a * c;
            if (discriminant < 0f) {
                return noIntersections;    //Complex solutions, doesn't intersect
            } else if (discriminant == 0f) {    //Tangent to the sphere, touching in a single point.
                distance = -b / (2.0f * a);
                return oneIntersection;
            } else {
                // Uses the - root, the smaller t, which is the near crossing; distance is negative
                // when the origin is inside the sphere or the sphere lies behind it.
                distance = (-Mathf.Sqrt(discriminant) - b) / (2.0f * a);   //Closest intersection - Add: +Sqrt(discriminant) for the second intersection point
                return twoIntersections;
            }
        }

        public static bool RayIntersectsCuboid(Ray ray, Vector3 cubePosition, Vector3 cubeSize, Quaternion cubeRotation, out float distance) {
            // Moves the ray into the box's local frame so an axis-aligned Bounds centred at zero
            // can be used.
            ray.origin -= cubePosition; // Change points into local space (from current position as origin)
            Quaternion iRotation = Quaternion.Inverse(cubeRotation); // Setup inverted rotation
            ray.origin = iRotation * ray.origin; // Rotate ray opposite of cube rotation.
            ray.direction = iRotation * ray.direction; // Rotate ray opposite of cube rotation.

            Bounds b = new Bounds(Vector3.zero, cubeSize);

            // Bounds.IntersectRay reports an origin inside the box as a hit at distance 0, so the
            // ray is flipped to find the face behind it and the result is then negated.
            bool hasInside = b.Contains(ray.origin);
            if (hasInside) {
                ray.direction = -ray.direction;
            }

            var intersects = b.IntersectRay(ray, out distance);
            if (hasInside) {
                // A negative distance therefore means the origin was inside the box.
                distance = -distance;
            }

            return intersects;
        }

        /// <summary>
        /// Find the points where the f2(x, y) = 0 circle intersects the
        ///f1(x, y) = 0 circle
        /// See: http://mathworld.wolfram.com/Circle-CircleIntersection.html
        /// </summary>
        public static int FindCircleCircleIntersections(Vector2 p0, float radius0, Vector2 p1, float radius1, out Vector2 intersection1, out Vector2 intersection2) {
            // See http://mathworld.wolfram.com/Circle-CircleIntersection.html
            float cx0 = p0.x;
            float cy0 = p0.y;
            float cx1 = p1.x;
            float cy1 = p1.y;
            float dx = cx0 - cx1;
            float dy = cy0 - cy1;
            double dist = Mathf.Sqrt(dx * dx + dy * dy);

            // No solutions:
            if (dist > radius0 + radius1) {
                intersection1 = new Vector2(float.NaN, float.NaN);
                intersection2 = new Vector2(float.NaN, float.NaN);
                return 0;
            }

            //One circle contains the other.
            if (dist < Mathf.Abs(radius0 - radius1)) {
                intersection1 = new Vector2(float.NaN, float.NaN);
                intersection2 = new Vector2(float.NaN, float.NaN);
                return 0;
            }

            // no intersections, circles are at the same position
            if ((dist == 0) && (radius0 == radius1)) {
                intersection1 = new Vector2(float.NaN, float.NaN);
                intersection2 = new Vector2(float.NaN, float.NaN);
                return 0;
            }

            // Find a and h.
            double a = (radius0 * radius0 -
                radius1 * radius1 + dist * dist) / (2 * dist);

            // a can be slightly larger than radius0 from rounding near tangency; then the root
            // argument is negative and h becomes NaN.
            double h = Mathf.Sqrt((float)(radius0 * radius0 - a * a));

            // Find P2.
            double cx2 = cx0 + a * (cx1 - cx0) / dist;
            double cy2 = cy0 + a * (cy1 - cy0) / dist;

            // Get the points P3.
            intersection1 = new Vector2(
                (float)(cx2 + h * (cy1 - cy0) / dist),
                (float)(cy2 - h * (cx1 - cx0) / dist));
            intersection2 = new Vector2(
                (float)(cx2 - h * (cy1 - cy0) / dist),
                (float)(cy2 + h * (cx1 - cx0) / dist));

            // Tangent line
            if (dist == radius0 + radius1) {
                return 1;
            }

            return 2;
        }

        /// <summary>
        /// Clips the target position to stay within the facing arc
        /// </summary>
        /// <param name="arcBase">Arc base.</param>
        /// <param name="facingRotation">Facing rotation.</param>
        /// <param name="limits">Arc limits.</param>
        /// <param name="target">Target.</param>
        /// <param name="clippedTarget">Clipped target.</param>
        public static bool LimitToArc(Vector3 arcBase, Quaternion facingRotation, Vector2 limits, Vector3 target, out Vector3 clippedTarget) {
            Vector3 facingLook = facingRotation * Vector3.forward;
            Vector3 toTarget = target - arcBase;
            // Signed angle about -up, so its sign is the reverse of the usual Unity convention
            // about up; limits.x bounds the negative side and limits.y the positive side, both in
            // degrees.
            float angleToTarget = Vector3.SignedAngle(toTarget, facingLook, -Vector3.up);

            bool rotate = false;
            float rotationDegrees = 0f;
            if (angleToTarget < 0 && Mathf.Abs(angleToTarget) > limits.x) {
                rotate = true;
                rotationDegrees = -limits.x;
            } else if (angleToTarget > 0 && angleToTarget > limits.y) {
                rotate = true;
                rotationDegrees = limits.y;
            }

            if (rotate) {
                // Keeps the original distance to the target and only swings the direction onto the
                // arc edge.
                Vector3 limitForward = Quaternion.AngleAxis(rotationDegrees, Vector3.up) * facingLook * toTarget.magnitude;
                clippedTarget = limitForward + arcBase;
                return true;
            }

            clippedTarget = target;
            return false;
        }

        public static float SignOrZero(float a) {
            return a == 0 ? 0 : a > 0 ? 1 : -1;
        }

        /// <summary>
        /// Remap the given value from input range to given output range
        /// </summary>
        public static float Remap(float value, float fromStart, float fromEnd, float toStart, float toEnd) {
            // fromEnd equal to fromStart divides by zero and gives NaN or infinity.
            float normalized = (value - fromStart) / (fromEnd - fromStart);
            return toStart * (1 - normalized) + toEnd * normalized;
        }

        /// <summary>
        /// Remap the given value from input range to given output range
        /// </summary>
        public static float RemapClamped(float value, float fromStart, float fromEnd, float toStart, float toEnd) {
            // The outer clamp assumes toStart <= toEnd; with a reversed output range, Mathf.Clamp
            // handles the reversed bounds differently.
            return Mathf.Clamp(Remap(Mathf.Clamp(value, fromStart, fromEnd), fromStart, fromEnd, toStart, toEnd), toStart, toEnd);
        }

        public static float ClampAngle(float angle, float min, float max) {
            float center = ((min + max) / 2f);
            // Moves angle to the equivalent value nearest the range centre, for example centre 0
            // and angle 350 give -10.
            float newCenter = center + Mathf.DeltaAngle(center, angle);
            float rotationWidth = max - min;
            // Only a range of a full turn or more needs turn counting; below that, DeltaAngle
            // already places angle within 180 of the range centre.
            if (rotationWidth >= 360f) {
                // Rounds the width down to whole turns, for example 400 becomes 360.
                rotationWidth -= rotationWidth % 360f;
                float steps = newCenter - angle;
                // Counts whole turns between angle and its unwrapped image; the tiny bias in the
                // sign of steps stops 720 / 360 from truncating to 1.
                int divided = (int)((steps / 360f) + 0.000001f * SignOrZero(steps));
                if ((center - angle) > (center - min)) {
                    float halfSteps = (int)((min - angle) / rotationWidth + 1) * rotationWidth;
                    newCenter += halfSteps;
                } else if ((angle - center) > (center - min)) {
                    float halfSteps = (int)((angle - max) / rotationWidth + 1) * rotationWidth;
                    newCenter -= halfSteps;
                }
                newCenter -= divided * 360;
            }
            // The final clamp keeps the result inside [min, max] even when the unwrapped angle
            // still falls outside.
            angle = Mathf.Clamp(newCenter, min, max);
            return angle;
        }

        public static float CheapSin(float x) {
            // Wraps x into [0, tau) by subtracting whole multiples of tau, rounded down so that
            // negative x wraps too.
            x = (x - (tau * Mathf.Floor(x / tau)));
            // Cubic with roots at 0, pi and tau, so it is zero where sine is zero; flatsin scales
            // the peak near pi/2 to about 1 (0.0838 * 1.571 * -1.571 * -4.712 is about 0.97).
            return flatsin * x * (x - pi) * (x - tau);
        }

        public static float PositionOnLine(Vector3 start, Vector3 end, Vector3 position) {
            Vector3 v = position - start;
            Vector3 w = end - start;
            float c1 = Vector3.Dot(w, v);
            // Returns t in [0, 1] along start to end; a projection before start gives 0 and one
            // past end gives 1.
            if (c1 <= 0)
                return (0);
            float c2 = w.sqrMagnitude;
            if (c2 <= c1)
                return (1);
            return c1 / c2;
        }

        public static float SelectClosest(float t, float a, float b) {
            float differenceA = Mathf.Abs(a - t);
            float differenceB = Mathf.Abs(b - t);
            return differenceA < differenceB ? a : b;
        }
        
        public static Vector3 ClosestPointOnLine(Vector3 start, Vector3 end, Vector3 position) {
            Vector3 v = position - start;
            Vector3 w = end - start;
            float c1 = Vector3.Dot(w, v);
            if (c1 <= 0) {
                return (start);
            }
            float c2 = w.sqrMagnitude;
            if (c2 <= c1) {
                return (end);
            }
            Vector3 fractionOfDist = w * (c1 / c2);
            return start + fractionOfDist;
        }

        public static Vector3 ClosestPointOnLineUnclamped(Vector3 start, Vector3 end, Vector3 position) {
            Vector3 v = position - start;
            Vector3 w = end - start;
            float c1 = Vector3.Dot(w, v);
            float c2 = w.sqrMagnitude;
            // A zero-length segment makes c2 zero and the result NaN.
            Vector3 fractionOfDist = w * (c1 / c2);
            return start + fractionOfDist;
        }

        public static Quaternion CalcFacingRotation(Vector3 look) {
            // Builds an up vector perpendicular to look in the vertical plane; look parallel to
            // world up makes the cross product zero.
            Vector3 up = Vector3.Cross(Vector3.Cross(look, Vector3.up), look);
            return Quaternion.LookRotation(look, up);
        }


        public static Vector3 GetClosestPointOnSurfaceCuboid(Vector3 position, Vector3 cubePosition, Vector3 cubeSize, Quaternion cubeRotation) {
            position -= cubePosition; // Change points into local space (from current position as origin)
            Quaternion iRotation = Quaternion.Inverse(cubeRotation); // Setup inverted rotation
            Vector3 newPos = iRotation * position;
            Vector3 halfSize = cubeSize * 0.5f;

            newPos.x = Mathf.Clamp(newPos.x, -halfSize.x, halfSize.x);
            newPos.y = Mathf.Clamp(newPos.y, -halfSize.y, halfSize.y);
            newPos.z = Mathf.Clamp(newPos.z, -halfSize.z, halfSize.z);

            return cubePosition + (cubeRotation * newPos);
        }

        /// <summary>
        /// Unlike the plain clamp above, points inside the box are also moved onto its surface.
        /// </summary>
        public static Vector3 GetClosestPointClampedToSurfaceCuboid(Vector3 position, Vector3 cubePosition, Vector3 cubeSize, Quaternion cubeRotation) {
            position -= cubePosition; // Change points into local space (from current position as origin)
            Quaternion iRotation = Quaternion.Inverse(cubeRotation); // Setup inverted rotation
            Vector3 newPos = iRotation * position;
            Vector3 halfSize = cubeSize * 0.5f;
            // Picks, per axis, the nearer of the two faces of that axis.
            Vector3 desired = new Vector3(SelectClosest(newPos.x, -halfSize.x, halfSize.x), SelectClosest(newPos.y, -halfSize.y, halfSize.y), SelectClosest(newPos.z, -halfSize.z, halfSize.z));
            Vector3 diffs = desired - newPos;
            diffs.x = Mathf.Abs(diffs.x);
            diffs.y = Mathf.Abs(diffs.y);
            diffs.z = Mathf.Abs(diffs.z);
            // Snaps only the axis with the smallest distance to its face; on ties Z wins, which
            // pushes an inside point out to the nearest face.
            SnapAxis which = SnapAxis.Z;
            if (diffs.x < diffs.y && diffs.x < diffs.z)
                which = SnapAxis.X;
            else if (diffs.y < diffs.x && diffs.y < diffs.z)
                which = SnapAxis.Y;
            switch (which) {
                case SnapAxis.X:
                    newPos.x = desired.x;
                    break;
                case SnapAxis.Y:
                    newPos.y = desired.y;
                    break;
                case SnapAxis.Z:
                    newPos.z = desired.z;
                    break;
            }

            return cubePosition + (cubeRotation * newPos);
        }

        public static Vector3 GetClosestPointOnSurfaceCylinder(Vector3 position, Vector3 cylinderPosition, Vector3 cylinderUp, float height, float radius) {
            //The Height is the distance from end to end of the two caps of your cylinder.
            //Get cap positions
            Vector3 end1 = cylinderPosition - cylinderUp * height / 2.0f; // Foot of the cylinder
            Vector3 end2 = cylinderPosition + cylinderUp * height / 2.0f; // Head of the cylinder

            //Get vector A (end2) to B (end1)
            Vector3 vecAB = end2 - end1;

            //Get vector from A to Hit Position
            float lenAB = Vector3.Dot(position - end1, vecAB);
            float lenAB2 = vecAB.sqrMagnitude;

            //Get distance from A as a fractional of distance from A to B (This will mean the interpolation distance A-B)
            float dist = lenAB / lenAB2;

            //Find the point on the line segment - from end1 to end 2 at step distance - i.e. the mid point
            Vector3 midpoint = end1 + vecAB * dist;

            if (lenAB < 0) {
                midpoint = end1;
            }

            if (lenAB > lenAB2) {
                midpoint = end2;
            }

            //We have the mid point, we can now find a vector from here to the hit position.
            Vector3 midPointToHit = position - midpoint;
            // Removes the part along the axis so only the radial offset remains.
            midPointToHit = Vector3.ProjectOnPlane(midPointToHit, vecAB);

            // Only points farther than radius are pulled in; points inside the cylinder stay where
            // they are.
            if (midPointToHit.sqrMagnitude > radius * radius) {
                midPointToHit = midPointToHit.normalized * radius;
            }

            // Based on above, the new hit position will be :
            return midpoint + midPointToHit;
        }

        public static Vector3 Parabola(Vector3 start, Vector3 end, float height, float t) {
            // Zero at t = 0 and t = 1 and equal to height at t = 0.5, added on top of a straight
            // line between the end heights.
            Func<float, float> f = x => -4 * height * x * x + 4 * height * x;
            var mid = Vector3.Lerp(start, end, t);
            return new Vector3(mid.x, f(t) + Mathf.Lerp(start.y, end.y, t), mid.z);
        }

        public static Vector2 Parabola(Vector2 start, Vector2 end, float height, float t) {
            Func<float, float> f = x => -4 * height * x * x + 4 * height * x;
            var mid = Vector2.Lerp(start, end, t);
            return new Vector2(mid.x, f(t) + Mathf.Lerp(start.y, end.y, t));
        }

        /**
        * Tests if a point is inside a triangle. Points in clockwise order
        * v0 v1 and v2
        */
        public static bool IsPointInTriangle(Vector2 point, Vector2 v0, Vector2 v1, Vector2 v2) {
            float area = 0.5f * (-v1.y * v2.x + v0.y * (-v1.x + v2.x) + v0.x * (v1.y - v2.y) + v1.x * v2.y);
            float sign = Mathf.Sign(area);
            // s and t are barycentric-style coordinates scaled by twice the area; multiplying by
            // sign makes the test work for either winding.
            float s = (v0.y * v2.x - v0.x * v2.y + (v2.y - v0.y) * point.x + (v0.x - v2.x) * point.y) * sign;
            float t = (v0.x * v1.y - v0.y * v1.x + (v0.y - v1.y) * point.x + (v1.x - v0.x) * point.y) * sign;
            // Strict comparisons, so points on an edge or vertex count as outside.
            return s > 0 && t > 0 && (s + t) < 2 * area * sign;
        }

        /**
         * An property of vertices the greater than zero means that the 
         * angle is convex (See https://stackoverflow.com/questions/14658331/how-do-i-determine-if-my-polygon-vertices-are-convex)
         * If this check is true, the angle is reflex.
         * Points in clockwise order expected
         */
        public static bool IsAngleReflex(Vector2 v0, Vector2 v1, Vector2 v2) {
            Vector2 curr_next = (v2 - v1).normalized;
            Vector2 curr_prev = (v0 - v1).normalized;
            // Winding matters: for clockwise vertices a negative signed angle marks a reflex
            // corner.
            return Vector2.SignedAngle(curr_next, curr_prev) < 0;
        }

        /// <summary>
        /// Programming % operator returns negative value in some
        /// special cases. Use this method to force wrap around in
        /// negative direction
        /// </summary>
        public static int Repeat(int i, int length) {
            if (i >= 0) {
                return i % length;
            } else {
                // For example i = -1 with length 4 gives 3; the final % maps an exact multiple to
                // 0 instead of length.
                return (length - (System.Math.Abs(i) % length)) % length;
            }
        }

        public static Quaternion Pow(Quaternion input, float power) {
            float a = Magnitude(input);
            // A quaternion with zero vector part gives a zero n, so the result has no rotation
            // part.
            Vector3 n = new Vector3(input.x, input.y, input.z).normalized;
            Quaternion vecQuat;
            Quaternion resQuat;
            float magnitude = Mathf.Pow(a, power);
            vecQuat = new Quaternion(n.x, n.y, n.z, 0.0f);
            // Acos of w over magnitude is the half-angle; scaling it by power and exponentiating
            // raises the quaternion to that power.
            resQuat = ScalarMultiply(vecQuat, power * Mathf.Acos(input.w / a));
            resQuat = Exp(resQuat);
            resQuat = ScalarMultiply(resQuat, magnitude);
            return resQuat;
        }

        public static Quaternion Exp(Quaternion input) {
            float w = input.w;
            Vector3 v = new Vector3(input.x, input.y, input.z);
            float a = Mathf.Exp(w) * (Mathf.Cos(v.magnitude));
            Vector3 b = (Mathf.Exp(w)) * ((v.normalized) * (Mathf.Sin(v.magnitude)));
            return new Quaternion(b.x, b.y, b.z, a);
        }

        public static float Magnitude(Quaternion input) {
            return Mathf.Sqrt((input.x * input.x) + (input.y * input.y) + (input.z * input.z) + (input.w * input.w));
        }

        public static Quaternion ScalarMultiply(Quaternion input, float scalar) {
            return new Quaternion(input.x * scalar, input.y * scalar, input.z * scalar, input.w * scalar);
        }

        public static bool VectorInsideDirectionVectorsIgnoreY(Vector3 dirVec_1, Vector3 dirVec_2, Vector3 testVec) {
            dirVec_1.Normalize();
            dirVec_2.Normalize();
            testVec.Normalize();
            Vector2 vec2dir1 = new Vector2(dirVec_1.x, dirVec_1.z);
            Vector2 vec2test = new Vector2(testVec.x, testVec.z);
            Vector2 vec2dir2 = new Vector2(dirVec_2.x, dirVec_2.z);
            // Cross-product sign tests: testVec must lie on the same side of dir1 as dir2 and on
            // the same side of dir2 as dir1, which means inside the narrower wedge between them.
            if (!(((vec2dir1.y * vec2test.x - vec2dir1.x * vec2test.y) * (vec2dir1.y * vec2dir2.x - vec2dir1.x * vec2dir2.y)) >= 0) ||
                !(((vec2dir2.y * vec2test.x - vec2dir2.x * vec2test.y) * (vec2dir2.y * vec2dir1.x - vec2dir2.x * vec2dir1.y)) >= 0)) {
                return false;
            }
            return true;
        }

        public static Vector3 ClampVectorToDirectionVectorsIgnoreY(Vector3 dirVec_1, Vector3 dirVec_2, Vector3 testVec) {
            dirVec_1.Normalize();
            dirVec_2.Normalize();
            testVec.Normalize();
            Vector2 vec2dir1 = new Vector2(dirVec_1.x, dirVec_1.z);
            Vector2 vec2test = new Vector2(testVec.x, testVec.z);
            Vector2 vec2dir2 = new Vector2(dirVec_2.x, dirVec_2.z);
            if (!(((vec2dir1.y * vec2test.x - vec2dir1.x * vec2test.y) * (vec2dir1.y * vec2dir2.x - vec2dir1.x * vec2dir2.y)) >= 0) ||
                !(((vec2dir2.y * vec2test.x - vec2dir2.x * vec2test.y) * (vec2dir2.y * vec2dir1.x - vec2dir2.x * vec2dir1.y)) >= 0)) {
                // Outside the wedge, snaps to whichever edge direction is closer in angle; the
                // result is normalized, and its y is kept, not flattened.
                if (Vector3.Angle(dirVec_1, testVec) < Vector3.Angle(dirVec_2, testVec)) {
                    testVec = dirVec_1;
                } else {
                    testVec = dirVec_2;
                }
            }
            return testVec;
        }
    }
}
