/*
 * Runs several MathUtils helpers once on fixed numbers and prints each result to the console with
 * at most three decimals.
 */
using System;
using jumpship;
using UnityEngine;

// Calls a few MathUtils jobs on fixed inputs and prints their results.
public static class Program {
    public static void Main() {
        Vector3 p = MathUtils.CalcFlatElipsePath(0.25f, 2, 3);
        Console.WriteLine($"Ellipse path at 0.25: ({p.x:0.###}, {p.y:0.###}, {p.z:0.###})");

        Vector3 look = new Vector3(0, 0, 1);
        Console.WriteLine($"Signed angle to (1,0,1): {MathUtils.SignedAngle(Vector3.zero, look, new Vector3(1, 0, 1)):0.###}");

        float distance;
        // The box is turned 90 degrees about up, so its 4-unit depth lies along x and its 2-unit
        // width along z; the ray along z therefore meets the face 1 unit before the center at z
        // 10, and the tests expect 9.
        bool hit = MathUtils.RayIntersectsCuboid(new Ray(Vector3.zero, look), new Vector3(0, 0, 10), new Vector3(2, 2, 4), Quaternion.AngleAxis(90, Vector3.up), out distance);
        Console.WriteLine($"Ray hits turned box: {hit} at {distance:0.###}");

        Vector2 a, b;
        // The centers are 8 apart and each radius is 5, so the crossings sit at x 4 with
        // half-chord sqrt(25 - 16) = 3, giving (4, -3) and (4, 3).
        int count = MathUtils.FindCircleCircleIntersections(new Vector2(0, 0), 5, new Vector2(8, 0), 5, out a, out b);
        Console.WriteLine($"Circles cross {count} times: ({a.x:0.###}, {a.y:0.###}) and ({b.x:0.###}, {b.y:0.###})");

        // The tests expect -10 here: 350 is read as -10 before the clamp, so it is not pushed to
        // an edge.
        Console.WriteLine($"ClampAngle(350, -30, 30): {MathUtils.ClampAngle(350, -30, 30):0.###}");
        Console.WriteLine($"RemapClamped(15, 0, 10, 100, 200): {MathUtils.RemapClamped(15, 0, 10, 100, 200):0.###}");
    }
}
