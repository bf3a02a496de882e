using UnityEngine;

public class LoadingIndicator : MonoBehaviour
{
    public float speed;
    
    Transform  tform;
    
    void Start()
    {
        tform = transform;
    }
    
    void Update()
    {
        // Speed is in degrees per second of scaled time.
        tform.Rotate(tform.forward, Time.deltaTime * speed, Space.Self);
    }
}
