/*
 * Small factories for scene objects, each building on Obj: Ui adds a RectTransform and a local
 * position, Button and Text build on Ui, and Inactive switches an object off and hands it back so
 * it can wrap any of them.
 */
using System;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>Makes the scene objects that the scenes list, with their inspector values.</summary>
static class Build
{
    public static GameObject Obj(string name, Transform parent = null, params Type[] components)
    {
        var go = new GameObject(name, components);
        // Passing false keeps the new object's local transform as it is instead of adjusting it to
        // hold its world position.
        if (parent != null) go.transform.SetParent(parent, false);
        return go;
    }

    public static GameObject Ui(string name, Transform parent, float x = 0, float y = 0)
    {
        GameObject go = Obj(name, parent, typeof(RectTransform));
        go.transform.localPosition = new Vector3(x, y, 0);
        return go;
    }

    public static GameObject Button(string name, Transform parent, UnityAction onClick, float x = 0, float y = 0)
    {
        GameObject go = Ui(name, parent, x, y);
        go.AddComponent<Image>();
        go.AddComponent<Button>().onClick.AddListener(onClick);
        return go;
    }

    public static Text Text(string name, Transform parent, string text = "", float x = 0, float y = 0)
    {
        Text t = Ui(name, parent, x, y).AddComponent<Text>();
        t.text = text;
        return t;
    }

    public static TextMeshProUGUI Tmp(string name, Transform parent, float x = 0, float y = 0) =>
        Ui(name, parent, x, y).AddComponent<TextMeshProUGUI>();

    /// <summary>
    /// Only the name is set; Show in Host prints an image's sprite by this name.
    /// </summary>
    public static Sprite Sprite(string name) => new Sprite { name = name };

    public static GameObject Inactive(GameObject go)
    {
        go.SetActive(false);
        return go;
    }
}
