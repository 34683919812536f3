/*
 * Sends player scores for three game modes to the NCMB cloud data store and reads leaderboards
 * back from it. Registration creates a UserDataClass row, then copies the objectId the server
 * assigns into `_userData` and into that row's own ID field. Each save method looks up the
 * player's row by ID in that mode's class and overwrites it, or inserts a new row when the lookup
 * does not return exactly one. Each ranking fetch first empties all three shared lists, then fills
 * one list from an asynchronous query and sets `_getRankingStatus`. GetMyRank counts the rows that
 * beat the locally stored best to get the player's position. All network results arrive in
 * callbacks, after the calling method has already returned.
 */
using System.Collections.Generic;
using NCMB;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace RankingAPI
{
    /// <summary>
    ///　ランキングAPI
    /// </summary>
    public static class RankingApi
    {
        //ユーザーデータが入っている変数
        [HideInInspector]static public UserDatas.UserData _userData = new UserDatas.UserData();

        //ランキング取れましたか。
        static public bool _getRankingStatus = false;

        //rankingの上限数
        static public int _rankingLimit = 50;

        //オンラインのranking
        static public List<Ranking> _oneShotGame = new List<Ranking>();
        /// <summary>
        /// Filled by GetDogeScoreRanking, in the server's descending order of Time, so index 0
        /// holds the largest time.
        /// </summary>
        static public List<Ranking> _dogeGame = new List<Ranking>();
        /// <summary>
        /// Filled by GetHighSpeedScoreRanking, in descending order of Distance.
        /// </summary>
        static public List<Ranking> _highSpeedGame = new List<Ranking>();

        /// <summary>
        ///　ニフクラ初回登録時
        /// </summary>
        static public void SaveDetaStore(string name)
        {
            // ID starts empty because the objectId is only known once the save succeeds. SetUserID
            // fills it in afterwards.
            NCMBObject rankingClass = new NCMBObject("UserDataClass");
            // The score saves and GetOneShotScoreRanking read this ID field, not objectId.
            rankingClass.Add("ID", string.Empty);
            rankingClass.Add("Name", name);
            //その後保存処理を呼ぶ
            rankingClass.SaveAsync((NCMBException e) =>
            {
                //保存に失敗した場合の処理
                if (e != null)
                {
                    //保存に失敗した場合の処理
                    Debug.Log("保存エラー");
                }
                else//保存に成功した場合の処理
                {
                    // On success the row's ObjectId has been assigned. It is kept locally first,
                    // then written back into the row by a second round trip.
                    Debug.Log("保存成功");
                    //自分の固有ID（URL）を、ユーザーのデーターに保存する。
                    _userData.SetID(rankingClass.ObjectId);
                    //自分の固有IDを保存する
                    SetUserID(rankingClass.ObjectId);
                }
            });

        }

        /// <summary>
        /// ユーザー情報にＩＤを保存
        /// </summary>
        /// <param name="id"></param>
        static public void SetUserID(string id)
        {
            // クエリの作成
            NCMBQuery<NCMBObject> query = new NCMBQuery<NCMBObject>("UserDataClass");

            // フィールドが id の場合
            query.WhereEqualTo("objectId", id); //検索

            // Looking up by objectId matches at most one row. On an error, or when no row comes
            // back, nothing is written.
            query.FindAsync((List<NCMBObject> objList, NCMBException e) =>
            {
                //取得完了
                if (e == null)
                {
                    //リストの個数を取得リストの０番目にID格納
                    if (objList.Count == 1)
                    {
                        objList[0]["ID"] = id;
                        // Save is called without a callback, so its outcome is not checked here.
                        objList[0].Save();
                    }
                    else
                    {
                        // Reached when the lookup returns zero rows or more than one.
                        Debug.Log("なにもしない");
                    }

                }
            });

        }

        /// <summary>
        ///　ワンショットゲームのスコアをニフクラに保存
        /// </summary>
        /// <param name="score">スコア</param>
        static public void SaveOneshotGameScore(int score)
        {
            // InitStatus is called before the class name, ID and UserName of `_userData` are read
            // below.
            _userData.InitStatus();

            // クエリのインスタンスを作成
            NCMBQuery<NCMBObject> query = new NCMBQuery<NCMBObject>(_userData.ONSHOTGAMESCORE);

            // フィールド：IDを検索するクエリを作成
            query.WhereEqualTo("ID", _userData.ID); //検索

            // This new row is built in advance but only saved when the lookup below does not find
            // exactly one existing row.
            NCMBObject ScoreClass = new NCMBObject(_userData.ONSHOTGAMESCORE);

            ScoreClass.Add("ID", _userData.ID);
            ScoreClass.Add("Name", _userData.UserName);
            ScoreClass.Add("Score", score);

            // This works as an upsert. With exactly one match, its Score is replaced by the new
            // value, with no comparison against the old one. With zero matches, or with two or
            // more (for example two rows already carrying this ID), a further row is inserted. If
            // the query fails, the score is dropped without a log.
            query.FindAsync((List<NCMBObject> objList, NCMBException e) =>
            {
                //取得完了
                if (e == null)
                {
                    //リストの個数を取得リストの０番目にID格納
                    if (objList.Count == 1)
                    {
                        objList[0]["ID"] = _userData.ID;
                        objList[0]["Score"] = score;
                        // Only this update path calls PlayerPrefs.Save. The insert path and the
                        // other two modes do not.
                        objList[0].Save();
                        //情報を保存
                        PlayerPrefs.Save();
                    }
                    else
                    {
                        ScoreClass.Save();
                    }
                }
            });
        }

        /// <summary>
        ///　ドッジゲームのタイムをニフクラに保存
        /// </summary>
        /// <param name="time">タイム</param>
        static public void SaveDogeGameScore(float time)
        {
            // Same upsert pattern as the one-shot save, applied to the dodge class. The float time
            // is stored in the Time field.
            _userData.InitStatus();

            // クエリのインスタンスを作成
            NCMBQuery<NCMBObject> query = new NCMBQuery<NCMBObject>(_userData.DOGEGAMESCORE);

            // フィールド：IDを検索するクエリを作成
            query.WhereEqualTo("ID", _userData.ID); //検索

            NCMBObject ScoreClass = new NCMBObject(_userData.DOGEGAMESCORE);

            ScoreClass.Add("ID", _userData.ID);
            ScoreClass.Add("Name", _userData.UserName);
            // The value is stored as a float. GetDogeScoreRanking reads it back with
            // Convert.ToSingle.
            ScoreClass.Add("Time", time);

            // One match means its Time is overwritten. Any other count inserts ScoreClass. Errors
            // are ignored.
            query.FindAsync((List<NCMBObject> objList, NCMBException e) =>
            {
                //取得完了
                if (e == null)
                {
                    //リストの個数を取得リストの０番目にID格納
                    if (objList.Count == 1)
                    {
                        objList[0]["ID"] = _userData.ID;
                        objList[0]["Time"] = time;
                        objList[0].Save();
                    }
                    else
                    {
                        ScoreClass.Save();
                    }
                }
            });
        }

        /// <summary>
        ///　ハイスピードゲームの距離をニフクラに保存
        /// </summary>
        /// <param name="distance">距離</param>
        static public void SaveHighSpeedGameScore(float distance)
        {
            // Same upsert pattern again, for the high-speed class. The float distance is stored in
            // the Distance field.
            _userData.InitStatus();

            // クエリのインスタンスを作成
            NCMBQuery<NCMBObject> query = new NCMBQuery<NCMBObject>(_userData.HIGHSPEEDGAMESCORE);

            // フィールド：IDを検索するクエリを作成
            query.WhereEqualTo("ID", _userData.ID); //検索

            NCMBObject ScoreClass = new NCMBObject(_userData.HIGHSPEEDGAMESCORE);

            ScoreClass.Add("ID", _userData.ID);
            ScoreClass.Add("Name", _userData.UserName);
            ScoreClass.Add("Distance", distance);

            // One match means its Distance is overwritten. Any other count inserts ScoreClass.
            // Errors are ignored.
            query.FindAsync((List<NCMBObject> objList, NCMBException e) =>
            {
                //取得完了
                if (e == null)
                {
                    //リストの個数を取得リストの０番目にID格納
                    if (objList.Count == 1)
                    {
                        objList[0]["ID"] = _userData.ID;
                        objList[0]["Distance"] = distance;
                        objList[0].Save();
                    }
                    else
                    {
                        ScoreClass.Save();
                    }
                }
            });
        }

        /// <summary>
        /// Loads the one-shot leaderboard into `_oneShotGame`. Callers watch `_getRankingStatus` to
        /// know when the callback has finished.
        /// </summary>
        static public void GetOneShotScoreRanking()
        {
            // Empties all three lists, so a board fetched earlier for another mode is cleared as
            // well.
            ReMoveList();

            // クエリの作成
            NCMBQuery<NCMBObject> query = new NCMBQuery<NCMBObject>(_userData.ONSHOTGAMESCORE);
            // Caps the result at `_rankingLimit` rows, which is 50 unless changed.
            query.Limit = _rankingLimit;
            // Highest score first, so list index 0 is rank 1.
            query.OrderByDescending("Score"); //スコアの降順

            //ニフクラから非同期で保存データを取得
            query.FindAsync((List<NCMBObject> objList, NCMBException e) => {
                // On failure the lists stay empty and `_getRankingStatus` is left as it was.
                if (e != null)
                {
                    //取得失敗時の処理
                    Debug.Log("rank取得エラー");
                }
                else
                {
                    //取得成功時の処理
                    if (objList.Count > 0)
                    {
                        int count = 0;
                        foreach (var obj in objList)
                        {
                            string name = obj["Name"].ToString();
                            // The field comes back as an object. Convert.ToInt32 converts whatever
                            // numeric type it boxes.
                            int score = System.Convert.ToInt32(obj["Score"]);
                            string id = obj["ID"].ToString();
                            // The constructor's unused value slots for time and distance are
                            // passed as 0.
                            Ranking rank= new Ranking(name,score,0,0,id);
                            rank._name = name;
                            rank._score = score;
                            _oneShotGame.Add(rank);
                            count++;
                        }
                    }
                    // Set even when zero rows came back, so it signals that the fetch finished,
                    // not that rows exist.
                    _getRankingStatus = true;
                }
            });
        }

        static public void GetDogeScoreRanking()
        {
            ReMoveList();

            // クエリの作成
            NCMBQuery<NCMBObject> query = new NCMBQuery<NCMBObject>(_userData.DOGEGAMESCORE);
            query.Limit = _rankingLimit;
            // Sorted by Time, largest first, so the longest time ranks first.
            query.OrderByDescending("Time"); //スコアの降順

            //ニフクラから非同期で保存データを取得
            query.FindAsync((List<NCMBObject> objList, NCMBException e) => {
                if (e != null)
                {
                    //取得失敗時の処理
                    Debug.Log("rank取得エラー");
                }
                else
                {
                    //取得成功時の処理
                    if (objList.Count > 0)
                    {
                        int count = 0;
                        foreach (var obj in objList)
                        {
                            string name = obj["Name"].ToString();
                            // Convert.ToSingle turns the stored number into the float kept in
                            // `_time`.
                            float time = System.Convert.ToSingle(obj["Time"]);
                            string id = obj["ID"].ToString();
                            Ranking rank = new Ranking(name, 0, time, 0,id);
                            rank._name = name;
                            rank._time = time;
                            _dogeGame.Add(rank);
                            count++;
                        }
                    }
                    // Set after a successful fetch, whether or not any rows arrived.
                    _getRankingStatus = true;
                }
            });
        }

        static public void GetHighSpeedScoreRanking()
        {
            ReMoveList();

            // クエリの作成
            NCMBQuery<NCMBObject> query = new NCMBQuery<NCMBObject>(_userData.HIGHSPEEDGAMESCORE);
            query.Limit = _rankingLimit;
            // Sorted by Distance, largest first.
            query.OrderByDescending("Distance"); //スコアの降順

            //ニフクラから非同期で保存データを取得
            query.FindAsync((List<NCMBObject> objList, NCMBException e) => {
                if (e != null)
                {
                    //取得失敗時の処理
                    Debug.Log("rank取得エラー");
                }
                else
                {
                    //取得成功時の処理
                    if (objList.Count > 0)
                    {
                        int count = 0;
                        foreach (var obj in objList)
                        {
                            string name = obj["Name"].ToString();
                            string id = obj["ID"].ToString();
                            float distance = System.Convert.ToSingle(obj["Distance"]);
                            Ranking rank = new Ranking(name, 0 , 0 , distance , id);
                            rank._name = name;
                            rank._distance = distance;
                            _highSpeedGame.Add(rank);
                            count++;
                        }
                    }
                    // Set after a successful fetch, whether or not any rows arrived.
                    _getRankingStatus = true;
                }
            });
        }

        /// <summary>
        /// Rank = number of rows whose value is strictly greater than the locally saved best, plus
        /// one. For example, with a saved best of 120 and four rows above it, the rank is 5. Rows
        /// that tie, including the player's own, do not push the rank down.
        /// </summary>
        public static void GetMyRank(int num, GAMEMODE rankinggamekind)
        {
            _userData.AddMyRanking(num);
            // AddMyRanking(num) runs first, then InitStatus, before any class name is read.
            _userData.InitStatus();

            switch (rankinggamekind)
            {
                case GAMEMODE.ONSHOTSGAME:

                    // クエリの作成
                    NCMBQuery<NCMBObject> query = new NCMBQuery<NCMBObject>(_userData.ONSHOTGAMESCORE);
                    query.OrderByDescending("ID"); //IDの降順
                    // The local best is read from EncryptedPlayerPrefs, keyed by the class name,
                    // and defaults to 0 when nothing is stored.
                    int myOneShotScore = EncryptedPlayerPrefs.LoadInt(_userData.ONSHOTGAMESCORE, 0);
                    // WhereGreaterThan is strict, so rows equal to the player's score are not
                    // counted.
                    query.WhereGreaterThan("Score", myOneShotScore); // 自分のスコアより上のスコアを返す

                    // CountAsync returns only how many rows match, not the rows themselves.
                    query.CountAsync((int count, NCMBException e) =>
                    {
                        int crrntRank;
                        if (e != null)
                        {
                            //取得失敗時の処理
                            Debug.Log("rank取得エラー");
                        }
                        else
                        {
                            //取得成功時の処理

                            if (myOneShotScore == 0)
                            {
                                // A stored best of 0 counts as no score, so no rank is saved.
                                Debug.Log("Scoreなし");
                            }
                            else if (count == 0)
                            {
                                //scoreあり
                                crrntRank = count + 1;
                                Debug.Log("Scoreあり" + crrntRank);
                                // The enum's integer value selects the mode slot. PlayerPrefs.Save
                                // then flushes whatever has been written to PlayerPrefs.
                                _userData.SetMyRank((int)rankinggamekind, crrntRank);
                                PlayerPrefs.Save();
                            }
                            else
                            {
                                // For example, a count of 4 gives a rank of 5.
                                crrntRank = count + 1;
                                Debug.Log("Scoreあり" + crrntRank);
                                _userData.SetMyRank((int)rankinggamekind, crrntRank);
                                PlayerPrefs.Save();
                            }
                        }
                    });
                    break;
                case GAMEMODE.DOGEGAME:

                    // クエリの作成
                    NCMBQuery<NCMBObject> query2 = new NCMBQuery<NCMBObject>(_userData.DOGEGAMESCORE);
                    query2.OrderByDescending("ID"); //IDの降順
                    // The dodge best is read as a float, default 0f, and compared against Time.
                    float myDogeScore = EncryptedPlayerPrefs.LoadFloat(_userData.DOGEGAMESCORE, 0f);
                    query2.WhereGreaterThan("Time", myDogeScore); // 自分のタイムより上のタイムを返す

                    query2.CountAsync((int count, NCMBException e) =>
                    {
                        int crrntRank;
                        if (e != null)
                        {
                            //取得失敗時の処理
                            Debug.Log("rank取得エラー");
                        }
                        else
                        {
                            //取得成功時の処理

                            if (myDogeScore == 0)
                            {
                                // A time of exactly 0 is treated as having no score.
                                Debug.Log("Scoreなし");
                            }
                            else if (count == 0)
                            {
                                //scoreあり
                                crrntRank = count + 1;
                                Debug.Log("Scoreあり" + crrntRank);
                                _userData.SetMyRank((int)rankinggamekind, crrntRank);
                                PlayerPrefs.Save();
                            }
                            else
                            {
                                // Rank is the number of times greater than the player's, plus one.
                                crrntRank = count + 1;
                                Debug.Log("Scoreあり" + crrntRank);
                                _userData.SetMyRank((int)rankinggamekind, crrntRank);
                                PlayerPrefs.Save();
                            }
                        }
                    });
                    break;
                case GAMEMODE.HIGHSPEEDGAME:

                    // クエリの作成
                    NCMBQuery<NCMBObject> query3 = new NCMBQuery<NCMBObject>(_userData.HIGHSPEEDGAMESCORE);
                    query3.OrderByDescending("Distance"); //降順
                    // The high-speed best is read as a float, default 0f, and compared against
                    // Distance.
                    float MyHiSpeedScore = EncryptedPlayerPrefs.LoadFloat(_userData.HIGHSPEEDGAMESCORE, 0f);
                    query3.WhereGreaterThan("Distance", MyHiSpeedScore); // 自分の距離より上の距離を返す

                    query3.CountAsync((int count, NCMBException e) =>
                    {
                        int crrntRank;
                        if (e != null)
                        {
                            //取得失敗時の処理
                            Debug.Log("rank取得エラー");
                        }
                        else
                        {
                            //取得成功時の処理

                            if (MyHiSpeedScore == 0)
                            {
                                // A distance of exactly 0 is treated as having no score.
                                Debug.Log("Scoreなし");
                            }
                            else if (count == 0)
                            {
                                //scoreあり
                                crrntRank = count + 1;
                                Debug.Log("Scoreあり" + crrntRank);
                                _userData.SetMyRank((int)rankinggamekind, crrntRank);
                                PlayerPrefs.Save();
                            }
                            else
                            {
                                // Rank is the number of distances greater than the player's, plus
                                // one.
                                crrntRank = count + 1;
                                Debug.Log("Scoreあり" + crrntRank);
                                _userData.SetMyRank((int)rankinggamekind, crrntRank);
                                PlayerPrefs.Save();
                            }
                        }
                    });
                    break;
                // Any other mode value does nothing.
                default: break;
            }
        }

        /// <summary>
        /// Each ranking fetch calls this before its query, which leaves only the newest board
        /// filled.
        /// </summary>
        public static void ReMoveList()
        {
            _oneShotGame.Clear();
            _dogeGame.Clear();
            _highSpeedGame.Clear();
        }
    }
}
