/*
 * Keeps the player's saved data: UserData pairs in-memory properties with EncryptedPlayerPrefs
 * keys, loads them together in InitStatus and writes one value per Set method. Coin, language,
 * review and speed values are static, so every instance shares them and they are readable without
 * one. Name, ID and rank numbers live on each instance, and their key strings are instance fields
 * too, so saving them needs an instance. MyRank must be sized with AddMyRanking before InitStatus
 * can refresh it, and CreateItem builds shop ITEMS from TextLanguage strings, which need
 * LanguageTextList to have run.
 */
using UnityEngine;
using System.Collections.Generic;
using SceneLoadManager;
using System;


namespace UserDatas
{
    /// <summary>
    /// ITEMS is a value type, so reading an element from GameItem yields a copy; changing UseFlg on
    /// that copy does not change the stored entry unless the copy is written back.
    /// </summary>
    [Serializable]
    public struct ITEMS
    {
        /// <summary>
        /// Stores the strings it is given as they are at call time, so an item keeps the language
        /// TextLanguage had when it was created.
        /// </summary>
        public ITEMS(int spriteNo, string itemname, string disp, int price, bool useflg)
        {
            // スプライトの番号
            SpriteNo = spriteNo;
            //商品名
            ItemName = itemname;
            //商品説明
            Disp = disp;
            //販売価格
            Price = price;
            //使用状況
            UseFlg = useflg;
        }
        public string ItemName { get; set; }
        public string Disp { get; set; }
        public int Price { get; set; }
        public bool UseFlg { get; set; }
        public int SpriteNo { get; set; }
        
    }


    public class UserData
    {
        //PerfKey構成
        public string USERNAME = "UserName";
        public string USERID = "ID";
        /// <summary>
        /// Base key for item counts; SetItemNum appends the item number, so number 3 is saved as
        /// "ItemNum3".
        /// </summary>
        public string ITEMNUM = "ItemNum";
        //スコア、ランキング関連
        public string ONSHOTGAMESCORE = "OnShotGameScore";
        public string DOGEGAMESCORE = "DogeGameScore";
        public string HIGHSPEEDGAMESCORE = "HighSpeedGameScore";
        /// <summary>
        /// Rank list whose length is set only by AddMyRanking; InitStatus refreshes existing
        /// entries but never adds any, so with an empty list it loads no ranks.
        /// </summary>
        public static  List<int> MyRank = new List<int>();
        public static string COIN = "Coin";
        public static string DAILYGAMECOUNT = "DailyGameCount";
        /// <summary>
        /// Base key; rank i is stored under MYRANK + i, so index 2 uses "MyRank2".
        /// </summary>
        public static string MYRANK = "MyRank";
        public static string LANGUAGE = "Langu";
        public static string REVIEWSTATUS = "ReviewStatus";
        public static string COUNTFORREVIEW = "CountForReview";
        public static string PLAYERSPEED = "PlayerSpeed";
        /// <summary>
        /// アイテム辞書の宣言
        /// </summary>
        public static  List<ITEMS> GameItem = new List<ITEMS>();

        //以下UserDataのパラメタ
        public String UserName { get; set; }
        /// <summary>
        /// Static, so every UserData instance sees and changes the same coin total.
        /// </summary>
        public static int Coin { get; set; }
        public static int DailyGameCount { get; set; }
        public string ID { get; set; }
        public int MyOnShotRank { get; set; }
        public int MyDogeRank { get; set; }
        public int MyHispeedRank { get; set; }
        public static string MyLanguage { get; set; }
        /// <summary>
        /// InGame is neither loaded nor saved here; it exists only in memory.
        /// </summary>
        public static bool InGame { get; set; }
        public static bool ReviewStatus { get; set; }
        public static int CountForReview { get; set; }
        public static float PlayerSpeed { get; set; }

