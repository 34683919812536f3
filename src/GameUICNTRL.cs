/*
 * Drives two pieces of in-game UI. In the one-shot game it shows the remaining-bullets image while
 * the third game item is in use. When the game manager enters the pre-play mode, it pops up the
 * mission message with a sound and hides it two seconds later. The longer French, Spanish and
 * German texts get best-fit sizing.
 */
using UnityEngine;
using UnityEngine.UI;

using UserDatas;

public class GameUICNTRL : MonoBehaviour {

    private SystemMan systemMan;

    /// <summary>
    /// バレットの残弾数を管理
    /// </summary>
    public GameObject _useBulletImg;

    //--------------------------------------------------------------------ゲームの説明
    public Text _gameMessage;
	private bool _gameMessageFlag;

	private float _countDownTimer = 0;

	/// <summary>
	/// チュートリアルを開始時に再生される音
	/// </summary>
	public AudioSource _audio;
		public AudioClip _se;

	//--------------------------------------------------------------------ゲームの説明_end;

	void Start () {
		systemMan = SystemMan.Instance;

		//言語がフランス語か、スペイン気語か、ドイツ気語かで、フォントの調整を変更する。(フォントが見切れてしまう上に、翻訳が長くなってしまう為)
		if (UserData.MyLanguage == Language.fr.ToString () || UserData.MyLanguage == Language.es.ToString() || UserData.MyLanguage == Language.de.ToString()) {
			_gameMessage.resizeTextForBestFit = true;
		} else {
			_gameMessage.resizeTextForBestFit = false;
		}
	}

	void Update () {
		// The check for an empty item list keeps the GameItem index from failing before items are
		// loaded; the one-shot game needs at least three items.
		if (UserData.GameItem.Count != 0) {

			switch (SystemMan.gameID) {
			case (int)GAMEMODE.ONSHOTSGAME:
				if (UserData.GameItem [2].UseFlg) {
					_useBulletImg.SetActive (true);

				} else {
					_useBulletImg.SetActive (false);
				}
				break;

			default:
				break;
			}
		}

		//ゲームの説明文を出すかチェック
		if (systemMan && systemMan.gameMan) {
			// _gameMessageFlag starts the message only once per showing. After the timer hides it
			// the flag is cleared, so the message shows again if the mode is still PREPLAY.
			if (!_gameMessageFlag && systemMan.gameMan.mode == GameMan.MODE.PREPLAY) {
				_countDownTimer = 2.0f;
				_gameMessageFlag = true;
				_gameMessage.gameObject.SetActive (_gameMessageFlag);

				_audio.PlayOneShot (_se);
				switch(SystemMan.gameID){
				case (int)GAMEMODE.ONSHOTSGAME:
					_gameMessage.text = TextLanguage.ONESHOTSTGMISSION;
					break;
				case (int)GAMEMODE.DOGEGAME:
					_gameMessage.text = TextLanguage.AVOIDSTGMISSION;
					break;
				}

			} else {
				if (_gameMessageFlag) {
					_countDownTimer -= Time.deltaTime;
					if (_countDownTimer <= 0) {
						_gameMessageFlag = false;
						_gameMessage.gameObject.SetActive (_gameMessageFlag);
					}				
				}
			}
		}

	}
}
