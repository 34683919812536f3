/*
 * Drives one mini-game's flow as a state machine stepped from Update: title, stage entry, play,
 * respawn, stage change, game over, result and back to title. Modes change only through modeReq.
 * The tail of Update copies it into mode and resets modeTime, so each case runs its one-time setup
 * when modeTime is zero and uses modeTime > 1 as a one-second delay. Shared game state lives in
 * the SystemMan singleton and its static fields, such as score, time, camera size, button status
 * and game id; Start links this manager to it. UI buttons reach it through SetStartTap and
 * SetTitleTap. Item buffs chosen before play are applied by CheckItem and zeroed again by
 * InitItem.
 */
using UnityEngine;
using UnityEngine.UI;
using GoogleMobileAds.Api;
using UnityEngine.SceneManagement;
using UserDatas;
using RankingAPI;
//
// ゲームマネージャ
//
//
// ゲームマネージャ
//
public class GameMan : MonoBehaviour
{
	//
	//*******************************************
	// コンフィグデータ
	//*******************************************
	[SerializeField] Sprite titleSpr;													// ゲームのタイトルロゴ
	
	[HeaderAttribute("自機の登録")]
	[SerializeField] GameObject playerPfb;												// プレハブ（ゲームによって自機は変わる）

	[HeaderAttribute("ステージの登録")]
	[SerializeField] GameObject[] stagePfb;												// プレハブ（ステージ群）

	[HeaderAttribute("消費アイテムの登録")]
	[SerializeField] GameObject itemPfb;												// プレハブ（消費アイテム）

	[HeaderAttribute("ボムの登録")]
	[SerializeField] GameObject bombPfb;												// プレハブ（ボム）


	[HeaderAttribute("爆発の登録")]
	[SerializeField] GameObject[] explosionPfb;											// プレハブ（爆発）

	[HeaderAttribute("爆発SEの登録")]
	[SerializeField] AudioClip[] seExplosion;


	[HeaderAttribute("残機の登録数（０だと単機出撃）")]
	[SerializeField] int defPlayerLeft;													// 共通データ（残機数）

	[HeaderAttribute("ボムの規定所持数")]
	[SerializeField] int defBombLeft;													// 共通データ（ボム規定数）

	[HeaderAttribute("ボムで発動する種別設定")]
	[SerializeField] Enums.BUTTON bombStyle;											// 共通データ（入力動作）

	[HeaderAttribute("ハイパーボムで発動する種別設定")]
	[SerializeField] Enums.BUTTON _hyperbombStyle;

	[HeaderAttribute("インビンシブルで発動する種別設定")]
	[SerializeField] Enums.BUTTON _invinciblebStyle;

	[HeaderAttribute("ショットで発動する種別設定")]
	[SerializeField] Enums.BUTTON shotStyle;											// 共通データ（入力動作）

	[HeaderAttribute("カメラの画角サイズ")]
	[SerializeField] float cameraSize = 14.4f;											// カメラサイズ

	[HeaderAttribute("最大発生弾数（火蜂(怒首領蜂)でも255発が最大）")]
	[SerializeField] int bulletLimit = 128;     // 発射できる弾の限界数（-1はマックス）

	[HeaderAttribute("敵自滅がダメージ")]
	[SerializeField] bool suicideDamage = false;     // 自爆が被害を起こすかどうか

	[HeaderAttribute("爆発SE音量")]						// 爆発SE音量
	[SerializeField] float explosionSeVolume = 0.5f;
	[HeaderAttribute("カットインプレハブ")]
	[SerializeField] GameObject _cutinPfb;


	GameObject _loadCanvas;
	SceneLoadManager.LoadCanvasManager _loding;
	//
	// アイテムボタンの設定
	//
	[HeaderAttribute("ボタンのパラメータ設定（配列１個だけは禁止。０か２以上）")]
	[SerializeField]	public ButtonParam[] buttonParam;								// ボタンの設定


	//
	// 固定表示要素の設定
	//
	[HeaderAttribute("アイテムボタンの表示設定")]
	[SerializeField] bool[] _ItemButton = new bool[3];			// アイテム選択ボタンの通常Active有効/無効設定


	//
	// UI周りの設定
	//
	[HeaderAttribute("本ゲームのUI設定")]