        /// <summary>
        /// Loads each saved value into its property and supplies defaults when a key is absent:
        /// name Player, id, zero coins and counts, speed 1, and review status false.
        /// </summary>
        public void InitStatus()
        {
            //名前を取得
            UserName = EncryptedPlayerPrefs.LoadString(USERNAME, "Player");
            //コインを取得
            Coin = EncryptedPlayerPrefs.LoadInt(COIN, 0);
            //日数
            DailyGameCount = EncryptedPlayerPrefs.LoadInt(DAILYGAMECOUNT, 0);
            //ID
            ID = EncryptedPlayerPrefs.LoadString(USERID, "id");
            //レビュー確認後のカウント
            CountForReview = EncryptedPlayerPrefs.LoadInt(COUNTFORREVIEW, 0);
            //レビュー済みか
            ReviewStatus = EncryptedPlayerPrefs.LoadInt(REVIEWSTATUS, 0) == 1;
            //スタートスピード
            PlayerSpeed = EncryptedPlayerPrefs.LoadFloat(PLAYERSPEED, 1f);
            //システム言語判定
            switch (Application.systemLanguage)
            {
                // The system language only picks the default, and a code saved with SetLanguage
                // wins. For example, a Korean device with nothing saved gets "ko", but one with
                // "fr" saved gets "fr".
                case SystemLanguage.Japanese:
                    MyLanguage = EncryptedPlayerPrefs.LoadString(LANGUAGE, Language.jp.ToString());
                    break;
                case SystemLanguage.English:
                    MyLanguage = EncryptedPlayerPrefs.LoadString(LANGUAGE, Language.en.ToString());
                    break;
                case SystemLanguage.ChineseSimplified:
                    MyLanguage = EncryptedPlayerPrefs.LoadString(LANGUAGE, Language.zhcn.ToString());
                    break;
                case SystemLanguage.ChineseTraditional:
                    MyLanguage = EncryptedPlayerPrefs.LoadString(LANGUAGE, Language.zhtw.ToString());
                    break;
                case SystemLanguage.Korean:
                    MyLanguage = EncryptedPlayerPrefs.LoadString(LANGUAGE, Language.ko.ToString());
                    break;
                case SystemLanguage.French:
                    MyLanguage = EncryptedPlayerPrefs.LoadString(LANGUAGE, Language.fr.ToString());
                    break;
                case SystemLanguage.Spanish:
                    MyLanguage = EncryptedPlayerPrefs.LoadString(LANGUAGE, Language.es.ToString());
                    break;
                case SystemLanguage.German:
                    MyLanguage = EncryptedPlayerPrefs.LoadString(LANGUAGE, Language.de.ToString());
                    break;
                // Any other system language defaults to en, matching the English fallback in
                // TextLanguage.
                default:
                    MyLanguage = EncryptedPlayerPrefs.LoadString(LANGUAGE, Language.en.ToString());
                    break;
            }
            //自身のランキング取得
            for (var i = 0; i < MyRank.Count; i++) MyRank[i] = EncryptedPlayerPrefs.LoadInt(MYRANK + i, 0);

        }


        /// <summary>
        /// ランキング配列を追加
        /// </summary>
        public void AddMyRanking(int count)
        {
            // Appends count entries loaded from MyRank0 to MyRank(count-1) and does not clear the
            // list; calling it twice with 3 leaves six entries, the last three re-reading the same
            // keys.
            for (var i = 0; i < count; i++)
            {
                MyRank.Add(EncryptedPlayerPrefs.LoadInt(MYRANK + i, 0));
            }
        }


        public void SetName(string name)
        {
            UserName = name;
            EncryptedPlayerPrefs.SaveString(USERNAME, name);
        }

        /// <summary>
        /// Updates memory and storage together, so later reads of Coin and GetCOIN agree.
        /// </summary>
        public static void SetCoin(int coin)
        {
            Coin = coin;
            EncryptedPlayerPrefs.SaveInt(COIN, coin);
        }

        public static void SetDGCount(int Mcount)
        {
            DailyGameCount = Mcount;
            EncryptedPlayerPrefs.SaveInt(DAILYGAMECOUNT, Mcount);
        }
        public static void SetPlayerSpeed(float Speed)
        {
            PlayerSpeed = Speed;
            EncryptedPlayerPrefs.SaveFloat(PLAYERSPEED , Speed);
        }
        public void SetID(string id)
        {
            ID = id;
            EncryptedPlayerPrefs.SaveString(USERID, id);
        }
        //itemのセーブ
        public void SetItemNum(int selectnum ,int count)
        {
            EncryptedPlayerPrefs.SaveInt(ITEMNUM + selectnum, count);
        }
        //自分の順位セーブ
        public void SetMyRank(int No ,int indexRank)
        {
            EncryptedPlayerPrefs.SaveInt(MYRANK + No  , indexRank);
        }
        //スコアセーブ
        public void SetOneshotScore(int score) 
        {
            // Overwrites the stored score unconditionally; any comparison with a previous best has
            // to happen before the call.
            EncryptedPlayerPrefs.SaveInt(ONSHOTGAMESCORE, score);
        }
        public void SetDogeScore(float time)
        {
            EncryptedPlayerPrefs.SaveFloat(DOGEGAMESCORE, time);
        }
        public void SetHighSpeedScore(float distance)
        {
            EncryptedPlayerPrefs.SaveFloat(HIGHSPEEDGAMESCORE, distance);
        }

