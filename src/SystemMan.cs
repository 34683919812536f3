/*
 * Acts as a lazily created singleton that sits between the current GameMan and gameplay objects.
 * It reads touch or mouse input, steers the player, tracks bullets, enemies, stage targets, bombs
 * and items, and spawns prefabs that GameMan supplies. Update advances the touch, bomb, autopilot,
 * force-kill, suicide-cooldown and invulnerability timers, while FixedUpdate rolls the bullet
 * counts over. The speed, time-scale and camera effects ease through the shared Lerp and LerpTurn
 * helpers, but their update methods are public and advance only when other code calls them.
 */
using UnityEngine;

public class SystemMan : MonoBehaviour
{
	/*!
	 * @brief	スコアの加算可能数
	 */
	public static int scoreCount = 0;
	/*!
	 * @brief	タイムの加算可能数（SPで使用）
	 */
	public static float timeCount = 0;

	// 指定ゲームID
	public static int gameID = 0;

	// ボタン押下フラグ
	public static bool[] _buttonStatus = new bool[]{false, false, false};

	// アイテム押下フラグ
	public static int[] _buttonItemCounter = new int[]{0, 0, 0};

	/// <summary>
	/// Item counts are indexed by casting Enums.ITEMTYPE to int. Each of the four slots starts at 3
	/// and is read and decremented through GetItemNum and SetItemNum.
	/// </summary>
	public static int[] itemTable = new int[]{3, 3, 3, 3};

	/*!
	 * @brief	カメラズーム倍率
	 */
	public static float cameraZoom = 1;
	/*!
	 * @brief	カメラズーム倍率要求値
	 */
	public static float cameraZoomReq = 1;
	/*!
	 * @brief	カメラズーム倍率生値
	 */
	public static float cameraZoomNow = 1;
	public static float cameraZoomTime = 1;


	/// <summary>
	/// UpdateCameraEffect writes these while an effect runs: cameraDirectPosition oscillates on x
	/// and z at height 10, and cameraDirectSize swings around 1.
	/// </summary>
	public static bool cameraDirectFlag = false;
	public static float cameraDirectSize = 1;
	public static Vector3 cameraDirectPosition = new Vector3 (0, 10, 0); // default


	/*!
	 * @brief	入力タイプ
	 */
	private int inputType = 4;
	/// <summary>
	/// Multiplier applied to the frame-to-frame drag delta in track input mode (inputType 4).
	/// </summary>
	public static float touchMoveGain = 2;



	/*!
	 * @brief	ゲームシステム管理
	 */
    public GameMan gameMan;
	/*!
	* @brief シングルトンな SysMan のインスタンス
	*/
	private static SystemMan mInstance;
	public static SystemMan Instance
	{
		get
		{
			// On first use the getter creates the object, keeps it across scene loads and gives it
			// an AudioSource, which SeExplotion and SeVolume use. The setter discards any
			// assignment.
			if( mInstance == null )
			{
				// ゲームオブジェクトを作成して、コンポーネントをアタッチする
				GameObject obj = new GameObject("SystemMan" );
				DontDestroyOnLoad( obj );
				mInstance = obj.AddComponent<SystemMan>();
				obj.AddComponent<AudioSource>();//AudioSourceコンポーネントの追加
			}

			return mInstance;
		}
		set { }
	}

	/// <summary> 弾数制限最大値 </summary>
	public int bulletLimit;
	/// <summary> 次フレーム出力弾数/ここからbulletlimit値を引いたものを出力　＜０なら通常弾制限外で発射可能 </summary>
	public int bulletCount;
	/// <summary> 最新フレーム出力弾数 </summary>
	private int bulletCountOld;

	/// <summary> 画面内判定エリア（オブジェクトは画面内しか存在しないわけでないのであわせて調整 </summary>
	private	 Vector2	OnScreenArea;


	// ゲーム画面内の生存敵キャラクタ数
	public	int	enemyCount;


	// 強制消去
	private	bool 	forceKillFlag;
	private	bool 	forceKillBulletFlag;
	private float 	forceKillLifeTime;


	private int	targetCount;
	private bool stageEnd;

    /// <summary>全体管理オブジェクト</summary>
    private GameObject stageObj;

	/// <summary>
	/// stageSpeed blends from the start value to the end value over stageSpeedTotalTime, and a
	/// total of 0 means no effect is running.
	/// </summary>
	private float stageSpeed;
	private float stageSpeedStart;
	private float stageSpeedEnd;
	private float stageSpeedTotalTime;
	private float stageSpeedTime;
	private LERP  stageSpeedType;

