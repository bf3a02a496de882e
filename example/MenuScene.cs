/*
 * Builds the menu scene: settings, music and sound players, an event system, a Controllers object
 * holding Menu, ButtonMethod and MenuController, and one canvas with the logo and helpers, the
 * inactive MenuPanel and the inactive UserPanels. Menu and MenuController receive the buttons and
 * panels they hold references to, while most buttons reach them only through their listeners. The
 * track prefab is made once and kept in a static field, so rebuilding the menu reuses it.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using TMPro;
using static Build;

/// <summary>Scene 0, "menu": its objects and the inspector values the scripts read.</summary>
static class MenuScene
{
    /// <summary>
    /// Made on the first build only; later builds of the scene assign the same prefab.
    /// </summary>
    static GameObject trackPrefab;

    public static void Build()
    {
        Obj("Settings").AddComponent<Settings>();
        if (trackPrefab == null)
        {
            trackPrefab = EngineHost.Prefab("Track");
            // The prefab's AudioSource starts at volume 0.
            trackPrefab.AddComponent<AudioSource>().volume = 0f;
            trackPrefab.AddComponent<CustomMusicSource>();
        }
        MusicPlayer music = Obj("MusicPlayer").AddComponent<MusicPlayer>();
        music.TrackPrefab = trackPrefab;
        music.OnEndStop = true;
        Obj("SoundPlayer", null, typeof(AudioSource)).AddComponent<SoundPlayer>();
        EventSystem events = Obj("EventSystem").AddComponent<EventSystem>();

        Transform canvas = Ui("Canvas", null).transform;
        GameObject controllers = Obj("Controllers");
        // The three controllers share one object, and ButtonMethod's methods serve as listeners
        // for buttons whose references go to MenuController.
        var menu = controllers.AddComponent<Menu>();
        var buttons = controllers.AddComponent<ButtonMethod>();
        var menuController = controllers.AddComponent<MenuController>();
        menu.EventSystems = events;
        menu.MusicOnSpr = Sprite("MusicOnSpr");
        menu.MusicOffSpr = Sprite("MusicOffSpr");
        menu.SoundOnSpr = Sprite("SoundOnSpr");
        menu.SoundOffSpr = Sprite("SoundOffSpr");
        menu.SettingSpr = Sprite("SettingSpr");
        menu.BackSpr = Sprite("BackSpr");

        // The logo and the visual helpers.
        GameObject logo = Ui("Logo", canvas, 0, 250);
        logo.AddComponent<TextMeshProUGUI>();
        LogoLoca loca = logo.AddComponent<LogoLoca>();
        loca.Rus = "Солнечная система";
        loca.Eng = "Solar System";
        logo.AddComponent<ImageRotate>();
        RotateUI rotate = Ui("RotateUI", canvas, 560, 300).AddComponent<RotateUI>();
        rotate.Rotate = true;
        rotate.speed = 1f;
        Ui("LoadingIndicator", canvas, 600, -320).AddComponent<LoadingIndicator>().speed = 90f;
        Obj("FpsCounter").AddComponent<SimpleFpsCounter>();
        Obj("OSXHandler").AddComponent<OSXHandler>();

        // Menu's main panel: the template's buttons.
        GameObject menuPanel = Inactive(Ui("MenuPanel", canvas));
        // MenuPanel starts inactive, as does UserPanels below.
        menu.MenuPanel = menuPanel;
        Button("PlayBtn", menuPanel.transform, menu.OnPlayButton_Click, 0, -250);
        Button("ExitBtn", menuPanel.transform, menu.OnExitButton_Click, 560, -300);
        Button("StatisticBtn", menuPanel.transform, menu.OnStatisticButton_Click, 480, -300);
        Button("SettingsBtn", menuPanel.transform, menu.OnSettingsButton_Click, 400, -300);
        Button("BackBtn", menuPanel.transform, menu.OnBackButton_Click, 320, -300);
        Button("HideBtn", menuPanel.transform, menu.Hide, -560, -300);
        Button("HideAllBtn", menuPanel.transform, menu.HideAll, -480, -300);
        Button("ShowBtn", canvas, menu.Show, -400, -300);
        // Show and ShowAll sit on the canvas, outside MenuPanel, so they stay active while
        // MenuPanel is off.
        Button("ShowAllBtn", canvas, menu.ShowAll, -320, -300);
        // The animated settings buttons: the settings button at x -169, the others above the screen.
        menu.SettingBtn = Button("MenuSettingBtn", menuPanel.transform, menu.OpenPanelSettingButton_Click, -169, 79);
        menu.BackSettingBtn = Button("BackSettingBtn", menuPanel.transform, menu.ClosePanelSettingButton_Click, -180, 170);
        menu.MusicBtnMenu = Button("MusicBtnMenu", menuPanel.transform, menu.OnMusicButton_Click, -100, 170);
        menu.SoundBtnMenu = Button("SoundBtnMenu", menuPanel.transform, menu.OnSoundButton_Click, -10, 170);
        // These start not interactable, so a click command skips them until something makes them
        // interactable.
        foreach (GameObject hidden in new[] { menu.BackSettingBtn, menu.MusicBtnMenu, menu.SoundBtnMenu })
            hidden.GetComponent<Button>().interactable = false;
        menu.SettingPanelMenu = Inactive(Ui("SettingPanelMenu", menuPanel.transform));

        // The game buttons and the panels they slide in.
        GameObject userPanels = Inactive(Ui("UserPanels", canvas));
        menu.UserPanels = userPanels;
        Transform user = userPanels.transform;
        menuController.SettingBtn = Button("SettingBtn", user, buttons.SettingBtn_Click, 560, 300);
        // MenuController gets the four game buttons and the logo; their clicks go to ButtonMethod.
        menuController.MiniGamesBtn = Button("MiniGamesBtn", user, buttons.MiniGamesBtn_Click, 0, 100);
        menuController.EncyclopedyBtn = Button("EncyclopedyBtn", user, buttons.EncyclopedyBtn_Click, 0, 0);
        menuController.SolarSystemBtn = Button("SolarSystemBtn", user, buttons.SolarSystemBtn_Click, 0, -100);
        menuController.LogoGO = logo;

        GameObject settingPanel = Ui("SettingPanel", user, 0, 600);
        menuController.SettingPanel = settingPanel;
        // Menu and MenuController both hold this same panel.
        menu.SettingPanel = settingPanel;
        menu.MusicBtnSetting = Button("MusicBtnSetting", settingPanel.transform, menu.OnMusicButton_Click, -100, 0);
        menu.SoundBtnSetting = Button("SoundBtnSetting", settingPanel.transform, menu.OnSoundButton_Click, 100, 0);
        GameObject slider = Ui("MusicSlider", settingPanel.transform, 0, -100);
        MusicSlider musicSlider = slider.AddComponent<MusicSlider>();
        // The slider's value is dropped; MusicSlider.OnValueChange is called with no argument.
        slider.AddComponent<Slider>().onValueChanged.AddListener(value => musicSlider.OnValueChange());
        Button("SettingBackBtn", settingPanel.transform, buttons.SettingBackBtn_Click, 0, -200);

        // The mini-games panel waits at x 1000, to the side of the buttons at x 0.
        GameObject miniGames = Ui("MiniGamesSelectPanel", user, 1000, 0);
        menuController.MiniGamesSelectPanel = miniGames;
        int row = 0;
        // Each lambda captures its own taskType, so each button loads its own type; row++ after
        // use gives y 250, 180, 110, 40, -30 and -100.
        foreach (int taskType in new[] { 3, 4, 5, 8, 11, 12 })
            Button("Task" + taskType, miniGames.transform, () => buttons.LoadMiniGamesLvl(taskType), 0, 250 - 70 * row++);
        // row is 6 after the loop, so Arrange sits at 250 - 420 = -170.
        Button("Arrange", miniGames.transform, () => buttons.LoadMiniGamesLvl_Arrange(0), 0, 250 - 70 * row);
        Button("MiniGamesBackBtn", miniGames.transform, buttons.MiniGamesBackBtn_Click, -560, 300);
    }
}
