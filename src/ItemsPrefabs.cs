/*
 * One encyclopedia list row. Init shows the icon and the name in the system language. ClickItem
 * puts the matching description into the controller's shared text.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class ItemsPrefabs : MonoBehaviour
{
    public Image Icon;
    public TextMeshProUGUI Name;

    private EncyclopediaItem currentItem;

    //Load Prefab
    internal void Init(EncyclopediaItem item)
    {
        currentItem = item;

        Icon.sprite = currentItem.ItemIcon;

        if (Application.systemLanguage == SystemLanguage.Russian)
        {
            Name.text = currentItem.NameRu;
        }
        else
        {
            Name.text = currentItem.NameEn;
        }
    }

    /// <summary>
    /// Depends on Init having run, because currentItem is set only there.
    /// </summary>
    public void ClickItem()
    {
        if (Application.systemLanguage == SystemLanguage.Russian)
        {
            ControllerEncyclopedia.inst.AllDescription.text = currentItem.DescriptionRu;
        }
        else
        {
            ControllerEncyclopedia.inst.AllDescription.text = currentItem.DescriptionEn;
        }
    }
}
