// ユーザーの操作ひとつごとに、host のシーンを通して動かすテスト
using System.IO;
using System.Linq;
using UnityEngine.Purchasing;
using UserDatas;
using Xunit;

public class JobTests
{
    /// <summary>
    /// Ranks holds three OnShotGameScore rows: Bob leads with 900, and two players tie at 400.
    /// Times holds one DogeGameScore row, Eve at 42.5. Tests pass these to Seed before reaching the
    /// game center, so the ranking views and the ticker have other players to show.
    /// </summary>
    const string Ranks = "[{\"ID\":\"b\",\"Name\":\"Bob\",\"Score\":900},{\"ID\":\"c\",\"Name\":\"Cid\",\"Score\":400},{\"ID\":\"d\",\"Name\":\"Dan\",\"Score\":400}]";
    const string Times = "[{\"ID\":\"e\",\"Name\":\"Eve\",\"Time\":42.5}]";

    [Fact]
    public void SplashMovesOnToTheTitle()
    {
        // Start with no argument boots the Splash scene. Four simulated seconds must be enough for
        // it to load TitleScene without any input.
        using var p = new Play();
        p.Start().Do("wait 4");
        Assert.True(p.Logged("[scene] TitleScene"));
        Assert.Contains("TAP TO START", p.Screen());
    }

    [Fact]
    public void TapOnTheTitleGoesToTheGameCenter()
    {
        using var p = new Play();
        p.Start("TitleScene").Do("wait 0.1");
        // This is checked before the tap, so the later pass shows that the tap loaded GameCenter,
        // not elapsed time.
        Assert.False(p.Logged("[scene] GameCenter"));
        p.Do("tap 450 800", "wait 1");
        Assert.True(p.Logged("[scene] GameCenter"));
    }

    [Fact]
    public void FirstLaunchAsksForANameAndRegistersIt()
    {
        using var p = new Play();
        // Done is clicked while the name field is still empty, and the name window is expected to
        // stay open.
        p.Start("GameCenter").Do("wait 0.1", "click Done", "wait 0.1");
        Assert.Contains("InputName/NameField", p.Screen());

        p.Do("type NameField Alice", "click Done", "wait 0.5");
        string screen = p.Screen();
        Assert.DoesNotContain("InputName", screen);
        Assert.Contains("NameText: \"Alice\"", screen);
        // Backend reads ncmb/UserDataClass.json in the test's save folder. The new record must
        // hold both the typed name and the ID that registration stored in EncryptedPlayerPrefs.
        string users = p.Backend("UserDataClass");
        Assert.Contains("\"Name\": \"Alice\"", users);
        Assert.Contains("\"ID\": \"" + EncryptedPlayerPrefs.LoadString("ID", "") + "\"", users);

        // 再起動しても名前は残り、入力窓は出ない
        p.Start("GameCenter").Do("wait 0.1");
        // A second Start builds a new Runner over the same save folder, so the stored name is read
        // back.
        Assert.DoesNotContain("InputName", p.Screen());
        Assert.Contains("NameText: \"Alice\"", p.Screen());
    }

    [Fact]
    public void GameCenterListsTheGamesWithLocksCoinsAndLocalizedTexts()
    {
        // The Japanese locale is passed through LANG, so the game descriptions come out in
        // Japanese, while the coin count still shows a separator: 1234 appears as "1,234".
        using var p = new Play("ja_JP.UTF-8");
        EncryptedPlayerPrefs.SaveString("UserName", "Alice");
        EncryptedPlayerPrefs.SaveInt("Coin", 1234);
        // With the counter preset to 8, this first start shows no review popup and the next start
        // does.
        EncryptedPlayerPrefs.SaveInt("CountForReview", 8);
        p.Start("GameCenter").Do("wait 0.1");
        string screen = p.Screen();
        Assert.Contains("CoinText: \"1,234\"", screen);
        Assert.Contains("NameText: \"Alice\"", screen);
        Assert.Contains("次々に現れる敵を全て倒せ！", screen);
        Assert.Contains("GameBox(Clone)/LockImage", screen);
        // Exactly three game boxes are expected to be listed as buttons that cannot be pressed.
        Assert.Equal(3, screen.Split('\n').Count(l => l.EndsWith("GameBox(Clone) [button, not interactable]")));
        Assert.DoesNotContain("ReviewPopUp", screen);

        // 10回目の訪問でレビューのお願い
        p.Start("GameCenter").Do("wait 0.1");
        Assert.Contains("ReviewPopUp", p.Screen());
    }

