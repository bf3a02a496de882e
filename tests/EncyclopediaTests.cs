/*
 * Opens the encyclopedia from the menu, checks that Content holds four entries in order with their
 * TextMeshPro names and Image sprites, and checks that clicking an entry puts its description in
 * AllDescription.
 */
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class EncyclopediaTests
{
    [Fact]
    public void EntriesAreBuiltInOrderAndAClickShowsThatDescription()
    {
        Play.Start();
        Play.Do("click EncyclopedyBtn", "wait 1");
        Assert.Equal("EncyclopediaScene", Application.loadedLevelName);

        Transform content = GameObject.Find("Content").transform;
        Assert.Equal(4, content.childCount);
        // Each entry's name is read from the first TextMeshProUGUI found on that child or below
        // it.
        string[] names = Enumerable.Range(0, 4).Select(i => content.GetChild(i).gameObject.GetComponentInChildren<TextMeshProUGUI>().text).ToArray();
        Assert.Equal(new[] { "Sun", "Moon", "Comet", "Galaxy" }, names);
        Assert.Equal("CometIcon", content.GetChild(2).gameObject.GetComponentInChildren<Image>().sprite.name);

        Play.Do("click Moon");
        Assert.Equal("Earth's only natural satellite.", Play.Get<TextMeshProUGUI>("AllDescription").text);
        Play.Do("click Galaxy");
        Assert.Equal("Billions of stars held together by gravity.", Play.Get<TextMeshProUGUI>("AllDescription").text);
    }
}
