/*
 * Runs the planet quiz. Awake reads the task type saved by the menu, shuffles planet positions,
 * and sets up the question text, score and mistake counter for that type. Planet selections
 * handled elsewhere call ShowPlanetsOne and HidePlanetsOne to highlight and track planets, and
 * AddScore or DelScore to update progress; those draw the next question or schedule EndGame once
 * the goal or the mistake limit is reached. EndGame decides the result from WinAndLose, plus a
 * check of the selected planets in tasks 3 and 4, then shows the end panel and stores rewards.
 * Task types without setup code leave the scene idle.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Random = UnityEngine.Random;


public class TaskController : MonoBehaviour
{
    /// <summary>
    /// Set by the first instance's Awake; a later instance still runs its own setup but leaves
    /// Instance pointing at the first.
    /// </summary>
    public static TaskController Instance;
    public GameObject TaskPanel;
    /// <summary>
    /// Selects the quiz variant; every switch below keys on it, and values 0 to 2, 6, 7, 9 and 10
    /// get no setup or scoring.
    /// </summary>
    internal int TaskType;
    public Text TextDescription;
    public Text Score;
    public GameObject EndGameBtn;
    public GameObject TaskDescriptionPanel;
    /// <summary>
    /// Read by BtnTaskClick and UpdateName; it changes the moment ShowDescrPanel or HideDescrPanel
    /// is called, not when their tween finishes.
    /// </summary>
    private bool OpenTask;
    /// <summary>
    /// Records the last flag passed to HidePlanetsAll.
    /// </summary>
    private bool HideName;
    public GameObject[] PlanetsMassive;
    /// <summary>
    /// Progress toward Task_Count: correct answers in tasks 5, 8, 11 and 12, or currently selected
    /// planets in tasks 3 and 4, where DelScore lowers it again.
    /// </summary>
    internal int count;
    internal int Task_Count;
    /// <summary>
    /// Lore points added on a win: 2 for tasks 3, 4 and 5, and 5 for tasks 8, 11 and 12.
    /// </summary>
    private int PriceLvl;
    /// <summary>
    /// Highlighted planets, appended and removed by the delayed coroutines; EndGame inspects them
    /// in tasks 3 and 4.
    /// </summary>
    public List<GameObject> SelectPlanets;
    /// <summary>
    /// Starts true in Awake and is only ever set to false, when mistakes run out or EndGame finds a
    /// wrong pick.
    /// </summary>
    private bool WinAndLose;
    public GameObject MistakeIcon;
    public Text MistakeText;
    /// <summary>
    /// Remaining allowed mistakes, starting at 3 in the question tasks.
    /// </summary>
    private int MistakeCount;
    public GameObject EndGamePanel;
    public Text EndGameText;
    /// <summary>
    /// Pool consumed by RandomPlanets; each placed planet is removed, so afterwards the list holds
    /// only the unplaced ones.
    /// </summary>
    public List<GameObject> AllPlanets;
    /// <summary>
    /// World x of the next placed planet, starting at -25 and stepping by 10.
    /// </summary>
    private int StartPos;

    /// <summary>
    /// Question pools, drawn from with replacement, so the same value can come up twice in one
    /// round.
    /// </summary>
    public List<string> AllPlanetsNameRU;
    public List<string> AllPlanetsNameEN;
    public List<string> AllPlanetsDiametr;
    public List<string> AllPlanetsMass;
    public List<string> AllPlanetsDistSun;
    /// <summary>
    /// Last value drawn by any RandomString method, overwritten on every draw.
    /// </summary>
    internal string TaskDesc;

    private void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
        }

        // The order matters: TaskType must be read before InitTask, and the layout is shuffled
        // before the question is set.
        StartPos = -25;
        TaskType = PlayerPrefsHelper.GetInt("TaskType");
        WinAndLose = true;
        RandomPlanets();
        InitTask();
        // Invoke finds the method by its name string, so renaming ShowDescrPanel breaks this
        // one-second delayed opening.
        Invoke("ShowDescrPanel", 1f);
    }

    private void Start()
    {
    }


    internal void ShowDescrPanel()
    {
        // Slides the panel to local y 240. The assignment inside setOnCompleteParam runs at call
        // time, so OpenTask is already false when UpdateName fires on completion, and the next
        // BtnTaskClick hides the panel.
        LeanTween.moveLocal(TaskDescriptionPanel, new Vector3(0, 240, 0), 0.25f).
            setOnCompleteParam(OpenTask = false).setOnComplete(UpdateName);
    }

    private void HideDescrPanel()
    {
        // Slides the panel down to local y 20 and sets OpenTask to true straight away, so the next
        // click shows it again.
        LeanTween.moveLocal(TaskDescriptionPanel, new Vector3(0, 20, 0), 0.25f).
            setOnCompleteParam(OpenTask = true).setOnComplete(UpdateName);
    }

    public void BtnTaskClick()
    {
        // Toggles: OpenTask true means the panel is down, so the click raises it.
        if (OpenTask)
        {
            ShowDescrPanel();
        }
        else
        {
            HideDescrPanel();
        }
    }

    /// <summary>
    /// Open panel hides planet names, closed panel shows them, except in type 5, whose question is
    /// the name; both paths also dim every planet.
    /// </summary>
    private void UpdateName()
    {
        if (OpenTask)
        {
            HidePlanetsAll(true);
        }

        if (!OpenTask)
        {
            HidePlanetsAll(TaskType == 5);
        }
    }

    private void RandomPlanets()
    {
        // Needs AllPlanets to hold at least as many entries as PlanetsMassive. With 8 planets,
        // they land at x = -25, -15, ... up to 45, in random order.
        for (int i = 0; i < PlanetsMassive.Length; i++)
        {
            // The integer Random.Range excludes its upper bound, so the index always lies inside
            // the shrinking list.
            var rand = Random.Range(0, AllPlanets.Count);
            AllPlanets[rand].transform.position = new Vector3(StartPos, 0, 0);
            StartPos += 10;
            // Removing the placed planet keeps any planet from being picked twice.
            AllPlanets.Remove(AllPlanets[rand]);
        }
    }

    private string RandomStringNamePlanets()
    {
        // The pool follows the device language; either way the name is stored in TaskDesc and also
        // returned.
        if (Application.systemLanguage == SystemLanguage.Russian)
        {
            TaskDesc = AllPlanetsNameRU[Random.Range(0, AllPlanetsNameRU.Count)];
            return TaskDesc;
        }

        TaskDesc = AllPlanetsNameEN[Random.Range(0, AllPlanetsNameEN.Count)];
        return TaskDesc;
    }

    private string RandomStringDistSun()
    {
        TaskDesc = AllPlanetsDistSun[Random.Range(0, AllPlanetsDistSun.Count)];
        return TaskDesc;
    }

    private string RandomStringDiametr()
    {
        TaskDesc = AllPlanetsDiametr[Random.Range(0, AllPlanetsDiametr.Count)];
        return TaskDesc;
    }

    private string RandomStringMass()
    {
        TaskDesc = AllPlanetsMass[Random.Range(0, AllPlanetsMass.Count)];
        return TaskDesc;
    }

    /// <summary>
    /// Sets the question text, target count and reward for TaskType; only types 3, 4, 5, 8, 11 and
    /// 12 do any setup.
    /// </summary>
    private void InitTask()
    {
        switch (TaskType)
        {
            case 0:
                break;

            case 1:
                break;

            case 2:
                break;

            case 3:
                PriceLvl = 2;
                if (Application.systemLanguage == SystemLanguage.Russian)
                {
                    TextDescription.text = "Выберите земные планеты";
                }
                else
                {
                    TextDescription.text = "Select the terrestrial planets";
                }

                // Score reads "0 / 4" at the start.
                count = 0;
                // Four, matching the four planet names checked below.
                Task_Count = 4;
                Score.text = count + " / " + Task_Count;
                HidePlanetsAll(false);
                for (int i = 0; i < PlanetsMassive.Length; i++) //выбираем планеты на которые можно кликать 
                {
                    // Matching is by exact GameObject name; Check marks the planets that count as
                    // correct in EndGame.
                    if (PlanetsMassive[i].name == "Mercury" || PlanetsMassive[i].name == "Venus" ||
                        PlanetsMassive[i].name == "Earth" || PlanetsMassive[i].name == "Mars")
                    {
                        PlanetsMassive[i].GetComponent<PlanetsInfo>().Check = true;
                    }
                }
                
                break;

            case 4:
                PriceLvl = 2;
                if (Application.systemLanguage == SystemLanguage.Russian)
                {
                    TextDescription.text = "Выберите газовые гиганты";
                }
                else
                {
                    TextDescription.text = "Select giant planet";
                }

                count = 0;
                Task_Count = 4;
                Score.text = count + " / " + Task_Count;
                HidePlanetsAll(false);
                for (int i = 0; i < PlanetsMassive.Length; i++)
                {
                    if (PlanetsMassive[i].name == "Jupiter" || PlanetsMassive[i].name == "Saturn" ||
                        PlanetsMassive[i].name == "Uranus" || PlanetsMassive[i].name == "Neptune")
                    {
                        PlanetsMassive[i].GetComponent<PlanetsInfo>().Check = true;
                    }
                }

                break;

            case 5:
                // Question tasks show the mistake counter, starting at three.
                MistakeIcon.gameObject.SetActive(true);
                MistakeCount = 3;
                MistakeText.text = MistakeCount.ToString();
                PriceLvl = 2;
                if (Application.systemLanguage == SystemLanguage.Russian)
                {
                    TextDescription.text = "Найдите планету " + RandomStringNamePlanets();
                }
                else
                {
                    TextDescription.text = "Find a planet " + RandomStringNamePlanets();
                }

                count = 0;
                Task_Count = 5;
                Score.text = count + " / " + Task_Count;
                // Names are hidden here because the question itself gives the name to find.
                HidePlanetsAll(true);
                break;

            case 6:
                break;

            case 7:
                break;

            case 8:
                MistakeIcon.gameObject.SetActive(true);
                MistakeCount = 3;
                MistakeText.text = MistakeCount.ToString();
                PriceLvl = 5;
                if (Application.systemLanguage == SystemLanguage.Russian)
                {
                    TextDescription.text = "Какая планета находится на " + RandomStringDistSun() +
                                           " месте он Солнца";
                }
                else
                {
                    TextDescription.text = "What planet is on " + RandomStringDistSun() + " location from the sun";
                }

                count = 0;
                Task_Count = 5;
                Score.text = count + " / " + Task_Count;
                // Names stay visible here, since the question asks for a property and the answer
                // is a planet.
                HidePlanetsAll(false);
                break;

            case 9:
                break;

            case 10:
                break;

            case 11:
                MistakeIcon.gameObject.SetActive(true);
                MistakeCount = 3;
                MistakeText.text = MistakeCount.ToString();
                PriceLvl = 5;
                if (Application.systemLanguage == SystemLanguage.Russian)
                {
                    TextDescription.text = "У какой планеты диаметр " + RandomStringDiametr() + " км";
                }
                else
                {
                    TextDescription.text = "At a diameter of the planet " + RandomStringDiametr() + " km";
                }

                count = 0;
                Task_Count = 5;
                Score.text = count + " / " + Task_Count;
                HidePlanetsAll(false);
                break;

            case 12:
                MistakeIcon.gameObject.SetActive(true);
                MistakeCount = 3;
                MistakeText.text = MistakeCount.ToString();
                PriceLvl = 5;
                if (Application.systemLanguage == SystemLanguage.Russian)
                {
                    TextDescription.text = "У какой планеты масса " + RandomStringMass() + "  кг";
                }
                else
                {
                    TextDescription.text = "In a mass of the planet " + RandomStringMass() + "  kg";
                }

                count = 0;
                Task_Count = 5;
                Score.text = count + " / " + Task_Count;
                HidePlanetsAll(false);
                break;
        }
    }

    private void HidePlanetsAll(bool hideName)
    {
        // Cached, but the names are still shown or hidden on each planet's PlanetsInfo below.
        HideName = hideName;
        for (int i = 0; i < PlanetsMassive.Length; i++)
        {
            // Alpha 90 of 255 dims every planet; CoroutineShowPlanetsOne restores full white on
            // selection.
            PlanetsMassive[i].GetComponent<MeshRenderer>().material.color = new Color32(144, 144, 144, 90); // 90 прозрпчность 0 - 255
            if (!hideName)
            {                                                                                                   //затемняем все подряд планеты
                // Names are toggled per planet through PlanetsInfo on the same object.
                PlanetsMassive[i].GetComponent<PlanetsInfo>().ShowNamePlanets();
            }
            else
            {
                PlanetsMassive[i].GetComponent<PlanetsInfo>().HideNamePlanets();
            }
        }
    }

    internal void ShowPlanetsOne(GameObject GO, float time)
    {
        // The delay lets a selection effect play before the highlight and the SelectPlanets entry
        // appear.
        StartCoroutine(CoroutineShowPlanetsOne(GO, time));
    }

    private IEnumerator CoroutineShowPlanetsOne(GameObject GO, float time)
    {
        // Until this wait ends, GO is not yet in SelectPlanets, so an EndGame running sooner will
        // not see it.
        yield return new WaitForSeconds(time);
        GO.GetComponent<MeshRenderer>().material.color = new Color32(255, 255, 255, 255);
        SelectPlanets.Add(GO);
    }

    internal void HidePlanetsOne(GameObject GO, float time)
    {
        StartCoroutine(CoroutineHidePlanetsOne(GO, time));
    }

    private IEnumerator CoroutineHidePlanetsOne(GameObject GO, float time)
    {
        //снимаем подсветку с планеты
        yield return new WaitForSeconds(time);
        // Same dimmed color that HidePlanetsAll applies, so a deselected planet matches the
        // unselected ones.
        GO.GetComponent<MeshRenderer>().material.color = new Color32(144, 144, 144, 90);
        // List.Remove drops only the first matching entry.
        SelectPlanets.Remove(GO);
    }

    internal void AddScore() // определяем что добавлять и + очки
    {
SoundPlayer.Instance.Play("tap");
        switch (TaskType)
        {
            case 0:
                break;

            case 1:
                break;

            case 2:
                break;

            // Selection tasks do not end on their own; reaching the target reveals the end button,
            // and EndGame then checks which planets were picked.
            case 3:
                count++;
                Score.text = count + " / " + Task_Count;
                if (count == Task_Count)
                {
                    EndGameBtn.SetActive(true);
                }

                break;

            case 4:
                count++;
                Score.text = count + " / " + Task_Count;
                if (count == Task_Count)
                {
                    EndGameBtn.SetActive(true);
                }

                break;

            case 5:
                // Trace: on the fifth correct answer count goes from 4 to 5, equals Task_Count,
                // and EndGame runs half a second later; a new question is still drawn and shown
                // first.
                count++;
                // Resets every highlight and hides names again before the next question.
                HidePlanetsAll(true);
                if (Application.systemLanguage == SystemLanguage.Russian)
                {
                    TextDescription.text = "Найдите планету " + RandomStringNamePlanets();
                }
                else
                {
                    TextDescription.text = "Find a planet " + RandomStringNamePlanets();
                }

                Score.text = count + " / " + Task_Count;
                if (count == Task_Count)
                {
                    Invoke("EndGame", 0.5f);
                }

                break;

            case 6:
                break;

            case 7:
                break;

            case 8:
                count++;
                // Same flow as task 5, but names stay visible.
                HidePlanetsAll(false);
                if (Application.systemLanguage == SystemLanguage.Russian)
                {
                    TextDescription.text = "Какая планета находится на " + RandomStringDistSun() +
                                           " месте он Солнца";
                }
                else
                {
                    TextDescription.text = "What planet is on " + RandomStringDistSun() + " location from the sun";
                }

                Score.text = count + " / " + Task_Count;
                if (count == Task_Count)
                {
                    Invoke("EndGame", 0.5f);
                }

                break;

            case 9:
                break;

            case 10:
                break;

            case 11:
                count++;
                HidePlanetsAll(false);
                if (Application.systemLanguage == SystemLanguage.Russian)
                {
                    TextDescription.text = "У какой планеты диаметр " + RandomStringDiametr() + " км";
                }
                else
                {
                    TextDescription.text = "At a diameter of the planet " + RandomStringDiametr() + " km";
                }

                Score.text = count + " / " + Task_Count;
                if (count == Task_Count)
                {
                    Invoke("EndGame", 0.5f);
                }

                break;

            case 12:
                count++;
                HidePlanetsAll(false);
                if (Application.systemLanguage == SystemLanguage.Russian)
                {
                    TextDescription.text = "У какой планеты масса " + RandomStringMass() + "  кг";
                }
                else
                {
                    TextDescription.text = "In a mass of the planet " + RandomStringMass() + "  kg";
                }

                Score.text = count + " / " + Task_Count;
                if (count == Task_Count)
                {
                    Invoke("EndGame", 0.5f);
                }

                break;
        }
    }

    internal void DelScore() // определяем что отнимать и - очки
    {
        SoundPlayer.Instance.Play("tap");
        switch (TaskType)
        {
            case 0:
                break;

            case 1:
                break;

            case 2:
                break;

            case 3:
                // Deselecting lowers the count and hides the end button again, even if the target
                // had been reached.
                count--;
                if (EndGameBtn.activeSelf)
                {
                    EndGameBtn.SetActive(false);
                }

                Score.text = count + " / " + Task_Count;
                break;

            case 4:
                count--;
                if (EndGameBtn.activeSelf)
                {
                    EndGameBtn.SetActive(false);
                }

                Score.text = count + " / " + Task_Count;
                break;

            case 5:
                // Trace with MistakeCount at 3: three wrong answers show 2, 1 and 0, and the
                // fourth makes it -1, shows "0", marks a loss and ends the game after half a
                // second.
                MistakeCount--;
                if (MistakeCount >= 0)
                {
                    MistakeText.text = MistakeCount.ToString();
                }
                else
                {
                    MistakeText.text = "0";
                    WinAndLose = false;
                    Invoke("EndGame", 0.5f);
                }

                break;

            case 6:
                break;

            case 7:
                break;

            case 8:
                // Same mistake handling as task 5.
                MistakeCount--;
                if (MistakeCount >= 0)
                {
                    MistakeText.text = MistakeCount.ToString();
                }
                else
                {
                    MistakeText.text = "0";
                    WinAndLose = false;
                    Invoke("EndGame", 0.5f);
                }

                break;

            case 9:
                break;

            case 10:
                break;

            case 11:
                // Same mistake handling as task 5.
                MistakeCount--;
                if (MistakeCount >= 0)
                {
                    MistakeText.text = MistakeCount.ToString();
                }
                else
                {
                    MistakeText.text = "0";
                    WinAndLose = false;
                    Invoke("EndGame", 0.5f);
                }

                break;

            case 12:
                // Same mistake handling as task 5.
                MistakeCount--;
                if (MistakeCount >= 0)
                {
                    MistakeText.text = MistakeCount.ToString();
                }
                else
                {
                    MistakeText.text = "0";
                    WinAndLose = false;
                    Invoke("EndGame", 0.5f);
                }

                break;
        }
    }

    public void EndGame()
    {
        // For the selection tasks, any highlighted planet without Check turns the result into a
        // loss; the count was already enforced by the end button.
        if (TaskType == 3 || TaskType == 4) // в Earth_Giant_Ptanet
        {
            for (int i = 0; i < SelectPlanets.Count; i++)
            {
                if (!SelectPlanets[i].GetComponent<PlanetsInfo>().Check)
                {
                    WinAndLose = false;
                }
            }
        }

        // Other tasks arrive here already decided by DelScore, or still true after reaching
        // Task_Count.
        if (WinAndLose)
        {
            Game.Instance.OnWon();
            TaskPanel.SetActive(false);
            EndGamePanel.SetActive(true);
            // Adds the reward to the stored Lore total, for example 10 plus PriceLvl 5 in task 8
            // gives 15.
            PlayerPrefsHelper.SetInt("Lore", PlayerPrefsHelper.GetInt("Lore") + PriceLvl);
            SoundPlayer.Instance.Play("win");
            if (Application.systemLanguage == SystemLanguage.Russian)
            {
                EndGameText.text = "Поздравляем Вы выйграли!";
            }
            else
            {
                EndGameText.text = "Congratulations , you answered correctly !";
            }
            // The win counter is read and written through PlayerPrefs directly, unlike the Lore
            // and TaskType keys.
            PlayerPrefs.SetInt("Win",PlayerPrefs.GetInt("Win")+1);
            // Reports 100 percent progress, which completes the achievement; the callback ignores
            // the result.
            Social.ReportProgress("ACHIEVEMENT_ID", 100.0f, result => { });
        }
        else
        {
            // A loss shows the end panel but adds no Lore and leaves the win counter unchanged.
            Game.Instance.OnLost();
            TaskPanel.SetActive(false);
            EndGamePanel.SetActive(true);
            SoundPlayer.Instance.Play("lose");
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
