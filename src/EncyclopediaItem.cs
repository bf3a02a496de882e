/*
 * Asset that holds the Russian and English names, the descriptions and the icon for one
 * encyclopedia entry.
 */
using UnityEngine;
[CreateAssetMenu(menuName = "Encyclopedia Item")]
public class EncyclopediaItem : ScriptableObject
{
    public string NameRu;
    public string NameEn;

    public Sprite ItemIcon;

    [Multiline(10)]
    public string DescriptionRu;
    [Multiline(10)]
    public string DescriptionEn;
}
