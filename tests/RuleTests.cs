// 仕事が頼る規則・分岐・エラー処理のテスト（保存データ、ランキング、コイン、ゲームの流れ、弾幕と敵の動き）
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json.Nodes;
using RankingAPI;
using UnityEngine;
using UnityEngine.UI;
using UserDatas;
using Xunit;

/// <summary>
/// Most tests start a scene through Play, then set statics or component fields directly and check
/// saved prefs, backend files or component state.
/// </summary>
public class RuleTests : IDisposable
{
    // 直接 GamePlay から始めるテストが選んだゲームを後に残さない
    public void Dispose()
    {
        SystemMan.gameID = 0;
    }

    //*******************************************
    // 保存データ
    //*******************************************
    [Fact]
    public void EncryptedPrefsRoundTripAndReadTamperedAsDefault()
    {
        // Every value goes through EncryptedPlayerPrefs into playerprefs.json in the test's
        // folder.
        using var p = new Play();
        EncryptedPlayerPrefs.SaveInt("I", -12345);
        EncryptedPlayerPrefs.SaveFloat("F", 12.7f);
        EncryptedPlayerPrefs.SaveString("S", "Alice Ünï");
        EncryptedPlayerPrefs.SaveBool("B", true);
        Assert.Equal(-12345, EncryptedPlayerPrefs.LoadInt("I"));
        Assert.Equal(12.7f, EncryptedPlayerPrefs.LoadFloat("F"));
        Assert.Equal("Alice Ünï", EncryptedPlayerPrefs.LoadString("S", null));
        // A bool is stored so that LoadInt reads true back as 1.
        Assert.Equal(1, EncryptedPlayerPrefs.LoadInt("B"));

        // 保存したことのないキー
        Assert.Equal(0, EncryptedPlayerPrefs.LoadInt("none"));
        Assert.Equal(0f, EncryptedPlayerPrefs.LoadFloat("none"));
        // A missing key gives the default passed in, or 0 when none is passed.
        Assert.Equal(7, EncryptedPlayerPrefs.LoadInt("none", 7));
        Assert.Equal("def", EncryptedPlayerPrefs.LoadString("none", "def"));

        // ファイルに平文は残らない
        string file = File.ReadAllText(Path.Combine(p.Dir, "playerprefs.json"));
        Assert.DoesNotContain("12345", file);
        Assert.DoesNotContain("12.7", file);
        Assert.DoesNotContain("Alice", file);

        // 改ざん: base64 でない値、短すぎる値、パディングを壊した値
        PlayerPrefs.SetString("I", "garbage");
        // Raw PlayerPrefs writes bypass the encryption. A value that is not base64 reads as the
        // supplied default, 5.
        Assert.Equal(5, EncryptedPlayerPrefs.LoadInt("I", 5));
        PlayerPrefs.SetString("F", Convert.ToBase64String(new byte[] { 1, 2, 3 }));
        // Three bytes are valid base64 but too short to decrypt, so the default 0 comes back.
        Assert.Equal(0f, EncryptedPlayerPrefs.LoadFloat("F"));
        byte[] data = Convert.FromBase64String(PlayerPrefs.GetString("S"));
        data[data.Length - 17] ^= 1;     // 一ブロックの値: IV の最後のバイトはパディングのバイトを変える
        PlayerPrefs.SetString("S", Convert.ToBase64String(data));
        // A value whose padding no longer checks must read as the default, not as a garbled
        // string.
        Assert.Equal("def", EncryptedPlayerPrefs.LoadString("S", "def"));
    }

    //*******************************************
    // オンラインランキング（NCMB）
    //*******************************************
    [Fact]
    public void SaveOneshotScoreInsertsThenUpdatesOwnRecord()
    {
        // Me stores name Alice and ID me with no best. The Battle scene gives the Runner frames in
        // which the backend request completes.
        using var p = Me(new Play(), 0).Start("Battle");
        RankingApi.SaveOneshotGameScore(300);
        p.Do("wait 0.1");
        var first = Records(p, "OnShotGameScore");
        Assert.Single(first);
        Assert.Equal("me", (string)first[0]["ID"]);
        Assert.Equal("Alice", (string)first[0]["Name"]);
        // The first save inserts one record carrying the stored ID and name.
        Assert.Equal(300, (int)first[0]["Score"]);

        RankingApi.SaveOneshotGameScore(700);
        p.Do("wait 0.1");
        var second = Records(p, "OnShotGameScore");
        Assert.Single(second);
        // The second save updates that record in place: same objectId, new score 700, still one
        // row.
        Assert.Equal((string)first[0]["objectId"], (string)second[0]["objectId"]);
        Assert.Equal(700, (int)second[0]["Score"]);
    }

