using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;

/// <summary>
/// Главый класс отвечающий за функционирование Меню. 
/// </summary>
public class Menu : MonoBehaviour {
	/// <summary>
	/// Ссылка на текущее меню
	/// </summary>
	public static Menu Instance;
	/// <summary>
	/// Перечисление состояний меню
	/// </summary>
    public enum MenuState
    {
        /// <summary>
        /// Главное меню
        /// </summary>
		Normal,
        /// <summary>
        /// Меню настроек
        /// </summary>
        Settings,
        /// <summary>
        /// Меню выбора сложности
        /// </summary>
        Select,
        /// <summary>
        /// Меню статистики
        /// </summary>
        Statistic,
        /// <summary>
        /// Меню загрузки
        /// </summary>
		Loading,
        /// <summary>
        /// Меню выхода
        /// </summary>
		Exit,
	}
	private static int _nextLevel = 1;
    /// <summary>
    /// Сдвиг следующего уровня относительно текущего
    /// </summary>
	public static int NextLevel
    {
		get { return _nextLevel; }
		set
        {
            // A value is kept only if the scene that far from the current one can be loaded.
            // Otherwise the previous value, 1 by default, remains.
            if (Application.CanStreamedLevelBeLoaded(Application.loadedLevel + value))
            {
			    _nextLevel = value;
		    }
		}
	}
    private static string _nextLevelName = string.Empty;
    /// <summary>
    /// Следующий уровень по названию
    /// </summary>
	public static string NextLevelName
    {
		get { return _nextLevelName; }
		set
        {
			// Assigning an empty string is ignored and keeps the current name. Only a name that
			// cannot be loaded clears it, which makes loading fall back to the offset.
			if(value != string.Empty)
            {
                if (Application.CanStreamedLevelBeLoaded(value))
                {
                    _nextLevelName = value;
                }
                else
                {
                    _nextLevelName = string.Empty;
                }
			}
		}
	}
    /// <summary>
    /// Если включенно, то требуется отрывать следующие уровни
    /// </summary>
	public static bool LockedLevels { get; set; }
    /// <summary>
    /// Если включенно, то требуется закрывать только что открытые уровни
    /// </summary>
	public static bool AutoUnlock { get; set; }

    /// <summary>
    /// Проверить уровень по индексу на закрытость
    /// </summary>
    /// <param name="number"></param>
    /// <returns></returns>
	public static bool isLevelLocked(int number)
    {
		// Returns true unless the stored value is above zero. UnlockLevel writes 1, and a missing
		// key reads as 0. The int and string overloads share the prefix, so level 3 and the name
		// "3" use the same key.
		return (PlayerPrefsHelper.GetInt("Level_unlocked_" + number,0) <= 0);
	}
    /// <summary>
    /// Проверить уровень по названию на закрытость
    /// </summary>
    /// <param name="name"></param>
    /// <returns></returns>
	public static bool isLevelLocked(string name)
    {
		return (PlayerPrefsHelper.GetInt("Level_unlocked_" + name,0) <= 0);
	}
    /// <summary>
    /// Открыть уровень
    /// </summary>
    /// <param name="number"></param>
	public static void UnlockLevel(int number)
    {
		PlayerPrefsHelper.SetInt("Level_unlocked_" + number, 1);
	}
    /// <summary>
    /// Открыть уровень
    /// </summary>
    /// <param name="name"></param>
	public static void UnlockLevel(string name)
    {
		PlayerPrefsHelper.SetInt("Level_unlocked_" + name, 1);
	}

    /// <summary>
    /// Использовать меню настроки звука и музыки в отдельном меню
    /// </summary>
	[Tooltip("Использовать меню настроки звука и музыки в главном меню")]
	public bool MenuSettingUse = false;
	/// <summary>
	/// Использовать собственный интерфейс вместо основной панели меню
	///</summary>
	[Header("Bool variable")]
	[Space(5)]
	public bool CustomUI = false;
    public bool ShowExitButton;

