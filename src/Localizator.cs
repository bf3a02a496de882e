/// <summary>
/// Localization start-up; Menu waits for isInited before it shows the main menu.
/// </summary>
public static class Localizator
{
    public static bool isInited;

    public static void Init()
    {
        isInited = true;
    }
}