        /// <summary>
        /// Only writes storage; MyLanguage and the TextLanguage fields keep their values until
        /// InitStatus and LanguageTextList run again.
        /// </summary>
        public static void SetLanguage(string language)
        {
            EncryptedPlayerPrefs.SaveString(LANGUAGE, language);
        }
        public static void SetReviewStatus(bool status)
        {
            ReviewStatus = status;
            EncryptedPlayerPrefs.SaveBool(REVIEWSTATUS, status);
        }
        public static void SetCountForReview(int count)
        {
            CountForReview = count;
            EncryptedPlayerPrefs.SaveInt(COUNTFORREVIEW, CountForReview);
        }
        //コイン取得
        public static int GetCOIN()
        {
            // Re-reads the stored total and overwrites the in-memory Coin before returning it.
            Coin = EncryptedPlayerPrefs.LoadInt(COIN, 0);
            return Coin;
        }


        //初プレイ判定
        public bool NameCheck()
        {
            // Also replaces UserName with the stored name; when no name was ever saved, the
            // string.Empty default gives length zero and the method reports a first play.
            UserName = EncryptedPlayerPrefs.LoadString(USERNAME, string.Empty);
            if (UserName.Length == 0)
            {
                // 初プレイ
                return true;       
            }
            return false;
        }

        /// <summary>
        /// Appends three items for the given mode without clearing GameItem, so a second call adds
        /// three more, and a mode without a case adds nothing. In every mode, life is sprite 0 at
        /// 2000 and bomb is sprite 2 at 800; the third item costs 1000.
        /// </summary>
        public static void CreateItem(GAMEMODE gameiId)
        {
            
            switch (gameiId)
            {
                case GAMEMODE.ONSHOTSGAME:
                    //lifeアイテム
                    GameItem.Add(new ITEMS(0, TextLanguage.LIFE, TextLanguage.LIFEDISCRIPTION, 2000, false));
                    //bomアイテム
                    GameItem.Add(new ITEMS(2, TextLanguage.BOM, TextLanguage.BOMDISCRIPTION, 800, false));
                    //放たれる弾の威力を１段階上げる
                    GameItem.Add(new ITEMS(4, TextLanguage.BULLEETUP, TextLanguage.BULLEETUPDISCRIPTION, 1000, false));

                    break;

                case GAMEMODE.DOGEGAME:
                    //lifeアイテム
                    GameItem.Add(new ITEMS(0, TextLanguage.LIFE, TextLanguage.LIFEDISCRIPTION, 2000, false));
                    //bomアイテム
                    GameItem.Add(new ITEMS(2, TextLanguage.BOM, TextLanguage.BOMDISCRIPTION, 800, false));
                    //敵、ボス、障害物などすべてを消し去る爆弾
                    GameItem.Add(new ITEMS(3, TextLanguage.HYPERBOM, TextLanguage.HYPERBOMDISCRIPTION, 1000, false));


                    break;

                case GAMEMODE.HIGHSPEEDGAME:
                    //lifeアイテム
                    GameItem.Add(new ITEMS(0, TextLanguage.LIFE, TextLanguage.LIFEDISCRIPTION, 2000, false));
                    //一定時間無敵
                    GameItem.Add(new ITEMS(1, TextLanguage.INVINCIBLE, TextLanguage.INVINCIBLEDISCRIPTION, 1000, false));
                    //bomアイテム
                    GameItem.Add(new ITEMS(2, TextLanguage.BOM, TextLanguage.BOMDISCRIPTION, 800, false));


                    break;
            }
        }


    }
}
