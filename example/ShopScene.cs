// The shop of the hideout scene: the token packs of the store and the sets sold for tokens, built in code for the engine stand-in.
using AreaUI;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public static partial class HideoutScene
{
    /// <summary>
    /// The shop view with its two pages, each a WIN with a Content (holding the item template, hidden at the
    /// first opening) and a Loading object, and the lobby's two ShopOpeners. ShopCategories names no sets page:
    /// the sets window takes the first, Boosters.
    /// </summary>
    static partial void AddShop(Transform canvas)
    {
        var view = StartScene.Child("ShopView", canvas.gameObject, false).AddComponent<View>();
        view.section = UISection.Shop;
        Views.Add(view);

        var sets = StartScene.Child("ShopSetsWindow", view.gameObject, false).AddComponent<winShopSets>();
        sets.Content = StartScene.Child("SetsContent", sets.gameObject).transform;
        sets.Loading = StartScene.Child("SetsLoading", sets.gameObject, false).transform;
        sets.TimeLeft = StartScene.Add<TimeLeftCounter>("SetsTimeLeft", sets);
        sets.TimeLeft.text = sets.TimeLeft.gameObject.AddComponent<TextMeshProUGUI>();
        sets.ItemPrefab = Item<SetShopButton>("SetItem", sets.Content);
        sets.ItemPrefab.icon = StartScene.Add<Image>("SetIcon", sets.ItemPrefab);
        sets.ItemPrefab.colorImages = new[] { StartScene.Add<Image>("SetColor1", sets.ItemPrefab), StartScene.Add<Image>("SetColor2", sets.ItemPrefab) };

        var tokens = StartScene.Child("ShopTokensWindow", view.gameObject, false).AddComponent<winShopTokens>();
        tokens.Content = StartScene.Child("TokensContent", tokens.gameObject).transform;
        tokens.Loading = StartScene.Child("TokensLoading", tokens.gameObject, false).transform;
        tokens.TokensItemPrefab = Item<ShopButton>("TokensItem", tokens.Content);
        ShopWindows.Add(sets);
        ShopWindows.Add(tokens);

        StartScene.Child("SetsShopOpener", canvas.gameObject).AddComponent<ShopOpener>().openCategory = ShopCategories.Boosters;
        StartScene.Child("TokensShopOpener", canvas.gameObject).AddComponent<ShopOpener>().openCategory = ShopCategories.Tokens;
        // The icons the client ships for the server's sets (Resources/Images/Characters/<set id>).
        foreach (string set in new[] { "ninja_red", "wrestler_gold", "wrestler_blue" })
            Host.RegisterResource("Images/Characters/" + set, new Sprite { name = set });
    }

    static T Item<T>(string name, Transform content) where T : ShopButton
    {
        var item = StartScene.Child(name, content.gameObject).AddComponent<T>();
        item.Name = StartScene.Add<TextMeshProUGUI>("ItemName", item);
        item.Price = StartScene.Add<TextMeshProUGUI>("ItemPrice", item);
        item.Amount = StartScene.Add<TextMeshProUGUI>("ItemAmount", item);
        return item;
    }
}
