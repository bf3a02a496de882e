using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Picks the Russian or English inspector text once, from the device language.
/// </summary>
public class LogoLoca : MonoBehaviour
{
    //локализация для лого тут и так видно что происходит 
    private TextMeshProUGUI thisText;
    public string Rus;
    public string Eng;
    
    // Start is called before the first frame update
    void Start()
    {
        thisText=GetComponent<TextMeshProUGUI>();

        if (Application.systemLanguage==SystemLanguage.Russian)
        {
            thisText.text = Rus;
        }
        else
        {
            thisText.text = Eng;
        }
    }

  
}