    /// <summary>
    /// Требуется проверка параметров сборки
    /// </summary>
    private bool NeedToCheckBuildParams;
    /// <summary>
    /// Инициализация завершена
    /// </summary>
    public static bool InitComplete;

	private bool hidden = false;

	/// <summary>
	/// Кнопка входа во вкладку настроек
	/// </summary>
	[Header("Button Menu")]
	[Space(5)]
	public GameObject SettingBtn;
	/// <summary>
	/// Кнопка выхода из вкладки настроек
	/// </summary>
	public GameObject BackSettingBtn;
	/// <summary>
	/// Кнопку вызывающая меню звуков
	/// </summary>
	private GameObject SoundBtnTarg;
	/// <summary>
	/// Кнопку вызывающая меню музыки
	/// </summary>
	private GameObject MusicBtnTarg;
	/// <summary>
	///  Панель настроек
	/// </summary>
	private GameObject SettingPanelTarg;
	/// <summary>
	/// Кнопка выхода из вкладки настроек
	/// </summary>
	private GameObject BackSettingBtnTarg;
	/// <summary>
	/// Кнопка выхода из вкладки выбора сложности
	/// </summary>
	private GameObject BackDifficultyBtnTarg;
	/// <summary>
	/// Кнопка выхода из вкладки когда включен выбора сложности
	/// </summary>
	private GameObject StatisticBackBtnTarg;
	/// <summary>
	/// Кнопка выхода из вкладки статистики
	/// </summary>
	private GameObject StatisticBtnTarg;

	/// <summary>
	/// Спрайт кнопки включения звука
	/// </summary>
	[Header("Image")]
	[Space(5)]
	public Sprite MusicOnSpr;
	/// <summary>
	/// Спрайт кнопки выключения звука
	/// </summary>
	public Sprite MusicOffSpr;
	/// <summary>
	/// Спрайт кнопки включения звука
	/// </summary>
	public Sprite SoundOnSpr;
	/// <summary>
	/// Спрайт кнопки выключения звука
	/// </summary>
	public Sprite SoundOffSpr;
	/// <summary>
	/// Спрайт кнопки входа во вкладку настроек
	/// </summary>
	public Sprite SettingSpr;
	/// <summary>
	/// Спрайт кнопки выхода из вкладки настроек
	/// </summary>
	public Sprite BackSpr;

	/// <summary>
	/// Кнопка включения музыки в главном меню
	/// </summary>
	[Header("Button Setting")]
	[Space(5)]
	public GameObject MusicBtnMenu;
	/// <summary>
	/// Кнопка включения звуков в главном меню
	/// </summary>
	public GameObject SoundBtnMenu;
	/// <summary>
	/// Кнопка включения музыки в меню настроек
	/// </summary>
	public GameObject MusicBtnSetting;
	/// <summary>
	/// Кнопка включения звуков в меню настроек
	/// </summary>
	public GameObject SoundBtnSetting;

	/// <summary>
	/// Основная панель меню
	/// </summary>
	[Header("Panels")]
	[Space(5)]
	public GameObject MenuPanel;
	/// <summary>
	/// Панель в которой находятся игровые кнопки
	/// </summary>
	public GameObject UserPanels;
	/// <summary>
	/// Основная панель настроек
	/// </summary>
	public GameObject SettingPanel;
	/// <summary>
	/// Основная панель настроек в отдельном меню
	/// </summary>
	public GameObject SettingPanelMenu;

	/// <summary>
	/// Ссылка на EventSystems игрового объекта
	/// </summary>
	[Header("EventSystem")]
	[Space(5)] 
    public EventSystem EventSystems;
    /// <summary>
    /// Обрабатывать нажатие Escape
    /// </summary>
    public bool UseKeyboardEvents = true;
	/// <summary>
	/// Состояние текущего меню
	/// </summary>
    private MenuState st;
	private MenuState state
    {
		get { return st; }
		set
        {
			// Every state change resets Time.timeScale to 1, so any pause ends when the menu moves
			// to another screen. Statistic and Exit have no case here, so for them only the stored
			// value changes.
			Time.timeScale = 1f;
			st = value;
			switch(st)
            {
				case MenuState.Normal:   ShowNormal();   break;
				case MenuState.Settings: ShowSettings(); break;
                case MenuState.Select: ShowSelect(); break;
				case MenuState.Loading: break;
			}
		}
	}
    /// <summary>
    /// Ссылка на состояние текущего меню
    /// </summary>
    public MenuState State
    {
        get { return state; }
    }

