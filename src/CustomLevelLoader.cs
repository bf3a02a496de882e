using UnityEngine.SceneManagement;

/// <summary>
/// Loads scenes for the menu and the games, by name or by build index.
/// </summary>
public static class CustomLevelLoader
{
    public static void LoadLevel(string name)
    {
        SceneManager.LoadScene(name);
    }

    public static void LoadLevel(int index)
    {
        SceneManager.LoadScene(index);
    }
}
