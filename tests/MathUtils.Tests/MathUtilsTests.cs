/*
 * Xunit checks of MathUtils against hand-worked values, run on the UnityEngine stubs, so every
 * expected number follows from the stub maths. Each Fact calls the helpers directly with fixed
 * inputs and shares only the Near overloads and the identity rotation id, which the box, arc and
 * cuboid checks reuse. No test depends on another or on the order in which they run.
 */
using UnityEngine;
using Xunit;

namespace jumpship.Tests {
    public class MathUtilsTests {
        /// <summary>
        /// A 0 degree turn gives (0, 0, 0, 1), since sin 0 is 0 and cos 0 is 1, so rotating by it
        /// leaves every vector unchanged.
        /// </summary>
        static readonly Quaternion id = Quaternion.AngleAxis(0, Vector3.up);
        /// <summary>
        /// π rounded to float; halfPi and the multiples in the CheapSin test are built from it in
        /// float arithmetic.
        /// </summary>
        const float pi = 3.14159274f;

        static void Near(float expected, float actual) {
            // Passes when the two values differ by at most 1e-4. The vector overloads check
            // component by component, so a failure reports the axis that is off.
            Assert.Equal(expected, actual, 1e-4f);
        }

        static void Near(Vector3 expected, Vector3 actual) {
            Near(expected.x, actual.x);
            Near(expected.y, actual.y);
            Near(expected.z, actual.z);
        }

        static void Near(Vector2 expected, Vector2 actual) {
            Near(expected.x, actual.x);
            Near(expected.y, actual.y);
        }

        [Fact]
        public void CalcFlatElipsePath_WalksTheEllipse() {
            // Going by these expectations, t is a fraction of a full turn. At 0 the path is on +z
            // at the 3 radius, a quarter later on +x at the 2 radius, and at half on -z.
            Near(new Vector3(0, 0, 3), MathUtils.CalcFlatElipsePath(0, 2, 3));
            Near(new Vector3(2, 0, 0), MathUtils.CalcFlatElipsePath(0.25f, 2, 3));
            Near(new Vector3(0, 0, -3), MathUtils.CalcFlatElipsePath(0.5f, 2, 3));
        }

        [Fact]
        public void VectorHelpers() {
            // (3,4,0) is exactly 5 from the origin, so a limit of 5 is expected to pass and 4.9 to
            // fail; the comparison includes equality.
            Assert.True(MathUtils.VectorDifferenceCompare(Vector3.zero, new Vector3(3, 4, 0), 5));
            Assert.False(MathUtils.VectorDifferenceCompare(Vector3.zero, new Vector3(3, 4, 0), 4.9f));
            // With y dropped, the points are (0,0) and (3,4), length 5; the y values 5 and -2 play
            // no part.
            Near(5, MathUtils.Vec3DistanceIgnoreY(new Vector3(0, 5, 0), new Vector3(3, -2, 4)));
            // Component-wise division: 2/2, 6/3 and 8/4.
            Near(new Vector3(1, 2, 2), MathUtils.InverseScale(new Vector3(2, 6, 8), new Vector3(2, 3, 4)));
            Near(14, MathUtils.Vec3LengthSqr(new Vector3(1, 2, 3)));
            Near(32, MathUtils.Vec3Dot(new Vector3(1, 2, 3), new Vector3(4, 5, 6)));
            // 1*4 + 3*6 = 22, with the 2*5 term left out.
            Near(22, MathUtils.Vec3DotIgnoreY(new Vector3(1, 2, 3), new Vector3(4, 5, 6)));
        }

        [Fact]
        public void Angles() {
            Vector3 look = new Vector3(0, 0, 1);
            // Seen from the origin looking along +z, (1,0,1) is 45 degrees off. The signed form is
            // expected to give -45 for the +x side and +45 for -x.
            Near(45, MathUtils.Angle(Vector3.zero, look, new Vector3(1, 0, 1)));
            Near(-45, MathUtils.SignedAngle(Vector3.zero, look, new Vector3(1, 0, 1)));
            Near(45, MathUtils.SignedAngle(Vector3.zero, look, new Vector3(-1, 0, 1)));
            // Once y is dropped, (1,0,0) and (0,0,1) are square to each other, so the angle is 90.
            Near(90, MathUtils.AngleIgnoreY(new Vector3(1, 5, 0), new Vector3(0, -3, 1)));
        }

