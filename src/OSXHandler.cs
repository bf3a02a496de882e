/*
 * Keeps one persistent object, only in OS X players, that draws a text label in a fully
 * transparent color on every GUI pass; on other platforms, or as a duplicate, the object destroys
 * itself.
 */
using UnityEngine;

public class OSXHandler : MonoBehaviour 
{
    public static OSXHandler Instance;
    GUIStyle style;
    string text = "OS X Build";
    Rect rect = new Rect(0, 0, 100, 100);
    Color color = new Color(0, 0, 0, 0);

	void Awake()
    {
        if (Application.platform != RuntimePlatform.OSXPlayer)
        {
            Destroy(gameObject);
        }
        else if (Instance == null)
        {
            Instance = this;
            DontDestroyOnLoad(gameObject);
            transform.parent = null;
            style = new GUIStyle();
            style.normal.textColor = color;
        }
        else
        {
            Destroy(gameObject);
        }
    }
	void OnGUI () 
    {
        GUI.Label(rect, text, style);
	}
}