	/// <summary>
	/// Same layout for the time-scale effect. When timeSpeedTurn is set, the blend goes to the end
	/// value and comes back instead of stopping there.
	/// </summary>
	private float timeSpeed;
	private float timeSpeedStart;
	private float timeSpeedEnd;
	private float timeSpeedTotalTime;
	private float timeSpeedTime;
	private LERP  timeSpeedType;
	private bool  timeSpeedTurn;


	// 自爆処理 ＝ 自機爆破
	private float suicideLife;


	public		Vector3	playerPos;
	public  	GameObject playerObj;
	public  	Player playerScr;
	public 		int shotType;


	/// <summary>
	/// Autopilot moves the player from the start point to the end point on the XZ plane over
	/// autoPilotMoveTimeLimit seconds, as set by PlayerAutoInit.
	/// </summary>
	private		bool	autoPilotFlag;
	private		float	autoPilotTime;
	private		float	autoPilotTimeLimit;
	private		float	autoPilotMoveTimeLimit;
	private		Vector2	autoPilotStartPos;
	private		Vector2	autoPilotEndPos;

	/// <summary>
	/// While this is positive, PlayerDamage is ignored; Update counts it down by frame time.
	/// </summary>
	public 		float	playerPassTime;
	public 		int		playerPassStyle;

	// 残数
	private		int		playerLeft;


	// ボ厶処理
	private		float	bombTime;
	public 		int		bombCount = 3;
	private		bool	itemAction;



	// camera management
	public static	float cameraSize;


	// for direct
	private float cameraDirectX;
	private float cameraDirectY;
	private float cameraDirectZoom;
	private int   cameraDirectXLoop;
	private int   cameraDirectYLoop;
	private int   cameraDirectZoomLoop;
	private float cameraDirectTotalTime;
	private float cameraDirectTime;


	/// <summary>
	/// isTouch holds the current frame's touch state and isTouchOld the previous frame's, which
	/// IsTap compares.
	/// </summary>
	public 		bool	isTouch;
	public		bool	isTouchOld;
	private		float	touchTime;
	private		TouchInfo	touchInfo;
	private 	Vector3	touchPosStart;
	private 	Vector3	touchPosStartWorld;
	private 	Vector3	touchPosEnd;
	private 	Vector3	touchPosEndWorld;
	private 	Vector3	touchPosVector;
	public 		Vector3	touchPosVectorWorld;
	private 	Vector3	touchPosVectorWorldOld;

	public enum LERP 
	{
		LINEAR = 0,
		SMOOTH,
		AXEL,
		BRAKE,
	}
	/// <summary>
	/// None is 99 so it never collides with Unity TouchPhase values. Began through Canceled follow
	/// TouchPhase in order, so a phase can be cast directly.
	/// </summary>
	public enum TouchInfo 
	{
		None = 99,
		Began = 0,	// タッチを開始した
		Moved,		// 移動された
		Stationary,	// タッチし静止ししている
		Ended,		// タッチを離した
		Canceled,	// OSにより追跡が取り消された
	}
	// touch ---------------------------------------------------------------------------------------------------------//
	public static class TouchSystem
	{
		private static Vector3 TouchPosition = Vector3.zero;

		// タッチ入力の取得
		public static TouchInfo	GetTouch()
		{
			// Mouse state is checked before touches, and a held button reports Stationary, never
			// Moved.
			if (Input.GetMouseButtonDown(0))
				return TouchInfo.Began;
			else if (Input.GetMouseButton(0))
				return TouchInfo.Stationary;
			else if(Input.GetMouseButtonUp(0))
				return TouchInfo.Ended;

			// Otherwise the first touch's phase is cast to TouchInfo; with no touches the result
			// is None.
			if(Input.touchCount > 0)
				return (TouchInfo)Input.GetTouch(0).phase;
			else
				return TouchInfo.None;

		}

		// タッチした時のポジションのみ取る
		public static Vector3 GetTouchPosition()
		{
			var touchPhase = GetTouch();

			// A touch position takes precedence over the mouse, and with neither active the result
			// is the zero vector. The static TouchPosition buffer keeps z at 0.
			if(Input.touchCount > 0)
			{
				Touch thisTouch = Input.GetTouch(0);    // i番目のタッチ情報
				TouchPosition.x = thisTouch.position.x; // タッチスクリーンのX座標
				TouchPosition.y = thisTouch.position.y; // タッチスクリーンのY座標
				return TouchPosition;
			}
			else if (touchPhase != TouchInfo.None)
			{
				return Input.mousePosition;
			}
			return Vector3.zero;
		}

		public static Vector3 GetTouchWorldPosition(Camera camera)
		{
			return camera.ScreenToWorldPoint(GetTouchPosition());
		}

	
	}
	// method --------------------------------------------------------------//

