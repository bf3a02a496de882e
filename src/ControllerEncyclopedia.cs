/*
 * Fills the encyclopedia list. It creates one active rootPrefs copy under Content for each asset
 * in AllItem and initializes it through ItemsPrefabs. The static inst lets each item write its
 * description into AllDescription when clicked.
 */
using UnityEngine;
using TMPro;

public class ControllerEncyclopedia : MonoBehaviour
{
    public static ControllerEncyclopedia inst;

    public EncyclopediaItem[] AllItem;

    public GameObject rootPrefs;
    public GameObject ItemsPrefabs;

    public GameObject Content;

    public TextMeshProUGUI AllDescription;


    private void Awake()
    {
        inst = this;
    }
    
    // Start is called before the first frame update
    void Start()
    {
        for (int i = 0; i < AllItem.Length; i++)
        {
            GameObject Root = Instantiate(rootPrefs, Content.transform);

            Root.SetActive(true);

            Root.GetComponent<ItemsPrefabs>().Init(AllItem[i]);
        }
    }
}
