/*
 * Per-planet component that shows the planet's localized name label and reacts to clicks according
 * to TaskController's task type. Types 3 and 4 let the player toggle a selection, and the number
 * selected is capped by Task_Count. Types 5, 8, 11 and 12 compare TaskDesc with the planet's name,
 * distance, diameter or mass. A match adds a point and a mismatch removes one. In either case the
 * planet is shown and then hidden after 0.25. Once the game state is Win or Loss, the label's
 * parent object is hidden every frame.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

//Scirpt for show planet name and processing task
public class PlanetsInfo : MonoBehaviour
{
    public Text NamePlanets;

    //Our planet token
    public string NameRU;
    public string NameEN;

    public string Diametr;
    public string Mass;
    public string DistantionSun;

    //Bool for select.Select more planet then task.
    //We cant select more.This is not good
    private bool Select = false;

    //bool check, if play try select
    public bool Check = false;

    //Show planet name in UI
    public void ShowNamePlanets()
    {
        // Turns on the label that HideNamePlanets turns off.
        NamePlanets.enabled = true;
        if (Application.systemLanguage == SystemLanguage.Russian)
        {
            NamePlanets.text = NameRU;
        }
        else
        {
            NamePlanets.text = NameEN;
        }
    }

    void Update()
    {
        // Hides the whole label holder, not just the text, and does so only if it is still active.
        if(Game.Instance.State == Game.GameState.Win || Game.Instance.State == Game.GameState.Loss)
        {
            if (NamePlanets.transform.parent.gameObject.activeSelf == true)
            {
                NamePlanets.transform.parent.gameObject.SetActive(false);
            }
        }
    }

    //Hide planet name
    public void HideNamePlanets()
    {
        NamePlanets.enabled = false;
    }

    //Press
    private void OnMouseUp()
    {
        //if in process
        if (Game.Instance.State == Game.GameState.Normal)
        {
            //if type task is find.we cant select more then 1 planet
            if (TaskController.Instance.TaskType == 3 || TaskController.Instance.TaskType == 4)
            {
                //if not one planet not select
                if (Select != true)
                {
                    //We dont select more planets
                    if (TaskController.Instance.count < TaskController.Instance.Task_Count)
                    {
                        // Selects only while fewer than Task_Count planets have been scored, so
                        // further clicks are ignored once the cap is reached.
                        TaskController.Instance.ShowPlanetsOne(gameObject, 0f);


                        //Add count user score
                        TaskController.Instance.AddScore();

                        //We select planet bool = true
                        Select = true;
                    }
                }
                else//if one planet select.we select again.panet return in default position
                {
                    // Deselecting undoes both the display and the point, so clicking the same
                    // planet twice leaves the score where it started.
                    TaskController.Instance.HidePlanetsOne(gameObject, 0f);

                    //Del count user score
                    TaskController.Instance.DelScore();

                    //We unSelect planet bool = false
                    Select = false;
                }
            }
            else if (TaskController.Instance.TaskType == 5)
            {
                // Passes if TaskDesc equals either localized name, so the check works in both
                // languages.
                if (TaskController.Instance.TaskDesc == this.NameEN || TaskController.Instance.TaskDesc == this.NameRU)
                {
                    TaskController.Instance.ShowPlanetsOne(gameObject, 0f);
                    // Shows the planet and then hides it after 0.25 as brief feedback. It stays
                    // unselected either way.
                    TaskController.Instance.HidePlanetsOne(gameObject, 0.25f);

                    TaskController.Instance.AddScore();
                    Select = false;
                }
                else
                {
                    TaskController.Instance.ShowPlanetsOne(gameObject, 0f);
                    TaskController.Instance.HidePlanetsOne(gameObject, 0.25f);

                    // A wrong guess costs a point, but the task goes on.
                    TaskController.Instance.DelScore();
                    Select = false;
                }
            }
            else if (TaskController.Instance.TaskType == 8)
            {
                // Compared as plain strings, so TaskDesc must match the DistantionSun text
                // exactly.
                if (TaskController.Instance.TaskDesc == this.DistantionSun)
                {
                    TaskController.Instance.ShowPlanetsOne(gameObject, 0f);
                    TaskController.Instance.HidePlanetsOne(gameObject, 0.25f);

                    TaskController.Instance.AddScore();
                    Select = false;
                }
                else
                {
                    TaskController.Instance.ShowPlanetsOne(gameObject, 0f);
                    TaskController.Instance.HidePlanetsOne(gameObject, 0.25f);

                    TaskController.Instance.DelScore();
                    Select = false;
                }
            }
            else if (TaskController.Instance.TaskType == 11)
            {
                // Same exact-string rule, using Diametr.
                if (TaskController.Instance.TaskDesc == this.Diametr)
                {
                    TaskController.Instance.ShowPlanetsOne(gameObject, 0f);
                    TaskController.Instance.HidePlanetsOne(gameObject, 0.25f);

                    TaskController.Instance.AddScore();
                    Select = false;
                }
                else
                {
                    TaskController.Instance.ShowPlanetsOne(gameObject, 0f);
                    TaskController.Instance.HidePlanetsOne(gameObject, 0.25f);

                    TaskController.Instance.DelScore();
                    Select = false;
                }
            }
            else if (TaskController.Instance.TaskType == 12)
            {
                // Same exact-string rule, using Mass.
                if (TaskController.Instance.TaskDesc == this.Mass)
                {
                    TaskController.Instance.ShowPlanetsOne(gameObject, 0f);
                    TaskController.Instance.HidePlanetsOne(gameObject, 0.25f);

                    TaskController.Instance.AddScore();
                    Select = false;
                }
                else
                {
                    TaskController.Instance.ShowPlanetsOne(gameObject, 0f);
                    TaskController.Instance.HidePlanetsOne(gameObject, 0.25f);

                    TaskController.Instance.DelScore();
                    Select = false;
                }
            }
        }

    }
}