    [Fact]
    public void MyRankIsOneMoreThanTheRecordsAboveSavedBest()
    {
        // Seeded with Bob at 500, this player's own record at 300 and Cy at 100.
        using var p = Me(new Play(), 0).Start("Battle");
        p.Seed("OnShotGameScore", "[{\"ID\":\"b\",\"Name\":\"Bob\",\"Score\":500},{\"ID\":\"me\",\"Name\":\"Alice\",\"Score\":300},{\"ID\":\"c\",\"Name\":\"Cy\",\"Score\":100}]");

        // 自己ベストなし: 順位は保存しない
        RankingApi.GetMyRank(5, GAMEMODE.ONSHOTSGAME);
        p.Do("wait 0.1");
        // Without a saved best, GetMyRank writes nothing, so MyRank0 does not exist.
        Assert.False(PlayerPrefs.HasKey("MyRank0"));

        EncryptedPlayerPrefs.SaveInt("OnShotGameScore", 300);
        RankingApi.GetMyRank(5, GAMEMODE.ONSHOTSGAME);
        p.Do("wait 0.1");
        // The rank is one plus the records scoring above the saved best. A best of 300 has only
        // Bob's 500 above it, giving 2.
        Assert.Equal(2, EncryptedPlayerPrefs.LoadInt("MyRank0"));

        // 自分の記録がまだ古い（300）まま: 上は Bob だけで2位
        EncryptedPlayerPrefs.SaveInt("OnShotGameScore", 400);
        RankingApi.GetMyRank(5, GAMEMODE.ONSHOTSGAME);
        p.Do("wait 0.1");
        // A best of 400 still has only Bob above it, because the backend copy of this player stays
        // at 300, so the rank is 2 again.
        Assert.Equal(2, EncryptedPlayerPrefs.LoadInt("MyRank0"));

        // 誰よりも上（記録がまだ届いていない）: 1位
        EncryptedPlayerPrefs.SaveInt("OnShotGameScore", 900);
        RankingApi.GetMyRank(5, GAMEMODE.ONSHOTSGAME);
        p.Do("wait 0.1");
        // A best of 900 beats every record, giving 1.
        Assert.Equal(1, EncryptedPlayerPrefs.LoadInt("MyRank0"));
    }

    [Fact]
    public void RankingViewGivesTiedScoresTheSameRank()
    {
        // Me with best 300, and six seeded rows with ties at 500 and at 300.
        using var p = Me(new Play(), 300);
        p.Seed("OnShotGameScore", "[" + string.Join(",",
            Row("a", "Ann", 500), Row("b", "Ben", 500), Row("c", "Cat", 400), Row("d", "Dan", 300),
            Row("me", "Alice", 300), Row("f", "Fay", 100)) + "]");
        p.Start("GameCenter").Do("wait 0.5", "click RankingButton", "wait 0.7");

        // Active RankingBox components are keyed by their shown name. The names are unique, so
        // ToDictionary does not throw.
        var boxes = Engine.Objects.Select(o => o.GetComponent<RankingBox>()).Where(b => b != null && b.gameObject.activeInHierarchy)
            .ToDictionary(b => b._nameText.text);
        Assert.Equal(6, boxes.Count);
        Assert.Equal("rank_1st", boxes["Ann"]._flame.sprite.name);
        Assert.Equal("rank_1st", boxes["Ben"]._flame.sprite.name);
        // Tied scores share a rank, and the next rank skips ahead: 500, 500, 400 gives 1, 1, 3.
        // Ann and Ben both get rank_1st, and Cat gets rank_3rd.
        Assert.Equal("rank_3rd", boxes["Cat"]._flame.sprite.name);
        Assert.Equal("4", boxes["Dan"]._rankText.text);
        Assert.Equal("4", boxes["Alice"]._rankText.text);
        // Dan and this player tie at 300 for 4th. Fay comes after five rows, so she is 6th, and
        // MyRank shows 4.
        Assert.Equal("6", boxes["Fay"]._rankText.text);
        Assert.Contains("MyRank: \"MyRank:4\"", p.Screen());
    }

