/*
 * Fills in the result screen each time it is re-enabled after a game, and handles its buttons.
 * OnEnable clears every item's use flag and skips scoring on its first enable. On later enables it
 * shows the score or time, converts it to coins through ResultCoin, bumps the daily and review
 * counters and may show a review prompt. The ranking button fetches ranking data and shows the
 * ranking view; the share button captures a screenshot and passes it to SocialConnector.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UserDatas;
using RankingAPI;
using SocialConnector;
using System.IO;
public class GameResult : MonoBehaviour
{
    // Start is called before the first frame update

    //スコアUIとコインUI
    public Text _score = null;
    public Text _coin = null;
    public Text _totalText = null;


    public RankingMgr _rankingView;                                 //ランキング用のランキングマネージャ

    public bool _initFlg = false;
    bool _fastboot;                                                 // 繰り返し起動防止        

    private float _scoreCoinPre = 0.05f;                   //コイン変換用定数（一命数上がれば0.5コイン分変換）
    private float _timeCoinPre = 2.5f;                     //コイン変換用定数（一秒あがれば2.5コイン分変換）
    
    public static int _coinForMovie = 0;
    public static bool _onViewreward = false;


    public Button _sharButton;                  //シェアボタン
    public Button _rewardButton;                  //リワードボタン
    public GameObject _reviewPopUp;                  //レビューポップアップ

  
    void Start()
    {



        
    }

    // Update is called once per frame
    void Update()
    {
        if (!_onViewreward)
        {
            _rewardButton.interactable = true;
        }
        else
        {
            _rewardButton.interactable = false;
        }
    }
    private void OnEnable()             // ゲーム画面起動時
    {
        _sharButton.interactable = true;
        _onViewreward = false;


        // Every item's UseFlg is cleared on each enable, the first included, and the changed entry
        // is assigned back into GameItem.
        for (int i = 0; i <= UserData.GameItem.Count - 1; i++)    // アイテムのactiveを初期化
        {
            if (UserData.GameItem[i].UseFlg == true)
            {
                ITEMS items = UserData.GameItem[i];
                items.UseFlg = false;
                UserData.GameItem[i] = items;
            }

        }

        // The first enable only sets _fastboot, so results are computed from the second enable on.
        if (_fastboot == false)
        {
            _fastboot = true;
        }
        else
        {

            // スコアからコインを取得する
            if (SystemMan.gameID == (int)GAMEMODE.ONSHOTSGAME)
            {
                _score.text = SystemMan.scoreCount.ToString();
                // ONSHOTSGAME rewards score, and other games reward time. A score of 1234 gives
                // 61.7, rounded to 62 coins; 12.34 seconds gives 30.85, rounded to 31. ResultCoin
                // repeats the same formulas to credit the coins.
                _coin.text = (Mathf.RoundToInt(SystemMan.scoreCount * _scoreCoinPre)).ToString();
            }
            else
            {
                _score.text = SystemMan.timeCount.ToString("f2");
                _coin.text = (Mathf.RoundToInt(SystemMan.timeCount * _timeCoinPre)).ToString();
            }


            //コイン結果保存
            ResultCoin();
            Debug.Log("in");




            // GameMan.SetTitleTap reads DailyGameCount to decide when to show an interstitial, so
            // this increment shifts that schedule.
            UserData.SetDGCount(UserData.DailyGameCount + 1);            // デイリー合計ゲーム回数をインクリメント
            UserData.SetCountForReview(UserData.CountForReview + 1);     // レビュー用合計ゲームカウント

            var user = new UserData();
            user.InitStatus();



            // The review pop-up appears every 10th game, at 10, 20, 30 and so on, while
            // ReviewStatus is false.
            if (UserData.CountForReview % 10 == 0 && !UserData.ReviewStatus)        // 規定回数ごと
            {
                _reviewPopUp.SetActive(true);
            }
        }
    }

    //コインの数を計算して挿入するメソッド
    public void ResultCoin()
    {
        

        int getCoin;

        //リザルトの計算
        if (SystemMan.gameID == (int)GAMEMODE.ONSHOTSGAME)
        {
            Debug.Log("Score");
            getCoin = Mathf.RoundToInt(SystemMan.scoreCount * _scoreCoinPre);
            Debug.Log("GetCoin" + getCoin);
        }
        else
        {
            Debug.Log("Tiem");

            getCoin = Mathf.RoundToInt(SystemMan.timeCount * _timeCoinPre);
            Debug.Log("GetCoin" + getCoin);

        }


        // The award is also kept in the static _coinForMovie and added to the saved total before
        // the total label is refreshed.
        _coinForMovie = getCoin;
        UserData.SetCoin(getCoin + UserData.Coin);

        //トータルコインにいれる
        _totalText.text = UserData.Coin.ToString("N0");
    }
    public void OnRainking()                                        // ランキングボタン押下時
    {
        // Ranking data is requested only on the first press; later presses just reopen the view.
        if (!_initFlg)                // 初回ランキングだけランキング表示時にメニューとして使う

        {


            InitRankingView();
            _initFlg = true;
        }

        StartCoroutine(ViewSet());


    }
    IEnumerator ViewSet()
    {
        // The view is filled and shown after this half-second wait, and its left and right buttons
        // are hidden.
        yield return new WaitForSeconds(0.5f);            // 適当なフレーム分待ってからのほうが描画しやすい　0.5秒

        // Async付きのメソッドを用いていれば有効化中に参照を持たなくても問題ないようにしておく

        _rankingView.SetViewStatus(SystemMan.gameID, GameCenterMgr._gameData[SystemMan.gameID].Name);
        _rankingView.gameObject.SetActive(true);
        _rankingView._lightButton.gameObject.SetActive(false);
        _rankingView._RihgtButton.gameObject.SetActive(false);


        yield break;
    }

    public void InitRankingView()
    {
        UserData.MyRank.Clear();          // 独自で保持してるユーザのランキング情報をクリアする
        switch (SystemMan.gameID)
        {

            case (int)GAMEMODE.ONSHOTSGAME:
                RankingApi.GetOneShotScoreRanking();                // リストクリアは内部でやってるようだ
                break;
            case (int)GAMEMODE.DOGEGAME:

                RankingApi.GetDogeScoreRanking();
                break;
            case (int)GAMEMODE.HIGHSPEEDGAME:
                RankingApi.GetHighSpeedScoreRanking();
                break;
        }
        RankingApi.GetMyRank(GameCenterMgr._gameList.Count, (GAMEMODE)SystemMan.gameID);

    }
    public void OnClickShare()              // ツイート
    {

        StartCoroutine(Share());

    }

    public IEnumerator Share()
    {
        string imgPath = Application.persistentDataPath + "/image.png";
        // The old image is deleted first so the polling loop waits for the new capture instead of
        // finding the previous file; the capture is written after the frame renders, so the loop
        // yields one frame at a time.
        File.Delete(imgPath);

        ScreenCapture.CaptureScreenshot("image.png");

        

        while (true)
        {
            if(File.Exists(imgPath))
            {
                break;
            }
            yield return null;
        }


            string tweetText = TextLanguage.SHAREPR;
        string tweetURL = "http://share.example/app";

        SocialConnector.SocialConnector.Share(tweetText, tweetURL, imgPath);

    }
}
