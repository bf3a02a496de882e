/*
 * Holds serializable data for one solar-system body: English and Russian names, descriptions,
 * diameter and mass texts, camera placement offsets and a list of moons. The text getters return
 * the Russian field when the system language is Russian and the English field otherwise.
 * CamRePosition and the nested moon's SatCamRePosition parent the given camera to the body and set
 * its local pose. They also update shared state on the SolarSystemController singleton: target,
 * SelectPlanet, the return-to-planet button and the active canvas.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;


[System.Serializable]
public class ObjectSolarSystem
{
    public string NameEN;
    public string NameRU;
    public Transform ThisTransform;
    public GameObject ThisGO;
    public Text DiametrText;
    public Text MassText;
    [Multiline(5)]
    public string EnDescript;
    [Multiline(5)]
    public string RuDescript;
    public string EnDiametr;
    public string RuDeametr;
    public string EnMass;
    public string RuMass;
    public bool Identify;
    public bool Scale;
    public bool NullCanvaTarget;
    public bool haveSetellites;

    public Vector3 LocalPos, LocalRot;
    public List<Moones> Moon;

    //Вывод информации в зависимости от выбранного языка
    public string LoadInfo()
    {
        if (Application.systemLanguage == SystemLanguage.Russian)
            return RuDescript;
        else
            return EnDescript;
    }
    public string LoadDiametr()
    {
        if (Application.systemLanguage == SystemLanguage.Russian)
            return RuDeametr;
        else
            return EnDiametr;
    }
    public string LoadMass()
    {
        if (Application.systemLanguage == SystemLanguage.Russian)
            return RuMass;
        else
            return EnMass;
    }
    //При выборе планеты из выпадающего списка
    public void CamRePosition(GameObject Cam)
    {
        if (SolarSystemController.Instance.RePlanetBtn.activeSelf)
            SolarSystemController.Instance.RePlanetBtn.SetActive(false);
        SolarSystemController.Instance.SelectPlanet = true;
        // Parenting comes first so the local rotation and position below are relative to this
        // body.
        Cam.transform.SetParent(ThisTransform);
        SolarSystemController.Instance.target = ThisTransform;
        // Identify resets the camera to identity world rotation; otherwise LocalRot is applied
        // relative to the body.
        if (Identify)
            Cam.transform.rotation = Quaternion.identity;
        else
            Cam.transform.localEulerAngles = LocalRot;
        if (Scale)
            Cam.transform.localScale = Vector3.one;
        Cam.transform.localPosition = LocalPos;
        // Hides the previously selected body's canvas before this one's is shown.
        if (SolarSystemController.Instance.targetCanvas != null)
            SolarSystemController.Instance.targetCanvas.SetActive(false);

        if (ThisGO != null)
        {
            ThisGO.SetActive(true);
            SolarSystemController.Instance.targetCanvas = ThisGO;
        }

        // NullCanvaTarget overrides the assignment above, so the canvas just shown is not hidden
        // by the next selection.
        if (NullCanvaTarget)
            SolarSystemController.Instance.targetCanvas = null;
        else
            SolarSystemController.Instance.targetCanvas = ThisGO;
    }
    //Получение информации о спутнике планеты
    public string getSatelliteInfo(string nameSat)
    {
        string res = string.Empty;
        // The loop does not stop at a match, so if several moons share a name the last one wins;
        // an unknown name gives an empty string.
        for (int i = 0; i < Moon.Count; i++)
        {
            if (nameSat == Moon[i].NameEN || nameSat == Moon[i].NameRU)
            {
                if (Application.systemLanguage == SystemLanguage.Russian)
                    res = Moon[i].RuDescript;
                else
                    res = Moon[i].EnDescript;
            }
        }
        return res;
    }

    [System.Serializable]
    public class Moones
    {
        public string NameEN;
        public string NameRU;
        [Multiline(5)]
        public string EnDescript;
        [Multiline(5)]
        public string RuDescript;
        public Transform ThisTransform;
        public GameObject ThisGO;
        public Vector3 LocalPos, LocalRot;

        public void SatCamRePosition(GameObject Cam)
        {
            // Clearing SelectPlanet stops the controller's swipe rotation while a moon is viewed,
            // and the return-to-planet button is shown.
            SolarSystemController.Instance.SelectPlanet = false;
            if (!SolarSystemController.Instance.RePlanetBtn.activeSelf)
                SolarSystemController.Instance.RePlanetBtn.SetActive(true);
            Cam.transform.SetParent(ThisTransform);
            SolarSystemController.Instance.target = ThisTransform;
            // Unlike the planet path, a moon always applies LocalRot and never touches scale or
            // the canvas.
            Cam.transform.localEulerAngles = LocalRot;
            Cam.transform.localPosition = LocalPos;
        }
    }
}
