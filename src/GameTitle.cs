/*
 * Sets up the title screen: it picks the title sprite and title music by the current game ID and
 * resets the player status, then refreshes the coin label from the static coin count every frame.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UserDatas;

/// <summary>
/// ゲームタイトルの管理
/// </summary>
public class GameTitle : MonoBehaviour {
	
	[HideInInspector] 
	/// <summary>
	/// ユーザーデータの操作を行うクラス
	/// </summary>
	public static UserData _userData = new UserData();

	public Image _gameTitleImg;

	/// <summary>
	/// 効果音を再生するためのclass
	/// </summary>
	public AudioSource _audio;

		/// <summary>
		/// ゲームのタイトル音
		/// </summary>
		public AudioClip[] _clip;

	/// <summary>
	/// クリア・失敗を管理しているgameobject
	/// </summary>
	public GameResult _gameRe;

	/// <summary>
	/// 現在所持しているコイン数を表示させるためのText文
	/// </summary>
	public Text _coinText;

	private void Start() {
		_gameRe._initFlg = false;

		var sprites = Resources.LoadAll<Sprite>("Common/UI/gametitle_atlas");
		// The atlas sprite is matched by its name with the game ID appended; if no name matches,
		// Array.Find returns null and the image gets no sprite.
		_gameTitleImg.sprite =  Array.Find<Sprite>(sprites, (sprite) => sprite.name.Equals("gametitle_atlas_Img" + SystemMan.gameID));

		//ゲームの種類によってタイトル音を変更
		_audio.clip = _clip [SystemMan.gameID];
		_audio.Play ();

		_userData.InitStatus();

	}

	private void Update() {
		_coinText.text = UserData.Coin.ToString ();
	}

}
