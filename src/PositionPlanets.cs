/*
 * Data for one arrangement slot: a flag, the planet name it expects, and the planet placed in it.
 * The controller sets the flag to true when it fills the slot.
 */
using UnityEngine;

public class PositionPlanets : MonoBehaviour
{
    public bool empty;

    public string TargetName;
    public GameObject Target;

    public bool Empty
    {
        get
        {
            return empty;
        }
        set
        {
            empty = value;
        }
    }
}
