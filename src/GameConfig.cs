/*
 * Shared static settings read by the factories and buttons, such as MaxHealth, the HealthPerMinute
 * refill wait and the URL used as share text.
 */
using UnityEngine;

public static class GameConfig
{
    public static int MaxHealth = 5;
    public static int HealthPerMinute = 1;

    public static int PointPerTime = 5;

    public static string FileNameData = "st201506291750.dat";

    public static string GooglePlayUrl = "https://play.google.com/store/apps/details?id=com.evvelio.starboy";
}
