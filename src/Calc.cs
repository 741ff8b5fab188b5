using UnityEngine;

public static class Calc {
    /// <summary>
    /// The vector from origin to target.
    /// </summary>
    public static Vector2 Target4Origin(Vector2 origin, Vector2 target) {
        return target - origin;
    }
}