    string loadingText;
    /// <summary>
    /// Создания чистого меню. 
    /// </summary>
    private void Awake()
    {
        // создания ссылки
        InitComplete = false;
        if (Instance == null)
        {
            Instance = this;
        }
        else
        {
            // DestroyObject removes only this component and is deferred, so the rest of Awake
            // still runs on the duplicate. Instance keeps the first menu.
            DestroyObject(this);
        }

        // чтение всех настроек приложения
        Settings.ReadPrefs();
        // настройка кнопок по отображению их звукового и музыкального состояния
        SwitchSoundButton();
        SwitchMusicButton();
		// MenuSettingUse chooses which buttons and panel the Targ fields point at. In the
		// separate-menu case the panel is shown at once.
		if (MenuSettingUse)
		{
			MusicBtnTarg = MusicBtnMenu;
			SoundBtnTarg = SoundBtnMenu;
			SettingPanelTarg = SettingPanelMenu;
			SettingPanelTarg.SetActive(true);
		}
		else
		{
			MusicBtnTarg = MusicBtnSetting;
			SoundBtnTarg = SoundBtnSetting;
			SettingPanelTarg = SettingPanel;
		}
		BackSettingBtnTarg = BackSettingBtn;
	}
    /// <summary>
    /// Начальная загрузка меню
    /// </summary>
	private void Start()
    {
        // Loading has no screen handler, so nothing is switched on until localization allows
        // Normal.
        state = MenuState.Loading;
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        if (!InitComplete)
        {
            StartCoroutine(WaitingForLocalizator());
            // This calls OnCustomCodeLoaded synchronously. If Localizator is ready after Init,
            // ContinueLoad shows Normal at once. Otherwise the coroutine started above does it on
            // the first frame it becomes ready.
            WaitForCustomCode();
        }
        else
        {
            ContinueLoad(false);
        }
        // With CustomUI the main panel is hidden even if the scene had it active. ContinueLoad
        // already skips turning it on.
        if (CustomUI)
        {
            MenuPanel.SetActive(false);
        }
    }
	private void WaitForCustomCode()
    {
        OnCustomCodeLoaded();
    }
    /// <summary>
    /// Завершение инициализации
    /// </summary>
    private void OnCustomCodeLoaded()
    {
        // проверка сборки
        if (NeedToCheckBuildParams)
        {
            CheckBuildParams();
        }
        // Локализация
        Localizator.Init();

        ContinueLoad(true);
        OnInitComplete();
        // The flag is set after OnInitComplete is raised, so handlers still see InitComplete as
        // false.
        InitComplete = true;
    }
    /// <summary>
    /// Проверка версии развёртки
    /// </summary>
    private void CheckBuildParams()
    {
        
    }
	public delegate void InitEvent();
	/// <summary>
	/// The empty default delegate lets the event be raised with no subscribers.
	/// </summary>
	public event InitEvent OnInitComplete = delegate {};
    
    /// <summary>
    /// Чтение состояния основного меню
    /// </summary>
    /// <param name="first"></param>
    private void ContinueLoad(bool first = true)
    {
        // Normal is entered only if localization is ready. The panels are switched on either way.
        if (Localizator.isInited)
        {
            state = MenuState.Normal;
        }
        UserPanels.SetActive(true);
		if (!CustomUI)
		{
			MenuPanel.SetActive(true);
		}
	}
    /// <summary>
    /// Ожидание загрузки игровых данных
    /// </summary>
    /// <returns></returns>
    private IEnumerator WaitingForLocalizator()
    {
        // Polls once per frame.
        while (!Localizator.isInited)
        {
            yield return null;
        }
        state = MenuState.Normal;
    }