    [Fact]
    public void AnOwnedGameStartsFromItsPopup()
    {
        using var p = new Play();
        // A click without an index picks the first GameBox, game 0, which a new player already
        // owns. Its popup offers START, which leads to GamePlay with gameID 0.
        p.ToGameCenter().Do("click GameBox(Clone)", "wait 0.3");
        Assert.Contains("PopUp/GoGame/Text: \"START\"", p.Screen());
        p.Do("click GoGame", "wait 1");
        Assert.True(p.Logged("[scene] GamePlay"));
        Assert.Equal(0, SystemMan.gameID);
    }

    [Fact]
    public void ALockedGameIsBoughtWithCoinsOnlyWhenThereAreEnough()
    {
        using var p = new Play();
        // Index 2 is the second box, game 1. A new player has 0 coins, so GoGame is disabled and
        // reads "Lack of coins".
        p.ToGameCenter().Do("click GameBox(Clone) 2", "wait 0.3");
        Assert.Contains("PopUp/GoGame [button, not interactable]", p.Screen());
        Assert.Contains("GoGame/Text: \"Lack of coins\"", p.Screen());

        EncryptedPlayerPrefs.SaveInt("Coin", 150000);
        // With 150000 coins the purchase sets GetFlag1 and leaves 50000, so the price is 100000.
        // Buying only unlocks the game; it does not start it.
        p.Start("GameCenter").Do("wait 0.1", "click GameBox(Clone) 2", "wait 0.3", "click GoGame", "wait 0.3");
        Assert.Equal(1, EncryptedPlayerPrefs.LoadInt("GetFlag1"));
        Assert.Equal(50000, EncryptedPlayerPrefs.LoadInt("Coin"));
        Assert.False(p.Logged("[scene] GamePlay"));
        Assert.DoesNotContain("GameBox(Clone)/LockImage", p.Screen());
    }

    [Fact]
    public void CoinStoreListsProductsAndAnswersUnpaidUnlessATestPays()
    {
        using var p = new Play();
        p.ToGameCenter().Do("click StoreButton", "wait 0.2");
        // The store must list five products, each with its own Buy button.
        Assert.Equal(5, p.Screen().Split('\n').Count(l => l.EndsWith("ShopItem(Clone)/Buy [button]")));

        p.Do("click Buy", "wait 0.2");
        // Buy clicks the first product. With UnityPurchasing.TestPaid off, the purchase is logged
        // as not paid and no coins are added.
        Assert.True(p.Logged("not paid"));
        Assert.Equal(0, EncryptedPlayerPrefs.LoadInt("Coin"));

        // TestPaid is static, so it is reset in finally even if the click throws. This keeps later
        // tests on the unpaid path.
        UnityPurchasing.TestPaid = true;
        try
        {
            p.Do("click Buy", "wait 0.2");
        }
        finally
        {
            UnityPurchasing.TestPaid = false;
        }
        // From 0 coins, the paid first product brings the total to 60000.
        Assert.Equal(60000, EncryptedPlayerPrefs.LoadInt("Coin"));
        Assert.Contains("BuyPop/Text", p.Screen());

        // Restore must log RestorePurchases. After the store closes, the game center's coin text
        // shows 60000 with a separator.
        p.Do("click Restore", "click Store/StorePop/Close", "wait 0.5");
        Assert.True(p.Logged("RestorePurchases"));
        Assert.DoesNotContain("StorePop", p.Screen());
        Assert.Contains("CoinText: \"60,000\"", p.Screen());
    }