    //*******************************************
    // ゲームセンター: 持っているゲーム
    //*******************************************
    [Fact]
    public void GameZeroIsAlwaysOwnedOthersNeedTheirFlag()
    {
        // Runs once for each flag value, each time with its own Play, which is disposed at the end
        // of the pass.
        foreach (int flag in new[] { 0, 1 })
        {
            using var p = Me(new Play(), 0);
            // GetFlag0 is saved as 0 to show that game 0 is unlocked regardless of its flag.
            EncryptedPlayerPrefs.SaveInt("GetFlag0", 0);
            EncryptedPlayerPrefs.SaveInt("GetFlag1", flag);
            p.Start("GameCenter").Do("wait 0.1");
            var games = Engine.Objects.Select(o => o.GetComponent<GameHousing>()).Where(g => g != null).OrderBy(g => g._id).ToList();
            Assert.False(games[0]._lockImage.gameObject.activeSelf);
            // Game 1's lock shows only while GetFlag1 is 0. Its popup offers an active START only
            // when the flag is 1.
            Assert.Equal(flag == 0, games[1]._lockImage.gameObject.activeSelf);

            p.Do("click GameBox(Clone) 2", "wait 0.3");
            Assert.Equal(flag == 1, Find<Text>("PopUp/GoGame/Text").text == "START");
            Assert.Equal(flag == 1, Find<Button>("PopUp/GoGame").interactable);
        }
    }

    //*******************************************
    // アイテムのセットアップ
    //*******************************************
    [Fact]
    public void ItemUseTakesPriceAgainRefundsAndUnaffordableIsDisabled()
    {
        // Starts GamePlay directly with 1500 coins and game 0. The Use buttons come in shop order:
        // life, bomb, bullet.
        using var p = Coins(new Play(), 1500, 0).Start("GamePlay");
        p.Do("wait 0.1");
        // ライフ 2000 / ボム 800 / 弾強化 1000
        Assert.Equal(new[] { false, true, true }, Uses().Select(b => b.interactable));
        p.Do("click Use 3", "wait 0.1");
        Assert.Equal(500, UserData.Coin);
        Assert.Contains("ItemShop/Coin: \"500\"", p.Screen());
        // Using bullet leaves 500, which disables bomb at 800. Bullet's own button stays on, so it
        // can be undone.
        Assert.Equal(new[] { false, false, true }, Uses().Select(b => b.interactable));

        p.Do("click Use 3", "wait 0.1");
        // A second click on the same item refunds its 1000.
        Assert.Equal(1500, UserData.Coin);
        Assert.Equal(new[] { false, true, true }, Uses().Select(b => b.interactable));

        // START で残りのコインを保存する
        p.Do("click Use 2", "click START", "wait 0.1");
        // Bomb takes 800 of the 1500, and START saves the 700 left.
        Assert.Equal(700, EncryptedPlayerPrefs.LoadInt("Coin"));

        // 値段ちょうどのコインで開いても、ほかのアイテムに使えば使えなくなる
        Coins(p, 2000, 0).Start("GamePlay");
        p.Do("wait 0.1", "click Use 2", "click Use 3", "wait 0.1", "click Use 1");
        // Bomb at 800 and bullet at 1000 leave 200. Life at 2000 can no longer be bought, so its
        // click changes nothing.
        Assert.Equal(200, UserData.Coin);
        Assert.Equal(new[] { false, true, true }, Uses().Select(b => b.interactable));
        // Find takes the first ItemBox, the life item, whose price text now starts with NotCoin.
        Assert.StartsWith("NotCoin", Find<Text>("ItemBox(Clone)/Price").text);
    }

