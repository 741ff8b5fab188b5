/// <summary>
/// Static holder for the message speed in seconds per character and for the music and sound-effect
/// volumes, read across scenes.
/// </summary>
public static class Setting {
    static float mesSpeed;
    static float sound;
    static float se;

    public static float MesSpeed {
        get { return mesSpeed;}
        set { mesSpeed = value;}
    }

    public static float Sound {
        get { return sound; }
        set { sound = value; }
    }

    public static float SE {
        get { return se; }
        set { se = value; }
    }

}