    [Fact]
    public void OptionsReloadTheGameCenterInTheChosenLanguageAndKeepTheSpeed()
    {
        using var p = new Play();
        p.ToGameCenter().Do("click OptionButton", "wait 0.1", "slide Speed 2.5", "wait 0.1");
        // Play defaults to English, so the English language button is the disabled one.
        Assert.Contains("Option/Lang_en [button, not interactable]", p.Screen());
        // The slider value is written to PlayerSpeed as soon as it moves.
        Assert.Equal(2.5f, EncryptedPlayerPrefs.LoadFloat("PlayerSpeed"));

        p.Do("click Lang_jp", "wait 0.1");
        // Picking Japanese reloads GameCenter, which gives the second scene entry in the log. The
        // reopened options slider must still read 2.5.
        Assert.Equal(2, p.Log.Count(l => l == "[scene] GameCenter"));
        Assert.Contains("次々に現れる敵を全て倒せ！", p.Screen());

        p.Do("click OptionButton", "wait 0.1");
        Assert.Contains("Speed [slider]: 2.5", p.Screen());
        // The close gets half a second before the options panel must be gone.
        p.Do("click Option/Close", "wait 0.5");
        Assert.DoesNotContain("Option/", p.Screen());
    }

    [Fact]
    public void RankingsShowEachGameWithNextBackAndClose()
    {
        using var p = new Play();
        // Both classes are seeded before ToGameCenter, so their files exist when the first ranking
        // loads.
        p.Seed("OnShotGameScore", Ranks).Seed("DogeGameScore", Times).ToGameCenter().Do("click RankingButton", "wait 0.2");
        string screen = p.Screen();
        Assert.Contains("RankingBox(Clone)/Name: \"Bob\"", screen);
        Assert.Contains("RankingBox(Clone)/Score: \"900\"", screen);
        // The top row gets the rank_1st frame.
        Assert.Contains("[image]: rank_1st", screen);
        Assert.Contains("MyRank", screen);

        // Next switches to game 1's time ranking, where Eve's 42.5 shows with two decimals as
        // 42.50. Back returns to game 0.
        p.Do("click Next", "wait 0.2");
        Assert.Contains("RankingBox(Clone)/Name: \"Eve\"", p.Screen());
        Assert.Contains("RankingBox(Clone)/Score: \"42.50\"", p.Screen());
        p.Do("click Back", "wait 0.2");
        Assert.Contains("RankingBox(Clone)/Name: \"Bob\"", p.Screen());
        p.Do("click GameRankingView(Clone)/Close", "wait 0.2");
        Assert.DoesNotContain("RankingBox", p.Screen());
    }

    [Fact]
    public void TheTickerNamesTheLeadersOfBothGames()
    {
        using var p = new Play();
        p.Seed("OnShotGameScore", Ranks).Seed("DogeGameScore", Times).ToGameCenter();
        // The ticker joins the top name of each seeded class: Bob with 900, and Eve as the only
        // DogeGameScore row.
        Assert.Contains("WipeOut stg No1Player: Bob / AvoidStg No1Player:Eve", p.Screen());
    }

    [Fact]
    public void TheRewardVideoGivesFiveHundredCoinsInTheMenu()
    {
        using var p = new Play();
        // FreeCoinButton opens the reward popup from the store. After the video plays, a new
        // player's 0 coins become 500.
        p.ToGameCenter().Do("click StoreButton", "wait 0.1", "click FreeCoinButton", "wait 0.1", "click RewardPop/Play", "wait 0.5");
        Assert.True(p.Logged("[Adfurikun] reward video played"));
        Assert.Contains("CoinGet/Text: \"500CoinGet！\"", p.Screen());
        Assert.Equal(500, EncryptedPlayerPrefs.LoadInt("Coin"));
    }

    [Fact]
    public void TheGameTitleSetsUpItemsWithCoins()
    {
        using var p = new Play();
        EncryptedPlayerPrefs.SaveInt("Coin", 2500);
        // The first Use buys the first item: 2500 minus its price leaves 500, so that price is
        // 2000. The 500 left is below both other prices, so those two Use buttons are disabled.
        p.ToGame(0).Do("click Use", "wait 0.1");
        string screen = p.Screen();
        Assert.Contains("ItemShop/Coin: \"500\"", screen);
        Assert.Contains("UseItems/ItemIcon0(Clone)", screen);
        Assert.Equal(2, screen.Split('\n').Count(l => l.EndsWith("/Use [button, not interactable]")));

        p.Do("click START", "wait 1");
        // START saves the 500 left, and the bought item shows as x3 lives.
        Assert.Equal(500, EncryptedPlayerPrefs.LoadInt("Coin"));
        Assert.Contains("Game/Left: \"x3\"", p.Screen());
    }