    /// <summary>
    /// Обновлять постоянно
    /// </summary>
    private void Update()
    {

        CheckEscape();
    }
    /// <summary>
    /// Проверка нажатия Escape
    /// </summary>
    private void CheckEscape()
    {
		// While the menu is hidden through Hide or HideAll, Escape is ignored.
		if (hidden)
		{
			return;
		}
		if (UseKeyboardEvents) 
		{
			if (Input.GetKeyDown(KeyCode.Escape)) 
			{
				OnEscapeClick();
			}
		}
    }
    /// <summary>
    /// Проверка окончания игры через Esc
    /// </summary>
    public void OnEscapeClick()
    {
		switch(state)
        {
			case MenuState.Normal:
                // On Android, Escape on the main screen does nothing instead of quitting. On other
                // platforms it quits the app.
                if (Application.platform != RuntimePlatform.Android)
                {
                    OnExitButton_Click();
                }
				break;
            case MenuState.Settings:
                state = MenuState.Normal;
				break;
			case MenuState.Select:
				state = MenuState.Normal;
				break;
            case MenuState.Statistic:
                state = MenuState.Normal;
                break;
        }
    }

    /// <summary>
    /// Отображение главного меню
    /// </summary>
    private void ShowNormal()
    {
		if (!MenuSettingUse)
		{
			// A Unity object converts to false when it is unassigned or destroyed.
			if (SettingPanelTarg)
			{
				SettingBtn.GetComponent<Image>().sprite = SettingSpr;
			}
		}
    }

    /// <summary>
    /// Отображение меню выбора сложности
    /// </summary>
    private void ShowSelect()
    {

		SettingBtn.SetActive(false);
		BackDifficultyBtnTarg.SetActive(true);
	}

    /// <summary>
    /// Отображение состояния кнопок в меню настроек
    /// </summary>
    private void ShowSettings()
    {
		// This method runs inside the state setter, so state is already Settings here. When the
		// back button already shows BackSpr, entering Settings again returns to Normal, which
		// makes the settings button act as a toggle.
		if (state == MenuState.Settings)
		{
			if (BackSettingBtnTarg.GetComponent<Image>().sprite == BackSpr)
			{
				state = MenuState.Normal;
			}
			else
			{
				if (SettingPanelTarg)
				{
					SettingPanelTarg.SetActive(true);
				}
				BackSettingBtnTarg.GetComponent<Image>().sprite = BackSpr;
				SwitchSoundButton();
				SwitchMusicButton();
			}
		}
    }

    /// <summary>
    /// Отображение меню загрузки
    /// </summary>
    private void ShowLoading()
    {
    }

    /// <summary>
    /// Смена спрайта кнопки настроек звука
    /// </summary>
    private void SwitchSoundButton()
    {
		if (Settings.SoundEnabled)
		{
			SoundBtnSetting.GetComponent<Image>().sprite = SoundOnSpr;
		}
		else
		{
			SoundBtnSetting.GetComponent<Image>().sprite = SoundOffSpr;
		}
    }

    /// <summary>
    /// Смена спрайта кнопки настроек музыки
    /// </summary>
    private void SwitchMusicButton()
    {
		if (Settings.MusicEnabled)
		{
			MusicBtnSetting.GetComponent<Image>().sprite = MusicOnSpr;
		}
		else
		{
			MusicBtnSetting.GetComponent<Image>().sprite = MusicOffSpr;
		}
    }

    /// <summary>
    /// Отмена всех действий
    /// </summary>
    /// <param name="enable"></param>
    private void DisableAllControls(bool enable = true)
    {
    }

    /// <summary>
    /// Загрузка сцены по уровню
    /// </summary>
    private void LoadNewLevel()
    {
		// A name, when set, takes priority over the offset.
		if (NextLevelName != string.Empty)
		{
            CustomLevelLoader.LoadLevel(NextLevelName);
            
		}
		else
		{
            // The offset is added to the current scene index. For example, from scene 0 with
            // NextLevel 1, scene 1 is loaded.
            CustomLevelLoader.LoadLevel(Application.loadedLevel + NextLevel);

		}
    }

