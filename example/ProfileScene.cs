// The hideout's profile view: its pages (overview, achievements, quests, portraits, stats, history, ranking) and their item prefabs.
using System;
using System.Collections.Generic;
using AreaUI;
using Talteno.UI;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public static partial class HideoutScene
{
    /// <summary>
    /// ProfileButton opens ProfileView; its Profile&lt;Page&gt;Button opens that page and closes the others.
    /// Text objects of the stats window and the history rows are named like the server's keys.
    /// </summary>
    static partial void AddProfile(Transform canvas)
    {
        // Registers two sprites per CharacterAssetBundleEnum name: the full image under the name
        // itself, and the icon under Icon plus the lower-cased name. A name Ab gives
        // Images/Characters/Ab and Images/Characters/Iconab.
        foreach (string model in Enum.GetNames(typeof(CharacterAssetBundleEnum)))
        {
            Host.RegisterResource("Images/Characters/" + model, new Sprite { name = model });
            Host.RegisterResource("Images/Characters/Icon" + model.ToLower(), new Sprite { name = "Icon" + model.ToLower() });
        }
        // The view starts inactive. ProfileButton, a direct child of the canvas, is its menu
        // button, and the view is added to Views.
        var view = StartScene.Child("ProfileView", canvas.gameObject, false).AddComponent<View>();
        view.section = UISection.Profile;
        view.menuButton = StartScene.Add<Button>("ProfileButton", canvas);
        Views.Add(view);
        GameObject v = view.gameObject;
        // Every page button's listener reads this list when clicked, so it sees all seven pages,
        // including those added after its own.
        var pages = new List<UIOpenableElement>();
        T Page<T>(string name) where T : UIOpenableElement
        {
            var page = StartScene.Child("Profile" + name, v, false).AddComponent<T>();
            pages.Add(page);
            // The button hangs under the view, not under the page, so it stays active and findable
            // by name while its page is closed.
            StartScene.Add<Button>("Profile" + name + "Button", view).onClick.AddListener(() =>
            {
                // Other opened pages close first, then this one opens. A click on the page that is
                // already open still calls Open.
                foreach (UIOpenableElement p in pages) if (p != page && p.isOpened) p.Close(true);
                page.Open();
            });
            return page;
        }

        var overview = Page<ProfileOverviewTab>("Overview");
        // The four titles become options 0 to 3 in this order, and the dropdown is put into the
        // tab's non-public titleDropDown field by reflection.
        var titles = StartScene.Add<TMP_Dropdown>("TitleDropdown", overview);
        foreach (string t in new[] { "Newcomer", "Brawler", "Champion", "Legend" }) titles.options.Add(new TMP_Dropdown.OptionData { text = t });
        StartScene.SetField(overview, "titleDropDown", titles);

        var achievements = Page<ProfileAchievementsTab>("Achievements");
        // Row texts are named from the field names: AchievementRowDescription,
        // AchievementRowPoints and AchievementRowReward.
        var row = Prefab<AchievementEntity>("AchievementRow", "descriptionTextField", "pointsTextField", "rewardTextField");
        StartScene.SetField(row, "backgroundImage", StartScene.Add<Image>("AchievementRowBackground", row));
        StartScene.SetField(achievements, "achivementPrefab", row);
        // Each list, current and completed, gets a selector tab with an inactive Selected child
        // and a ScrollRect with its own Content child.
        StartScene.SetField(achievements, "achievementsSelector", Tab("AchievementsCurrentTab", achievements));
        StartScene.SetField(achievements, "completedSelector", Tab("AchievementsCompletedTab", achievements));
        StartScene.SetField(achievements, "achivementsScrollRect", List("AchievementsCurrentList", achievements));
        StartScene.SetField(achievements, "completedScrollRect", List("AchievementsCompletedList", achievements));

        var quests = Page<ProfileQuestsTab>("Quests");
        var quest = Prefab<QuestEntity>("QuestRow", "descriptionTextField", "rewardTextField");
        StartScene.SetField(quest, "backgroundImage", StartScene.Add<Image>("QuestRowBackground", quest));
        StartScene.SetField(quests, "questPrefab", quest);
        // Quests use a single active container transform instead of scroll lists.
        StartScene.SetField(quests, "questContainer", StartScene.Child("QuestsList", quests.gameObject).transform);

        var portraits = Page<ProfilePortraitsTab>("Portraits");
        // Built unparented like Prefab's rows, but it carries two images instead of texts.
        var portrait = new GameObject("Portrait", typeof(RectTransform)).AddComponent<PortraitEnity>();
        StartScene.SetField(portrait, "image", StartScene.Add<Image>("PortraitImage", portrait));
        StartScene.SetField(portrait, "border", StartScene.Add<Image>("PortraitBorder", portrait));
        StartScene.SetField(portraits, "portraitEnity", Host.Prefab(portrait));
        StartScene.SetField(portraits, "avatarsSelector", Tab("PortraitsAvatarsTab", portraits));
        StartScene.SetField(portraits, "emotesSelector", Tab("PortraitsEmotesTab", portraits));
        StartScene.SetField(portraits, "avatarsScrollRect", List("PortraitsAvatarsList", portraits));
        StartScene.SetField(portraits, "emotesScrollRect", List("PortraitsEmotesList", portraits));

        var stats = Page<winProfileStats>("Stats");
        stats.Icon = StartScene.Add<Image>("FavouriteIcon", stats);
        // One text per server key, each a direct child of the stats page and named exactly as the
        // key.
        foreach (string key in new[] { "Nick", "Favourite", "play_time", "Matches", "Wins", "Losses", "Draws", "Kills", "Deaths", "Score" })
            StartScene.Add<TextMeshProUGUI>(key, stats);
        // The loading objects of the stats, history and ranking pages all start inactive.
        stats.Loading = StartScene.Child("ProfileStatsLoading", stats.gameObject, false).transform;

        var history = Page<winProfileHistory>("History");
        history.Content = StartScene.Child("ProfileHistoryRows", history.gameObject).transform;
        // The row prefab sits inactive inside the rows container itself, with one text per history
        // key.
        history.ItemPrefab = StartScene.Child("ProfileHistoryRow", history.Content.gameObject, false).AddComponent<ProfileHistoryItem>();
        foreach (string key in new[] { "Date", "Map", "Mode", "Result", "Kills", "Deaths", "Score" })
            StartScene.Add<TextMeshProUGUI>(key, history.ItemPrefab);
        history.Loading = StartScene.Child("ProfileHistoryLoading", history.gameObject, false).transform;

        var ranking = Page<winProfileRanking>("Ranking");
        ranking.GlobalButton = RankingButton("RankingGlobalButton", ranking);
        ranking.LocalButton = RankingButton("RankingLocalButton", ranking);
        ranking.TimeToNextUpdate = StartScene.Child("RankingNextUpdate", ranking.gameObject).AddComponent<TimeLeftCounter>();
        // The counter and the text it writes to share one object.
        ranking.TimeToNextUpdate.text = ranking.TimeToNextUpdate.gameObject.AddComponent<TextMeshProUGUI>();
        // The player's own row is active, while the row prefab under RankingRows is inactive.
        ranking.Player = RankingItem("RankingPlayer", ranking.gameObject, true);
        ranking.Content = StartScene.Child("RankingRows", ranking.gameObject).transform;
        ranking.ItemPrefab = RankingItem("RankingRow", ranking.Content.gameObject, false);
        ranking.Loading = StartScene.Child("ProfileRankingLoading", ranking.gameObject, false).transform;
    }

    /// <summary>A prefab of T whose text fields ("pointsTextField") are children named name + "Points".</summary>
    static T Prefab<T>(string name, params string[] textFields) where T : Component
    {
        // The object is made outside any parent. Once its texts are set, it is handed to
        // Host.Prefab, and that call's result is returned.
        var item = new GameObject(name, typeof(RectTransform)).AddComponent<T>();
        foreach (string f in textFields)
            StartScene.SetField(item, f, StartScene.Add<TextMeshProUGUI>(name + char.ToUpper(f[0]) + f[1..^9], item));
        return Host.Prefab(item);
    }

    static SelectableTab Tab(string name, Component parent)
    {
        // A selectable tab whose highlight is an inactive child named name plus Selected.
        var tab = StartScene.Add<SelectableTab>(name, parent);
        tab.highlight = StartScene.Child(name + "Selected", tab.gameObject, false);
        return tab;
    }

    static ScrollRect List(string name, Component parent)
    {
        var list = StartScene.Add<ScrollRect>(name, parent);
        // The cast holds because Child always makes objects with a RectTransform.
        list.content = (RectTransform)StartScene.Child(name + "Content", list.gameObject).transform;
        return list;
    }

    static SelectableButton RankingButton(string name, Component parent)
    {
        // Like Tab, but the button also carries its own label text on its object.
        var button = StartScene.Add<SelectableButton>(name, parent);
        button.label = button.gameObject.AddComponent<TextMeshProUGUI>();
        button.highlight = StartScene.Child(name + "Selected", button.gameObject, false);
        return button;
    }

    /// <summary>Position, Name and Score texts, the place icon (gold, silver, bronze) and the "me" marker.</summary>
    static ProfileRankingItem RankingItem(string name, GameObject parent, bool active)
    {
        var item = StartScene.Child(name, parent, active).AddComponent<ProfileRankingItem>();
        item.Position = StartScene.Add<TextMeshProUGUI>(name + "Position", item);
        item.Name = StartScene.Add<TextMeshProUGUI>(name + "Name", item);
        item.Score = StartScene.Add<TextMeshProUGUI>(name + "Score", item);
        item.PlaceIcon = StartScene.Add<Image>(name + "PlaceIcon", item);
        // Gold, silver and bronze in that order, as RGB with full alpha.
        item.PlaceColors = new[] { new Color(1f, 0.84f, 0f), new Color(0.75f, 0.75f, 0.75f), new Color(0.8f, 0.5f, 0.2f) };
        // isMe is an active child that holds an inactive object named name plus Me.
        item.isMe = StartScene.Child(name + "IsMe", item.gameObject).transform;
        StartScene.Child(name + "Me", item.isMe.gameObject, false);
        return item;
    }
}
