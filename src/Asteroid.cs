/*
 * Spins its object steadily about all three axes, scaled by frame time.
 */
using UnityEngine;

public class Asteroid : MonoBehaviour
{
//скрипт один для астеройдов
    
    internal float speedRot;

    private void Update()
    {
        transform.Rotate(6*Time.deltaTime, 3 * Time.deltaTime, 5 * Time.deltaTime);
    }
}
