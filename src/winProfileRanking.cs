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

        ArrayList Param = (ArrayList)D[0];

        string FST = (string)Param[0];
        string SND = (string)Param[1];
        int TTN = (int)Param[2];
        int MyPos = (int)Param[3];
        int MyScore = (int)Param[4];
        string MyName = (string)Param[5];
        int MyUid = (int)Param[6];

        LocalButton.setText(TranslateIT("RankingLocal") + "(" + SND + ")");

        GlobalButton.selected = FST == "Global";
        LocalButton.selected = FST == "Local";

        

        if (Player != null)
            Player.Set(MyPos, MyScore, MyName,MyUid);

        if (TimeToNextUpdate != null)
            TimeToNextUpdate.set(TTN);

        
        for (int i = 1; i < D.Count; i++)
        {

            ArrayList d = (ArrayList)D[i];
            int Pos = (int)d[0];
            int UID = (int)d[1];
            string NAME = (string)d[2];
            int SCORE = (int)d[3];

            bool IsMe = GameData.isMyUID(UID);

            var T = Instantiate(ItemPrefab, Content);
            T.Set(Pos, SCORE, NAME, UID);
            T.gameObject.SetActive(true);

        }


        ShowLoading(false);

    }

    void Send(string T)
    {
        CleanContent();
        ShowLoading(true);
        lastSend = T;
        mServer.Send("ProfileRanking", T, null, null, null);
    }

    public void FillTest()
    {
        for (int i = 0; i < 10; i++)
        {
            int P = i + 1;
            bool IsMe = P == 3;

            var T = Instantiate(ItemPrefab, Content);
            T.Name.text = "GenName" + P;
            T.Position.text = P + ".";

            foreach (Transform t in T.isMe)
            {
                t.gameObject.SetActive(IsMe);
            }
            if (T.PlaceColors.Length >= P)
            {
                T.PlaceIcon.color = T.PlaceColors[i];
                T.Position.color = T.PlaceColors[i];
            }
            else
            {
                T.PlaceIcon.gameObject.SetActive(false);
            }

            T.gameObject.SetActive(true);

        }
    }

}