	[Tooltip("光年変換定数")]
	[SerializeField] float scoreLengthMulti = 1.0f;										// スコアを光数に変換するための定数


	[Tooltip("残機表示")]
	[SerializeField] Enums.LEFTKIND leftKind;

	[Tooltip("ボム残り表示")]
	[SerializeField] Enums.BOMBKIND bombKind;

	[Tooltip("スコア表示")]
	[SerializeField] Enums.SCOREKIND scoreKind;
	

	/// <summary>
	/// GetButtonStr indexes this array, so the order EXIT, START, BOMB, SHOT fixes ids 0 to 3;
	/// reordering it changes which label each caller gets.
	/// </summary>
	[HeaderAttribute("本ゲームのボタン文字")]
	[Tooltip("EXIT START BOMB SHOT")]
	[SerializeField] string[] uiButtonStr = new string[ 4 ]{
		"EXIT",
		"TAP to START",
		"BOMB",
		"SHOT",
	};


	bool uiFindReady;													// UI検索準備状況
	
	GameObject titleUI; 
	GameObject resultUI; 
	GameObject gameUI; 

	//
	// 内部状態
	//
	int stageIndex;														// ステージ番号
	SystemMan systemMan;												// システム

	[HideInInspector]
	public MODE mode;													// モード
	MODE modeReq;														// モードリクエスト
	float modeTime;														// モードタイムカウンタ

	GameObject stageObj;												// 生成したステージ
	GameObject playerObj;												// 生成した自機

	bool _startTap;
	bool _titleTap;
	float gctim;
	
	//**********
	// タイトル画像
	//**********
	public Sprite GetTitleSprite()
	{
		return titleSpr;
	}


	//**********
	// 色々なボタン対応
	//**********
	public Enums.BUTTON GetButtonStyle(Enums.BUTTONID id)
	{
		switch(id){
			case Enums.BUTTONID.BOMB:		return bombStyle;
			case Enums.BUTTONID.HYPERBOM:		return _hyperbombStyle;
			case Enums.BUTTONID.INVINCIVLE:		return _invinciblebStyle;
			case Enums.BUTTONID.SHOT:		return shotStyle;
			default:						return Enums.BUTTON.NON;
		}
	}


	//**********
	// 消費アイテム対応
	//**********
	public GameObject GetItemPrefab(int index)
	{
		return itemPfb;
	}

	//**********
	// ボム対応
	//**********
	public GameObject GetBombPrefab(int index)
	{
		return bombPfb;
	}


	//**********
	// 爆発対応
	//**********
	public GameObject GetExplosionPrefab(int index)
	{
		// Out-of-range indexes, negative ones included, yield null, so callers must handle a
		// missing explosion.
		if(index < 0 || index >= explosionPfb.Length){
			return null;
		}
		return explosionPfb[index];
	}

	//**********
	// 爆発SE
	//**********
	public AudioClip GetSEExplosion(int index)
	{
		if(index < 0 || index >= seExplosion.Length){
			return null;
		}
		return seExplosion[index];
	}

	public GameObject GetCutinPfb()
	{
		return _cutinPfb;
	}

	//**********
	// スコア関連
	//**********
	public Enums.SCOREKIND GetScoreKind()
	{
		return scoreKind;
	}

	public float GetScoreLengthMulti()			// 光年表記変換する場合の定数を得る
	{
		return scoreLengthMulti;
	}


	//**********
	// 残機表記のUI関連
	//**********
	public Enums.LEFTKIND GetLeftKind()
	{
		return leftKind;
	}

	//**********
	// ボム表記UI
	//**********
	public Enums.BOMBKIND GetBombKind()
	{
		return bombKind;
	}

	//**********
	// ボタンの文字
	//**********
	public string GetButtonStr(int id)
	{
		// 制限を抜ける
		if(id < 0 || id >= uiButtonStr.Length){
			// Out-of-range ids give an empty label instead of throwing.
			return string.Empty;
		}

		return uiButtonStr[id];
	}

	//**********
	// 初期化
	//**********
	void UIInitial()
	{
		uiFindReady = false;		// ゲームプレイ開始時UIを探す
	}


