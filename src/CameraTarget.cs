using UnityEngine;

public class CameraTarget : MonoBehaviour
{
    //скрипт для камеры
    public static CameraTarget Instance;
    internal GameObject target;

    private void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
        }
    }

    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    private void LateUpdate()
    {
    }

    internal void SetTarget()
    {
    }
}
