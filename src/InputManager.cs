using UnityEngine;

/// <summary>
/// The keys as the scripts read them: a T key is 1 on the step it goes down, else 0; a move is the
/// raw axis, right and up +1.
/// </summary>
public static class InputManager {
    public static float ZKeyT { get { return Down(KeyCode.Z); } }
    public static float XKeyT { get { return Down(KeyCode.X); } }
    public static float EnterT { get { return Down(KeyCode.Return); } }
    public static float MoveX { get { return Input.GetAxisRaw("Horizontal"); } }
    public static float MoveY { get { return Input.GetAxisRaw("Vertical"); } }

    private static float Down(KeyCode key) {
        return Input.GetKeyDown(key) ? 1 : 0;
    }
}
