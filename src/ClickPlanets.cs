/*
 * Toggles a planet in and out of the arrangement. The first click fades all its renderers to alpha
 * 50 and asks the controller to place TargetPlanets. The next click makes them opaque again and
 * clears the slot that the controller stored in TargetPos.
 */
using UnityEngine;

public class ClickPlanets : MonoBehaviour
{
    //bool for open/close scope
    private bool Open;

    //MeshMat
    public MeshRenderer[] AllMeshRend;

    public GameObject TargetPlanets;
    public GameObject TargetPos;

    public Vector3 StartVector;

    void Start()
    {
        Open = false;
    }

    //Planet pressing
    private void OnMouseDown()
    {
        if (!Open)
        {
            Open = true;
            for (int i = 0; i < AllMeshRend.Length; i++)
            {
                // Using .material gives each renderer its own material copy, so only this planet
                // fades.
                AllMeshRend[i].material.color = new Color32(255, 255, 255, 50);
            }
            ArrangeTaskController.Instance.NewPosPlanet(TargetPlanets, this);
        }
        else if(Open)
        {
            Open = false;
            for (int i = 0; i < AllMeshRend.Length; i++)
            {
                AllMeshRend[i].material.color =new Color32(255,255,255,255);
            }
            ArrangeTaskController.Instance.ClearPosition(TargetPlanets, TargetPos, this);
        }
    }
}