    [Fact]
    public void WipeOutPlaysThroughADeathToGameOver()
    {
        using var p = new Play();
        EncryptedPlayerPrefs.SaveInt("Coin", 2000);
        p.ToGame(0).Do("click START", "wait 2");
        var sys = SystemMan.Instance;
        Assert.Contains("Mission: \"- Mission -", p.Screen());
        // The ship must sit at z −2.5 to one decimal place and fire PBullet objects within a
        // second.
        Assert.Equal(-2.5f, sys.playerObj.transform.position.z, 1);
        Assert.True(p.Until(() => UnityEngine.Engine.Objects.Any(o => o.GetComponent<PBullet>() != null), 1));

        float x = sys.playerObj.transform.position.x;
        // Dragging 150 pixels right over half a second must move the ship more than 0.5 units
        // along +x.
        p.Do("drag 450 1000 600 1000 0.5");
        Assert.True(sys.playerObj.transform.position.x > x + 0.5f);
        p.Do("click BOMB", "wait 0.1");
        // After one BOMB the counter reads x2.
        Assert.Contains("Game/Bomb: \" x2\"", p.Screen());
        Assert.True(p.Until(() => SystemMan.scoreCount > 0, 10));

        // 残機なしで撃墜されるとゲームオーバーからリザルトへ
        Assert.True(p.Until(() => sys.gameMan.mode == GameMan.MODE.RESULT, 60));
        // The result shows the same score that SystemMan counted, as plain digits.
        Assert.Contains("Result/Score: \"" + SystemMan.scoreCount + "\"", p.Screen());

        // 残機アイテムを使えば撃墜されても復活する
        p.Do("click TITLE", "wait 0.1", "click Items", "click Use", "click START", "wait 2");
        // Items reopens the shop, and the life item is bought with the coins saved earlier. On a
        // death the mode must pass through REGENE and back to PLAY with 2 lives left.
        Assert.True(p.Until(() => sys.gameMan.mode == GameMan.MODE.REGENE, 40));
        Assert.True(p.Until(() => sys.playerObj != null && sys.gameMan.mode == GameMan.MODE.PLAY, 3));
        Assert.Equal(2, sys.GetPlayerLeft());
    }

    [Fact]
    public void AvoidPlaysToGameOverWithItsTime()
    {
        using var p = new Play();
        EncryptedPlayerPrefs.SaveInt("GetFlag1", 1);
        // GetFlag1 unlocks game 1, the time-scored game, so ToGame(1) can start it.
        p.ToGame(1).Do("click START", "wait 3");
        Assert.Contains("Game/ScoreLabel: \"TIME\"", p.Screen());
        Assert.True(SystemMan.timeCount > 0);
        p.Do("click BOMB", "wait 0.1");
        Assert.True(p.Until(() => SystemMan.Instance.gameMan.mode == GameMan.MODE.RESULT, 120));
        // The result and the saved DogeGameScore both come from timeCount, shown with two
        // decimals.
        Assert.Contains("Result/Score: \"" + SystemMan.timeCount.ToString("f2") + "\"", p.Screen());
        Assert.Equal(SystemMan.timeCount, EncryptedPlayerPrefs.LoadFloat("DogeGameScore"));
    }

