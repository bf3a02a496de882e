/*
 * Handles the main menu's button clicks with LeanTween. Each click plays a sound, shrinks the
 * other menu buttons through AllBtnHide and animates its own button; that tween's completion
 * callback then slides in a panel or loads a scene. Back buttons slide their panel out first and
 * only on completion restore the logo and buttons through AllBtnShow. Every target object comes
 * from MenuController.Instance, cached in Start. The mini-game loaders store the chosen task type
 * under "TaskType" before loading, which TaskController reads in its Awake.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class ButtonMethod : MonoBehaviour
{
    //в основном скрипт для кнопок .в нем есть и анимации и загрузка сцен , в основном .
    public static ButtonMethod Instance;
    private MenuController MenuContr;

    /// <summary>
    /// Keeps one instance; a duplicate destroys only this component and leaves its GameObject in
    /// place.
    /// </summary>
    private void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
        }
        else
        {
            Destroy(this);
        }
    }

    private void Start()
    {
        // Taken in Start rather than Awake so that MenuController's Awake has already assigned its
        // Instance.
        MenuContr = MenuController.Instance;
    }

    private void PlayBtnTweenEnd()              // концовка анимации для первых 3х кнопок
    {
        LeanTween.scale(MenuContr.MiniGamesBtn, Vector3.one, 0.25f);
        LeanTween.scale(MenuContr.EncyclopedyBtn, Vector3.one, 0.25f);
        LeanTween.scale(MenuContr.SolarSystemBtn, Vector3.one, 0.25f);
    }

    public void SettingBtn_Click()
    {
        SoundPlayer.Instance.Play("Click");
        MenuContr.LogoGO.SetActive(false);
        // A near-zero scale makes the button vanish; the settings panel slides in only once this
        // shrink completes.
        LeanTween.scale(MenuContr.SettingBtn, new Vector3(0.0001f, 0.0001f, 0.0001f), 0.25f)
            .setOnComplete(SettingBtnTweenEnd);
        // Index 3 shrinks all three menu buttons, because the clicked settings button is not one
        // of them.
        AllBtnHide(3);
    }

    private void SettingBtnTweenEnd()
    {
        LeanTween.moveLocalY(MenuContr.SettingPanel, 0, 0.25f);
    }


    public void SettingBackBtn_Click()
    {
        SoundPlayer.Instance.Play("Click");
        // Slides the panel up to local y 600, out of view, and the buttons come back only in the
        // completion callback.
        LeanTween.moveLocalY(MenuContr.SettingPanel, 600, 0.25f).setOnComplete(SettingBackBtnTweenEnd);
    }

    private void SettingBackBtnTweenEnd()
    {
        MenuContr.LogoGO.SetActive(true);
        LeanTween.scale(MenuContr.SettingBtn, Vector3.one, 0.25f);
        AllBtnShow(3);
    }


    public void MiniGamesBtn_Click()
    {
        MenuContr.LogoGO.SetActive(false);
        SoundPlayer.Instance.Play("Click");
        // Index 0 shrinks Encyclopedy and SolarSystem; the settings and MiniGames buttons are
        // shrunk directly below.
        AllBtnHide(0);
        LeanTween.scale(MenuContr.SettingBtn, new Vector3(0.0001f, 0.0001f, 0.0001f), 0.25f);
        LeanTween.scale(MenuContr.MiniGamesBtn, new Vector3(0.0001f, 0.0001f, 1f), 0.25f)
            .setOnComplete(MiniGamesBtnTweenEnd);
    }

    private void MiniGamesBtnTweenEnd()
    {
        // Moves the selection panel to its local origin, bringing it into view.
        LeanTween.moveLocal(MenuContr.MiniGamesSelectPanel, Vector3.zero, 0.25f);
    }


    public void MiniGamesBackBtn_Click()
    {
        SoundPlayer.Instance.Play("Click");
        // Parks the panel at local x 1000 and restores the menu only after it has left.
        LeanTween.moveLocal(MenuContr.MiniGamesSelectPanel, new Vector3(1000, 0, 0), 0.25f)
            .setOnComplete(MiniGamesBackBtnTweenEnd);
    }

    private void MiniGamesBackBtnTweenEnd()
    {
        MenuContr.LogoGO.SetActive(true);
        AllBtnShow(0);
        LeanTween.scale(MenuContr.SettingBtn, Vector3.one, 0.25f);
        LeanTween.scale(MenuContr.MiniGamesBtn, Vector3.one, 0.25f);
    }


    public void EncyclopedyBtn_Click()
    {
        AllBtnHide(1);
        SoundPlayer.Instance.Play("Click");
        LeanTween.scale(MenuContr.EncyclopedyBtn, new Vector3(0.0001f, 0.0001f, 1f), 0.25f)
            .setOnComplete(EncyclopedyBtnTweenEnd);
    }

    private void EncyclopedyBtnTweenEnd()
    {
        // The scene loads only after the shrink tween completes, so the animation plays out in
        // full.
        CustomLevelLoader.LoadLevel("EncyclopediaScene");
    }


    public void SolarSystemBtn_Click()
    {
        SoundPlayer.Instance.Play("Click");
        AllBtnHide(2);
        LeanTween.scale(MenuContr.SolarSystemBtn, new Vector3(0.0001f, 0.0001f, 1f), 0.25f)
            .setOnComplete(SolarSystemBtnTweenEnd);
    }

    private void SolarSystemBtnTweenEnd()
    {
        CustomLevelLoader.LoadLevel("SolarSystemScene");
    }

    /// <summary>
    /// The index names the clicked button (0 MiniGames, 1 Encyclopedy, 2 SolarSystem, 3 Settings)
    /// and every other menu button shrinks over 0.25 s; any value outside 0 to 3 does nothing.
    /// </summary>
    internal void AllBtnHide(int i)
    {
        switch (i)
        {
            case 0: //тут прячем кнопки что бы спрятать их 
                LeanTween.scale(MenuContr.EncyclopedyBtn, new Vector3(0.0001f, 0.0001f, 1f), 0.25f);
                LeanTween.scale(MenuContr.SolarSystemBtn, new Vector3(0.0001f, 0.0001f, 1f), 0.25f);
                break;

            case 1:
                LeanTween.scale(MenuContr.MiniGamesBtn, new Vector3(0.0001f, 0.0001f, 1f), 0.25f);
                LeanTween.scale(MenuContr.SolarSystemBtn, new Vector3(0.0001f, 0.0001f, 1f), 0.25f);
                break;

            case 2:
                LeanTween.scale(MenuContr.MiniGamesBtn, new Vector3(0.0001f, 0.0001f, 1f), 0.25f);
                LeanTween.scale(MenuContr.EncyclopedyBtn, new Vector3(0.0001f, 0.0001f, 1f), 0.25f);
                break;

            case 3:
                LeanTween.scale(MenuContr.MiniGamesBtn, new Vector3(0.0001f, 0.0001f, 1f), 0.25f);
                LeanTween.scale(MenuContr.EncyclopedyBtn, new Vector3(0.0001f, 0.0001f, 1f), 0.25f);
                LeanTween.scale(MenuContr.SolarSystemBtn, new Vector3(0.0001f, 0.0001f, 1f), 0.25f);
                break;
        }
    }

    /// <summary>
    /// Mirrors AllBtnHide with the same index, scaling the same buttons back to one, so callers
    /// pass the value they hid with.
    /// </summary>
    internal void AllBtnShow(int i)
    {
        switch (i)    // тут показываем кнопки, только те которые нужно
        {
            case 0:
                LeanTween.scale(MenuContr.EncyclopedyBtn, Vector3.one, 0.25f);
                LeanTween.scale(MenuContr.SolarSystemBtn, Vector3.one, 0.25f);
                break;

            case 1:
                LeanTween.scale(MenuContr.MiniGamesBtn, Vector3.one, 0.25f);
                LeanTween.scale(MenuContr.SolarSystemBtn, Vector3.one, 0.25f);
                break;

            case 2:
                LeanTween.scale(MenuContr.MiniGamesBtn, Vector3.one, 0.25f);
                LeanTween.scale(MenuContr.EncyclopedyBtn, Vector3.one, 0.25f);
                break;

            case 3:
                LeanTween.scale(MenuContr.MiniGamesBtn, Vector3.one, 0.25f);
                LeanTween.scale(MenuContr.EncyclopedyBtn, Vector3.one, 0.25f);
                LeanTween.scale(MenuContr.SolarSystemBtn, Vector3.one, 0.25f);
                break;
        }
    }

    public void LoadMiniGamesLvl(int TaskType)
    {
        // Saved before loading so the next scene can read it; TaskController's Awake reads this
        // key to pick its quiz.
        PlayerPrefsHelper.SetInt("TaskType", TaskType);
        SoundPlayer.Instance.Play("Click");
        CustomLevelLoader.LoadLevel("MiniGamesSceneFindObjects");
    }

    public void LoadMiniGamesLvl_Arrange(int TaskType)
    {
        // Same key as LoadMiniGamesLvl, but the arrange scene is loaded instead.
        PlayerPrefsHelper.SetInt("TaskType", TaskType);
        SoundPlayer.Instance.Play("Click");
        CustomLevelLoader.LoadLevel("MiniGamesArrangeGO");
    }
}