	//**********
	// UIの取得
	//**********
	bool UIFinder()
	{
		// 既に取得を終えているなら抜ける
		if(uiFindReady){
			return true;
		}

		// UIを探す
		if(gameUI == null){
			// Lookups use full hierarchy paths under MainCanvas, and GameObject.Find only returns
			// active objects, so these must be active on the first call; once uiFindReady is set,
			// later calls return at once and never search again.
			gameUI = GameObject.Find("MainCanvas/Game");
		}

		if(titleUI == null){
			titleUI = GameObject.Find("MainCanvas/Title");
		}

		if(resultUI == null){
			resultUI = GameObject.Find("MainCanvas/Result");
		}

		// After the first lookup only the title screen is left visible.
		GameUIActive(false);
		TitleUIActive(true);
		ResultUIActive(false);

		// 初期化を完了する
		uiFindReady = true;

		return true;
	}

	//**********
	// UIデータアップデート
	//**********
	void UIUpdate()
	{
	}

	//**********
	// スタートタップ
	//**********

	void Start()
	{
		// Every later line in Start goes through systemMan, so it is fetched first.
		systemMan = SystemMan.Instance;

		// モード初期化
		mode = MODE.NON;
		// mode starts at NON with INIT already requested, so the first Update switches to INIT and
		// the one after runs it.
		modeReq = MODE.INIT;
		modeTime = 0.0f;

		UserData.InGame = true;
		systemMan.gameMan = this;

		// 残機と演出の初期化
		systemMan.SetPlayerLeft(defPlayerLeft);
		systemMan.InitStageSpeedEffect();
		systemMan.InitTimeSpeedEffect();

		stageIndex = 0;

		// 弾の設定
		SetBulletLimit(bulletLimit);
		SetBulletPower(0);

		systemMan.SeVolume(explosionSeVolume);

		// ロード画面
		_loadCanvas = GameObject.FindGameObjectWithTag("LoadCanvas");
		_loding = _loadCanvas.GetComponent<SceneLoadManager.LoadCanvasManager>();
		// The load canvas starts hidden; BackGameCener shows it again before loading the next
		// scene.
		_loding.gameObject.SetActive(false);

		// アイテムボタンの表示設定
		for(int i = 0; i < _ItemButton.Length; i++){
			// Copies per-slot visibility into the static SystemMan._buttonStatus, indexed by
			// _ItemButton's length, so _buttonStatus must be at least that long.
			SystemMan._buttonStatus[i] = _ItemButton[i];
		}

		// アイテムの初期個数
		for(int i = 0; i < buttonParam.Length; i++){
			// Only ITEM buttons set a starting count, keyed by itemType with itemDefNum as the
			// value.
			if(buttonParam[i].typ == Enums.GAMEBUTTONTYPE.ITEM){
				systemMan.SetItemNum(buttonParam[i].itemType, buttonParam[i].itemDefNum);
			}
		}

		UIInitial();
	}
	public void SetStartTap()
	{
		_startTap = true;
		// CheckItem runs here, before the TITLE case reads defPlayerLeft on the next Update, so a
		// used extra-life item already counts for this run.
		CheckItem();
		
	}
	void ClearStartTap()
	{
		_startTap = false;
	}
	bool IsStartTap()
	{
		return _startTap;
	}

	public void SetTitleTap()
	{
		

		// Ad frequency depends on UserData.DailyGameCount. With the Japanese language setting, an
		// interstitial plays when the count is a multiple of 5; otherwise it plays when the count
		// is even. A count of 4 plays only for other languages, 10 plays for both, and 0 also
		// plays.
		var ad = GameObject.FindWithTag("InterAd").GetComponent<MovieInterAdManager>();	// インターステで動画広告を早い段階から読み込んでおく
		UserDatas.UserData user = new UserDatas.UserData();
		user.InitStatus();


		if (UserData.MyLanguage == Language.jp.ToString())
		{

				if (UserData.DailyGameCount % 5 == 0)

				{
					StartCoroutine(ad.showInterAdMovie());
				}
		}
		else{
		
			if (UserData.DailyGameCount % 2 == 0)

			{
				StartCoroutine(ad.showInterAdMovie());
			}
		}




		_titleTap = true;
	}

