/*
 * Moves the camera between preset positions. The buttons or a horizontal swipe of more than 50
 * pixels change the target index, and the camera eases toward that target each frame while the
 * game state is Normal.
 */
using UnityEngine;
using UnityEngine.UI;

//Controller
//Scroll Left/Right and Swipe Left/Right
public class MiniGamesFindPlanetsController : MonoBehaviour
{
    //Camera Arr target position
    public Vector3[] CamTargetPosition;
    //Camera object
    public GameObject CamGO;

    /// <summary>
    /// Index into CamTargetPosition. It wraps at both ends, so stepping past either end continues
    /// from the other.
    /// </summary>
    private int targetIndex = 0;
    private float XStartPos;

    void Start()
    {
        targetIndex = 0;
    }

    // Update is called once per frame
    void Update()
    {
        // Outside the Normal state, both camera easing and swiping stop.
        if (Game.Instance.State == Game.GameState.Normal)
        {
            //Move camera
            CamGO.transform.position = Vector3.Lerp(CamGO.transform.position, CamTargetPosition[targetIndex], 5f * Time.deltaTime);

            //Swipe camera
            Swipe();
        }
    }

    //Touch Swipe
    private void Swipe()
    {
        if (Input.GetMouseButtonDown(0))
        {
            XStartPos = Input.mousePosition.x;
        }

        // The swipe is judged on release, so one drag changes the target at most once.
        if (Input.GetMouseButtonUp(0))
        {
            // Dragging left moves to the next position, the same as the right button.
            if (XStartPos > Input.mousePosition.x)
            {
                if (Mathf.Abs(XStartPos - Input.mousePosition.x) > 50)
                {
                    RightBtnClick();
                }
            }
            else
            if (XStartPos < Input.mousePosition.x)
            {
                if (Mathf.Abs(XStartPos - Input.mousePosition.x) > 50)
                {
                    LeftBtnClick();
                }
            }
        }
    }

    //Left Button
    public void LeftBtnClick()
    {
        // Wraps backward. With four positions, 0 becomes -1 and then 3.
        targetIndex--;
        if (targetIndex < 0)
        {
            targetIndex = CamTargetPosition.Length - 1;
        }
    }
    //Right Button
    public void RightBtnClick()
    {
        targetIndex++;

        if (targetIndex >= CamTargetPosition.Length)
        {
            targetIndex = 0;
        }
    }
}
