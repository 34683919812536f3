/*
 * Builds one scrollable leaderboard page for one of three game modes and shows the player's own
 * rank under it. A caller sets the mode and page index with SetViewStatus and calls FindObj to
 * reach the GameCenterMgr. Activating the object then runs OnEnable, which makes one RankingBox
 * per entry already held in RankingAPI.RankingApi and starts the coroutine that fills the own-rank
 * text. The next, back and close buttons deactivate the page, ask GameCenterMgr for a neighbouring
 * page where needed, and destroy the boxes made for the current mode.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class RankingMgr : MonoBehaviour
{
    // ランキングBoxの生成位置
    [SerializeField]
    private GameObject _createPoint;

    // ランキングBoxのPrefab
    [SerializeField]
    private GameObject _rankingBox;

    // ランキング一覧
    private List<GameObject> OnshotScore = new List<GameObject>();

    // ランキング一覧
    private List<GameObject> DogeScore = new List<GameObject>();

    // ランキング一覧
    private List<GameObject> HighSpeedScore = new List<GameObject>();

    // ゲームボタン
    public Button _lightButton;
    public Button _RihgtButton;

    // 自分ランキング表示テキスト
    public Text _MyRabkText;

    // 番号保持用
    private int _no;

    // 現在のゲーム種類
    [SerializeField]
    private GAMEMODE _rankingGameKind;

    //ゲームマネージャー本体
    private GameObject _gameMgrObj;
    /// <summary>
    /// Set only by FindObj, and used by NextOnRankingView and BackRankingView, so FindObj must run
    /// before either button is used.
    /// </summary>
    private GameCenterMgr _gameCMgr;


    public Image _titleImage;
    public RectTransform _contents;
    public Animation _anim;
    public AudioSource _audio;
    public AudioClip[] _se;

    private void Awake()
    {
    }



    /// <summary>
    /// Boxes are built from _rankingGameKind at activation time, so SetViewStatus must run before
    /// the object is activated; otherwise the page is built for whatever mode the field held
    /// before.
    /// </summary>
    private void OnEnable()
    {
        CreateRankinBox();
        // Moves the scroll content back to y = 0 and z = 0 while keeping x, so a reopened page
        // does not keep the earlier scroll position.
        _contents.position = new Vector3(_contents.transform.position.x, 0, 0);
        _anim.Play("RankingAnim");
        // Needs at least one clip in _se; AllClose plays index 1, so that method needs two.
        _audio.PlayOneShot(_se[0]);
    }

    void LateUpdate()
    {

    }

    public void FindObj()
    {
        // ゲームセンターマネージャー取得
        _gameMgrObj = GameObject.FindGameObjectWithTag("Manager");
        // FindGameObjectWithTag returns null when no object has the Manager tag, so this line then
        // throws.
        _gameCMgr = _gameMgrObj.GetComponent<GameCenterMgr>();
    }

    /// <summary>
    /// No is used both as the page index kept in _no and as the GAMEMODE value, so page numbers map
    /// directly onto the enum. The buttons are only ever hidden here, never shown again.
    /// </summary>
    public void SetViewStatus(int No,string title)
    {
        _no = No;
        _rankingGameKind = (GAMEMODE)No;
        // 0なら前のボタンを消す
        if (No == 0)
        {
            _lightButton.gameObject.SetActive(false);
        }

        // 最後なら次のボタンを消す
        if (No == GameCenterMgr._gameList.Count - 4)//下級生を抜いた個数
        {
            // The last page is the one whose No equals GameCenterMgr._gameList.Count minus 4; for
            // example, with 7 entries in that list, No 3 hides the right button.
            _RihgtButton.gameObject.SetActive(false);
        }

        Sprite[] sprites = Resources.LoadAll<Sprite>("Common/UI/gametitle_atlas");
        // The title sprite is picked by name from the atlas; for example, No 2 looks for
        // "game_rankingtitle2". Array.Find yields null when no sprite has that name.
        _titleImage.sprite = System.Array.Find(sprites, sprite => sprite.name.Equals("game_rankingtitle" + No));
    }

    /// <summary>
    /// Each mode branch follows the same steps: one box per API entry with rank i + 1, a rank
    /// override for ties, parenting under _createPoint, appending to that mode's list, and then the
    /// own-rank coroutine.
    /// </summary>
    public void CreateRankinBox()
    {
        if (_rankingGameKind == GAMEMODE.ONSHOTSGAME)
        {
            for (int i = 0; i < RankingAPI.RankingApi._oneShotGame.Count; i++)
            {
                GameObject box = Instantiate(_rankingBox);
                box.GetComponent<RankingBox>().SetOneShotRankingView(RankingAPI.RankingApi._oneShotGame[i]._id,i + 1,RankingAPI.RankingApi._oneShotGame[i]._name, RankingAPI.RankingApi._oneShotGame[i]._score);


                //タイスコアなら同じ順位を表示
                if(i != 0)
                {
                    if(RankingAPI.RankingApi._oneShotGame[i]._score == RankingAPI.RankingApi._oneShotGame[i-1]._score)
                    {
                        // Tie rule: when this entry's value equals the previous one, the box is
                        // set again with the _rank read back from the previous box. Scores 100,
                        // 90, 90, 80 therefore give ranks 1, 2, 2, 4: the third entry copies 2,
                        // and the fourth gets i + 1 = 4. This works because entry i-1 of the list
                        // is always the box made just before.
                        box.GetComponent<RankingBox>().SetOneShotRankingView(RankingAPI.RankingApi._oneShotGame[i]._id, OnshotScore[i-1].GetComponent<RankingBox>()._rank, RankingAPI.RankingApi._oneShotGame[i]._name, RankingAPI.RankingApi._oneShotGame[i]._score);
                    }
                }

                // Passing false keeps the prefab's local layout under the container instead of
                // preserving its world position.
                box.transform.SetParent(_createPoint.transform,false);
                OnshotScore.Add(box);
            }

            // 自分のランキング
            StartCoroutine(SetMyRankings());
        }
        else if (_rankingGameKind == GAMEMODE.DOGEGAME)
        {
            for (int i = 0; i < RankingAPI.RankingApi._dogeGame.Count; i++)
            {
                GameObject box = Instantiate(_rankingBox);
                box.GetComponent<RankingBox>().SetDogeRankingView(RankingAPI.RankingApi._dogeGame[i]._id, i + 1, RankingAPI.RankingApi._dogeGame[i]._name, RankingAPI.RankingApi._dogeGame[i]._time);

                //タイスコアなら同じ順位を表示
                if (i != 0)
                {
                    if (RankingAPI.RankingApi._dogeGame[i]._time == RankingAPI.RankingApi._dogeGame[i - 1]._time)
                    {
                        box.GetComponent<RankingBox>().SetDogeRankingView(RankingAPI.RankingApi._dogeGame[i]._id, DogeScore[i-1].GetComponent<RankingBox>()._rank, RankingAPI.RankingApi._dogeGame[i]._name, RankingAPI.RankingApi._dogeGame[i]._time);
                    }
                }


                box.transform.SetParent(_createPoint.transform, false);
                DogeScore.Add(box);
            }

            // 自分のランキング
            StartCoroutine(SetMyRankings());
        }
        else if (_rankingGameKind == GAMEMODE.HIGHSPEEDGAME)
        {
            for (int i = 0; i < RankingAPI.RankingApi._highSpeedGame.Count; i++)
            {
                GameObject box = Instantiate(_rankingBox);

                // The high-speed mode fills its boxes through the same SetDogeRankingView call,
                // passing _distance as the value.
                box.GetComponent<RankingBox>().SetDogeRankingView(RankingAPI.RankingApi._highSpeedGame[i]._id, i + 1, RankingAPI.RankingApi._highSpeedGame[i]._name, RankingAPI.RankingApi._highSpeedGame[i]._distance);

                //タイスコアなら同じ順位を表示
                if (i != 0)
                {
                    if (RankingAPI.RankingApi._highSpeedGame[i]._distance == RankingAPI.RankingApi._highSpeedGame[i - 1]._distance)
                    {
                        box.GetComponent<RankingBox>().SetDogeRankingView(RankingAPI.RankingApi._highSpeedGame[i]._id, HighSpeedScore[i-1].GetComponent<RankingBox>()._rank, RankingAPI.RankingApi._highSpeedGame[i]._name, RankingAPI.RankingApi._highSpeedGame[i]._distance);
                    }
                }


                box.transform.SetParent(_createPoint.transform, false);
                HighSpeedScore.Add(box);
            }

            // 自分のランキング
            StartCoroutine(SetMyRankings());
        }
    }

    private IEnumerator SetMyRankings()
    {
        yield return new WaitForSeconds(0.5f);
        bool flg = false;
        // Checks for each mode run in this order. With a nonzero saved score, find the box whose
        // _id matches the player's ID and show its rank. With a zero saved score, show
        // TextLanguage.NONSCORE. Otherwise, fall back to UserDatas.UserData.MyRank for the mode,
        // which covers a scored player whose ID is not among the listed boxes.
        if (_rankingGameKind == GAMEMODE.ONSHOTSGAME)
        {
            // 自分でプレイした時だけ
            if (EncryptedPlayerPrefs.LoadInt(GameCenterMgr._userData.ONSHOTGAMESCORE) != 0)
            {
                for (int i = 0; i <= OnshotScore.Count - 1; i++)
                {

                    if (OnshotScore[i].GetComponent<RankingBox>()._id == GameCenterMgr._userData.ID)
                    {
                        _MyRabkText.text = "MyRank:" + OnshotScore[i].GetComponent<RankingBox>()._rank;
                        flg = true;
                        yield break;
                    }
                }
            }

            // Only the one-shot branch logs the stored rank.
            Debug.Log("MyRank:" + UserDatas.UserData.MyRank[(int)GAMEMODE.ONSHOTSGAME]);

            // ミスの場合は、スコアなしを表示
            if (EncryptedPlayerPrefs.LoadInt(GameCenterMgr._userData.ONSHOTGAMESCORE) == 0)
            {
                _MyRabkText.text = TextLanguage.NONSCORE;
                yield break;
            }

            if (flg == false)
            {
                // MyRank is indexed by the mode's integer value, the same number that
                // SetViewStatus received.
                _MyRabkText.text = "MyRank:" + UserDatas.UserData.MyRank[(int)_rankingGameKind];
            }
        }
        else if (_rankingGameKind == GAMEMODE.DOGEGAME)
        {
            // 自分でプレイした時だけ
            if (EncryptedPlayerPrefs.LoadFloat(GameCenterMgr._userData.DOGEGAMESCORE) != 0)
            {
                // Dodge and high-speed scores are stored as floats, so they are loaded with
                // LoadFloat; zero still means no saved score.
                for (int i = 0; i <= DogeScore.Count - 1; i++)
                {
                    if (DogeScore[i].GetComponent<RankingBox>()._id == GameCenterMgr._userData.ID)
                    {
                        _MyRabkText.text = "MyRank:" + DogeScore[i].GetComponent<RankingBox>()._rank;
                        yield break;
                    }
                }
            }

            // ミスの場合は、スコアなしを表示
            if (EncryptedPlayerPrefs.LoadFloat(GameCenterMgr._userData.DOGEGAMESCORE) == 0)
            {
                _MyRabkText.text = TextLanguage.NONSCORE;
                yield break;
            }

            if (flg == false)
            {
                _MyRabkText.text = "MyRank:" + UserDatas.UserData.MyRank[(int)_rankingGameKind];
            }
        }
        else if (_rankingGameKind == GAMEMODE.HIGHSPEEDGAME)
        {
            // 自分でプレイした時だけ
            if (EncryptedPlayerPrefs.LoadFloat(GameCenterMgr._userData.HIGHSPEEDGAMESCORE) != 0)
            {
                for (int i = 0; i <= HighSpeedScore.Count - 1; i++)
                {
                    if (HighSpeedScore[i].GetComponent<RankingBox>()._id == GameCenterMgr._userData.ID)
                    {
                        _MyRabkText.text = "MyRank:" + HighSpeedScore[i].GetComponent<RankingBox>()._rank;
                        yield break;
                    }
                }
            }

            // ミスの場合は、スコアなしを表示
            if (EncryptedPlayerPrefs.LoadFloat(GameCenterMgr._userData.HIGHSPEEDGAMESCORE) == 0)
            {
                _MyRabkText.text = TextLanguage.NONSCORE;
                yield break;
            }

            if (flg == false)
            {
                _MyRabkText.text = "MyRank:" + UserDatas.UserData.MyRank[(int)_rankingGameKind];
            }
        }
    }
    // 次のランキング画面へ
    public void NextOnRankingView()
    {
        gameObject.SetActive(false);
        // Asks the manager for the page one index higher; the right button is hidden on the last
        // page, so this is not pressed from there.
        _gameCMgr.OnRankingView(_no + 1);

        DeleteList();
    }

    // 戻るランキング画面へ
    public void BackRankingView()
    {
        gameObject.SetActive(false);
        _gameCMgr.OnRankingView(_no - 1);

        DeleteList();
    }

    public void AllClose()
    {
        // Plays the second clip in _se.
        _audio.PlayOneShot(_se[1]);
        gameObject.SetActive(false);
        DeleteList();
    }

    // ランキングリスト削除
    public void DeleteList()
    {
        if (_rankingGameKind == GAMEMODE.ONSHOTSGAME)
        {
            // The loop bound is the API entry count, which matches the list length only while the
            // API data is unchanged since the boxes were built.
            for (int i = 0; i < RankingAPI.RankingApi._oneShotGame.Count; i++)
            {
                Destroy(OnshotScore[i]);
            }
            // Destroy takes effect only at the end of the frame, so every entry still counts as a
            // live object here. The predicate therefore removes all of them, leaving the list
            // empty for the next CreateRankinBox.
            OnshotScore.RemoveAll(x => x.gameObject);
        }
        else if (_rankingGameKind == GAMEMODE.DOGEGAME)
        {
            for (int i = 0; i < RankingAPI.RankingApi._dogeGame.Count; i++)
            {
                Destroy(DogeScore[i]);
            }
            DogeScore.RemoveAll(x => x.gameObject);
        }
        else if (_rankingGameKind == GAMEMODE.HIGHSPEEDGAME)
        {
            for (int i = 0; i < RankingAPI.RankingApi._highSpeedGame.Count; i++)
            {
                Destroy(HighSpeedScore[i]);
            }
            HighSpeedScore.RemoveAll(x => x.gameObject);
        }

    }
}