	void ClearTitleTap()
	{
		_titleTap = false;
	}

	bool IsTitleTap()
	{
		return _titleTap;
	}

	void TitleUIActive(bool flag)
	{
		if(titleUI){
			titleUI.SetActive(flag);
		}
	}

	void ResultUIActive(bool flag)
	{
		if(resultUI){
			resultUI.SetActive(flag);
		}
	}

	void GameUIActive(bool flag)
	{
		if(gameUI){
			gameUI.SetActive(flag);
		}
	}
	
	//
	//*******************************************
	// ステージ
	//*******************************************
	bool StageGenerate()
	{
		// Indexes stagePfb without a bounds check; PREPLAY checks stageIndex before calling this.
		if(stagePfb[stageIndex]){
			stageObj = GameObject.Instantiate(stagePfb[stageIndex]);
			if(stageObj){
			}
		}
		
		return false;
	}
	
	void StageDestroy()
	{
		if(stageObj){
			Destroy(stageObj);
			stageObj = null;
		}
	}

	//
	//*******************************************
	// プレイヤー
	//*******************************************
	bool PlayerGenerate(float passTime)
	{
		// Defaults: 3 seconds total and 1.5 seconds of movement, from (0,-5) to (0,0).
		return PlayerGenerate(passTime, 3.0f, 1.5f, new Vector2(0.0f, -5.0f), new Vector2(0.0f, 0.0f));
	}
	
	bool PlayerGenerate(float passTime, float totalTime, float moveTime, Vector2 startPos, Vector2 endPos)
	{
		if(playerPfb){
			// The prefab spawns at z -20, and its timing and start and end positions are handed to
			// SystemMan.PlayerAutoInit; playerPassStyle is reset to 0 on each spawn.
			Vector3 pos = new Vector3(0.0f, 0.0f, -20);
			
			playerObj = Instantiate(playerPfb, pos, Quaternion.Euler(0,0,0));
			if(playerObj){
				
				systemMan.playerPassTime  = passTime;
				systemMan.playerPassStyle = 0;
				
				systemMan.PlayerAutoInit(totalTime, moveTime, startPos, endPos);
			}
		}
		
		return false;
	}
	
	void PlayerDestroy()
	{
		if(playerObj){
			Destroy(playerObj);
			playerObj = null;
		}
	}
	
	//
	//*******************************************
	//　弾の制限
	//*******************************************
	void SetBulletLimit(int limit)
	{
		systemMan.SetBulletLimit(limit);
	}
	
	//
	//*******************************************
	//　ボム
	//*******************************************
	void SetBulletPower(int pow)
	{
		// Clamping keeps shotType from ever going below 0.
		if(pow < 0){
			pow = 0;
		}
		
		systemMan.shotType = pow;
	}

	void BombReload()
	{
		systemMan.bombCount = defBombLeft;
	}

	void PlayTimeCountUp()
	{
		SystemMan.timeCount += Time.deltaTime;
	}

	public bool IsSuicideDamage()
	{
		return suicideDamage;
	}

	//
	//*******************************************
	// ゲームボタン
	//*******************************************
	[System.Serializable]
	public class ButtonParam
	{
		[HeaderAttribute("非表示か動作指定")]
		public Enums.GAMEBUTTONTYPE typ;															// 表示非表示

		[HeaderAttribute("ボタンに入れる画像")]
		public Sprite spr;																			// ボタン共通でいれる画像

		[HeaderAttribute("消費アイテムのプレハブ登録")]
		public GameObject item;																		// 消費アイテムが必要なら登録しておく

		[HeaderAttribute("アイテムの種別（内部消費管理用）")]
		public Enums.ITEMTYPE itemType;																// アイテムの種別設定

		[HeaderAttribute("アイテムの初期個数")]
		public int itemDefNum;																		// アイテムの初期個数
	}

