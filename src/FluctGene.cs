/*
 * Runs a looping table of timed steps that can spawn prefabs around this object. Start loads the
 * first entry through SetAIState. Each Update runs the current mode. Once the entry's time plus
 * optional random jitter has passed, it moves to the next entry, wrapping back to index 0. It then
 * applies any pending mode request. Requests wait in seqModeReq and only take effect at the end of
 * SeqUpdate, which also resets seqModeTime to zero; SINGLE relies on that zero to spawn once per
 * entry.
 */
using UnityEngine;

//
// ゆらぎ生成
//
public class FluctGene : MonoBehaviour
{
	//
	// コンフィグデータ
	//
	[HeaderAttribute("生成対象オブジェクト登録")]
	[SerializeField] GameObject[] noteObj;				// 生成するオブジェクト限定で使う

	[Tooltip("エディタ拡張するまでは不必要なパラメータも表示されている")]
	[HeaderAttribute("シーケンステーブル")]
	[SerializeField] SeqLogic[] seqLogic;				// シーケンス処理


	//
	// 内部状態を表すデータ
	//
	int noteIndex;									// 生成するオブジェクトインデックス
	
	SeqLogic seq;									// シーケンスデータ
	SEQMODE seqMode;								// シーケンス登録
	SEQMODE seqModeReq;								// シーケンス登録
	float seqModeTime;                              // シーケンスタイムカウンタ
	float seqModeLimitTime;							// シーケンスタイムカウンタ
	
	int seqIndex;									// シーケンスインデックス
	int seqLimit;									// シーケンス最大数
	

	// 初期化
	void Start()
	{
		SeqInit();
	}

	// 更新処理
	void Update()
	{
		SeqUpdate();
	}

	// 演出切り替え
	void SetAIState()
	{
		seq			= seqLogic[seqIndex];

		// 時間最小化
		if(seq.time <= 0.0f){
			// SeqLogic is a class, so this repair is written into the table entry itself and
			// persists for later loops; a zero or negative time would otherwise end the step on
			// its first frame.
			seq.time = 1.0f;
		}

		// 演出切り替え
		seqModeReq	= seq.seq;
		// Jitter example: with time 2, flucMode on and flucTime 0.5, the step lasts between 2.0
		// and 2.5 seconds; with flucMode off it lasts exactly 2.
		seqModeTime = 0.0f;

		// 演出ゆらぎ
		seqModeLimitTime =
			seq.time + 
			UnityEngine.Random.Range(0.0f, (seq.flucMode) ? ((seq.flucTime > 0.0f) ? seq.flucTime : 0.0f) : 0.0f);

		noteIndex		= seq.note;
	}

	// シーケンス初期化
	void SeqInit()
	{
		seqMode			= seqModeReq = SEQMODE.NOP;
		seqModeTime		= 0.0f;
		seqIndex		= 0;
		seqLimit		= seqLogic.Length;

		// データが入っているならシーケンススタート
		if(seqLimit > 0){
			SetAIState();
		}
	}

	// シーケンス更新
	void SeqUpdate()
	{
		// 制限時に抜ける
		if(seqLimit == 0){
			return;
		}

		// 演出処理
		switch(seqMode){
			case SEQMODE.NOP:	// 空
				break;
			case SEQMODE.STOP:	// 何もしない
				break;
			case SEQMODE.BAN:	// 消滅（そのまま抹殺）
				Destroy(gameObject);
				return;
			case SEQMODE.HOLD:	// 終了まで一定
				break;
			case SEQMODE.SINGLE:// 1回だけ
				// seqModeTime is exactly zero only on the first update after a mode switch, so one
				// note spawns per entry.
				if(seqModeTime == 0.0f){
					GenerateNote();
				}
				break;
		}

		// 一巡チェック
		if(seqModeTime >= seqModeLimitTime){
			// インデックス循環
			seqIndex ++;
			if(seqIndex >= seqLimit){
				seqIndex = 0;
			}

			// ホールドじゃない時は演出を切り替える
			if(seqMode != SEQMODE.HOLD){
				// HOLD is not reloaded here, so the index moves on while the current step's
				// settings stay.
				SetAIState();
			}
		}

		// リクエストされた時に切り替え
		if(seqModeReq != SEQMODE.NOP){
			seqMode     = seqModeReq;
			seqModeReq  = SEQMODE.NOP;
			seqModeTime = 0.0f;
		}
		// 演出のカウンタを進める
		else {
			seqModeTime += Time.deltaTime;
		}
	}

	// オブジェクト生成
	void GenerateNote()
	{
		// まだ登録していないなら抜ける
		if(noteObj.Length == 0 || noteIndex < 0 || noteIndex >= noteObj.Length){
			return;
		}

		// 生成する
		GameObject note = Instantiate(noteObj[noteIndex]);

		if(note){
			// どんなオブジェクトにもくっつけられるならくっつける
			if(seq.free){
				// 親から切り離す
				if(seq.absolute){
					note.transform.position = seq.pos;
				}
				// 付けたい親の位置から相対座標にする
				else {
					note.transform.position = gameObject.transform.position + seq.pos;
				}
			}
			// 親に付ける
			else {
				note.transform.parent = gameObject.transform;

				// 親から切り離す
				if(seq.absolute){
					note.transform.position = seq.pos;
				}
				// 親を基準とした座標系にする
				else {
					note.transform.localPosition = seq.pos;
				}
			}
		}
	}

	// シーケンスロジッククラス
	[System.Serializable]
	class SeqLogic
	{
		public SEQMODE seq;						// AI思考モード

		public int note;						// 生成するオブジェクト

		public Vector3 pos;						// 座標

		public bool free;						// 共通
		public bool absolute;   				// 通常

		public float time = 1.0f;				// シーケンスロジック時間

		public float flucTime;					// AIロジック変化ゆらぎ時間
		public bool flucMode;					// ゆらぎ有効化
	}

	// オブジェクト種別
	public enum SEQMODE
	{
		NOP,
		STOP,										//　演算だけ
		BAN,										// 消滅（オブジェクトを抹殺）
		HOLD,										// 常時
		SINGLE,										// 1回だけ
	}
}