        [Fact]
        public void RayIntersectsSphere_GivesTheNearCrossing() {
            float distance;
            // The ray starts at z -10, moves along +z and passes through a unit sphere at the
            // origin. It crosses twice, and the nearer crossing is 10 - 1 = 9 away.
            Assert.Equal(2, MathUtils.RayIntersectsSphere(new Ray(new Vector3(0, 0, -10), Vector3.forward), Vector3.zero, 1, out distance));
            Near(9, distance);
            // A ray pointing up misses the sphere; the out distance is expected to be infinity on
            // a miss.
            Assert.Equal(0, MathUtils.RayIntersectsSphere(new Ray(new Vector3(0, 0, -10), Vector3.up), Vector3.zero, 1, out distance));
            Assert.Equal(Mathf.Infinity, distance);
            // Offset by exactly the radius, the ray grazes the sphere at x 1, z 0, giving one
            // crossing at 10.
            Assert.Equal(1, MathUtils.RayIntersectsSphere(new Ray(new Vector3(1, 0, -10), Vector3.forward), Vector3.zero, 1, out distance));
            Near(10, distance);
        }

        [Fact]
        public void RayIntersectsCuboid_HitsTheNearFaceOfTheTurnedBox() {
            Vector3 size = new Vector3(2, 2, 4);
            Vector3 position = new Vector3(0, 0, 10);
            float distance;
            // Unturned, the box spans z 8 to 12, so the ray hits at 8. Turned 90 degrees, only 2
            // of its size lies along z, so the near face moves to 9.
            Assert.True(MathUtils.RayIntersectsCuboid(new Ray(Vector3.zero, Vector3.forward), position, size, id, out distance));
            Near(8, distance);
            Assert.True(MathUtils.RayIntersectsCuboid(new Ray(Vector3.zero, Vector3.forward), position, size, Quaternion.AngleAxis(90, Vector3.up), out distance));
            Near(9, distance);
            // A ray going up passes beside the box at z 10 and misses it.
            Assert.False(MathUtils.RayIntersectsCuboid(new Ray(Vector3.zero, Vector3.up), position, size, id, out distance));
        }

        [Fact]
        public void FindCircleCircleIntersections_CountsAndPlacesTheCrossings() {
            Vector2 a, b;
            // The chord lies at x 4 with half-length 3; a is expected below the axis and b above
            // it.
            Assert.Equal(2, MathUtils.FindCircleCircleIntersections(new Vector2(0, 0), 5, new Vector2(8, 0), 5, out a, out b));
            Near(new Vector2(4, -3), a);
            Near(new Vector2(4, 3), b);
            // These circles are too far apart to meet, so the count is 0 and both outs are
            // expected to be NaN.
            Assert.Equal(0, MathUtils.FindCircleCircleIntersections(new Vector2(0, 0), 5, new Vector2(20, 0), 5, out a, out b));
            Assert.True(float.IsNaN(a.x) && float.IsNaN(b.y));
            // The small circle lies wholly inside the big one, so the count is also 0.
            Assert.Equal(0, MathUtils.FindCircleCircleIntersections(new Vector2(0, 0), 5, new Vector2(1, 0), 1, out a, out b));
            // Circles touching at (1,0) count once, and that point is placed in a.
            Assert.Equal(1, MathUtils.FindCircleCircleIntersections(new Vector2(0, 0), 1, new Vector2(2, 0), 1, out a, out b));
            Near(new Vector2(1, 0), a);
        }

        [Fact]
        public void LimitToArc_ClipsToEitherEdge() {
            // With id, the arc centers on +z. A target at +x is pulled back to 45 degrees and one
            // at -x to 30 degrees, each keeping its length 10. So y limits the +x edge and x
            // limits the -x edge. (1,0,10) is about 5.7 degrees off center, so it is left
            // unchanged and the call returns false.
            Vector2 limits = new Vector2(30, 45);
            Vector3 clipped;
            Assert.True(MathUtils.LimitToArc(Vector3.zero, id, limits, new Vector3(10, 0, 0), out clipped));
            Near(new Vector3(7.0711f, 0, 7.0711f), clipped);
            Assert.True(MathUtils.LimitToArc(Vector3.zero, id, limits, new Vector3(-10, 0, 0), out clipped));
            Near(new Vector3(-5, 0, 8.6603f), clipped);
            Assert.False(MathUtils.LimitToArc(Vector3.zero, id, limits, new Vector3(1, 0, 10), out clipped));
            Near(new Vector3(1, 0, 10), clipped);
        }