	public void CheckItem()
	{
		// GameItem slot 0 sets extra lives for every game, 3 if used and 0 if not; the TITLE case
		// applies the value through SetPlayerLeft.
		if(UserData.GameItem[0].UseFlg == true)	// それぞれアイテムがつかわれているか確認
		{
			defPlayerLeft = 3;									// 残機三つに変更
		}
		else
		{
			defPlayerLeft = 0;									// 発動していないときは0
		}
		// Slots 1 and 2 depend on SystemMan.gameID. In DOGEGAME both set the matching buttonParam
		// item to 3 uses. In ONSHOTSGAME slot 1 sets 3 uses, and slot 2 raises bullet power to 1
		// instead. Other game ids change nothing here.
		switch((GAMEMODE)SystemMan.gameID){

				case GAMEMODE.DOGEGAME:
				if(UserData.GameItem[1].UseFlg == true)	// それぞれアイテムがつかわれているか確認
				{
					systemMan.SetItemNum(buttonParam[1].itemType , 3 );	// 発動なら初期化値に３入れる
				}

				if(UserData.GameItem[2].UseFlg == true)	// それぞれアイテムがつかわれているか確認
				{					
					systemMan.SetItemNum(buttonParam[2].itemType , 3 );	// 発動なら初期化値に３入れる
				}

			break;
			
			case  GAMEMODE.ONSHOTSGAME:
				if(UserData.GameItem[1].UseFlg == true)	// それぞれアイテムがつかわれているか確認
				{					
					systemMan.SetItemNum(buttonParam[1].itemType , 3 );	// 発動なら初期化値に３入れる
				}

				if(UserData.GameItem[2].UseFlg == true)	// それぞれアイテムがつかわれているか確認
				{
					SetBulletPower(1);																// 発動すれば弾を強化
				}				
			break;
		}
	}

	public void InitItem()
	{
		// Zeroes used item counts from slot 1 upward. DOGEGAME scans up to Count-1 and ONSHOTSGAME
		// up to Count-2, so with three slots that is slots 1 and 2 versus slot 1 only. This
		// matches ONSHOTSGAME using slot 2 for bullet power rather than an item count.
		switch((GAMEMODE)SystemMan.gameID){

			case GAMEMODE.DOGEGAME:						
					for(int i = 1;  i <= UserData.GameItem.Count -1; i++)	// それぞれアイテムがつかわれているか確認
					{
						if(UserData.GameItem[i].UseFlg == true)
						{					
							systemMan.SetItemNum(buttonParam[i].itemType , 0 );	// 終了時に初期化
						}
					}

			break;
			
			case  GAMEMODE.ONSHOTSGAME:						
					for(int i = 1;  i <= UserData.GameItem.Count - 2; i++)	// それぞれアイテムがつかわれているか確認
					{
						if(UserData.GameItem[i].UseFlg == true)
						{	
							systemMan.SetItemNum(buttonParam[i].itemType , 0 );	// 終了時に初期化
						}
					}				
			break;
		}		
	}

	//
	//*******************************************
	// 一般処理
	//*******************************************
	//
	// 共通設定
	//
	
