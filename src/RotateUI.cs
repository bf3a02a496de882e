using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Spins a UI element while Rotate is set; speed is degrees per frame, not per second.
/// </summary>
public class RotateUI : MonoBehaviour
{
    //скрипт для вращения 
    private RectTransform thisRect;
    public bool Rotate;
    public float speed;
    // Start is called before the first frame update
    void Start()
    {
        thisRect = GetComponent<RectTransform>();
    }

    // Update is called once per frame
    void Update()
    {
        if (Rotate)
        {
            thisRect.transform.Rotate(0, 0, speed);
        }
    }
}
