/*
 * Holds the main menu's buttons, panels and logo as a single instance for ButtonMethod to animate,
 * and on Start leaves Settings.NewStart set to true.
 */
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class MenuController : MonoBehaviour
{
    //Просто со всякой хренью . Кнопочки , настройка
    public static MenuController Instance;
    public GameObject SettingBtn;
    public GameObject MiniGamesBtn;
    public GameObject EncyclopedyBtn;
    public GameObject SolarSystemBtn;
    public GameObject SettingPanel;
    public GameObject MiniGamesSelectPanel;
    public GameObject LogoGO;

    private void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
        }
        else
        {
            // A duplicate destroys its whole GameObject, not just this component.
            Destroy(gameObject);
        }
    }

    void Start()
    {

        // Either way NewStart ends up true.
        if (!Settings.NewStart)
        {
            Settings.NewStart = true;
        }
    }

    void CancelEffectVoid()
    {
        SettingBtn.SetActive(true);
    }

    void EndPosition()
    {
        SettingBtn.SetActive(true);
    }
}