	void Update()
	{
		if(!UIFinder()){
			return;
		}


		// 本編
		systemMan.EnemyCountCleat();
		systemMan.UpdateStageSpeedEffect();
		systemMan.UpdateTimeSpeedEffect();
		systemMan.UpdateCameraEffect();
		
		switch(mode){
		case MODE.NON:		// なにもしない
		default:
			modeReq = MODE.INIT;
			break;
			
		case MODE.INIT:		// ゲームマネージャ初期設定
			SystemMan.scoreCount = 0;
			SystemMan.timeCount = 0;

			SystemMan.cameraSize = cameraSize;
			// Screen area scales with camera size by 11/13 and 15/13; with the default 14.4 that
			// is about 12.18 by 16.62.
			systemMan.SetScreenArea((11.0f * cameraSize) / 13.0f	, (15.0f * cameraSize) / 13.0f);
			
			modeReq = MODE.TITLE;
			break;
			
		case MODE.WARNING:	// 登場前アニメーション
			break;
			
		case MODE.ADVERTIZE:// 広告か会社ロゴを出す
			break;
			
		case MODE.TITLE:	// タイトルロゴ登場
			if(modeTime == 0.0f){
				// 様々なUIを消す
				TitleUIActive(true);
				GameUIActive(false);
				ResultUIActive(false);

				// Bullet power is reset only on entering TITLE; a later start tap can raise it
				// through CheckItem, and that value is kept for the run.
				SetBulletPower(0);
				
				ClearStartTap();
			}
			
			if(IsStartTap()){
				modeReq = MODE.PREPLAY;
				
				// A start tap resets the run: stage 0, zero score and time, normal stage speed,
				// lives from defPlayerLeft, item actions and a full bomb stock. It then swaps the
				// title UI for the game UI.
				stageIndex = 0;
				
				SystemMan.scoreCount = 0;
				SystemMan.timeCount = 0f;

				systemMan.SetStageSpeed(1.0f);
				
				//　残機リセット
				systemMan.SetPlayerLeft(defPlayerLeft);

				systemMan.InitItemAction();

				// ボムを最大に
				BombReload();
				
				TitleUIActive(false);
				GameUIActive(true);
			}
			break;
			
		case MODE.PREPLAY:	// ゲーム開始前処理（ステージを生成７秒程度の自動スクロール開始
			if(modeTime == 0.0f){
				// ステージの障害物の再設定
				if(playerPfb == null || stagePfb.Length == 0 || stageIndex >= stagePfb.Length || stagePfb[stageIndex] == null){
					modeReq = MODE.ENDING;	// ステージ決め打ちのバグ回避
					break;
				}
				StageGenerate();
				// The player enters from (0,-10) to (0,-2.5) over 1.5 seconds with no pass time;
				// PLAY starts once more than one second has passed.
				PlayerGenerate(0, 1.5f, 1.5f, new Vector2(0.0f, -10.0f), new Vector2(0.0f, -2.5f));
				
			}
			
			if(modeTime > 1){// 本番へ
				modeReq = MODE.PLAY;
				systemMan.SetStageSpeed(1);
			}
			break;
			
		case MODE.PLAY:		// ゲームプレイ中 or エンディングで数が０で次のステージに移行するか。
			if(gctim > 1f)
			{
				gctim--;
				System.GC.Collect();
			}
			// A null systemMan.playerObj means the player was lost. Lives below zero end the game;
			// otherwise bombs refill, objects are force-cleared and a time speed effect starts
			// before REGENE.
			if(systemMan.playerObj == null){
				if(systemMan.GetPlayerLeft() < 0){
					modeReq = MODE.GAMEOVER;
				}
				else {
					BombReload();										// リージェンした時にボム回復する
					systemMan.ForceKill(false, true, 0.1f);
					systemMan.SetTimeSpeedEffect(0.05f, 1f, 2.0f, SystemMan.LERP.SMOOTH, false);
					modeReq = MODE.REGENE;
				}
			}
			else {
				// Play time counts only while a player exists, but REGENE also counts it, so the
				// respawn gap is included in timeCount.
				PlayTimeCountUp();
				
				if(systemMan.IsStageClear()){
					modeReq = MODE.POSTPLAY;
				}
			}
			break;

		case MODE.REGENE:	// プレイヤーがいきかえることができる
			if(modeTime > 1f){
				systemMan.ForceKill(true, true, 3.0f);
				// After one second the respawned player gets a pass time of 3.0 and the bombs are
				// refilled again.
				PlayerGenerate(3.0f, 1.5f, 1.5f, new Vector2(0.0f, -10.0f), new Vector2(0.0f, -2.5f));
				BombReload();
				modeReq = MODE.PLAY;
			}
			PlayTimeCountUp();

			break;
			
		case MODE.POSTPLAY:	// 逝った後処理（ステージを消す）
			if(modeTime > 1f){
				// ステージの障害物の再設定
				StageDestroy();
				PlayerDestroy();
				
				// Stages advance in array order; past the last one the game goes to ENDING, which
				// returns to TITLE after one second.
				stageIndex ++;
				if(stageIndex >= stagePfb.Length){
					modeReq = MODE.ENDING;
				}
				else {
					modeReq = MODE.PREPLAY;
				}
			}
			break;
			
		case MODE.GAMEOVER:	// 残機どおり
			if(modeTime > 1f){
				// ステージの障害物の再設定
				StageDestroy();
				PlayerDestroy();

				systemMan.ForceKill(true, false, 0.1f);
				// Scores are posted after stage and player cleanup and before RESULT, once per
				// game over, because the mode changes in the same frame.
				PostRanking((GAMEMODE)SystemMan.gameID);
				modeReq = MODE.RESULT;
			}
			break;
			
		case MODE.ENDING:	// ゲームステージをクリアしたのでエンディング
			if(modeTime > 1f){
				modeReq = MODE.TITLE;
			}
			break;

		// Each of these waits one second; ADVERTIZE has no logic of its own, so the chain stops
		// there until another mode is requested.
		case MODE.RANKIN:	// リザルト終わって速攻で広告だしちゃあだめで
			if(modeTime > 1f){
				modeReq = MODE.RANKING;
			}
			break;
			
		case MODE.RANKING:	// ランキング登録画面
			if(modeTime > 1f){
				modeReq = MODE.ADVERTIZE;
			}
			break;
			
		case MODE.RESULT:	// ゲームオーバー確認
			// On entering RESULT, item counts are zeroed through InitItem and the title tap flag
			// is cleared, so an old tap cannot skip the screen; SetTitleTap then returns the game
			// to TITLE.
			if(modeTime == 0.0f){
				InitItem();
				TitleUIActive(false);
				GameUIActive(false);
				ResultUIActive(true);
				ClearTitleTap();
			}
			if(IsTitleTap()){
				modeReq = MODE.TITLE;
			}

			break;
		}

		//
		// モード制御
		//
		if(modeReq != MODE.NON){
			// A pending request replaces mode and restarts modeTime at 0, so the new case's
			// modeTime == 0 block runs on the next Update; with no request, modeTime grows by the
			// frame time.
			mode = modeReq;
			modeReq = MODE.NON;
			modeTime = 0.0f;
		}
		else {
			modeTime += Time.deltaTime;
		}
	}

