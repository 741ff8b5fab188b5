/// <summary>
/// The game's speed factor.
/// </summary>
public static class GameParam {
    public static float spd() {
        return 1;
    }
}
