/*
 * Builds and runs the game-select screen. On Start it clears the static lists, reloads user data
 * and counts this visit toward the review prompt. It then fills a table of five GameData entries
 * and creates one GameHousing tile per entry, plus ranking views for the first two, and requests
 * ranking data. Update refreshes the tiles' lock and sale marks each frame, and refreshes the name
 * and coin labels while the name window or store is closed. A tile press goes through OnGame to
 * PopUp, which either buys the game or calls OnLoading to store the game id and load the play
 * scene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UserDatas;
using UnityEngine.UI;
using SceneLoadManager;
using System;
using RankingAPI;

//GameCenter全てを管理するクラス
public class GameCenterMgr : MonoBehaviour
{
    [SerializeField]
    private Canvas _canvas;
    [SerializeField]
    private GameObject _instanvePoint; //生成位置
    [SerializeField]
    private GameObject _kyotai; //生成位置
    [SerializeField]
    private LoadCanvasManager _loding;
    public GameObject _InputName;
    [SerializeField]
    private PopUp _popUp;               //ポップアップオブジェクト

    /// <summary>
    /// Static, so it outlives a scene reload; OptionMgr reloads this scene after a language change,
    /// which is why Start clears it before refilling.
    /// </summary>
    public static List<GameData> _gameData = new List<GameData>();      //ゲームデータ配列

    [SerializeField]
    private GameObject _OptionPop;    //オーバーレイ

    [SerializeField]
    private StoreManager _storeManager;     //ストアマネージャー

    [HideInInspector]
    public static UserData _userData = new UserData();       //ユーザーデータ

    //ゲームリスト
    public static List<GameObject> _gameList = new List<GameObject>();

    [SerializeField]
    private GameObject _instansRankingPoint;

    public List<GameObject> _rankingView = new List<GameObject>();

    public Text _coinText;
    public Text _nameText;

    public TopRankInfo _topRankInfo;

    public GameObject _reviewPopUp;
    /// <summary>
    /// Set to true only by InputName, and only when the name window stays hidden; the review prompt
    /// in Start needs it.
    /// </summary>
    public static bool _reviewFlag;

    void Start()
    {
        UserData.InGame = false;

        // Runs before the review check at the end of Start, because it decides _reviewFlag.
        InputName();

        // Without these two clears, each reload of the scene would append another five entries and
        // tiles to the static lists.
        _gameData.Clear();
        _gameList.Clear();

        //ユーザーデータ初期化
        _userData.InitStatus();

        // Adds one to the review count on every start of this scene; the check at the end of Start
        // uses it.
        UserData.SetCountForReview(UserData.CountForReview+1);

        // Runs before InitDataBase, which reads TextLanguage strings for the game names and
        // descriptions.
        TextLanguage.LanguageTextList();

        //ゲームのデータベースを作る
        InitDataBase();
        _popUp.gameObject.SetActive(false);

        //静的リストのゲームデータでオブジェクトを参照しているため、ゲームデータ作成後にオブジェクトを作る

        //トップのランキング情報
        StartCoroutine(OnSetTopRank());

        //ゲームデータ配列分繰り返し、
        for (int i = 0; i < _gameData.Count; i++)
        {
            //ゲームインステータスオブジェクト作成
            GameObject instance = Instantiate(_kyotai);
            // For id 0, GetFlg is the constructor's argument 1; for other ids it is the saved
            // flag, so an unlocked game shows as unlocked here.
            instance.GetComponent<GameHousing>().SetStatus(_gameData[i].Id, _gameData[i].Name, _gameData[i].Disp, _gameData[i].GetFlg, _gameData[i].UnlockMoney);
            instance.transform.SetParent(_instanvePoint.transform, false);

            //そのオブジェクトをリストに追加
            _gameList.Add(instance);
        }

        // With five tiles this makes 5 - 3 = 2 views, for indices 0 and 1; i also indexes
        // _gameData for the title, so OnRankingView only accepts 0 or 1.
        for (int i = 0; i < _gameList.Count-3; i++)
        {
            //ランキング表示オブジェクト作成
            GameObject instance = (GameObject)Instantiate(Resources.Load("Prefabs/GameCenter/GameRankingView"));
            instance.GetComponent<RankingMgr>().FindObj();
            instance.GetComponent<RankingMgr>().SetViewStatus(i,_gameData[i].Name);
            instance.transform.SetParent(_instansRankingPoint.transform, false);

            _rankingView.Add(instance);
        }
        // Runs after the views exist; it starts the ranking requests and rebuilds MyRank.
        InitRankingView();
        

        // "N0" adds group separators, so 100000 shows as "100,000" in an English culture.
        _coinText.text = UserData.Coin.ToString("N0");

        //レビューフラグ
        if(UserData.CountForReview%10 == 0 && !UserData.ReviewStatus && _reviewFlag)
        {
            _reviewPopUp.SetActive(true);
        }


    }
    /// <summary>
    /// ゲームデータベース初期化
    /// </summary>
    public static void InitDataBase()
    { 
        //★ゲームステータスのデータベースを作る
        _gameData.Add(new GameData(
            0, TextLanguage.ONESHOTSTG, 
            TextLanguage.ONESHOTSTGDISCRIPTION, 1, 0)
            );
        // Game 1 costs 100000 coins; its flag argument 0 is ignored, because the GameData
        // constructor loads the saved flag for every id other than 0.
        _gameData.Add(new GameData(
            1, TextLanguage.AVOIDSTG,
            TextLanguage.AVOIDSTGDISCRIPTION, 0, 100000)
            );
        // Placeholder entries with ids 2 to 4. They have no price, and StatusUpdate disables their
        // buttons by position.
        _gameData.Add(new GameData(2, "Coming Soon...", string.Empty, 0,0));
        _gameData.Add(new GameData(3, "Coming Soon...", string.Empty, 0,0));
        _gameData.Add(new GameData(4, "Coming Soon...", string.Empty, 0, 0));
    }

    /// <summary>
    /// Both checks run every frame. InitStatus is therefore called each frame while its condition
    /// holds, which keeps the labels in step with saved data after the name window or store closes.
    /// </summary>
    void Update()
    {
        //ゲーム一覧の表示状態を更新
        StatusUpdate();

        //名前入力ウィンドウが閉じていたら実行
        if (!_InputName.activeSelf)
        {
            //ユーザーステータスの初期化
            _userData.InitStatus();
            _nameText.text = _userData.UserName;
        }

        //ストアオブジェクトが閉じていたら実行
        if (_storeManager.gameObject.activeSelf == false)
        {
            //コイン再更新
            _userData.InitStatus();
            _coinText.text = UserData.Coin.ToString("N0");
        }
    }

    /// <summary>
    /// ゲーム一覧の表示状態を更新する
    /// </summary>
    public void StatusUpdate()
    {
        // Owned tiles (flag 1) hide both marks. Unowned tiles at positions 0 and 1 hide only the
        // sale label and keep the lock from SetStatus. Any other tile reaches the last branch,
        // where the lock is hidden and the button is disabled. For example, an unowned game 1
        // keeps its lock, while slot 3 becomes an inert "Coming Soon..." tile.
        for (int i = 0; i < _gameList.Count; i++)
        {
            if (_gameList[i].GetComponent<GameHousing>()._getFlg == 1)
            {
                _gameList[i].GetComponent<GameHousing>()._nowSale.gameObject.SetActive(false);
                _gameList[i].GetComponent<GameHousing>()._lockImage.gameObject.SetActive(false);
            }
            else if (i < 2)
            {
                _gameList[i].GetComponent<GameHousing>()._nowSale.gameObject.SetActive(false);
            }


            else if(i >= 2)
            {
                _gameList[i].GetComponent<GameHousing>()._lockImage.gameObject.SetActive(false);
                _gameList[i].GetComponent<GameHousing>().GetComponent<Button>().interactable = false;
            }
    
        }
    }

    /// <summary>
    ///ゲームをスタートするポップアップ
    /// </summary>
    /// <param name="id"></param>
    /// <param name="name"></param>
    /// <param name="disp"></param>
    /// <param name="getFlg"></param>
    /// <param name="buyCoin"></param>
    public void OnGame(int id, string name, string disp,int getFlg,int buyCoin)
    {
        // Called by GameHousing.OnGame with the tile's stored values; PopUp decides between buying
        // and starting.
        _popUp.onPopUp(id, name, disp, getFlg, buyCoin);
    }

    /// <summary>
    /// ストア起動
    /// </summary>
    public void OnStore()
    {
        _storeManager.gameObject.SetActive(true);
    }
    /// <summary>
    /// オプション起動
    /// </summary>
    public void OnOption()
    {
        _OptionPop.SetActive(true);
    }


    /// <summary>
    /// ローディング画面に映り、ゲームシーンへ移動する
    /// </summary>
    /// <param name="id"></param>
    public void OnLoading(int id)
    {
        // A static hand-off: GameItemShop.Start reads SystemMan.gameID to build the item list for
        // the chosen game.
        SystemMan.gameID = id;
        _loding.gameObject.SetActive(true);

        //★指定のゲームシーンへ遷移
        _loding.LoadSceneEvent(SceneName.GamePlay);

        Debug.Log("選択したゲームID: " + id);
    }
    
    //プレイ開始時にネーム入力を行う処理
    public void InputName()
    {

        // Hidden first, so the window's final state depends only on NameCheck; if NameCheck
        // returns true the window is reopened for entry.
        _InputName.SetActive(false);
        if (_userData.NameCheck())
        {
            _InputName.GetComponent<InputName>().OnNameInputWindow();
        }
        // Set only when no name entry is pending, so a visit that opens the name window does not
        // allow the review prompt.
        if (!_InputName.activeSelf)
        {
            _reviewFlag = true;
        }
    }
    
    //ランキングの表示ボタン
    public void OnRankingView(int index)
    {
        // The index must be 0 or 1, because only two ranking views are created in Start.
        _rankingView[index].SetActive(true);
    }

    //トップランキングをセットするメソッド

    IEnumerator OnSetTopRank()
    {
        // Reads the ranking lists only after half a second. If either list is still empty then, no
        // names are added, but InitSetText still runs. The one-shot 1st place is added before the
        // dodge one.
        yield return new WaitForSeconds(0.5f);
        //データの読み込みが完全に成功したときに実行
        if (RankingApi._oneShotGame.Count != 0 && RankingApi._dogeGame.Count != 0)
        {
            //各ランキングの1位の名前だけを取る
            _topRankInfo.Top1AddName(RankingApi._oneShotGame[0]._name);
            _topRankInfo.Top1AddName(RankingApi._dogeGame[0]._name);
        }
        _topRankInfo.InitSetText();

    }

    /// <summary>
    /// ランキングを表示する
    /// </summary>
    public void InitRankingView()
    {
        // Both requests start here, and OnSetTopRank reads their lists 0.5 s after Start.
        RankingApi.GetOneShotScoreRanking();
        RankingApi.GetDogeScoreRanking();

        //一度リスト初期化
        UserData.MyRank.Clear();
        // Calls GetMyRank once per tile, five times with five tiles, casting the index to GAMEMODE
        // and passing the tile count each time.
        for (int i = 0; i < _gameList.Count; i++)
        {
            RankingApi.GetMyRank(_gameList.Count, (GAMEMODE)i);
        }

    }
}


//それぞれのゲームに対して持たせるステータス
[Serializable]
public class GameData
{
    /// <summary>
    /// Game 0 always keeps the getflg it is given. Any other id loads "GetFlag"+id from
    /// EncryptedPlayerPrefs with a default of 0, which PopUp.GoGame sets to 1 on purchase; the
    /// passed getflg is overwritten.
    /// </summary>
    public GameData(int id, string name, string disp, int getflg, int unlockmoney)
    {
        Id = id;
        Name = name;
        Disp = disp;
        if (id != 0)
        {
            getflg = EncryptedPlayerPrefs.LoadInt("GetFlag" + id, 0);
            GetFlg = getflg;
        }
        else
        {
            GetFlg = getflg;
        }
        UnlockMoney = unlockmoney;
    }
    public int Id { get; set; }
    public string Name { get; set; }
    public string Disp { get; set; }
    public int GetFlg { get; set; }

    public int UnlockMoney { get; set; }
}