        [Fact]
        public void Remap_AndRemapClamped() {
            // Remap is linear with no clamp, so 15 on 0–10 goes past the end to 250. RemapClamped
            // stops 15 at 200 and -5 at 100.
            Near(150, MathUtils.Remap(5, 0, 10, 100, 200));
            Near(250, MathUtils.Remap(15, 0, 10, 100, 200));
            Near(200, MathUtils.RemapClamped(15, 0, 10, 100, 200));
            Near(100, MathUtils.RemapClamped(-5, 0, 10, 100, 200));
        }

        [Fact]
        public void ClampAngle_WrapsThenClamps() {
            // How the angle wraps depends on the range. On -30 to 30, 350 reads as -10, and 200
            // reads as -160 before being clamped to -30. On 0 to 720, 400 is kept and -400 becomes
            // 320. On 0 to 360, 720 gives 0.
            Near(-10, MathUtils.ClampAngle(350, -30, 30));
            Near(30, MathUtils.ClampAngle(50, -30, 30));
            Near(-30, MathUtils.ClampAngle(200, -30, 30));
            Near(400, MathUtils.ClampAngle(400, 0, 720));
            Near(0, MathUtils.ClampAngle(720, 0, 360));
            Near(320, MathUtils.ClampAngle(-400, 0, 720));
        }

        [Fact]
        public void CheapSin_FollowsSineOverEveryPeriod() {
            float halfPi = pi / 2;
            // The approximation is 0 at 0 and π, but its peak of 1 sits near 1.3278, and it gives
            // 0.9743 at π/2. The same value one period later and the sign flips at -π/2 and 3π/2
            // show that it repeats every 2π and is odd.
            Near(0, MathUtils.CheapSin(0));
            Near(0, MathUtils.CheapSin(pi));
            Near(1, MathUtils.CheapSin(1.3278f));
            Near(0.9743f, MathUtils.CheapSin(halfPi));
            Near(0.9743f, MathUtils.CheapSin(halfPi + 2 * pi));
            Near(-0.9743f, MathUtils.CheapSin(-halfPi));
            Near(-0.9743f, MathUtils.CheapSin(3 * halfPi));
        }

        [Fact]
        public void PointOnSegment() {
            Vector3 start = Vector3.zero;
            Vector3 end = new Vector3(10, 0, 0);
            // (4,3,0) projects to x 4 on the 0–10 segment, a fraction of 0.4. Points past either
            // end clamp to 0 or 1 and to that endpoint. The unclamped form gives (15,0,0) on the
            // extended line.
            Near(0.4f, MathUtils.PositionOnLine(start, end, new Vector3(4, 3, 0)));
            Near(new Vector3(4, 0, 0), MathUtils.ClosestPointOnLine(start, end, new Vector3(4, 3, 0)));
            Near(0, MathUtils.PositionOnLine(start, end, new Vector3(-5, 1, 0)));
            Near(start, MathUtils.ClosestPointOnLine(start, end, new Vector3(-5, 1, 0)));
            Near(1, MathUtils.PositionOnLine(start, end, new Vector3(15, 1, 0)));
            Near(end, MathUtils.ClosestPointOnLine(start, end, new Vector3(15, 1, 0)));
            Near(new Vector3(15, 0, 0), MathUtils.ClosestPointOnLineUnclamped(start, end, new Vector3(15, 1, 0)));
        }

