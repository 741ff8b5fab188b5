using UnityEngine;

/// <summary>
/// Stops and restarts every body of the loaded scenes. Time.timeScale isn't used: the menus that are
/// open while frozen run on FixedUpdate.
/// </summary>
public static class Freezer {
    public static void Freeze() {
        Simulate(false);
    }

    public static void Resume() {
        Simulate(true);
    }

    private static void Simulate(bool b) {
        foreach(Rigidbody2D rb in Object.FindObjectsOfType<Rigidbody2D>()) {
            rb.simulated = b;
        }
    }
}