	void PostRanking(GAMEMODE kaind)
	{

		var user = new UserDatas.UserData();
		// ONSHOTSGAME compares the integer score, while DOGEGAME and HIGHSPEEDGAME compare
		// survival time. Only a result above the saved best is stored locally and sent to
		// RankingApi. Other ids save nothing beyond AddMyRanking.
		user.AddMyRanking((int)kaind);

		user.InitStatus();
		switch (kaind)
		{
			case GAMEMODE.ONSHOTSGAME:
				if (SystemMan.scoreCount > EncryptedPlayerPrefs.LoadInt(user.ONSHOTGAMESCORE, 0))
				{
					Debug.Log("スコア" + EncryptedPlayerPrefs.LoadInt(user.ONSHOTGAMESCORE, 0));
					user.SetOneshotScore(SystemMan.scoreCount);

					RankingApi.SaveOneshotGameScore(SystemMan.scoreCount);
				}
				break;

			case GAMEMODE.DOGEGAME:
				if (SystemMan.timeCount > EncryptedPlayerPrefs.LoadFloat(user.DOGEGAMESCORE, 0))
				{
					user.SetDogeScore(SystemMan.timeCount);

					RankingApi.SaveDogeGameScore(SystemMan.timeCount);
				}
				break;
			case GAMEMODE.HIGHSPEEDGAME:
				if (SystemMan.timeCount > EncryptedPlayerPrefs.LoadFloat(user.HIGHSPEEDGAMESCORE, 0))
				{
					user.SetHighSpeedScore(SystemMan.timeCount);

					RankingApi.SaveHighSpeedGameScore(SystemMan.timeCount);
				}
				break;
		}
	}





	public void BackGameCener()
	{
		_loadCanvas.SetActive(true);
		_loding.LoadSceneEvent(SceneLoadManager.SceneName.GameCenter);
	}

	public enum MODE
	{
		NON,				// なにもしない
		
		INIT,				// 初期化
		
		WARNING,			// 警告
		ADVERTIZE,			// 広告
		
		TITLE,				// タイトル登場
		
		PREPLAY,			// ゲーム開始前演出
		PLAY,				// ゲームプレイ中
		POSTPLAY,			// ゲーム終了後
		
		GAMEOVER,           // ゲームオーバーUI登場
		ENDING,             // ゲームの終了（残機０な場合）
		
		RANKIN,				// 読み込み演出　ランキングがついているとき　ランキングを見る前に
		RANKING,			// ランキングを見る場合タイトルが登場
		
		RESULT,				// ゲームオーバー画面

		REGENE,
	}
}