    //*******************************************
    // ゲームの流れ: 復活、ゲームオーバー、リザルト
    //*******************************************
    [Fact]
    public void GameOverGoesToResultAndKeepsOnlyABetterBest()
    {
        using var p = Coins(new Play(), 0, 0);
        // The saved best is 500, and no backend record exists yet.
        Me(p, 500).Start("GamePlay");
        GameOver(p, () => SystemMan.scoreCount = 300);
        p.Do("wait 0.1");
        Assert.Equal(GameMan.MODE.RESULT, SystemMan.Instance.gameMan.mode);
        Assert.True(Find<GameResult>("MainCanvas/Result").gameObject.activeInHierarchy);
        // 300 does not beat 500, so the best stays and nothing is uploaded.
        Assert.Equal(500, EncryptedPlayerPrefs.LoadInt("OnShotGameScore"));
        Assert.Empty(Records(p, "OnShotGameScore"));

        p.Do("click TITLE", "wait 0.1");
        Assert.Equal(GameMan.MODE.TITLE, SystemMan.Instance.gameMan.mode);
        // A second game from TITLE scores 700. That beats 500, so it is both saved and uploaded as
        // the only record.
        GameOver(p, () => SystemMan.scoreCount = 700);
        p.Do("wait 0.1");
        Assert.Equal(700, EncryptedPlayerPrefs.LoadInt("OnShotGameScore"));
        Assert.Equal(700, (int)Records(p, "OnShotGameScore").Single()["Score"]);
    }

    [Theory]
    [InlineData(0, 1234f, "1234", "62", 1062)]     // スコア x 0.05
    [InlineData(1, 10.3f, "10.30", "26", 1026)]    // タイム x 2.5
    public void ResultCoinsComeFromScoreOrTime(int game, float value, string shown, string coin, int total)
    {
        // GameOver here sets nothing. Both counters are set after the mode leaves GAMEOVER, and
        // the result shown one wait later must use them. For game 0, 1234 × 0.05 = 61.7 rounds to
        // 62. For game 1, 10.3 × 2.5 = 25.75 rounds to 26.
        using var p = Coins(new Play(), 1000, game).Start("GamePlay");
        GameOver(p, () => { });
        SystemMan.scoreCount = (int)value;
        SystemMan.timeCount = value;
        p.Do("wait 0.1");
        string screen = p.Screen();
        Assert.Contains("Result/Score: \"" + shown + "\"", screen);
        Assert.Contains("Result/Coin: \"" + coin + "\"", screen);
        // N0 adds group separators for the current culture, as in "1,062".
        Assert.Contains("Result/Total: \"" + total.ToString("N0") + "\"", screen);
        Assert.Equal(total, EncryptedPlayerPrefs.LoadInt("Coin"));
    }

    // リザルトに出る点は、自己ベストとして保存した点と同じ
    //*******************************************
    // 補間
    //*******************************************
    [Fact]
    public void LerpCurvesAndTurn()
    {
        // Every curve is pinned to 0 at 0 and to 1 at 1, and inputs outside 0..1 are clamped: 3
        // gives 1 and −1 gives 0.
        foreach (SystemMan.LERP t in Enum.GetValues(typeof(SystemMan.LERP)))
        {
            Assert.Equal(0f, SystemMan.Lerp(0, t), 4);
            Assert.Equal(1f, SystemMan.Lerp(1, t), 4);
            Assert.Equal(1f, SystemMan.Lerp(3, t), 4);      // 範囲外は切り詰め
            Assert.Equal(0f, SystemMan.Lerp(-1, t), 4);
        }
        Assert.Equal(0.5f, SystemMan.Lerp(0.5f, SystemMan.LERP.LINEAR), 4);
        // The expected values equal (1 − cos πt)/2 at t = 0.25, then 1 − cos(πt/2) and sin(πt/2)
        // at t = 0.5: 0.1464, 0.2929 and 0.7071.
        Assert.Equal(0.1464f, SystemMan.Lerp(0.25f, SystemMan.LERP.SMOOTH), 4);
        Assert.Equal(0.2929f, SystemMan.Lerp(0.5f, SystemMan.LERP.AXEL), 4);
        Assert.Equal(0.7071f, SystemMan.Lerp(0.5f, SystemMan.LERP.BRAKE), 4);
        // The two-argument form divides time by total: 1 of 4 gives 0.25. A total of 0 counts as
        // 1.
        Assert.Equal(0.25f, SystemMan.Lerp(1, 4, SystemMan.LERP.LINEAR), 4);
        Assert.Equal(0.5f, SystemMan.Lerp(0.5f, 0, SystemMan.LERP.LINEAR), 4);   // total 0 は 1

        // LerpTurn rises to 1 at the midpoint and falls back. 0.25 and 0.75 both give 0.5, and 2
        // is clamped to 1 and gives 0. 1 of 4 is the same as 0.25.
        Assert.Equal(0.5f, SystemMan.LerpTurn(0.25f), 4);
        Assert.Equal(1f, SystemMan.LerpTurn(0.5f), 4);
        Assert.Equal(0.5f, SystemMan.LerpTurn(0.75f), 4);
        Assert.Equal(0f, SystemMan.LerpTurn(2f), 4);
        Assert.Equal(0.5f, SystemMan.LerpTurn(1, 4), 4);
        Assert.Equal(1f, SystemMan.LerpTurn(0.5f, 0), 4);
    }

