/*
 * Builds the encyclopedia scene: the shared game UI, a canvas with a Content area and a
 * description text, one inactive entry template and an EncyclopediaItem asset for each row of
 * items. The template is handed to the controller as rootPrefs, along with the item array.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using static Build;

/// <summary>Scene 2, "EncyclopediaScene": one entry per item, a click shows its description.</summary>
static class EncyclopediaScene
{
    /// <summary>Name (en, ru), description (en, ru).</summary>
    static readonly string[,] items =
    {
        { "Sun", "Солнце", "The star at the centre of the solar system.", "Звезда в центре Солнечной системы." },
        { "Moon", "Луна", "Earth's only natural satellite.", "Единственный естественный спутник Земли." },
        { "Comet", "Комета", "A ball of ice and dust with a long tail.", "Глыба льда и пыли с длинным хвостом." },
        { "Galaxy", "Галактика", "Billions of stars held together by gravity.", "Миллиарды звёзд, связанных тяготением." },
    };

    public static void Build()
    {
        GameUi.Build();
        Transform canvas = Ui("EncyclopediaCanvas", null).transform;
        var controller = Obj("ControllerEncyclopedia").AddComponent<ControllerEncyclopedia>();
        controller.Content = Ui("Content", canvas, -300, 0);
        controller.AllDescription = Tmp("AllDescription", canvas, 200, 0);

        // The entry stays inactive; its button calls ClickItem on its own ItemsPrefabs.
        GameObject entry = Inactive(Ui("Entry", canvas));
        var prefab = entry.AddComponent<ItemsPrefabs>();
        prefab.Icon = Ui("Icon", entry.transform, -50).AddComponent<Image>();
        prefab.Name = Tmp("Name", entry.transform, 50);
        entry.AddComponent<Button>().onClick.AddListener(prefab.ClickItem);
        controller.rootPrefs = entry;

        // The array length follows the table's row count, so adding a row needs no other change
        // here.
        controller.AllItem = new EncyclopediaItem[items.GetLength(0)];
        for (int i = 0; i < controller.AllItem.Length; i++)
        {
            var item = ScriptableObject.CreateInstance<EncyclopediaItem>();
            // The asset name and NameEn both come from column 0.
            item.name = items[i, 0];
            item.NameEn = items[i, 0];
            item.NameRu = items[i, 1];
            item.DescriptionEn = items[i, 2];
            item.DescriptionRu = items[i, 3];
            // Icons are named after the English name, for example "SunIcon".
            item.ItemIcon = Sprite(items[i, 0] + "Icon");
            controller.AllItem[i] = item;
        }
    }
}
