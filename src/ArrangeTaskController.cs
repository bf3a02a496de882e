/*
 * Runs the planet-ordering task. Each ClickPlanets click either puts a planet into the first free
 * slot through NewPosPlanet or sends it back through ClearPosition. Both paths go through
 * AddCount, which keeps a placed-planet counter. When the counter reaches nine, EndGame checks
 * each slot's expected name against the name of the planet placed there, records a win or loss,
 * and shows the end panel. Until then, dragging with the mouse pans the camera sideways between
 * two fixed x limits. Other scripts reach this component through the static Instance set in Awake.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

//Scripts for arrange task

public class ArrangeTaskController : MonoBehaviour
{
    //Singletone
    public static ArrangeTaskController Instance;

    //Task Type
    internal int TaskType = 0;

    /// <summary>
    /// Label components for the nine planets, filled in Russian or English by InitNamePlanet.
    /// </summary>
    [Space(5)]
    [Header("Name Planets")]
    public Text MercuryText;
    public Text VenusText;
    public Text EarthText;
    public Text MarsText;
    public Text JupiterText;
    public Text SaturnText;
    public Text NeptunText;
    public Text UranText;
    public Text PlutoText;

    //Count user choose planets
    internal int CountPlanet;

    //Start  find planets
    public Vector3 StartPos;

    //Positions panel
    public string[] NamePlanets;
    //Planets position panel
    public GameObject[] PlanetsPosition;

    //info text
    public Text TaskInfoText;

    public Text EndGameText;

    /// <summary>
    /// Reward added to the "Lore" pref on a win. Only task type 0 sets it to 1, so for any other
    /// type it stays 0.
    /// </summary>
    private int PriceLvl;

    //End game panel
    public GameObject EndGamePanel;

    //Task panel
    public GameObject TaskPanel;

    //Scroll rect 
    public GameObject ScrollView;

    /// <summary>
    /// Mouse x used as the reference point for the drag. It is reset after each pan step.
    /// </summary>
    private float XStartPos;

    public GameObject CamerGO;

    /// <summary>
    /// Camera x bounds for panning. They are checked before each step, so the camera can pass a
    /// bound by at most one step.
    /// </summary>
    private float MinCamX;
    private float MaxCamX;

    /// <summary>
    /// Sets Instance, the counter and the labels in Awake, so they are ready before any Start and
    /// before planets are clicked.
    /// </summary>
    private void Awake()
    {
        MinCamX = 1.7f;
        MaxCamX = 27f;
        //instance
        Instance = this;
        //demolition count  planets in panel
        CountPlanet = 0;

        //Plante name init
        InitNamePlanet();
    }
    void Start()
    {
        // A missing "TaskType" pref gives 0, the only type that gets text and a reward.
        TaskType  = PlayerPrefsHelper.GetInt("TaskType", 0);

        InitTaskText(TaskType);

        // Slot i expects NamePlanets[i], so NamePlanets must have at least as many entries as
        // PlanetsPosition and be in the right order.
        for(int i=0;i< PlanetsPosition.Length; i++)
        {
            PlanetsPosition[i].GetComponent<PositionPlanets>().TargetName = NamePlanets[i];
        }
    }


    void Update()
    {
        // Panning stops once all nine planets are placed and the end panel is up.
        if (CountPlanet != 9)
        {
            //Swipe Cam
            if (Input.GetMouseButtonDown(0))
            {
                XStartPos = Input.mousePosition.x;
            }

            if (Input.GetMouseButton(0))
            {
                if (XStartPos > Input.mousePosition.x)
                {
                    // Moves one step for every 50 pixels of drag. For example, from 400 to 340 the
                    // difference is 60, so the camera moves right 25 units per second times
                    // deltaTime, and 340 becomes the new reference.
                    if (Mathf.Abs(XStartPos - Input.mousePosition.x) > 50)
                    {
                        if (CamerGO.transform.position.x < MaxCamX)
                        {
                            CamerGO.transform.Translate(Vector3.right * Time.deltaTime * 25f);
                        }

                        XStartPos = Input.mousePosition.x;
                    }
                }
                else
                if (XStartPos < Input.mousePosition.x)
                {
                    if (Mathf.Abs(XStartPos - Input.mousePosition.x) > 50)
                    {
                        if (CamerGO.transform.position.x > MinCamX)
                        {
                            CamerGO.transform.Translate(Vector3.left * Time.deltaTime * 25f);


                        }

                        XStartPos = Input.mousePosition.x;
                    }
                }
            }
        }

    }

    //Load Task message
    private void InitTaskText(int i)
    {
        // Only case 0 sets the text and the price. Cases 1 and 2 leave both unchanged.
        switch (i)
        {
            case 0:
                if (Application.systemLanguage == SystemLanguage.Russian)
                {
                    TaskInfoText.text = "Расставьте планеты солнечной системы по мере увеличения расстояния от них до солнца!";
                }
                else
                {
                    TaskInfoText.text = "Arrange the planets of the solar system as the distance from them to the sun!";
                }

                PriceLvl = 1;
                break;
            case 1:
                break;
            case 2:
                break;
        }
    }

    private void InitNamePlanet()
    {
        if (Application.systemLanguage == SystemLanguage.Russian)
        {
            MercuryText.text = "Меркурий";
            VenusText.text = "Венера";
            EarthText.text = "Земля";
            MarsText.text = "Марс";
            JupiterText.text = "Юпитер";
            SaturnText.text = "Сатурн";
            NeptunText.text = "Нептун";
            UranText.text = "Уран";
            PlutoText.text = "Плутон";
        }
        else
        {
            MercuryText.text = "Mercury";
            VenusText.text = "Venus";
            EarthText.text = "Earth";
            MarsText.text = "Mars";
            JupiterText.text = "Jupiter";
            SaturnText.text = "Saturn";
            NeptunText.text = "Neptune";
            UranText.text = "Uranus";
            PlutoText.text = "Pluto";
        }
    }

    //Set new planet position in panel
    internal void NewPosPlanet(GameObject Planet, ClickPlanets Btn)
    {
        // Scans slots in order and takes the first whose Empty is false, then sets it to true to
        // mark it taken. Planets therefore fill slots in click order. If no slot qualifies,
        // nothing moves and the count stays the same.
        for (int i = 0; i < PlanetsPosition.Length; i++)
        {
            if (PlanetsPosition[i].GetComponent<PositionPlanets>().Empty != true)
            {
                PlanetsPosition[i].GetComponent<PositionPlanets>().Empty = true;
                PlanetsPosition[i].GetComponent<PositionPlanets>().Target = Planet;
                Planet.transform.position = PlanetsPosition[i].transform.position;
                // Stores the slot on the button so that a second click can pass it to
                // ClearPosition.
                Btn.TargetPos = PlanetsPosition[i].gameObject;
                AddCount(true);
                return;
            }
        }
    }

    //Clear planet position
    internal void ClearPosition(GameObject Planets, GameObject Pos, ClickPlanets Btn)
    {
        // Every cleared planet returns to the same shared StartPos.
        Planets.transform.position = StartPos;
        Pos.GetComponent<PositionPlanets>().Empty = false;
        Pos.GetComponent<PositionPlanets>().Target = null;
        Btn.TargetPos = null;

        AddCount(false);
    }

    //Add planets count
    internal void AddCount(bool val)
    {
        // Adds one on placement and subtracts one on clearing. The task ends only when the count
        // reaches exactly nine.
        if (val)
        {
            CountPlanet++;
            if (CountPlanet == 9)
            {
                EndGame();
            }
        }
        else
        {
            CountPlanet--;
        }
    }

    //End game
    void EndGame()
    {
        bool EndRes = true;

        ScrollView.SetActive(false);

        for (int i = 0; i <PlanetsPosition.Length; i++)
        {
            // Matches by GameObject name, so the planet objects must be named exactly like the
            // NamePlanets entries. One mismatch makes the whole result a loss.
            if (PlanetsPosition[i].GetComponent<PositionPlanets>().TargetName != PlanetsPosition[i].GetComponent<PositionPlanets>().Target.name)
            {
                EndRes = false;
            }
        }

        if (EndRes)
        {
            Game.Instance.OnWon();
            TaskPanel.SetActive(false);
            EndGamePanel.SetActive(true);
            // Adds PriceLvl to the stored "Lore" total through the helper.
            PlayerPrefsHelper.SetInt("Lore", PlayerPrefsHelper.GetInt("Lore", 0) + PriceLvl);
            SoundPlayer.Instance.Play("win", 1f);
            if (Application.systemLanguage == SystemLanguage.Russian)
            {
                EndGameText.text = "Поздравляем вы ответили правильно!";
            }
            else
            {
                EndGameText.text = "Congratulations , you answered correctly !";
            }
            // Unlike "Lore", the "Win" counter is read and written through PlayerPrefs directly.
            PlayerPrefs.SetInt("Win", 1 + PlayerPrefs.GetInt("Win"));
        }
        else
        {
            Game.Instance.OnLost();
            TaskPanel.SetActive(false);
            EndGamePanel.SetActive(true);
            SoundPlayer.Instance.Play("lose", 1f);
            if (Application.systemLanguage == SystemLanguage.Russian)
            {
                EndGameText.text = "Неудача,попробуйте еще раз!";
            }
            else
            {
                EndGameText.text = "The failure , try again !!";
            }
        }
    }
}
