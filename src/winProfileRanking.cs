/*
 * Shows the global or local leaderboard. Opening requests Global; each button requests the type
 * stored in its s1, and when TimeToNextUpdate runs out the last requested type is fetched again.
 * Every request goes through Send, which clears the list, shows loading and records the type in
 * lastSend; SetFrom then rebuilds the list from the reply on the main thread.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using System.Collections;
using UnityToolbag;

public class winProfileRanking : WIN<winProfileRanking>
{
    string lastSend = "Global";
    public ProfileRankingItem ItemPrefab;
    public TimeLeftCounter TimeToNextUpdate;
    public SelectableButton GlobalButton;
    public SelectableButton LocalButton;
    public ProfileRankingItem Player;

    protected override void onFirstOpening()
    {
        Logger.Log("winProfileStats onFirstOpening");

        // Hidden so CleanContent leaves it if it sits under Content, and so clones start inactive
        // until switched on.
        ItemPrefab.gameObject.SetActive(false);

        ShowLoading(false);

        GlobalButton.setText(TranslateIT("RankingGlobal"));
        LocalButton.setText(TranslateIT("RankingLocal"));
        GlobalButton.s1 = "Global";
        LocalButton.s1 = "Local";
        GlobalButton.OnClick += OnClick;
        LocalButton.OnClick += OnClick;

        TimeToNextUpdate.OnComplete += SendLastSend;
    }

    private void SendLastSend()
    {
        Send(lastSend);
    }

    protected override void onClosed()
    {
        CleanContent();
    }

    private void OnClick(SelectableButton sb)
    {
        Send(sb.s1);
    }

    protected override void onStartOpening()
    {
        Logger.Log("winProfileStats OnStartOpening");

        Send("Global");
    }
    static public void SetFromCom(ArrayList d)
    {
        Dispatcher.InvokeAsync(() => 
        {
            Instance.SetFrom(d);
        });
    }

    public void SetFrom(ArrayList D)
    {
        CleanContent();

        // D[0] is the header [ranking type, country name, seconds to next update, own position,
        // own score, own name, own uid]; every later element is one row.
        ArrayList header = (ArrayList)D[0];

        string rankingType = (string)header[0];
        string countryName = (string)header[1];
        int secondsToNextUpdate = (int)header[2];
        int MyPos = (int)header[3];
        int MyScore = (int)header[4];
        string MyName = (string)header[5];
        int MyUid = (int)header[6];

        LocalButton.setText(TranslateIT("RankingLocal") + "(" + countryName + ")");

        // Selection follows the type named in the reply, not the button clicked; a value other
        // than Global or Local deselects both.
        GlobalButton.selected = rankingType == "Global";
        LocalButton.selected = rankingType == "Local";

        

        if (Player != null)
            Player.Set(MyPos, MyScore, MyName,MyUid);

        if (TimeToNextUpdate != null)
            TimeToNextUpdate.set(secondsToNextUpdate);

        
        // Starts at 1 because D[0] is the header; each row is [position, uid, name, score], while
        // Set takes score second.
        for (int i = 1; i < D.Count; i++)
        {

            ArrayList row = (ArrayList)D[i];
            int Pos = (int)row[0];
            int UID = (int)row[1];
            string NAME = (string)row[2];
            int SCORE = (int)row[3];

            var item = Instantiate(ItemPrefab, Content);
            item.Set(Pos, SCORE, NAME, UID);
            item.gameObject.SetActive(true);

        }


        ShowLoading(false);

    }

    void Send(string rankingType)
    {
        CleanContent();
        ShowLoading(true);
        lastSend = rankingType;
        mServer.Send("ProfileRanking", rankingType, null, null, null);
    }

    /// <summary>
    /// Fills ten sample rows named GenName1 to GenName10, the third marked as the player. Place i +
    /// 1 uses PlaceColors[i] when the array is that long, else hides the icon; with three colours,
    /// places 1 to 3 are coloured and 4 to 10 lose the icon.
    /// </summary>
    public void FillTest()
    {
        for (int i = 0; i < 10; i++)
        {
            int place = i + 1;
            bool IsMe = place == 3;

            var item = Instantiate(ItemPrefab, Content);
            item.Name.text = "GenName" + place;
            item.Position.text = place + ".";

            foreach (Transform t in item.isMe)
            {
                t.gameObject.SetActive(IsMe);
            }
            if (item.PlaceColors.Length >= place)
            {
                item.PlaceIcon.color = item.PlaceColors[i];
                item.Position.color = item.PlaceColors[i];
            }
            else
            {
                item.PlaceIcon.gameObject.SetActive(false);
            }

            item.gameObject.SetActive(true);

        }
    }

}
