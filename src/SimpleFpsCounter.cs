/*
 * Draws an FPS label with the lowest and highest readings seen, inside a rect whose fractions are
 * scaled once in Awake by the shorter screen side.
 */
using UnityEngine;

public class SimpleFpsCounter : MonoBehaviour
{
	public Rect InfoRect = new Rect(0.01f, 0.01f, 0.25f, 0.1f);
	Rect infoRect;
	public int    Depth        = -100;
	public float  RefreshRate  = 0.1f;
	public float  FontSize     = 32;
	public Color  FontColor    = Color.red;
    private int count;
	string label = string.Empty;
	int min = int.MaxValue;
	int max = int.MinValue;
	GUIStyle  style = new GUIStyle();
	void Awake()
	{
		infoRect = ConvertRect(InfoRect);
		style.fontSize = (int)FontSize;
		style.normal.textColor = FontColor;
        style.fontStyle = FontStyle.Bold;
	}
	Rect ConvertRect(Rect relativeRect)
	{
		return new Rect(Convert(relativeRect.x),
			                    Convert(relativeRect.y),
			                    Convert(relativeRect.width),
			                    Convert(relativeRect.height));
	}
	float Convert(float relative)
	{
		// For example, 0.25 on a 1920x1080 screen gives 270 pixels.
		return relative * Mathf.Min(Screen.width, Screen.height);
	}
	System.Collections.IEnumerator  Start()
	{
        while (true)
        {
            // While time scale is 1, each pass waits RefreshRate, rounds 1/deltaTime of that frame
            // (e.g. 0.02 s gives 50), then waits again; any other scale shows Pause.
            if (Time.timeScale == 1)
            {
                yield return new WaitForSeconds(RefreshRate);
                count = Mathf.RoundToInt(1f / Time.deltaTime);
                min = Mathf.Min(count, min);
                max = Mathf.Max(count, max);
                label = "FPS: " + count + " (" + min + "-" + max + ")";
            }
            else
                label = "Pause";
            yield return new WaitForSeconds(RefreshRate);
        }   
    }
    void OnGUI()
	{
		GUI.depth = Depth;
		GUI.Label(infoRect, label, style);
	}
}