    [Fact]
    public void ZoomOfZeroTimeSwitchesAtOnceAndKeepsItsFactorOnResize()
    {
        using var p = new Play();
        p.ToGame(0).Do("wait 0.1");
        // The camera size before any zoom, read once the title has settled.
        float size = Camera.main.orthographicSize;
        SystemMan.cameraZoomTime = 0;
        // A zoom time of 0 applies the requested factor 2 within one step, with no blending.
        SystemMan.cameraZoomReq = 2;
        p.Do("wait 0.1");
        // Set back to 1 on the static after the zoom has run.
        SystemMan.cameraZoomTime = 1;
        Assert.Equal(size * 2, Camera.main.orthographicSize, 3);

        SystemMan.cameraSize = 10;
        p.Do("wait 0.1");
        // A new base size of 10 keeps the factor 2, giving 20.
        Assert.Equal(20, Camera.main.orthographicSize, 3);
    }

    //*******************************************
    // 弾幕、ウェーブ、敵の動き（Battle シーンに実行時に置く）
    //*******************************************
    [Fact]
    public void BarrageRoundRingAndAimedFanWithRepeats()
    {
        using var p = new Play().Start("Battle");
        var sys = SystemMan.Instance;
        // A 100 by 100 area keeps the bullets on screen for the whole check. A player on +x lies
        // at 90 degrees from the origin in Angles' terms.
        sys.SetBulletLimit(128);
        sys.SetScreenArea(100, 100);
        sys.playerPos = new Vector3(10, 0, 0);
        // A 12-bullet ROUND ring spaces its bullets every 30 degrees, starting from 0.
        Barrage(Ball("Ring"), 0.5f, new { bar = global::Barrage.BARMODE.ROUND, num = 12, repeat = 1, speed = 4, time = 1 });
        // A 3-way fan with angle2 30, aimed at the player, centres on 90: 75, 90, 105.
        Barrage(Ball("Fan"), 0.9f, new { bar = global::Barrage.BARMODE.NWAY, num = 3, repeat = 2, speed = 4, angle2 = 30, aim = true, time = 1 });
        p.Do("wait 0.3");
        Assert.Equal(Enumerable.Range(0, 12).Select(i => i * 30f), Angles("Ring"));
        Assert.Equal(new[] { 75f, 90f, 105f }, Angles("Fan"));
        // 0.7 seconds in, the ring has fired its one volley of 12 and the fan its two volleys of
        // 3.
        p.Do("wait 0.4");
        Assert.Equal(12, Angles("Ring").Count);
        Assert.Equal(6, Angles("Fan").Count);

        // 弾数の上限（10 未満は 8）
        using var q = new Play().Start("Battle");
        // A limit of 3 is raised to 8, so only 8 of the 12 ring bullets exist.
        SystemMan.Instance.SetBulletLimit(3);
        SystemMan.Instance.SetScreenArea(100, 100);
        Barrage(Ball("Ring"), 0.5f, new { bar = global::Barrage.BARMODE.ROUND, num = 12, repeat = 1, speed = 4, time = 1 });
        q.Do("wait 0.3");
        Assert.Equal(8, Angles("Ring").Count);
    }

