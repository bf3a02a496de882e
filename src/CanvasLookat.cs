using UnityEngine;

/// <summary>
/// Turns this object toward the camera only around the vertical axis.
/// </summary>
public class CanvasLookat : MonoBehaviour
{
    //скрипт для контроллера . даеть указание интерфейса смотреть всегда  в камеру
    public GameObject Cam;
    private Transform thisTr;

    private void Awake()
    {
        thisTr = GetComponent<Transform>();
    }

    private void Update()
    {
        // Uses its own height so the view never tilts up or down.
        thisTr.LookAt(new Vector3(Cam.transform.position.x, transform.position.y, Cam.transform.position.z));
    }
}
