using UnityEngine;

/// <summary>
/// Orbits this object around the Sun and spins PlanetsGO; TestRot swaps to turning it to face away
/// from the Sun.
/// </summary>
public class Planets : MonoBehaviour
{
    //скрипт для движения планет сделал два типа кручения , но е сплошное кручение
    public GameObject Solar;
    public GameObject PlanetsGO; // родитель
    private Transform thisTransform;
    private Transform SolarTransf;
    private Transform PlanetsTransf;
    public float SpeedRotateSun;
    public float SpeedRotate;
    public bool TestRot;

    // Start is called before the first frame update
    void Start()
    {
        SolarTransf = Solar.transform;
        thisTransform = transform;
        PlanetsTransf = PlanetsGO.transform;
    }

    // Update is called once per frame
    void Update()
    {
        if (!TestRot)
        {
            // Orbit speed is degrees per second around the world up axis through the Sun.
            thisTransform.RotateAround(SolarTransf.position, Vector3.up, SpeedRotateSun * Time.deltaTime);
            PlanetsTransf.Rotate(Vector3.forward * Time.deltaTime * SpeedRotate);
        }
        else
        {
            Vector3 relPos = thisTransform.position;
            Quaternion rot = Quaternion.LookRotation(relPos - SolarTransf.position, Vector3.left);
            // Eases toward the target at a rate of 2 per second instead of snapping.
            transform.rotation = Quaternion.Slerp(transform.rotation, rot, Time.deltaTime * 2f);
        }
    }
}