    [Fact]
    public void WaveManRevReplaysPreviousAndRevnGoesBackNum()
    {
        using var p = new Play().Start("Battle");
        // Prefabs are named by one letter so that Spawned can spell out the order.
        GameObject a = Prefab("A"), b = Prefab("B"), c = Prefab("C"), pair = Prefab("P");
        var rev = Waves(Wave(a, pair), Wave(b), new { mode = WaveMan.NOTEMODE.REV });
        var revn = Waves(Wave(a), Wave(b), Wave(c), new { mode = WaveMan.NOTEMODE.REVN, num = 2 });
        var clamp = Waves(Wave(a), Wave(b), new { mode = WaveMan.NOTEMODE.REVN, num = 9 });
        // Each row lasts 0.11 s, so 1.2 s covers about ten rows.
        p.Do("wait 1.2");
        // REV replays the wave before it: A with its pair P, then B, then B again on each REV.
        Assert.Equal("APBBBB", Spawned(rev, 6));
        // REVN with num 2 steps back two rows: A B C, then B C repeated.
        Assert.Equal("ABCBCBC", Spawned(revn, 7));
        // num 9 is more rows than exist, so it goes back to the first row: A B, repeated.
        Assert.Equal("ABABAB", Spawned(clamp, 6));
    }

    [Fact]
    public void MoversStepAtTheirSpeedSwingSpawnAndEnd()
    {
        using var p = new Play().Start("Battle");
        // hold and loop both move along +x at 2 per second for 1 s, reaching x 2. Then they HOLD
        // or STOP for 0.5 s.
        var hold = Mover(Vector3.zero, -1, new { seq = MoveSequencer.SEQMODE.MOVE, angle = 90, speed = 2, time = 1 }, new { seq = MoveSequencer.SEQMODE.HOLD, time = 0.5f });
        var loop = Mover(Vector3.zero, -1, new { seq = MoveSequencer.SEQMODE.MOVE, angle = 90, speed = 2, time = 1 }, new { seq = MoveSequencer.SEQMODE.STOP, time = 0.5f });
        var swing = Mover(new Vector3(0, 0, 20), -1, new { seq = MoveSequencer.SEQMODE.SWING, pos = new Vector3(2, 0, -8), speed = 0.25f, time = 6 });
        // spawn lives 1.5 s and places a child from noteObj at local (1,0,0) once per second.
        var spawn = Mover(Vector3.zero, 1.5f, new { seq = MoveSequencer.SEQMODE.SINGLE, note = 0, pos = new Vector3(1, 0, 0), time = 1 });
        Kit.Set(spawn.GetComponent<MoveSequencer>(), "noteObj", new[] { Prefab("N") });
        var suicide = Mover(Vector3.zero, -1, new { seq = MoveSequencer.SEQMODE.SUICIDE });
        var ahead = Mover(Vector3.zero, -1, new { seq = MoveSequencer.SEQMODE.GOAHEAD, speed = 2, time = 10 });
        // 床の上の移動は高さを保つ
        var xz = Kit.Add<MoveXZ>("XZ", null);
        xz.transform.position = new Vector3(0, 1, 0);

        p.Do("wait 0.5");
        // SUICIDE removes its object by the first check.
        Assert.True(suicide == null);
        Assert.Equal(1, spawn.transform.childCount);
        Assert.Equal(new Vector3(1, 0, 0), spawn.transform.GetChild(0).localPosition);
        // GOAHEAD moves along −z at 2 per second, reaching −1 after 0.5 s.
        Near(-1, ahead.transform.position.z);
        p.Do("wait 0.52");
        // 1.02 s in, the swing has reached x 2, z 18.
        Near(2, swing.transform.position.x);
        Near(18, swing.transform.position.z);
        p.Do("wait 0.3");
        // By 1.32 s, spawn has placed its second child.
        Assert.Equal(2, spawn.transform.childCount);
        p.Do("wait 1.43");
        // At 2.75 s, spawn has passed its 1.5 s life, and hold stays at x 2. loop has made a
        // second move to x 4, so STOP leads back to its first row.
        Assert.True(spawn == null);
        Near(2, hold.transform.position.x);
        Near(4, loop.transform.position.x);
        p.Do("wait 3");
        // At 5.75 s in all, hold is still at 2. The XZ mover kept y 1 and went 5.75 along −z, one
        // unit per second.
        Near(2, hold.transform.position.x);
        Near(1, xz.transform.position.y);
        Near(-5.75f, xz.transform.position.z);
    }

