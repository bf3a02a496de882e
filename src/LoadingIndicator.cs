/*
 * Spins its transform about its local Z axis by speed degrees per second of scaled game time.
 */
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
        tform.Rotate(Vector3.forward, Time.deltaTime * speed, Space.Self);
    }
}
