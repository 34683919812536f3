/*
 * Groups shared enums inside a MonoBehaviour so that other scripts refer to them as Enums.X; it
 * defines no behaviour.
 */
using UnityEngine;

public class Enums : MonoBehaviour
{
	//メニュー、ボタンID
	public enum BUTTONID
	{
		EXIT,
		START,
		BOMB,
		SHOT,
		TITLE,
		INVINCIVLE,
		HYPERBOM,
		/// <summary>
		/// Each Length member equals the count of members before it, so BUTTONID.Length is 7 and
		/// GAMEBUTTONID.Length is 4.
		/// </summary>
		Length
	};
	//ライン座標の左右定義
	public enum LEFTKIND
	{
		NON,
		LEFT,
	};

	//ボム種別
	public enum BOMBKIND
	{
		NON,
		BOMB
	}

	//ゲームボタンの指定
	public enum GAMEBUTTONID
	{
		BUTTON1,
		BUTTON2,
		BUTTON3,
		BUTTON4,
		Length,
	};

	public enum BUTTON
	{
		NON,//将来のため（確実性を高める為）の予約
		SHOT,
		BOMB,
		ITEM,
		INVINCIVLE,
		HYPERBOM,
		Length
	}

	//ゲームボタンパーツの種別
	public enum GAMEBUTTONTYPE
	{
		NON,
		SHOT,
		ITEM,
		Length,
	}



	//アイテムの種類
	public enum ITEMTYPE
	{
		BOMB,
		HYPERBOMB,
		INVINCIBLE,
		HAWKEYE,
	}

	//スコアの分類
	public enum SCOREKIND
	{
		NON,
		SCORE,
		TIME,
		LENGTH,
	};




	//起点側の分類
	public enum EXPLOSION
	{
		PLAYER,	//０が自分
		ENEMY,	//１が敵
	};
}