    //*******************************************
    // Battle のタイムランキング
    //*******************************************
    [Fact]
    public void BattleRankingSortsByTimeAndInsertsThePlayer()
    {
        using var p = new Play().Start("Battle");
        // Finds the RankingManager by its object path.
        var rm = Find<RankingManager>("RankingManager");
        // Five rows are given out of order. One frame later they are listed by ascending time,
        // each line giving rank, name, score and time.
        rm.rankList = new[] { Rank("E", 50), Rank("C", 12.7f), Rank("A", 11.9f), Rank("B", 12.2f), Rank("D", 30) };
        p.Do("wait 0.1");
        Assert.Equal(new[] { "1  A  0  11.9Sec", "2  B  0  12.2Sec", "3  C  0  12.7Sec", "4  D  0  30Sec", "5  E  0  50Sec" }, Lines(rm));

        rm.player = new PlayerDammy { Score = 9, Time = 12.5f };
        p.Do("type Name Zed", "click Enter");
        // Zed at 12.5 goes between B and C, and E at 50 drops out of the five.
        Assert.Equal(new[] { "1  A  0  11.9Sec", "2  B  0  12.2Sec", "3  Zed  9  12.5Sec", "4  C  0  12.7Sec", "5  D  0  30Sec" }, Lines(rm));
        Assert.False(rm.enterButton.interactable);

        // 同タイムは既存の下、全員より遅いと載らない
        rm.enterButton.interactable = true;
        rm.player = new PlayerDammy { Score = 1, Time = 12.2f };
        p.Do("type Name Tie", "click Enter");
        // Tie, at 12.2, lands below B, who has the same time.
        Assert.Equal(new[] { "2  B  0  12.2Sec", "3  Tie  1  12.2Sec", "4  Zed  9  12.5Sec" }, Lines(rm).Skip(1).Take(3));
        rm.enterButton.interactable = true;
        rm.player = new PlayerDammy { Score = 1, Time = 31 };
        p.Do("type Name Slow", "click Enter");
        // 31 is slower than the last listed time of 30, so Slow is not listed.
        Assert.DoesNotContain(Lines(rm), l => l.Contains("Slow"));
    }

    //*******************************************
    // 下ごしらえ
    //*******************************************
    static Play Me(Play p, int best)
    {
        // A best is saved only above 0, so Me(p, 0) leaves the player with no best.
        EncryptedPlayerPrefs.SaveString("UserName", "Alice");
        EncryptedPlayerPrefs.SaveString("ID", "me");
        if (best > 0)
        {
            EncryptedPlayerPrefs.SaveInt("OnShotGameScore", best);
        }
        return p;
    }

    static Play Coins(Play p, int coins, int game)
    {
        EncryptedPlayerPrefs.SaveInt("Coin", coins);
        // gameID is static and outlives the Play; Dispose resets it.
        SystemMan.gameID = game;
        return p;
    }

    static string Row(string id, string name, int score)
    {
        return "{\"ID\":\"" + id + "\",\"Name\":\"" + name + "\",\"Score\":" + score + "}";
    }

    static List<JsonNode> Records(Play p, string cls)
    {
        string json = p.Backend(cls);
        // A missing backend file gives an empty list.
        return json == "" ? new List<JsonNode>() : JsonNode.Parse(json).AsArray().ToList();
    }

    static T Find<T>(string path) where T : Component
    {
        // Matches objects by path suffix and returns the first one with the component. First
        // throws if there is none.
        return Engine.Objects.Where(o => Engine.PathOf(o).EndsWith(path)).Select(o => o.GetComponent<T>()).First(c => c != null);
    }

    static List<Button> Uses()
    {
        // Returns the Use buttons in object order, which the item tests read as life, bomb,
        // bullet.
        return Engine.Objects.Where(o => Engine.PathOf(o).EndsWith("ItemBox(Clone)/Use")).Select(o => o.GetComponent<Button>()).ToList();
    }

