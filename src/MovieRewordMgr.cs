/*
 * Shows a rewarded video ad and grants coins when it starts. Awake finds the ad utility, Start
 * initializes the SDK, and the first Update registers this object so the SDK sends status changes
 * to MovieRewardCallback. playRewardMovie polls until an ad is ready and then plays it. On the
 * START status, OnPop credits coins and shows the popup. In the GamePlay scene, Update keeps
 * _onMode in step with the game's result mode, so the reward is a fixed amount in the menu and
 * doubled winnings after a game.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

// AdfurikunMovieRewardのSample
public class MovieRewordMgr : MonoBehaviour
{
    /***** 基本変数 *****/
    private enum SCENE_STATE
    {
        MAIN,
        QUIT_WAIT,
        QUIT,
        END,
    }

    public enum ONMODE
    {
        MENU,
        GAME
    }

    public GameObject _popUpObje;
    public Text _popText;

    private AdfurikunMovieRewardUtility adutil;

    private bool initialized = false;

    SCENE_STATE sceneState = SCENE_STATE.MAIN;
    public Animation _anim;

    public AudioSource _audio;

    // 動画再生のボタンを配置しているのがメニューかゲームか
    public ONMODE _onMode;
    GameObject _gameMan;
    GameMan _gameManCs;

    public Text _adinfoText;
    public Text _adinfoResultText;

    public void Awake()
    {
        if (adutil == null)
        {
            // Looked up by object name, so the scene must contain an object named exactly
            // AdfurikunMovieRewardUtility.
            adutil = GameObject.Find("AdfurikunMovieRewardUtility").GetComponent<AdfurikunMovieRewardUtility>();
        }
    }

    void Start()
    {
        if (SceneManager.GetActiveScene().name == "GamePlay")
        {
            // Only the GamePlay scene has a GameMan, and Update reads _gameManCs only there;
            // outside it, _onMode stays as set in the Inspector.
            _gameMan = GameObject.Find("GameMan(Clone)");
            _gameManCs = _gameMan.GetComponent<GameMan>();
            
        }

        // 使用するシーン上のGameObjectのAwakeが完了し、Prefabの設定などが終わった後にSDKのinitializeを実行する
        adutil.initializeMovieReward();
        _adinfoText.text = TextLanguage.ADINFO;
        if (_adinfoResultText != null)
        {
            _adinfoResultText.text = TextLanguage.ADINFO;
        }
    }


    public void playRewardMovie()
    {
        StartCoroutine(StartMovie());
    }

    IEnumerator StartMovie()
    {
        while (!adutil.isPreparedMovieReward())
        {
            // Polls five times a second, and the coroutine waits with no time limit until the SDK
            // reports an ad ready.
            yield return new WaitForSeconds(0.2f);
        }

        adutil.playMovieReward();
    }



    void OnEnable()
    {
        _anim.Play("PopOpen");
    }

    void Update()
    {
        if (initialized == false)
        {
            initialized = true;
            // Runs once, on the first frame, after Start has initialized the SDK; registering
            // sends SDK status changes to MovieRewardCallback on this object.
            adutil.SetMovieRewardSrcObject(gameObject, adutil.config.androidAppID);
        }

        if (SceneManager.GetActiveScene().name == "GamePlay")
        {
            if(_gameManCs.mode == GameMan.MODE.RESULT)
            {
                _onMode = ONMODE.GAME;
            }
            else
            {
                _onMode = ONMODE.MENU;
            }
        }

        // Once QUIT_WAIT is set, the state advances one step per frame, to QUIT and then END,
        // while MAIN and END stay put.
        switch (sceneState)
        {
            case SCENE_STATE.MAIN:
                break;
            case SCENE_STATE.QUIT_WAIT:
                sceneState = SCENE_STATE.QUIT;
                break;
            case SCENE_STATE.QUIT:
                sceneState = SCENE_STATE.END;
                break;
            case SCENE_STATE.END:
                break;
        }
    }

    // AdfurikunMovieRewardUtility.SetMovieRewardSrcObjectで指定したメソッド名に呼び出される。
    void MovieRewardCallback(ArrayList vars)
    {
        // The SDK packs status, code and message in that order, and these casts rely on those
        // types.
        int status = (int)vars[0];
        string code = (string)vars[1];
        string msg = (string)vars[2];

        switch ((AdfurikunMovieRewardUtility.ADF_MovieStatus)status)
        {
            // 動画受信中
            case AdfurikunMovieRewardUtility.ADF_MovieStatus.PREPARE:
                break;
            // 動画受信完了
            case AdfurikunMovieRewardUtility.ADF_MovieStatus.PREPARE_SUCCESS:
                break;
            // 再生準備完了
            case AdfurikunMovieRewardUtility.ADF_MovieStatus.START:
                // Coins are granted when playback starts, not when it finishes or is closed; those
                // two cases only restore portrait orientation.
                Screen.orientation = ScreenOrientation.Portrait;
                OnPop();
                break;
            // 再生成功
            case AdfurikunMovieRewardUtility.ADF_MovieStatus.FINISH:
                Screen.orientation = ScreenOrientation.Portrait;
                break;
            // 途中離脱
            case AdfurikunMovieRewardUtility.ADF_MovieStatus.CLOSE:
                Screen.orientation = ScreenOrientation.Portrait;
                break;
            default:
                break;
        }
    }

    void OnPop()
    {
        switch (_onMode)
        {
            case ONMODE.MENU:
                int coin = 500;
                // The in-memory total is raised first, then written back through SetCoin.
                UserDatas.UserData.Coin += 500;
                UserDatas.UserData.SetCoin(UserDatas.UserData.Coin);
                _popText.text = coin + "CoinGet！";
                break;
            case ONMODE.GAME:
                GameResult._onViewreward = true;
                // Doubles the amount stored on GameResult, so 120 becomes 240; _onViewreward
                // records that the reward was taken.
                coin = GameResult._coinForMovie * 2;
                UserDatas.UserData.Coin += coin;
                UserDatas.UserData.SetCoin(UserDatas.UserData.Coin);
                _popText.text = coin + "CoinGet！";
                break;
        }
        _popUpObje.SetActive(true);
    }

    public void ClosePop()
    {
        _anim.Play("BuyPopClose");
                    
    }

    public void ChangeScene()
    {
        SceneManager.LoadScene(
            SceneLoadManager.SceneName.GameCenter.ToString());

    }
}