        [Fact]
        public void CalcFacingRotation_LooksAlongAndKeepsUpRight() {
            // Facing +x keeps up pointing up. Facing (0,1,1) tilts up back to (0, 0.7071,
            // -0.7071), so it stays square to the view direction.
            Quaternion side = MathUtils.CalcFacingRotation(new Vector3(1, 0, 0));
            Near(new Vector3(1, 0, 0), side * Vector3.forward);
            Near(Vector3.up, side * Vector3.up);
            Quaternion tilted = MathUtils.CalcFacingRotation(new Vector3(0, 1, 1));
            Near(new Vector3(0, 0.7071f, 0.7071f), tilted * Vector3.forward);
            Near(new Vector3(0, 0.7071f, -0.7071f), tilted * Vector3.up);
        }

        [Fact]
        public void ClosestPointOnCuboid() {
            Vector3 size = new Vector3(2, 2, 2);
            // A point outside at x 5 is pulled onto the +x face. An inside point comes back
            // unchanged from the On form, while the Clamped form pushes it to the nearest face, y
            // 1, which is 0.1 away. In the last case, turning the 4-wide box 90 degrees about up
            // moves that 4 onto z, so the face is at z 2.
            Near(new Vector3(1, 0.5f, 0), MathUtils.GetClosestPointOnSurfaceCuboid(new Vector3(5, 0.5f, 0), Vector3.zero, size, id));
            Near(new Vector3(0.2f, 0.9f, 0), MathUtils.GetClosestPointOnSurfaceCuboid(new Vector3(0.2f, 0.9f, 0), Vector3.zero, size, id));
            Near(new Vector3(0.2f, 1, 0), MathUtils.GetClosestPointClampedToSurfaceCuboid(new Vector3(0.2f, 0.9f, 0), Vector3.zero, size, id));
            Near(new Vector3(0, 0, 2), MathUtils.GetClosestPointOnSurfaceCuboid(new Vector3(0, 0, 5), Vector3.zero, new Vector3(4, 2, 2), Quaternion.AngleAxis(90, Vector3.up)));
        }

        [Fact]
        public void ClosestPointOnCylinder() {
            // The cylinder stands along up from the origin, with height 4 and radius 1. A side
            // point lands at radius 1. A point above is held to y 2, so the height is centered on
            // the position. An inside point is left as it is.
            Near(new Vector3(1, 1, 0), MathUtils.GetClosestPointOnSurfaceCylinder(new Vector3(3, 1, 0), Vector3.zero, Vector3.up, 4, 1));
            Near(new Vector3(1, 2, 0), MathUtils.GetClosestPointOnSurfaceCylinder(new Vector3(3, 5, 0), Vector3.zero, Vector3.up, 4, 1));
            Near(new Vector3(0.5f, 0, 0), MathUtils.GetClosestPointOnSurfaceCylinder(new Vector3(0.5f, 0, 0), Vector3.zero, Vector3.up, 4, 1));
        }

        [Fact]
        public void Parabola_RisesToHeightAtTheMiddle() {
            Vector3 end = new Vector3(10, 2, 0);
            // At t 0.5 the straight line from start to end is at (5,1,0), and adding the height 4
            // gives y 5. The ends are unlifted, and the Vector2 overload gives the same middle
            // point.
            Near(Vector3.zero, MathUtils.Parabola(Vector3.zero, end, 4, 0));
            Near(new Vector3(5, 5, 0), MathUtils.Parabola(Vector3.zero, end, 4, 0.5f));
            Near(end, MathUtils.Parabola(Vector3.zero, end, 4, 1));
            Near(new Vector2(5, 5), MathUtils.Parabola(new Vector2(0, 0), new Vector2(10, 2), 4, 0.5f));
        }

        [Fact]
        public void FlatShapes() {
            Vector2 a = new Vector2(0, 0);
            Vector2 b = new Vector2(1, 0);
            // A point left of a→b is expected to be positive, one right of it negative, and one on
            // the line, even beyond b, 0.
            Assert.True(MathUtils.GetSideOfLine(a, b, new Vector2(0, 1)) > 0);
            Assert.True(MathUtils.GetSideOfLine(a, b, new Vector2(0, -1)) < 0);
            Near(0, MathUtils.GetSideOfLine(a, b, new Vector2(5, 0)));
            Vector2 top = new Vector2(0, 1);
            // The triangle counts in either winding. (0.5, 0) lies on edge a–b and is expected to
            // be outside, so the edges are excluded.
            Assert.True(MathUtils.IsPointInTriangle(new Vector2(0.25f, 0.25f), a, top, b));
            Assert.True(MathUtils.IsPointInTriangle(new Vector2(0.25f, 0.25f), a, b, top));
            Assert.False(MathUtils.IsPointInTriangle(new Vector2(1, 1), a, top, b));
            Assert.False(MathUtils.IsPointInTriangle(new Vector2(0.5f, 0), a, top, b));
            // Swapping the two ends flips the answer, so the turn direction decides whether the
            // angle is reflex.
            Assert.True(MathUtils.IsAngleReflex(top, new Vector2(1, 1), b));
            Assert.False(MathUtils.IsAngleReflex(b, new Vector2(1, 1), top));
        }