    // START から自機を落とし、ゲームオーバーが記録を保存してリザルトへ切り替わるまで（set は保存前に結果を決める）
    static void GameOver(Play p, Action set)
    {
        // 1.5 s after START the ship takes one hit. With no extra lives, the mode must be GAMEOVER
        // 0.9 s later.
        p.Do("wait 0.1", "click START", "wait 1.5");
        SystemMan.Instance.PlayerDamage();
        p.Do("wait 0.9");
        Assert.Equal(GameMan.MODE.GAMEOVER, SystemMan.Instance.gameMan.mode);
        set();
        // set runs while the mode is still GAMEOVER. The 0.02 s steps then stop on the first frame
        // after the switch.
        while (SystemMan.Instance.gameMan.mode == GameMan.MODE.GAMEOVER)
        {
            p.Do("wait 0.02");
        }
    }

    static GameObject Prefab(string name)
    {
        GameObject go = null;
        // Built inside Engine.Build and passed to Engine.Prefab. Its instances appear named with
        // "(Clone)", which Angles and Spawned match.
        Engine.Build(() => go = Engine.Prefab(new GameObject(name)));
        return go;
    }

    static GameObject Ball(string name)
    {
        GameObject go = null;
        // Same as Prefab, but with a Bullet component, for the barrage tests.
        Engine.Build(() => go = Engine.Prefab(new GameObject(name, typeof(Bullet))));
        return go;
    }

    static void Barrage(GameObject ball, float life, object logic)
    {
        var barrage = Kit.Add<Barrage>("Barrage", null);
        barrage.lifeTime = life;
        Kit.Set(barrage, "ballObj", ball);
        Kit.Rows(barrage, "barLogic", logic);
    }

    // 発射元（原点）から見た各弾の向き（度、0 が +z、90 が +x）
    static List<float> Angles(string ball)
    {
        // atan2(x, z) in degrees puts 0 on +z and 90 on +x. Adding 360 and then taking % 360 moves
        // negative angles into 0..360: −90 becomes 270. Sorting makes the bullets' order
        // irrelevant.
        return Engine.Objects.Where(o => o.name == ball + "(Clone)")
            .Select(o => (float)Math.Round((Mathf.Atan2(o.transform.position.x, o.transform.position.z) * 180 / Mathf.PI + 360) % 360, 1))
            .OrderBy(a => a).ToList();
    }

    static object Wave(GameObject wave, GameObject pair = null)
    {
        // One GENE row that spawns the given wave prefab, plus its pair when one is given, once,
        // and lasts 0.11 s.
        return new { mode = WaveMan.NOTEMODE.GENE, wavePfb = new[] { wave }, pairPfb = pair == null ? new GameObject[0] : new[] { pair }, repeat = 1, time = 0.11f };
    }

    static GameObject Waves(params object[] rows)
    {
        var stage = new GameObject("Stage");
        // WaveMan sits under a Stage object, and the test then reads the Stage's children.
        Kit.Rows(Kit.Add<WaveMan>("WaveMan", stage), "noteLogic", rows);
        return stage;
    }

    static string Spawned(GameObject stage, int count)
    {
        // Takes the first letter of each clone child in order: A(Clone) gives A.
        var names = Enumerable.Range(0, stage.transform.childCount).Select(i => stage.transform.GetChild(i).name)
            .Where(n => n.EndsWith("(Clone)")).Select(n => n.Substring(0, 1));
        return string.Concat(names.Take(count));
    }

    static GameObject Mover(Vector3 pos, float life, params object[] rows)
    {
        var seq = Kit.Add<MoveSequencer>("Mover", null);
        seq.transform.position = pos;
        // Movers given −1 stay alive through the whole test, while a life of 1.5 ends spawn.
        seq.lifeTime = life;
        Kit.Rows(seq, "seqLogic", rows);
        return seq.gameObject;
    }

    // 一歩の切り替えは数フレームずれる
    static void Near(float expected, float actual)
    {
        // An expected 2 accepts anything from 1.75 to 2.25.
        Assert.InRange(actual, expected - 0.25f, expected + 0.25f);
    }

    static RankList Rank(string name, float time)
    {
        return new RankList { Name = name, Time = time };
    }

    static string[] Lines(RankingManager rm)
    {
        // The texts of the five shown rows, top first.
        return rm.top5RankText.Select(t => t.text).ToArray();
    }
}