    /// <summary>
    /// Прыжок в игру 
    /// </summary>
    public void OnPlayButton_Click()
    {
        state = MenuState.Loading;
        // This makes the same choice as LoadNewLevel, after switching to Loading.
        if (NextLevelName != string.Empty)
        {
            CustomLevelLoader.LoadLevel(NextLevelName);
        }
        else
        {
            CustomLevelLoader.LoadLevel(Application.loadedLevel + NextLevel);
        }
    }

	/// <summary>
	/// Открыть меню настроек
	/// </summary>
    public void OnSettingsButton_Click()
    {
		state = MenuState.Settings;
    }

	/// <summary>
	/// Закрыть игру
	/// </summary>
    public void OnExitButton_Click()
    {
        Application.Quit();
    }
	/// <summary>
	/// Вернуться в основное меню
	/// </summary>
    public void OnBackButton_Click()
    {
		state = MenuState.Normal;
    }

	/// <summary>
	/// Показать вкладку статистики
	/// </summary>
    public void OnStatisticButton_Click()
    {
        state = MenuState.Statistic;
    }

    /// <summary>
    /// Настройка звука
    /// </summary>
    public void OnSoundButton_Click()
    {
		if (Settings.SoundEnabled)
		{
			OnSoundEnabledButton_Click();
			SoundBtnSetting.GetComponent<Image>().sprite = SoundOffSpr;
		}
		else
		{
			OnSoundDisabledButton_Click();
			SoundBtnSetting.GetComponent<Image>().sprite = SoundOnSpr;
		}

    }

    /// <summary>
    /// Настройка музыки
    /// </summary>
    public void OnMusicButton_Click()
    {
		if (Settings.MusicEnabled)
		{
			OnMusicEnabledButton_Click();
			MusicBtnSetting.GetComponent<Image>().sprite = MusicOffSpr;
		}
		else
		{
			OnMusicDisabledButton_Click();
			MusicBtnSetting.GetComponent<Image>().sprite = MusicOnSpr;

		}

    }

    /// <summary>
    /// Включить звуки
    /// </summary>
    public void OnSoundEnabledButton_Click()
    {
        Settings.SetSoundEnabled(false);
        SwitchSoundButton();
    }

    /// <summary>
    /// Включить музыку
    /// </summary>
    public void OnMusicEnabledButton_Click()
    {
        Settings.SetMusicEnabled(false);
        SwitchMusicButton();
    }

    /// <summary>
    /// Выключить звуки
    /// </summary>
    public void OnSoundDisabledButton_Click()
    {
        Settings.SetSoundEnabled(true);
        SwitchSoundButton();
    }

    /// <summary>
    /// Выключить музыку
    /// </summary>
    public void OnMusicDisabledButton_Click()
    {
        Settings.SetMusicEnabled(true);
        SwitchMusicButton();
    }

    public void HideAll()
    {
        // HideAll also hides the game buttons panel. Hide leaves that panel as it is.
        MenuPanel.SetActive(false);
        UserPanels.SetActive(false);
        hidden = true;
    }
	public void Hide()
	{
		MenuPanel.SetActive(false);
		hidden = true;
	}

    public void ShowAll()
    {
		// ShowAll and Show keep the main panel off under CustomUI, as ContinueLoad does.
		if (!CustomUI)
		{
			MenuPanel.SetActive(true);
		}
        UserPanels.SetActive(true);
        hidden = false;
    }
	public void Show()
	{
		if (!CustomUI)
		{
			MenuPanel.SetActive(true);
		}
		hidden = false;
	}

	/// <summary>
	/// Вызвать анимацию и открыть меню настроек в отдельном меню
	/// </summary>
	public void OpenPanelSettingButton_Click()
	{
		LeanTween.cancel(SettingBtn);
		// st is set directly, not through state, so ShowSettings and the timeScale reset do not
		// run while the buttons animate.
		st = MenuState.Settings;
		SettingBtn.GetComponent<Button>().interactable = false;
		// The opening sequence slides the settings button to x -282 over 0.25 s, then slides back,
		// music and sound down to y 75 with delays of 0, 0.1 and 0.15 s. The last one finishes at
		// about 0.25 + 0.15 + 0.25 = 0.65 s.
		LeanTween.moveLocal(SettingBtn, new Vector3(-282, 79, 0), 0.25f).setOnComplete(LeanTweenSettingButton);
	}