        [Fact]
        public void Signs() {
            // Unlike the stub's Mathf.Sign, 0 gives 0 here. Two zeros count as the same sign, but
            // 0 and 1 do not.
            Assert.Equal(-1, MathUtils.SignOrZero(-3));
            Assert.Equal(0, MathUtils.SignOrZero(0));
            Assert.Equal(1, MathUtils.SignOrZero(2));
            Assert.True(MathUtils.HaveSameSignOrBothZero(-1, -2));
            Assert.True(MathUtils.HaveSameSignOrBothZero(0, 0));
            Assert.False(MathUtils.HaveSameSignOrBothZero(0, 1));
            Assert.False(MathUtils.HaveSameSignOrBothZero(1, -1));
            // 0.3 is nearer 0 than 1, so 0 is chosen.
            Assert.Equal(0, MathUtils.SelectClosest(0.3f, 0, 1));
        }

        [Fact]
        public void Repeat_WrapsNegativeIndices() {
            // For length 4, results stay in 0 to 3 even for negative input: -1 gives 3 and -4
            // gives 0, unlike C#'s % operator, which keeps the sign.
            Assert.Equal(1, MathUtils.Repeat(5, 4));
            Assert.Equal(3, MathUtils.Repeat(-1, 4));
            Assert.Equal(0, MathUtils.Repeat(-4, 4));
        }

        [Fact]
        public void QuaternionPow() {
            // A 90 degree turn about up is (0, 0.7071, 0, 0.7071). Its half power is the 45 degree
            // turn (0, sin 22.5°, 0, cos 22.5°) = (0, 0.3827, 0, 0.9239), and squaring it gives
            // the 180 degree turn (0, 1, 0, 0). Scaling this unit quaternion by 3 gives magnitude
            // 3.
            Quaternion q = Quaternion.AngleAxis(90, Vector3.up);
            Quaternion half = MathUtils.Pow(q, 0.5f);
            Near(new Vector3(0, 0.3827f, 0), new Vector3(half.x, half.y, half.z));
            Near(0.9239f, half.w);
            Quaternion twice = MathUtils.Pow(q, 2);
            Near(new Vector3(0, 1, 0), new Vector3(twice.x, twice.y, twice.z));
            Near(0, twice.w);
            Near(3, MathUtils.Magnitude(MathUtils.ScalarMultiply(q, 3)));
        }

        [Fact]
        public void DirectionWedge() {
            // The wedge spans the 90 degrees ahead of +z, and y is ignored, so (0,5,1) counts as
            // inside. (1,0,0) lies outside and is clamped to the normalized nearer edge. An inside
            // vector such as (0,0,3) also comes back normalized, as (0,0,1).
            Vector3 left = new Vector3(1, 0, 1);
            Vector3 right = new Vector3(-1, 0, 1);
            Assert.True(MathUtils.VectorInsideDirectionVectorsIgnoreY(left, right, new Vector3(0, 5, 1)));
            Assert.False(MathUtils.VectorInsideDirectionVectorsIgnoreY(left, right, new Vector3(1, 0, 0)));
            Near(new Vector3(0.7071f, 0, 0.7071f), MathUtils.ClampVectorToDirectionVectorsIgnoreY(left, right, new Vector3(1, 0, 0)));
            Near(new Vector3(0, 0, 1), MathUtils.ClampVectorToDirectionVectorsIgnoreY(left, right, new Vector3(0, 0, 3)));
        }
    }
}
