/*
 * Builds the UI every game scene shares: a canvas, the Game component with its named sprites, the
 * template panel of pause and hide buttons, the empty UserP and Notify panels, the mobile menu and
 * the inactive settings panel. It returns the Game so each scene can put its own UI under UserP
 * and wire its buttons to the Game's handlers.
 */
using UnityEngine;
using static Build;

/// <summary>The in-game UI of every game scene (1-4): Game with its panels, buttons and sprites.</summary>
static class GameUi
{
    public static Game Build()
    {
        Transform canvas = Ui("GameCanvas", null).transform;
        var game = Obj("Game").AddComponent<Game>();
        game.PausaBtnSpr = Sprite("PausaBtnSpr");
        game.BackBtnSpr = Sprite("BackBtnSpr");
        game.MusicOnSpr = Sprite("MusicOnSpr");
        game.MusicOffSpr = Sprite("MusicOffSpr");
        game.SoundOnSpr = Sprite("SoundOnSpr");
        game.SoundOffSpr = Sprite("SoundOffSpr");

        game.TemplateP = Ui("TemplateP", canvas);
        Transform template = game.TemplateP.transform;
        game.PauseBtn = Button("PauseBtn", template, game.OnGameSettingButton_Click, 560, 300);
        Button("PauseGameBtn", template, game.OnPauseButton_Click, 480, 300);
        Button("PausaAndBackBtn", template, game.PausaAndBack, 400, 300);
        Button("HideBtn", template, game.Hide, -560, -300);
        Button("HideAllBtn", template, game.HideAll, -480, -300);
        // Show and ShowAll hang on the canvas, not on TemplateP, so they stay active if TemplateP
        // is switched off.
        Button("ShowBtn", canvas, game.Show, -400, -300);
        Button("ShowAllBtn", canvas, game.ShowAll, -320, -300);
        game.UserP = Ui("UserP", canvas);
        game.Notify = Ui("Notify", canvas);

        game.MenuMobile = Ui("MenuMobile", canvas);
        Transform menu = game.MenuMobile.transform;
        Button("ResumeBtn", menu, game.OnPlayBackButton_Click, 0, 100);
        Button("RestartBtn", menu, game.OnRestartButton_Click, 0, 0);
        Button("MenuBtn", menu, game.OnMenuButton_Click, 0, -100);
        Button("NextLevelBtn", menu, game.OnNextLevelButton_Click, 0, -200);
        // "menu" is the name Host.Register gives build index 0.
        Button("LoadMenuLevelBtn", menu, () => game.LoadNextLevel("menu"), 0, -300);

        // The settings buttons wait off screen, at the x that CloseSettingPanel moves them to.
        game.SettingPanel = Inactive(Ui("SettingPanel", canvas, 0, 300));
        Transform settings = game.SettingPanel.transform;
        // Like PauseBtn, these four are kept on Game; the other buttons are reached only through
        // their listeners.
        game.MusicBtn = Button("MusicBtn", settings, game.OnMusicButton_Click, 276);
        game.SoundBtn = Button("SoundBtn", settings, game.OnSoundButton_Click, 376);
        game.MenuSettingBtn = Button("MenuSettingBtn", settings, game.OnMenuButton_Click, 486);
        game.BackSettingBtn = Button("BackSettingBtn", settings, game.LeanTweenBackSettingBtn, 566);
        return game;
    }
}
