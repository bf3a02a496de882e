using UnityEngine;
using UnityEngine.UI;

public class ImageRotate : MonoBehaviour
{
//скрипт для лого 
    RectTransform thisTrans;
    // Start is called before the first frame update
    void Start()
    {
        thisTrans= GetComponent<RectTransform>();
    }

    // Update is called once per frame
    void Update()
    {
        // Fixed 0.1 degree per frame, so the spin speed follows the frame rate.
        thisTrans.Rotate(new Vector3(0,0,0.1f));
    }
}