	internal void LeanTweenSettingButton()
	{
		// Running tweens are cancelled first, so opening during a close does not leave two tweens
		// moving the same button.
		LeanTween.cancel(BackSettingBtn);
		LeanTween.cancel(MusicBtnMenu);
		LeanTween.cancel(SoundBtnMenu);
		BackSettingBtn.GetComponent<Button>().interactable = true;
		LeanTween.moveLocal(BackSettingBtn, new Vector3(-180, 75, 0), 0.25f).setOnCompleteParam(true);
		MusicBtnMenu.GetComponent<Button>().interactable = true;
		LeanTween.moveLocal(MusicBtnMenu, new Vector3(-100, 75, 0), 0.25f).setDelay(0.1f).setOnCompleteParam(true);
		SoundBtnMenu.GetComponent<Button>().interactable = true;
		LeanTween.moveLocal(SoundBtnMenu, new Vector3(-10, 75, 0), 0.25f).setDelay(0.15f).setOnCompleteParam(true);
	}

	/// <summary>
	/// Вызвать анимацию и закрыть меню настроек в отдельном меню
	/// </summary>
	public void ClosePanelSettingButton_Click()
	{
		LeanTween.cancel(BackSettingBtn);
		LeanTween.cancel(MusicBtnMenu);
		LeanTween.cancel(SoundBtnMenu);

		BackSettingBtn.GetComponent<Button>().interactable = false;
		MusicBtnMenu.GetComponent<Button>().interactable = false;
		SoundBtnMenu.GetComponent<Button>().interactable = false;


		// Closing runs in reverse order: sound at once, music after 0.1 s, back after 0.15 s. The
		// back button lands at about 0.4 s and then brings the settings button back.
		LeanTween.moveLocal(BackSettingBtn, new Vector3(-180, 170, 0), 0.25f).setDelay(0.15f).setOnComplete(ShowSettingBtn);
		LeanTween.moveLocal(MusicBtnMenu, new Vector3(-100, 170, 0), 0.25f).setDelay(0.1f);
		LeanTween.moveLocal(SoundBtnMenu, new Vector3(-10, 170, 0), 0.25f);
	}

	/// <summary>
	/// Показать кнопку
	/// </summary>
	public void ShowSettingBtn()
	{
		LeanTween.cancel(SettingBtn);
		st = MenuState.Normal;
		// The settings button returns to x -169 and becomes clickable again only when this tween
		// ends. Until then it stays non-interactable after OpenPanelSettingButton_Click.
		LeanTween.moveLocal(SettingBtn, new Vector3(-169, 79, 0), 0.25f).setOnComplete(EnableSettingBtn);
	}

	internal void EnableSettingBtn()
	{
		SettingBtn.GetComponent<Button>().interactable = true;
	}

	/// <summary>
	/// Hides the same three buttons, but without the ShowSettingBtn callback. SettingBtn stays
	/// where it is and stays non-interactable, and st is left unchanged.
	/// </summary>
	internal void ClosePanelSettingButton_2_Click()
	{
		LeanTween.cancel(BackSettingBtn);
		LeanTween.cancel(MusicBtnMenu);
		LeanTween.cancel(SoundBtnMenu);

		BackSettingBtn.GetComponent<Button>().interactable = false;
		MusicBtnMenu.GetComponent<Button>().interactable = false;
		SoundBtnMenu.GetComponent<Button>().interactable = false;

		LeanTween.moveLocal(BackSettingBtn, new Vector3(-180, 170, 0), 0.25f).setDelay(0.15f);
		LeanTween.moveLocal(MusicBtnMenu, new Vector3(-100, 170, 0), 0.25f).setDelay(0.1f);
		LeanTween.moveLocal(SoundBtnMenu, new Vector3(-10, 170, 0), 0.25f);
	}
}
