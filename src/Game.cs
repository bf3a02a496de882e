/*
 * Runs a single level's state machine from one instance. Assigning the private state property sets
 * Time.timeScale, switches the pause, template and user panels, and raises the static Paused,
 * Resumed and Ended events that music sources listen to. The Escape key and the UI button handlers
 * move between Normal, Pause, Win, Loss and Loading, and Loading hands the scene change to
 * CustomLevelLoader. Reaching Win unlocks the next build index through Menu when unlocking
 * applies. The settings button rotates the pause button with LeanTween, then opens the setting
 * panel and slides the music, sound, menu and back buttons in; the back action slides them out and
 * turns the pause button back.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
// Main game script - script manages the UI, scenes, pausing, and level loading

public class Game : MonoBehaviour
{
	public static Game Instance;
	public   enum GameState     { Normal, Pause, Win, Loss, Loading, Setting }

	/// <summary>
	/// The three events start with an empty delegate, so they can be raised with no subscribers and
	/// no null check.
	/// </summary>
	public delegate void GameStateEvent();
	/// <summary>
	/// Raised on entering Pause, on returning from Pause to Normal, and on entering Win or Loss.
	/// </summary>
	public static event GameStateEvent Paused = delegate {};
	public static event GameStateEvent Resumed = delegate {};
	public static event GameStateEvent Ended = delegate {};

	[Header ("Int variable")]
    [Space(5)]
    private int _nextLevel;

    // для отложенной паузы 
    float force_pause_timer = 0f;

	[Header ("Bool variable")]
    [Space(5)]
	[Tooltip("Вывод логов")]
	public bool DebugMode      = false;
	[Tooltip("Использование пользовательского интерфейса")]
	public bool CustomUI       = false;
    public bool AutoResume;
    /// <summary>
    /// Set by Hide and HideAll; while true, Escape is ignored.
    /// </summary>
    bool hidden;
    /// <summary>
    /// force_pause and app_pause are cleared together by UpdateForcePause once force_pause_timer
    /// reaches force_pause_time.
    /// </summary>
    bool force_pause;
    bool app_pause;

    [Header ("Text Components Mac")]
    [Space(5)]
    private GameState st;


	[Header ("Sprite")]
    [Space(5)]
    public Sprite PausaBtnSpr;
    public Sprite BackBtnSpr;

	[Header ("Panels")]
    [Space(5)]
    public GameObject TemplateP;
	public GameObject UserP;
	public GameObject Notify;
	public GameObject MenuMobile;
    
	public GameObject SettingPanel;

    [Header ("Button")]
    [Space(5)]
    public GameObject PauseBtn;
    public GameObject MusicBtn;
    public GameObject SoundBtn;
    public GameObject MenuSettingBtn;
    public GameObject BackSettingBtn;

    public Sprite MusicOnSpr;
    public Sprite MusicOffSpr;
    public Sprite SoundOnSpr;
    public Sprite SoundOffSpr;

    [Header("Float variable")]
    [Space(5)]
    public float winTimeScale  = 0.5f;
	public float lossTimeScale = 0.5f;

	/// <summary>
	/// Saved on entering Pause and restored on returning to Normal, so pausing during a Win
	/// slowdown of 0.5 resumes at 0.5.
	/// </summary>
	float cachedTimeScale = 1f;
    float force_pause_time = 1.5f;

    public bool ShowPauseButtonInEditor = true;
	public bool UseKeyboardEvents = true;
	public bool EventAppPause = true;
	public bool UnityAppPause = true;
    public bool EditorPause = true;
	public bool BannerClickPause = true;
	public bool FullscreenShowPause = true;

	bool showPauseButton = true;

	public string LevelMode = "Standard";
    string _nextLevelName = string.Empty;

	/// <summary>
	/// Each assignment runs the case for the new value; Setting has no case, so assigning it only
	/// records the state.
	/// </summary>
	GameState state
	{
		get{ return st;}
		set{
			GameState cache = st;
			st = value;
			switch(st)
			{
			case GameState.Normal:
				// Leaving pause cancels a pending ForcePause invoke and tells the music to resume.
				if (cache == GameState.Pause)
				{
					CancelInvoke("ForcePause");
					Resumed();
				}
				Time.timeScale = cachedTimeScale;
				ShowNormal();
				break;

			case GameState.Pause:
				// Caching before zeroing is what lets the Normal case restore the earlier scale.
				cachedTimeScale = Time.timeScale;
				Time.timeScale = 0f;
				ShowPause();
				Paused();
				break;

			case GameState.Win:
				// Win and Loss slow time rather than stop it, and raise Ended, which makes
				// CustomMusicSource fade out its track.
				Time.timeScale = winTimeScale;
				ShowWin();
				Ended();
				break;

			case GameState.Loss:
				Time.timeScale = lossTimeScale;
				ShowLoss();
				Ended();
				break;

			case GameState.Loading:
				// Loading freezes time and hides every control before the scene change.
				Time.timeScale = 0f;
				ShowLoading();
				break;
			}
		}
	}

	public GameState State
	{
		get { return state; }
	}

	public int NextLvl 
	{ 
		get{ return _nextLevel;} 
		set
		{
			// Only indices accepted by Application.CanStreamedLevelBeLoaded are stored; other
			// values keep the previous one.
			if (Application.CanStreamedLevelBeLoaded(value)) 
				_nextLevel = value;
		}
	}


	public string NextLevelName
	{
		get{ return _nextLevelName;} 
		set
		{
			// An empty string keeps the current name; a name that cannot be loaded clears it, so
			// OnNextLevelButton_Click falls back to NextLvl.
			if(value != string.Empty)
			{
				if(Application.CanStreamedLevelBeLoaded(value))
					_nextLevelName = value;
				else
					_nextLevelName = string.Empty;
			}
		}
	}

	public bool IsStandalone
	{
		// Windows and OS X editors, players and web players count as standalone.
		get{ return (Application.platform == RuntimePlatform.WindowsEditor || Application.platform == RuntimePlatform.WindowsPlayer || Application.platform == RuntimePlatform.OSXEditor || Application.platform == RuntimePlatform.OSXPlayer || Application.platform == RuntimePlatform.OSXWebPlayer || Application.platform == RuntimePlatform.WindowsWebPlayer);}
	}

    #region Unity Methods
    void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
            if (Application.isEditor)
            {
                // In the editor ShowPauseButtonInEditor decides, standalone players turn it off,
                // and other platforms keep true.
                showPauseButton = ShowPauseButtonInEditor;
            }
            else if (IsStandalone)
            {
                showPauseButton = false;
            }
           
        }
        else
        {
            Destroy(this);
        }
        PauseBtn.SetActive(true);
        MenuMobile.SetActive (false);
        // Button sprites are synced to the stored music and sound settings at startup.
        SwitchMusicButton();
        SwitchSoundButton();

    }
	
	void Start ()
	{
        // запускаем следующий уровень по порядку
        if (Menu.AutoUnlock)
        _nextLevel = SceneManager.GetActiveScene().buildIndex + 1;

        // st starts as Normal, so this shows the regular panels and restores cachedTimeScale, 1 by
        // default, without raising Resumed.
        state = GameState.Normal;

        if(CustomUI)
            TemplateP.gameObject.SetActive(false);
	}
    void Update()
    {
        // UpdateForcePause counts scaled deltaTime, so its timer stands still while time scale is
        // 0.
        UpdateForcePause();
        CheckEscape();
    }



    void UpdateForcePause()
    {
        if (force_pause)
        {
            if (force_pause_timer < force_pause_time)
                force_pause_timer += Time.deltaTime;
            else
            {
                app_pause = false;
                force_pause = false;
            }
        }
    }

    void CheckEscape()
    {
        if (hidden)
            return;

        if (UseKeyboardEvents && Input.GetKeyDown(KeyCode.Escape))
            OnEscapeClick();
    }

    void OnEscapeClick()
    {
        // Escape toggles Normal and Pause and from Win or Loss returns to the menu; during Loading
        // it does nothing.
        if (state == GameState.Normal)
            state = GameState.Pause;
        else if (state == GameState.Pause)
            state = GameState.Normal;
        else if ((state == GameState.Loss) || (state == GameState.Win))
            OnMenuButton_Click();
    }
    #endregion

    void ShowNormal()
	{
		MenuMobile.SetActive (false);
		UserP.SetActive (true);

		if(!CustomUI) 
			TemplateP.SetActive (true);
		else
			TemplateP.SetActive (false);
	}
	void ShowPause()
	{
		MenuMobile.SetActive (true);
		UserP.SetActive (false);
	}
	void ShowWin()
	{
		MenuMobile.SetActive (true);
        PauseBtn.SetActive(false);
        // Unlocks when levels are not locked or auto-unlock is on; e.g. on build index 2 of 5
        // scenes index 3 is unlocked, while the last scene unlocks nothing.
        if (((Menu.LockedLevels) && (Menu.AutoUnlock)) || (!Menu.LockedLevels)) // количество всех levels в настройках ниже  Application.levelCount
        {
            if (Application.loadedLevel + 1 < Application.levelCount)
                Menu.UnlockLevel(Application.loadedLevel + 1);
        }
    }
	void ShowLoss()
	{
		MenuMobile.SetActive (true);
        PauseBtn.SetActive(false);
    }
	void ShowLoading()
	{
		DisableAllControls ();
	}
    
    void DisableAllControls (bool enabled = true)
	{
        PauseBtn.SetActive(false);
        MenuMobile.SetActive (false);
		
		TemplateP.SetActive (false);
		UserP.SetActive (false);
    }

	void LoadNewLevel(string levelName)
	{
		CustomLevelLoader.LoadLevel(levelName);

	}

	public void LoadNextLevel(string levelName)
	{
		// Entering Loading first freezes time and hides controls for the transition.
		state = GameState.Loading;
		LoadNewLevel (levelName);
	}

    public void PausaAndBack()
    {
        // From any state other than Normal the button resumes and shows the pause sprite; from
        // Normal it pauses and shows the back sprite.
        if (state != GameState.Normal)
        {
            PauseBtn.GetComponent<Image>().sprite = PausaBtnSpr;
            state = GameState.Normal;
        }
        else if (state != GameState.Pause)
        {
            PauseBtn.GetComponent<Image>().sprite = BackBtnSpr;  
            state = GameState.Pause;
        }
            
    }

    public void OnPauseButton_Click()
    {
        // The guard keeps a repeated click from caching the zero time scale, which resuming would
        // then restore.
        if (state != GameState.Pause)
            state = GameState.Pause;
    }
    public void OnMenuButton_Click ()
	{
		state = GameState.Loading;
		LoadNewLevel ("menu");
	}
	
	public void OnRestartButton_Click ()
	{
        state = GameState.Loading;
        CustomLevelLoader.LoadLevel(Application.loadedLevelName);
	}

    public void OnPlayBackButton_Click()
    {
        if (state != GameState.Normal)
            state = GameState.Normal;
    }

    public void OnNextLevelButton_Click()
    {
        state = GameState.Loading;

        // A valid NextLevelName takes priority over the NextLvl index.
        if (NextLevelName != string.Empty)
            CustomLevelLoader.LoadLevel (NextLevelName);
        else
            CustomLevelLoader.LoadLevel (NextLvl);
    }


	public void OnWon ()
	{
		state = GameState.Win;
	}
	
	public void OnLost ()
	{
		state = GameState.Loss;
	}
	
	
	//custom ui methods
	public void Hide()
	{
		TemplateP.gameObject.SetActive (false);
		// hidden blocks Escape handling until Show or ShowAll is called.
		hidden = true;
	}
	
	public void HideAll()
	{
		TemplateP.gameObject.SetActive(false);
        UserP.gameObject.SetActive(false);
        hidden = true;
	}
	
	public void Show()
	{
		if(!CustomUI)
			TemplateP.gameObject.SetActive(true);
		hidden = false;
	}
	
	public void ShowAll()
	{
		if(!CustomUI)
			TemplateP.gameObject.SetActive(true);
		UserP.gameObject.SetActive (true);
		hidden = false;
	}

    public void OnGameSettingButton_Click()
    {
        LeanTweenSettingBtn();
    }

    // нажимаем настройки, вращаем кнопку, вызываем панель с настройками
    void LeanTweenSettingBtn()
    {
        SoundPlayer.Instance.Play ("Click", 1);
        // Running tweens on the pause button are cancelled so rotations do not stack; the settings
        // panel opens only once the 0.5 s turn about Y completes.
        LeanTween.cancel(PauseBtn);
        if (TaskController.Instance != null && TaskController.Instance.TaskDescriptionPanel != null)
            TaskController.Instance.ShowDescrPanel();
        LeanTween.rotate(PauseBtn, new Vector3(0,90f,0f), 0.5f).setOnComplete(OpenSettingPanel);
    }

    public void LeanTweenBackSettingBtn()
    {
        CloseSettingPanel();
    }

    void CloseSettingPanel()
    {
        LeanTween.cancel(MusicBtn);
        LeanTween.cancel(SoundBtn);
        LeanTween.cancel(MenuSettingBtn);
        LeanTween.cancel(BackSettingBtn);

        // Buttons slide out with staggered delays, back first and music last after 0.3 s, and the
        // pause button turns back only when the music button's tween completes.
        LeanTween.moveLocalX(MusicBtn, 276f, 0.25f).setDelay(0.3f).setOnComplete(ReturnSettingBtn);
        LeanTween.moveLocalX(SoundBtn, 376f, 0.25f).setDelay(0.2f);
        LeanTween.moveLocalX(MenuSettingBtn, 486f, 0.25f).setDelay(0.1f);
        LeanTween.moveLocalX(BackSettingBtn, 566f, 0.25f);
    }
    // возвращаем кнопку настроек в исходное положение
    void ReturnSettingBtn()
    {
        LeanTween.cancel(PauseBtn);
        LeanTween.rotate(PauseBtn, Vector3.zero, 0.25f);
    }


    void OpenSettingPanel()
    {
        SoundPlayer.Instance.Play("Click", 1);
        SettingPanel.SetActive(true);
        LeanTween.cancel(MusicBtn);
        LeanTween.cancel(SoundBtn);
        LeanTween.cancel(MenuSettingBtn);
        LeanTween.cancel(BackSettingBtn);

        // Slides the buttons in music first, each 0.1 s after the one before, the reverse of the
        // closing order.
        LeanTween.moveLocalX(MusicBtn, -135f, 0.25f);
        LeanTween.moveLocalX(SoundBtn, -60f, 0.25f).setDelay(0.1f);
        LeanTween.moveLocalX(MenuSettingBtn, 55f, 0.25f).setDelay(0.2f);
        LeanTween.moveLocalX(BackSettingBtn, 136f, 0.25f).setDelay(0.3f);
    }

    void SwitchSoundButton()
    {
        if (Settings.SoundEnabled)
        {
            SoundBtn.GetComponent<Image>().sprite = SoundOnSpr;   
        }
        else
        {
            SoundBtn.GetComponent<Image>().sprite = SoundOffSpr;
        }
    }
    void SwitchMusicButton()
    {
        if (Settings.MusicEnabled)
        {
            MusicBtn.GetComponent<Image>().sprite = MusicOnSpr;
        }
        else
        {
            MusicBtn.GetComponent<Image>().sprite = MusicOffSpr;
        }
    }


    public void OnSoundButton_Click()
    {
        // Each toggle reads the current setting and calls the handler that flips it.
        if (Settings.SoundEnabled)
            OnSoundEnabledButton_Click();
        else
            OnSoundDisabledButton_Click();
    }

    public void OnMusicButton_Click()
    {
        if (Settings.MusicEnabled)
            OnMusicEnabledButton_Click();
        else
            OnMusicDisabledButton_Click();
    }

    public void OnSoundEnabledButton_Click()
    {
         SoundPlayer.Instance.Play("Click", 1);

        // The setting changes before the sprite refresh, since SwitchSoundButton reads it.
        Settings.SetSoundEnabled(false);
        SwitchSoundButton();
    }

    public void OnMusicEnabledButton_Click()
    {
        SoundPlayer.Instance.Play("Click", 1);
        Settings.SetMusicEnabled(false);
        SwitchMusicButton();
    }

    public void OnSoundDisabledButton_Click()
    {
        SoundPlayer.Instance.Play("Click", 1);
        Settings.SetSoundEnabled(true);
        SwitchSoundButton();
    }

    public void OnMusicDisabledButton_Click()
    {
       SoundPlayer.Instance.Play("Click", 1);
        Settings.SetMusicEnabled(true);
        SwitchMusicButton();
    }


}
