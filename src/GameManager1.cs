public class GameManager1
{
    public static bool isMusicMute;
    public static bool isSoundMute;
}
