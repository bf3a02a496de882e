/*
 * Drives the solar-system viewer UI. Awake registers the component as the shared Instance. Start
 * fills the planet dropdown from AllObject in the system language and shows the first selection.
 * Each planet selection writes its description, diameter and mass, moves the camera via
 * CamRePosition and rebuilds the moon dropdown. Choosing a moon moves the camera to it, and
 * choosing "None" returns to the planet. While a planet rather than a moon is selected, Update
 * turns the camera around the target on horizontal drags. The description font size is stored
 * through PlayerPrefsHelper under "FontsSize".
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using TMPro;


public class SolarSystemController : MonoBehaviour
{
    /// <summary>
    /// Set only by the first instance to run Awake; ObjectSolarSystem reads target, SelectPlanet,
    /// RePlanetBtn and targetCanvas through it.
    /// </summary>
    public static SolarSystemController Instance;
    public Dropdown DropSolarSystem;
    public Dropdown DropPlanetSatellites;
    /// <summary>
    /// Put before every description with a space between them.
    /// </summary>
    public string colors;
    public Scrollbar ScrollInfo;
    public Text InfoText;
    public TextMeshProUGUI InfoTextPro;
    public EventSystem EvSystem;
    public GameObject RePlanetBtn;
    public List<ObjectSolarSystem> AllObject;
    [Space(15f)]
    Dropdown.OptionDataList satelliteData;

    [Space(15f)]
    float XStartPos;
    bool SwipeBool = false;
    public float SwipeSpeed;
    public Transform target;
    public GameObject CamGO;
    /// <summary>
    /// Canvas of the current body, hidden when another body or a moon is chosen; null means there
    /// is nothing to hide.
    /// </summary>
    internal GameObject targetCanvas;
    internal bool SelectPlanet;
    public Slider SizeFonts;

    private void Awake()
    {
        if (Instance == null)
            Instance = this;
        targetCanvas = null;
    }
    void Start()
    {
        // Loads the font size with a default of 20 and applies it before the lists are filled; the
        // planet options are labelled before DropDownOnValueChange reads the current option text.
        SizeFonts.value = PlayerPrefsHelper.GetFloat("FontsSize", 20);
        FotsSizeChange();
        DropDownList();
        DropDownOnValueChange();
    }

    void Update()
    {
        if (SelectPlanet)
            Swipe();
    }
    //Вращение камеры вокруг выбранной планеты горизонтальным свайпом (влево, вправо) вне верхней части экрана
    void Swipe()
    {
        // Presses and drags count only below 80% of screen height; on a 1000-pixel-high screen, y
        // must be under 800.
        if (Input.mousePosition.y < Screen.height * 0.8f)
        {
            if (Input.GetMouseButtonDown(0))
            {
                // The press position is kept, not the previous frame's, so the camera keeps
                // turning at a fixed rate while the finger stays on one side.
                XStartPos = Input.mousePosition.x;
                SwipeBool = true;
            }
            // No rotation while the pointer is over a UI element.
            if (SwipeBool && !EvSystem.IsPointerOverGameObject())
            {
                if (Input.mousePosition.x > XStartPos)
                {
                    // A 20-pixel dead zone around the press point; past it the camera turns
                    // SwipeSpeed degrees per second whatever the drag length, and Vector3.down
                    // below reverses the direction.
                    if (Mathf.Abs(Input.mousePosition.x - XStartPos) > 20)
                        CamGO.transform.RotateAround(target.position, Vector3.up, SwipeSpeed * Time.deltaTime);
                }
                if (Input.mousePosition.x < XStartPos)
                {
                    if (Mathf.Abs(Input.mousePosition.x - XStartPos) > 20)
                        CamGO.transform.RotateAround(target.position, Vector3.down, SwipeSpeed * Time.deltaTime);
                }
            }
        }

        // A release anywhere ends the swipe.
        if (Input.GetMouseButtonUp(0))
        {
            XStartPos = Input.mousePosition.x;
            SwipeBool = false;
        }
    }
    //Заполнение выпадающего списка названием планет
    void DropDownList()
    {
        // AllObject[i] labels options[i], so the dropdown needs at least as many options as
        // AllObject; this index match lets DropSolarSystem.value index AllObject elsewhere.
        for (int i = 0; i < AllObject.Count; i++)
        {
            if (Application.systemLanguage == SystemLanguage.Russian)
            {
                DropSolarSystem.options[i].text = AllObject[i].NameRU;
                if (i == 0)
                {
                    DropSolarSystem.captionText.fontSize = 16;
                    DropSolarSystem.captionText.text = AllObject[i].NameRU;
                }
            }
            else
            {
                DropSolarSystem.options[i].text = AllObject[i].NameEN;
                if (i == 0)
                {
                    DropSolarSystem.captionText.fontSize = 16;
                    DropSolarSystem.captionText.text = AllObject[i].NameEN;
                }
            }
        }
    }
    //Выбор отдельной планеты из выпадающего списка (загрузка информации, диаметр, масса и приближение камеры, ресет списка спутников)
    public void DropDownOnValueChange()
    {
        ScrollInfo.value = 1;
        for (int i = 0; i < AllObject.Count; i++)
        {
            // Matches by displayed name in either language rather than by index, and every
            // matching entry is applied.
            if (AllObject[i].NameEN == DropSolarSystem.options[DropSolarSystem.value].text || AllObject[i].NameRU == DropSolarSystem.options[DropSolarSystem.value].text)
            {
                InfoTextPro.text = string.Format("{0} {1}", colors, AllObject[i].LoadInfo());

                if (AllObject[i].DiametrText != null)
                    AllObject[i].DiametrText.text = AllObject[i].LoadDiametr();
                if (AllObject[i].MassText != null)
                    AllObject[i].MassText.text = AllObject[i].LoadMass();

                AllObject[i].CamRePosition(CamGO);
                // The moon list is rebuilt on each selection so that it only lists this body's
                // moons.
                if (AllObject[i].haveSetellites)
                {
                    DropPlanetSatellites.gameObject.SetActive(true);
                    SelectionSatellite(i);
                }
                else
                    DropPlanetSatellites.gameObject.SetActive(false);
            }
        }
    }
    //Заполнение выпадающего списка названиями спутников
    void SelectionSatellite(int id)
    {
        List<Dropdown.OptionData> data = new List<Dropdown.OptionData>();
        DropPlanetSatellites.ClearOptions();
        // Starting at -1 adds a leading "None" option, so option k+1 is Moon[k].
        for (int i = -1; i < AllObject[id].Moon.Count; i++)
        {
            Dropdown.OptionData dat;
            if (i == -1)
                dat = new Dropdown.OptionData("None");
            else
            {
                if (Application.systemLanguage == SystemLanguage.Russian)
                    dat = new Dropdown.OptionData(AllObject[id].Moon[i].NameRU);
                else
                    dat = new Dropdown.OptionData(AllObject[id].Moon[i].NameEN);
            }
            data.Add(dat);
        }
        DropPlanetSatellites.AddOptions(data);
        DropPlanetSatellites.value = 0;
    }
    //Выбор спутника из выпадающего списка, загрузка информации и приближения камеры на спутник
    // в случае выбора строки NONE камера отъезжает на выбранную планету
    public void DropDownOnValuecHangerSatellites(Dropdown thisDrop)
    {
        // Any other option is a moon. Its description is found by displayed name, while the camera
        // move uses value-1 because of the leading None; value 2 selects Moon[1].
        if (thisDrop.options[thisDrop.value].text != "None")
        {
            ScrollInfo.value = 1;
            InfoTextPro.text = string.Format("{0} {1}", colors, AllObject[DropSolarSystem.value].getSatelliteInfo(thisDrop.options[thisDrop.value].text));
            // Clearing targetCanvas here means a later planet selection does not hide this canvas
            // again.
            if (targetCanvas != null)
            {
                targetCanvas.SetActive(false);
                targetCanvas = null;
            }
            AllObject[DropSolarSystem.value].Moon[thisDrop.value-1].SatCamRePosition(CamGO);
        }
        else
        {
            Debug.LogError("None");
            RePlanet();
        }

    }
    //Возвращает камеру на позицию выбранной планеты. Остается только вращать планету
    public void RePlanet()
    {
        // Repositions the camera, then DropDownOnValueChange reapplies the planet's text, camera
        // and moon list, and the moon dropdown is set back to None.
        AllObject[DropSolarSystem.value].CamRePosition(CamGO);
        DropDownOnValueChange();
        DropPlanetSatellites.value = 0;
    }
    //Изменение размера ддля текстового поля с информацией
    public void FotsSizeChange()
    {
        // Saves the slider value so the next Start restores it.
        InfoTextPro.fontSize = SizeFonts.value;
        PlayerPrefsHelper.SetFloat("FontsSize", SizeFonts.value);
    }
}
