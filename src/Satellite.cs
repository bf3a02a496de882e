using UnityEngine;

/// <summary>
/// Serializable so entries can be edited in the inspector as a list.
/// </summary>
[System.Serializable]
public class Satellite
{
    //класс с информацие для вывода текста на екран (отдельный класс)
    public string NameEN;
    public string NameRU;
    [Multiline(5)] public string EnDescript;
    [Multiline(5)] public string RUDescript;
}


public class SatelliteController : MonoBehaviour
{
}