    [Fact]
    public void TheResultKeepsCoinsAndBestShowsRankingSharesAndGoesBack()
    {
        using var p = new Play();
        EncryptedPlayerPrefs.SaveInt("Coin", 100);
        p.Seed("OnShotGameScore", Ranks).ToGame(0).Do("click START");
        Assert.True(p.Until(() => SystemMan.Instance.gameMan.mode == GameMan.MODE.RESULT, 60));
        int score = SystemMan.scoreCount;
        // Game 0 pays 5% of the score, rounded: 1234 gives 62. This is added to the 100 saved
        // before.
        int coins = UnityEngine.Mathf.RoundToInt(score * 0.05f);
        string screen = p.Screen();
        Assert.Contains("Result/Coin: \"" + coins + "\"", screen);
        Assert.Contains("Result/Total: \"" + (100 + coins) + "\"", screen);
        Assert.Equal(100 + coins, EncryptedPlayerPrefs.LoadInt("Coin"));
        Assert.Equal(score, EncryptedPlayerPrefs.LoadInt("OnShotGameScore"));
        // The upload needs a few more frames before the backend file holds the score.
        p.Do("wait 0.2");
        Assert.Contains("\"Score\": " + score, p.Backend("OnShotGameScore"));

        p.Do("click Ranking", "wait 1");
        Assert.Contains("RankingView/Content/RankingBox(Clone)/Name: \"Bob\"", p.Screen());
        p.Do("click RankingView/Close", "click Share", "wait 0.3");
        Assert.True(p.Logged("[Share]"));
        // Share must write image.png into the save folder.
        Assert.True(File.Exists(Path.Combine(p.Dir, "image.png")));

        // 英語では2回に1回、タイトルに戻るときにインタースティシャル
        p.Do("click TITLE", "wait 0.3");
        // The first return to the title shows no interstitial; after a second game, the return
        // does.
        Assert.False(p.Logged("[AdMob] interstitial shown"));
        Assert.Contains("MainCanvas/Title/START/Text: \"TAP to START\"", p.Screen());
        p.Do("click START");
        Assert.True(p.Until(() => SystemMan.Instance.gameMan.mode == GameMan.MODE.RESULT, 60));
        p.Do("click TITLE", "wait 0.3");
        Assert.True(p.Logged("[AdMob] interstitial shown"));

        // EXIT leaves for GameCenter, its second entry after the one ToGame passed through.
        p.Do("click EXIT", "wait 1");
        Assert.Equal(2, p.Log.Count(l => l == "[scene] GameCenter"));
    }

    [Fact]
    public void TheRewardVideoDoublesTheGamesCoins()
    {
        using var p = new Play();
        p.ToGame(0).Do("click START");
        Assert.True(p.Until(() => SystemMan.Instance.gameMan.mode == GameMan.MODE.RESULT, 60));
        // A new Play starts at 0 coins, so this total is exactly what the game paid.
        int coins = EncryptedPlayerPrefs.LoadInt("Coin");
        p.Do("click Reward", "wait 0.1", "click RewardPop/Play", "wait 0.5");
        Assert.Contains("CoinGet/Text: \"" + GameResult._coinForMovie * 2 + "CoinGet！\"", p.Screen());
        // The video adds twice the game's coins, so the total triples, and Reward is then
        // disabled.
        Assert.Equal(coins * 3, EncryptedPlayerPrefs.LoadInt("Coin"));
        Assert.Contains("Result/Reward [button, not interactable]", p.Screen());
    }

    [Fact]
    public void BattleNameEntryInsertsTheTime()
    {
        using var p = new Play();
        // Alice, with the player's 250 points and 25 seconds, must land in third place and push
        // CPU3 to fourth. Enter is then disabled.
        p.Start("Battle").Do("wait 0.1", "type Name Alice", "click Enter", "wait 0.1");
        string screen = p.Screen();
        Assert.Contains("Rank3: \"3  Alice  250  25Sec\"", screen);
        Assert.Contains("Rank4: \"4  CPU3  300  30Sec\"", screen);
        Assert.Contains("Enter [button, not interactable]", screen);
    }

    [Fact]
    public void BattleSwipePansTheCamera()
    {
        using var p = new Play();
        p.Start("Battle").Do("wait 0.1");
        var cam = UnityEngine.Camera.main.transform;
        float x = cam.position.x;
        // A leftward drag of 400 pixels must move the main camera along x.
        p.Do("drag 600 800 200 800 0.5", "wait 0.1");
        Assert.NotEqual(x, cam.position.x);
    }
}