	public void	SetScreenArea(float x, float y)
	{
		OnScreenArea = new Vector2(x, y);
	}
	public bool IsOnScreenArea(Vector3 pos)
	{
		// The allowed area grows with camera zoom: for an area of (5, 8) and cameraZoomNow 2, a
		// point passes when |x| <= 10 and |z| <= 16. The y value is ignored.
		if( Mathf.Abs(pos.x) <= OnScreenArea.x * cameraZoomNow
			&& Mathf.Abs(pos.z) <= OnScreenArea.y * cameraZoomNow )
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// Exact inverse of IsOnScreenArea, using the same zoom-scaled bounds.
	/// </summary>
	public bool IsScreenOut(Vector3 pos)
	{
		if( Mathf.Abs(pos.x) <= OnScreenArea.x * cameraZoomNow
			&& Mathf.Abs(pos.z) <= OnScreenArea.y * cameraZoomNow )
		{
			return false;
		}
		return true;
	}



	/*!
	 * @brief 弾数制限値設定
	 * @param limit:制限値
	 */
	public void SetBulletLimit(int limit)
	{ 
		// 10未満なら8
		if( limit < 10 )
		{
			limit = 8;
		}
		// For example, a limit of 9 is stored as 8, while 12 stays 12.
		bulletLimit = limit;
	}

	/*!
	 * @brief 弾生成報告
	 */
	public void BulletAck()
	{
		bulletCount ++;
	}

	/*!
	 * @brief 弾生成可能かどうか
	 */
	public bool IsBulletLimit()
	{
		// bulletCount counts BulletAck calls in the current fixed step, and bulletCountOld holds
		// the previous step's count. Using the larger keeps the limit in force for one step after
		// a burst: with a limit of 8, a previous count of 9 and a current count of 2, the result
		// is true.
		return Mathf.Max(bulletCount, bulletCountOld) >= bulletLimit;
	}
	private void BulletCountClear()
	{
		// Called from FixedUpdate, so the counts roll over once per physics step rather than once
		// per rendered frame.
		bulletCountOld = bulletCount;
		bulletCount    = 0;
	}

	/*!
	 * @brief 敵の生存報告
	 */
	public void EnemyInc()
	{
		enemyCount ++;
	}
	/*!
	 * @brief 敵の登録クリア
	 */
	public void EnemyCountCleat()
	{
		enemyCount = 0;
	}


	/*!
	 * @brief FreeStyleゲームボタン操作
	 */
	public void GameButtonReseive(Enums.GAMEBUTTONID id)
	{
        // Looks up the button's type in GameMan.buttonParam, so gameMan must be set and id must be
        // inside that table before this runs.
        switch(gameMan.buttonParam[(int)id].typ)
        {
			case Enums.GAMEBUTTONTYPE.SHOT:
				if( playerScr )
				{
					playerScr.Shot(true);
				}
				break;
			case Enums.GAMEBUTTONTYPE.ITEM:
			// Using an item needs no other item action in progress and a count above zero. The
			// item spawns at the origin, and the action flag blocks further items until
			// EndItemAction or InitItemAction clears it. The shared count drops by one, which
			// SysButtonEx shows on its next frame.
			int itemCounter = GetItemNum (gameMan.buttonParam [(int)id].itemType);
				if( gameMan && !IsItemAction() && itemCounter > 0)
				{
					GameObject itemPfb = gameMan.buttonParam[(int)id].item;
					if( itemPfb )
					{
						GameObject obj = GameObject.Instantiate( itemPfb );
						obj.transform.position = new Vector3( 0.0f, 0.0f, 0.0f );
						SetItemAction();
						SetItemNum (gameMan.buttonParam [(int)id].itemType, itemCounter - 1);
					}
				}
				break;
        }
	}

	public int GetItemNum(Enums.ITEMTYPE typ)
	{
		return itemTable[(int)typ];
	}

	public void SetItemNum(Enums.ITEMTYPE typ, int num)
	{
		itemTable [(int)typ] = num;
	}
	
	/// <summary>
	/// ボタン操作
	/// </summary>
	/// <param name="id">ボタンID</param>
	public void ButtonReseive(Enums.BUTTONID id)
	{
		// EXIT, START and TITLE go straight to gameMan. EXIT also drops the reference, so later
		// calls that check gameMan do nothing until another one is assigned.
		switch( id )
		{
			case Enums.BUTTONID.EXIT:
				gameMan.BackGameCener();	// ゲームセンターに戻る
				gameMan = null;				// 情報クリア
				break;
			case Enums.BUTTONID.START:
				gameMan.SetStartTap();
				break;
			case Enums.BUTTONID.TITLE:
				gameMan.SetTitleTap();
				break;
			default:
				ButtonActionSelector(id);
				break;
		}
	}
    /*!
     * @brief ボタン操作処理切り替え
     */
	private void ButtonActionSelector(Enums.BUTTONID id)
	{
		// The action depends on the style GameMan assigns to this id. Item buttons here always
		// spawn item prefab 0 and, unlike GameButtonReseive, do not consume a counted item.
		if( gameMan )
		{
			// statusによって機能変更
			switch( gameMan.GetButtonStyle(id) )
			{
				case Enums.BUTTON.BOMB:
					GenerateBomb();
					break;
				case Enums.BUTTON.SHOT:
					if( playerScr )
					{
						playerScr.Shot(true);
					}
					break;
				case Enums.BUTTON.ITEM:
					if( gameMan && !IsItemAction() )
					{
						GameObject prefab = gameMan.GetItemPrefab(0);
						if( prefab )
						{
							GameObject obj = GameObject.Instantiate( prefab );
							obj.transform.position = new Vector3(0.0f, 0.0f, 0.0f);
							SetItemAction();
						}
					}
					break;
				default:
					break;
			}
		}

	}

	// ボタンの文字列取得
	public string GetButtonStr(Enums.BUTTONID id)
	{
		if( gameMan )
		{
			return gameMan.GetButtonStr( (int)id );
		}
		return string.Empty;
	}


	// ゲーム中の生成系
	/*!
	 * @brief 爆発エフェクト生成
	 * @param expType:爆発タイプ
	 * @param pos:生成座標
	 */
	public bool GenerateExplosion(int expType, Vector3 pos)
	{
		// Returns true only when the prefab exists and instantiation yields an object; gameMan
		// must be set.
		GameObject prefab = gameMan.GetExplosionPrefab(expType);
		if( prefab )
		{
			GameObject obj = GameObject.Instantiate(prefab);
			if( obj )
			{
				obj.transform.position = pos;
				return true;
			}
		}
		return false;
	}

	// kill function -------------------------------------------------//
	private void KillInit()
	{
		forceKillFlag       = false;
		forceKillBulletFlag = false;
		forceKillLifeTime   = 0.0f;
	}
	private void KillUpdate()
	{
		// Both flags share one timer and clear together when it reaches zero. ForceKill only sets
		// flags and overwrites the timer, so ForceKill(true, false, 0.5) followed by
		// ForceKill(false, true, 2) keeps both flags on for about 2 seconds.
		if( forceKillFlag || forceKillBulletFlag )
		{
			forceKillLifeTime -= Time.deltaTime;
			if( forceKillLifeTime <= 0.0f )
			{
				forceKillFlag       = false;
				forceKillBulletFlag = false;
			}
		}

	}
	public	void ForceKill(bool all, bool bullet, float tim)
	{
		if(all) 	forceKillFlag = true;
		if(bullet)	forceKillBulletFlag = true;
		forceKillLifeTime = tim;
	}
	public	bool IsKill()
	{
		return forceKillFlag;
	}
	public	bool IsKillBullet()
	{
		return forceKillBulletFlag;
	}
	//--------------------------------------------------------------------------

	// slow function (ステージ全体の速度調整) --------------------------------------------------
	public	void SetStageSpeed(float speed)
	{
		stageSpeed = speed;
	}
	public	float GetStageSpeed()
	{
		return stageSpeed;
	}
	public	void SetStageSpeedEffect(float startSpeed, float endSpeed, float totalTime, LERP typ)
	{
		stageSpeedStart     = startSpeed;
		stageSpeedEnd       = endSpeed;
		stageSpeedTotalTime = totalTime;
		stageSpeedType      = typ;
		stageSpeedTime      = 0.0f;
	}
	public	void InitStageSpeedEffect()
	{
		stageSpeed          = 1;
		stageSpeedStart     = stageSpeedEnd = 1;
		stageSpeedTotalTime = 0;
		stageSpeedTime      = 0;
		stageSpeedType      = LERP.LINEAR;
	}
	public	void UpdateStageSpeedEffect()
	{
		if( stageSpeedTotalTime > 0.0f )
		{
			stageSpeedTime += Time.deltaTime;
			// Progress is elapsed time over total time, clamped and eased by Lerp, so stageSpeed
			// lands exactly on the end value. Resetting the total to 0 stops further updates and
			// leaves stageSpeed where it is.
			stageSpeed      = Mathf.Lerp(stageSpeedStart, stageSpeedEnd, Lerp(stageSpeedTime/stageSpeedTotalTime, stageSpeedType));
			if(stageSpeedTime >= stageSpeedTotalTime)
			{
				stageSpeedTotalTime = 0;
			}
		}
	}
	// ------------------------------------------------------------------------


	// slow function (時間全体の速度調整) --------------------------------------------------
	public	void SetTimeSpeed(float speed)
	{
		timeSpeed = speed;
	}
	public	float GetTimeSpeed()
	{
		return timeSpeed;
	}
	public	void SetTimeSpeedEffect(float startSpeed, float endSpeed, float totalTime, LERP typ, bool turn)
	{
		timeSpeedStart     = startSpeed;
		timeSpeedEnd       = endSpeed;
		timeSpeedTotalTime = totalTime;
		timeSpeedType      = typ;
		timeSpeedTime      = 0.0f;
		timeSpeedTurn      = turn;
	}
	public	void InitTimeSpeedEffect()
	{
		timeSpeed          = 1;
		timeSpeedStart     = timeSpeedEnd = 1;
		timeSpeedTotalTime = 0;
		timeSpeedTime      = 0;
		timeSpeedType      = LERP.LINEAR;
	}
	public	void UpdateTimeSpeedEffect()
	{
		if( timeSpeedTotalTime > 0.0f )
		{
			// Time.deltaTime is scaled by Time.timeScale, which this method sets to timeSpeed, so
			// dividing by timeSpeed keeps the effect close to real time. A speed of 0 divides by 1
			// instead.
			timeSpeedTime += Time.deltaTime/(timeSpeed==0?1:timeSpeed);
			// With timeSpeedTurn set, LerpTurn maps progress 0, 0.5 and 1 to 0, 1 and 0. The scale
			// therefore reaches the end value halfway through and returns to the start value.
			timeSpeed      = Mathf.Lerp(timeSpeedStart, timeSpeedEnd, Lerp(timeSpeedTurn? LerpTurn(timeSpeedTime/timeSpeedTotalTime) : timeSpeedTime/timeSpeedTotalTime, timeSpeedType));
			Time.timeScale = timeSpeed;
			if(timeSpeedTime >= timeSpeedTotalTime)
			{
				timeSpeedTotalTime = 0;

			}
		}
	}
	// ------------------------------------------------------------------------

	public	void SetStageObj(GameObject obj)
	{
		stageObj = obj;
	}
	public GameObject GetStageObj()
	{
		return stageObj;
	}

	public	void SetStageTarget(int num)
	{
		// A negative target count becomes 0, and every new count reopens the stage.
		targetCount = Mathf.Max(0, num);
		stageEnd    = false;
	}
	public	void KillTarget()
	{
		targetCount--;
	}
	public	void StageEnd()
	{
		stageEnd    = true;
	}
	public bool IsStageClear()
	{
		// Both conditions are required: killing every target before StageEnd is called, or calling
		// StageEnd with targets left, is not a clear.
		if(targetCount == 0 && stageEnd)
		{
			return true;
		}
		return false;
	}

	public bool IsPlayerInsight(Vector3 pos, float len)
	{
		if( playerObj )
		{
			// 奥行き判定
			if( Mathf.Abs(playerObj.transform.position.z - pos.z) < len )
			{
				return true;
			}
		}
		return false;
	}


    // Playerの親機自決（自爆あり_が道中で発生していた
	public	void SuicideCall()
	{
		if( gameMan && gameMan.IsSuicideDamage() )
		{
			Debug.Log("Sys->PlDm");
			PlayerDamage();

			// Player damage runs on every qualifying call, but the cut-in prefab spawns at most
			// once per second, because suicideLife is set to 1 and SuicideUpdate counts it down.
			if(suicideLife <= 0.0f)
			{
                suicideLife = 1f;

                GameObject prefab = gameMan.GetCutinPfb();
                if (prefab)
                {
                    GameObject obj = GameObject.Instantiate(prefab);
                }
			}
		}
	}
	private void SuicideInit()
	{
		suicideLife      = 0.0f;
	}
	private void SuicideUpdate()
	{
		if(suicideLife > 0.0f)
		{
			suicideLife -= Time.deltaTime;
		}
	}






	// Player function ------------------------------------------------------ //
	public	void PlayerAutoInit(float totalTime, float moveTime, Vector2 startPos, Vector2 endPos)
	{
		autoPilotFlag          = true;
		autoPilotTime          = 0.0f;
		autoPilotTimeLimit     = totalTime;
		// The move time is capped at the total time; for example, a total of 2 with a move time of
		// 3 gives 2.
		autoPilotMoveTimeLimit = Mathf.Min(totalTime, moveTime);
		autoPilotStartPos      = startPos;
		autoPilotEndPos        = endPos;
	}
	private void PlayerUpdate()
	{
		if( autoPilotFlag && playerObj && playerScr )
		{
			// Progress is clamped to 0..1, and V2toV3Pos turns the 2D x,y into world x,z at height
			// 0. The transform and the script's pos and posTarget are all overwritten each frame.
			Vector3 pos = Vector3.Lerp(V2toV3Pos(autoPilotStartPos), V2toV3Pos(autoPilotEndPos), Mathf.Clamp01(autoPilotTime/autoPilotMoveTimeLimit));
			Vector2 pos2 = V3toV2Pos(pos);
			playerObj.transform.position = pos;
			playerScr.pos = playerScr.posTarget = pos2;

			// The flag drops on the first frame where elapsed time reaches the move limit, after
			// the end position has already been applied.
			if( autoPilotTime >= autoPilotMoveTimeLimit)
			{
				autoPilotFlag = false;
			}
			else
			{
				autoPilotTime += Time.deltaTime;
			}
		}
	}

	public	void PlayerDamage()
	{
		// Ignored during invulnerability time. Otherwise an existing player explodes at playerPos
		// and plays the player explosion sound, is destroyed with its references cleared, and
		// loses one life.
		if(playerPassTime > 0.0f) return;
		if( playerObj )
		{
			GenerateExplosion((int)Enums.EXPLOSION.PLAYER, playerPos);
			SeExplotion((int)Enums.EXPLOSION.PLAYER);
			GameObject.Destroy(playerObj);
			playerObj  = null;
			playerScr  = null;

			PlayerLeftDec();
		}
	}
	public 	void SetPlayerLeft(int num)
	{
		if( num < 0) return;
		playerLeft = num;
	}
	public	int GetPlayerLeft()
	{
		return playerLeft;
	}
	private void PlayerLeftDec()
	{
		playerLeft --;
	}
	// ------------------------------------------------------------------------



	// Bomb function    ------------------------------------------------------- //
	public bool IsBomb()
	{
		return bombTime > 0.0f;
	}
	private void BombUpdate()
	{
		if( bombTime > 0.0f )
		{
			bombTime -= Time.deltaTime;
		}
	}
	public 	void SetBomb(float tim)
	{
		bombTime = tim;
	}
	public 	void ClearBomb()
	{
		bombTime = 0.0f;
	}

    /*!
     * @brief ボム生成
     * @retval true:生成した　false:生成不可能
     */
	public	bool GenerateBomb()
	{
		// ボム中ならそもそも生成抜ける
		if( IsBomb() || bombCount <= 0 ) {return false;}
		// Refused while a bomb timer set by SetBomb is running or when no bombs remain. Otherwise
		// one bomb is spent before the prefab is fetched, and the bomb spawns at the origin.
		bombCount --;

		GameObject prefab = gameMan.GetBombPrefab(0);
		if( prefab )
		{
			GameObject obj = GameObject.Instantiate(prefab);
			if( obj )
			{
				obj.transform.position = new Vector3(0.0f, 0.0f, 0.0f);
				return true;
			}
		}
		return false;
	}
	public	void InitItemAction()
	{
		itemAction = false;
	}
	public 	bool IsItemAction()
	{
		return itemAction;
	}
	public	void SetItemAction()
	{
		itemAction = true;
	}
	public	void EndItemAction()
	{
		itemAction = false;
	}

	// ------------------------------------------------------------------------

	/// <summary>
	/// SE再生
	/// </summary>
	/// <param name="typ">爆発エフェクトタイプ</param>
	public void SeExplotion(int typ)
	{
		AudioClip se = gameMan.GetSEExplosion(typ);
		if( se )
		{
			// Plays on the AudioSource added by the Instance getter; SeVolume changes that same
			// source.
			GetComponent<AudioSource>().PlayOneShot(se);
		}
	}

	/// <summary>
	/// SE音量調整
	/// </summary>
	/// <param name="vol">指定音量</param>
	public void SeVolume(float vol)
	{
		GetComponent<AudioSource>().volume = vol;
	}

	/// <summary>
	/// カメラズーム（仮）
	/// </summary>
	/// <param name="zoom"></param>
	/// <param name="zoomLoop"></param>
	/// <param name="x"></param>
	/// <param name="xLoop"></param>
	/// <param name="y"></param>
	/// <param name="yLoop"></param>
	/// <param name="totalTime"></param>
	public void SetCameraEffect(float zoom, int zoomLoop, float x, int xLoop, float y, int yLoop, float totalTime)
	{
		cameraDirectFlag      = true;
		cameraDirectZoom      = zoom;
		cameraDirectZoomLoop  = zoomLoop;
		cameraDirectX         = x;
		cameraDirectXLoop     = xLoop;
		cameraDirectY         = y;
		cameraDirectYLoop     = yLoop;
		// A non-positive duration becomes 1 second, so progress never divides by zero.
		cameraDirectTotalTime = totalTime <= 0.0f ? 1 : totalTime;
		cameraDirectTime      = 0.0f;
	}
	public void UpdateCameraEffect()
	{
		if( cameraDirectFlag )
		{
			// As in the time-scale effect, elapsed time is divided by timeSpeed to offset
			// Time.timeScale.
			cameraDirectTime += Time.deltaTime/(timeSpeed==0?1:timeSpeed);
			float per = Mathf.Clamp01(cameraDirectTime/cameraDirectTotalTime);
			// Position runs xLoop and yLoop full sine cycles on x and z and ends back at 0. Size
			// uses half cycles: zoom 1.5 with zoomLoop 1 at progress 0.5 gives sin(π/2)*0.5+1 =
			// 1.5, and it returns to 1 at the end.
			cameraDirectPosition = new Vector3(Mathf.Sin(2.0f * Mathf.PI * cameraDirectXLoop * per) * cameraDirectX, 10.0f, Mathf.Sin(2.0f * Mathf.PI * cameraDirectYLoop * per) * cameraDirectY);
			cameraDirectSize     = Mathf.Sin(Mathf.PI * cameraDirectZoomLoop * per) * (cameraDirectZoom - 1.0f) + 1.0f;
	
			if( cameraDirectTime >= cameraDirectTotalTime)
			{
				cameraDirectFlag = false;
			}
		}
	}


	// touch 処理 ------------------------------------------------//
	private void InitTouch()
	{
		isTouch   = false;
		touchTime = 0.0f;

		autoPilotFlag = false;
	}
	private void UpdateTouch()
	{
		// Saved before the new input is read, so IsTap can detect the frame the touch ends.
		isTouchOld = isTouch;
		//--------------- touch
		touchInfo  = SystemMan.TouchSystem.GetTouch();
		// Began records both the screen and world start points, and Moved or Stationary measure
		// the drag from them. touchPosVectorWorldOld keeps the previous frame's drag for track
		// mode.
		switch(touchInfo)
		{
			case TouchInfo.Began:
				isTouch            = true;
				touchPosStart      = SystemMan.TouchSystem.GetTouchPosition();
				touchPosStartWorld = SystemMan.TouchSystem.GetTouchWorldPosition(Camera.main);
				touchPosVector     = Vector3.zero;
				touchPosVectorWorld      = Vector3.zero;
				touchPosVectorWorldOld   = Vector3.zero;
				Vector3 posDebug = SystemMan.TouchSystem.GetTouchPosition();
				break;
			case TouchInfo.Moved:
			case TouchInfo.Stationary:
				touchPosEnd        = SystemMan.TouchSystem.GetTouchPosition();
				touchPosEndWorld   = SystemMan.TouchSystem.GetTouchWorldPosition(Camera.main);
				touchPosVector     = touchPosEnd - touchPosStart;
				touchPosVectorWorldOld      = touchPosVectorWorld;
				touchPosVectorWorld      = touchPosEndWorld - touchPosStartWorld;
				break;
			case TouchInfo.Ended:
				touchPosVector     = Vector3.zero;
				touchPosVectorWorld      = Vector3.zero;
				touchPosVectorWorldOld   = Vector3.zero;
				break;
		}
		if(touchInfo == TouchInfo.Began)
		{
			isTouch = true;
			Vector3 p = SystemMan.TouchSystem.GetTouchPosition();
		}
		else
		{
			if(Input.GetMouseButtonUp(0))
			{
				isTouch   = false;
				touchTime = 0.0f;
			}
		}
		//-------------- touch
		if( isTouch )
		{
			touchTime += Time.deltaTime;
			// Steering the player needs PLAY mode, a live player, and a touch that began inside
			// the player's touchArea scaled by camera zoom.
			if( gameMan && gameMan.mode == GameMan.MODE.PLAY && playerScr && 
				( Mathf.Abs(touchPosStartWorld.x) <= playerScr.touchArea.x * cameraZoomNow 
					&& Mathf.Abs(touchPosStartWorld.z) <= playerScr.touchArea.y * cameraZoomNow ) )
			{
				SetPlayerPosTarget();
			}
		}
	}

	public  bool IsTap()
	{
		// True for exactly one frame: the first frame after isTouch goes false.
		return !isTouch && isTouchOld;
	}
	public  bool IsTouch()
	{
		return isTouch;
	}
	public 	bool IsAutoPilot()
	{
		return autoPilotFlag;
	}

	public	bool IsMoveReq()
	{
		return isTouch;
	}
	public 	Vector2 SetPlayerPosTarget()
	{
		// inputType is a private field initialized to 4 and never changed in this class, so the
		// track branch runs. The result is always Vector2.zero; the work is done through
		// playerScr.
		switch(inputType)
		{
			case 0:
				default:
				Vector3	tPos = SystemMan.TouchSystem.GetTouchWorldPosition(Camera.main);
				playerScr.SetPosTarget(tPos.x, tPos.z);
				break;
			case 1:
				// display vector type
				tPos = touchPosVectorWorld;
				playerScr.SetPosTargetVec(tPos.x, tPos.z);
				break;
			case 2:
				// display vector normalize(輪郭がだめやん)
				tPos = touchPosVectorWorld;
				playerScr.SetPosTargetVecNor(tPos.x, tPos.z);
				break;
			case 3:
				// display vector normalize by direction
				tPos = touchPosVectorWorld;
				if(tPos.magnitude > 0.5f)
				{
					// atan2(x, z) measures the angle from +z toward +x. Adding 22.5 and dividing
					// by 45 snaps it to one of eight sectors: 350 gives 372.5/45 ≈ 8.3, mod 8 ≈
					// 0.3, sector 0 (straight +z), while 50 gives sector 1 with direction (sin45°,
					// cos45°).
					float angle = Mathf.Atan2(tPos.x, tPos.z) * 180/Mathf.PI;
					if( angle < 0.0f)
					{
						angle = angle + 360.0f;
					}
					// 8等分割
					int  direct = (int)(((angle + 22.5f)/45.0f)%8);
                    Debug.Log("DD:"+angle+ " / " + direct);
					float len   = tPos.magnitude;
					Vector2	dir = new Vector2( Mathf.Sin(2.0f * Mathf.PI * (direct*45)/360) , Mathf.Cos(2.0f * Mathf.PI * (direct*45)/360));
					playerScr.SetPosTargetVecNor(dir.x, dir.y);
				}
				break;
			case 4:
				// track
				tPos = touchPosVectorWorld - touchPosVectorWorldOld;
				tPos = tPos * touchMoveGain;
				playerScr.SetPosTargetVecTrack(tPos.x, tPos.z);
				break;

		}
		return Vector2.zero;
	}

	public	Vector2	GetMovePos()
	{
		Vector3 pos = SystemMan.TouchSystem.GetTouchWorldPosition(Camera.main);
		return new Vector2(pos.x, pos.z);
	}

	public	Vector2	GetMoveVec()
	{
		return Vector2.zero;
	}

	/// <summary>
	/// Play happens on the XZ plane: 2D y maps to world z with world y at 0, and V3toV2Pos drops
	/// world y.
	/// </summary>
	public static Vector3 V2toV3Pos(Vector2 pos)
	{
		return new Vector3(pos.x, 0.0f, pos.y);
	}
	public static Vector2 V3toV2Pos(Vector3 pos)
	{
		return new Vector2(pos.x, pos.z);
	}

	public static float Lerp(float per, float total, LERP typ)
	{
		if(total == 0)
		{
			total = 1;
		}
		// per is divided by total (a total of 0 is treated as 1) and clamped. At 0.5, LINEAR and
		// SMOOTH give 0.5, AXEL about 0.29 (slow start) and BRAKE about 0.71 (slow finish), and
		// every curve maps 0 to 0 and 1 to 1.
		per = per/total;
		per = Mathf.Clamp01(per);
		float ret = per;
		switch(typ)
		{
			case LERP.LINEAR:
				ret = per;
				break;
			case LERP.SMOOTH:
				ret = 0.5f - Mathf.Cos((Mathf.PI)*per) * 0.5f; 
				break;
			case LERP.AXEL:
				ret = 1.0f - Mathf.Cos(Mathf.PI * 0.5f * per);
				break;
			case LERP.BRAKE:
				ret = Mathf.Sin(Mathf.PI * 0.5f * per);
				break;
		}
		return ret;

	}
	public static float Lerp(float per, LERP typ)
	{
		return Lerp(per, 1.0f, typ);
	}

	public static float LerpTurn(float per, float total)
	{
		if(total == 0)
		{
			total = 1;
		}
		// Triangle shape: 0.25 gives 0.5, 0.5 gives 1, 0.75 gives 0.5 and 1 gives 0.
		float smp = Mathf.Clamp01(per/total);
		if(smp <= 0.5f)
		{
			return smp * 2.0f;
		}
		else
		{
			return 1.0f - (smp - 0.5f) * 2.0f;
		}
	}
	public static float LerpTurn(float per)
	{
		return LerpTurn(per, 1.0f);
	}
	// Use this for initialization
	void Start ()
	{
        Debug.Log("ゲームID="+gameID);
		InitTouch();
		KillInit();
		SuicideInit();
	}
	
	// Update is called once per frame
	void Update ()
	{
		// Touch input sets the player's target before PlayerUpdate runs, so an active autopilot
		// overwrites posTarget in the same frame.
		UpdateTouch();
		BombUpdate();
		PlayerUpdate();
		KillUpdate();
		SuicideUpdate();

		if(playerPassTime > 0.0f)
		{
			if( playerScr )
			{
				
			}
			playerPassTime -= Time.deltaTime;
		}
	}
	void FixedUpdate()
	{
		BulletCountClear();
	}
}
