// メニュー側のシーン（Splash, TitleScene, GameCenter）と、それらが読むリソースを組み立てる
using System;
using SceneLoadManager;
using UnityEngine;
using UnityEngine.UI;

public static class MenuScenes
{
    static GameObject _gameBox;     // ゲーム一覧の筐体プレハブ
    static GameObject _shopItem;    // コインショップの商品プレハブ

    public static void Register()
    {
        Engine.RegisterResource("Prefabs/0", Kit.Sprite("0"));
        Engine.RegisterResource("Prefabs/1", Kit.Sprite("1"));
        Engine.RegisterResource("Common/UI/gametitle_atlas", Kit.Sprite("gametitle_atlas_Img0"), Kit.Sprite("gametitle_atlas_Img1"),
            Kit.Sprite("game_rankingtitle0"), Kit.Sprite("game_rankingtitle1"));
        Engine.RegisterResource("Common/UI/Coin_atras", Kit.Sprite("Coin_1"), Kit.Sprite("Coin_2"), Kit.Sprite("Coin_3"),
            Kit.Sprite("Coin_4"), Kit.Sprite("Coin_5"));
        Engine.Build(() =>
        {
            Engine.RegisterResource("Prefabs/GameCenter/GameRankingView", RankingViewPrefab());
            _gameBox = GameBoxPrefab();
            _shopItem = ShopItemPrefab();
        });
        Engine.RegisterScene("Splash", SplashScene);
        Engine.RegisterScene("TitleScene", TitleScene);
        Engine.RegisterScene("GameCenter", GameCenterScene);
    }

    // ロード画面（非表示）
    static LoadCanvasManager LoadCanvas()
    {
        var go = Kit.Obj("LoadCanvas", null, typeof(Canvas));
        var load = go.AddComponent<LoadCanvasManager>();
        load.Slider = Kit.Add<Slider>("Slider", go);
        go.SetActive(false);
        return load;
    }

    static void SplashScene()
    {
        var splash = Kit.Obj("Splash", null).AddComponent<Splash>();
        splash._load = LoadCanvas();
        // ロゴのアニメーションが終わるとタイトルへ
        Kit.Anim(splash.gameObject, Kit.Clip("SplashAnim", 3, "GoTitle")).Play("SplashAnim");
    }

    static void TitleScene()
    {
        var title = Kit.Obj("Title", null, typeof(AudioSource)).AddComponent<TitleCtr>();
        title._se = title.GetComponent<AudioSource>();
        title._seClip = new AudioClip { name = "se_start" };
        title._load = LoadCanvas();
        Kit.Text("TapToStart", title.gameObject, "TAP TO START");
    }

    static void GameCenterScene()
    {
        var load = LoadCanvas();
        var canvas = Kit.Obj("Canvas", null, typeof(Canvas), typeof(CanvasScaler));
        var mgr = Kit.Obj("Manager", null).AddComponent<GameCenterMgr>();
        mgr.gameObject.tag = "Manager";

        // ヘッダー
        mgr._coinText = Kit.Text("CoinText", canvas);
        mgr._nameText = Kit.Text("NameText", canvas);
        mgr._topRankInfo = Kit.Obj("TopRankInfo", canvas).AddComponent<TopRankInfo>();
        mgr._topRankInfo._infoText = Kit.Text("Text", mgr._topRankInfo.gameObject);
        var list = Kit.Obj("GameList", canvas);
        var rankingPoint = Kit.Obj("RankingPoint", canvas);
        Kit.Button("StoreButton", canvas, mgr.OnStore);
        Kit.Button("OptionButton", canvas, mgr.OnOption);
        Kit.Button("RankingButton", canvas, () => mgr.OnRankingView(0));

        // ゲーム開始・購入ポップアップ
        var pop = Kit.Obj("PopUp", canvas).AddComponent<PopUp>();
        Kit.Set(pop, "_mgr", mgr);
        pop._gameImage = Kit.Image("GameImage", pop.gameObject);
        pop._lockImage = Kit.Image("LockImage", pop.gameObject, Kit.Sprite("lock"));
        pop._titleT = Kit.Text("Title", pop.gameObject);
        pop._notText = Kit.Text("NotText", pop.gameObject);
        pop._gameButton = Kit.Button("GoGame", pop.gameObject, pop.GoGame);
        pop._buttonText = Kit.Text("Text", pop._gameButton.gameObject);
        Kit.Button("Close", pop.gameObject, pop.ClosePopUp);
        pop._anim = Kit.Anim(pop.gameObject, Kit.Clip("PopOpen", 0.2f), Kit.Clip("PopClose", 0.2f, "DeletePop"));
        pop.gameObject.SetActive(false);

        // 名前入力ウィンドウ
        var input = Kit.Obj("InputName", canvas).AddComponent<InputName>();
        input._NameInputField = Kit.Add<InputField>("NameField", input.gameObject);
        Kit.Button("Done", input.gameObject, input.DoneNameInputWindow, "OK");
        input.gameObject.SetActive(false);
        mgr._InputName = input.gameObject;

        // 動画リワード
        var adutil = Kit.Obj("AdfurikunMovieRewardUtility", null).AddComponent<AdfurikunMovieRewardUtility>();
        adutil.config.androidAppID = "android_app_id";
        var reward = Kit.Obj("RewardPop", canvas, typeof(AudioSource)).AddComponent<MovieRewordMgr>();
        reward._onMode = MovieRewordMgr.ONMODE.MENU;
        reward._audio = reward.GetComponent<AudioSource>();
        reward._anim = Kit.Anim(reward.gameObject, Kit.Clip("PopOpen", 0.2f), Kit.Clip("BuyPopClose", 0.2f, null, true));
        reward._adinfoText = Kit.Text("AdInfo", reward.gameObject);
        Kit.Button("Play", reward.gameObject, reward.playRewardMovie);
        Kit.Button("Close", reward.gameObject, reward.ClosePop);
        var coinGet = Kit.Obj("CoinGet", reward.gameObject);
        reward._popUpObje = coinGet;
        reward._popText = Kit.Text("Text", coinGet);
        Kit.Button("OK", coinGet, () => coinGet.SetActive(false));
        coinGet.SetActive(false);
        reward.gameObject.SetActive(false);

        // コインショップ
        var store = Kit.Obj("Store", canvas, typeof(AudioSource)).AddComponent<StoreManager>();
        store.gameObject.tag = "ShopMgr";
        store._itemPrefab = _shopItem;
        store._popUp = Kit.Obj("StorePop", store.gameObject);
        store._anim = Kit.Anim(store._popUp, Kit.Clip("BuyPopClose", 0.2f, null, true));
        store._coinText = Kit.Text("CoinText", store._popUp);
        store._instanvePoint = Kit.Obj("Content", store._popUp, typeof(RectTransform));
        store._scrollRect = store._instanvePoint.GetComponent<RectTransform>();
        store._restoreText = Kit.Text("Text", Kit.Button("Restore", store._popUp, store.RestorePurchases).gameObject);
        store._freeText = Kit.Text("Text", Kit.Button("FreeCoinButton", store._popUp, () => reward.gameObject.SetActive(true)).gameObject);
        Kit.Button("Close", store._popUp, store.OnClose);
        store._buyPopObj = Kit.Obj("BuyPop", store.gameObject);
        store._buyPopText = Kit.Text("Text", store._buyPopObj);
        Kit.Button("Close", store._buyPopObj, store.PopClose);
        var buyPopClose = Kit.Clip("BuyPopClose", 0.2f, null, true);
        Kit.Anim(store._buyPopObj, buyPopClose).clip = buyPopClose;     // OnClose/PopClose が clip.length を読む
        store._buyPopObj.SetActive(false);
        store.gameObject.SetActive(false);

        // オプション
        var option = Kit.Obj("Option", canvas).AddComponent<OptionMgr>();
        option.anim = Kit.Anim(option.gameObject, Kit.Clip("BuyPopClose", 0.2f, null, true));
        option._titileText = Kit.Text("Title", option.gameObject);
        Action[] langs = { option.OnChangeLangJp, option.OnChangeLangEn, option.OnChangeLangzhch, option.OnChangeLangzhtw,
            option.OnChangeLangko, option.OnChangeLangfr, option.OnChangeLanges, option.OnChangeLangde };
        option._changeButton = new Button[langs.Length];
        for (int i = 0; i < langs.Length; i++)
        {
            option._changeButton[i] = Kit.Button("Lang_" + (Language)i, option.gameObject, langs[i]);
        }
        option._playerSpeed = Kit.Add<Slider>("Speed", option.gameObject);
        option._playerSpeed.minValue = 1;
        option._playerSpeed.maxValue = 3;
        option._nowSpeed = Kit.Text("NowSpeed", option.gameObject);
        Kit.Button("Close", option.gameObject, option.Close);
        option.gameObject.SetActive(false);

        // レビュー催促
        var review = Kit.Obj("ReviewPopUp", canvas);
        Kit.Button("Later", review, () => review.SetActive(false));
        review.SetActive(false);
        mgr._reviewPopUp = review;

        Kit.Set(mgr, "_canvas", canvas.GetComponent<Canvas>());
        Kit.Set(mgr, "_instanvePoint", list);
        Kit.Set(mgr, "_kyotai", _gameBox);
        Kit.Set(mgr, "_loding", load);
        Kit.Set(mgr, "_popUp", pop);
        Kit.Set(mgr, "_OptionPop", option.gameObject);
        Kit.Set(mgr, "_storeManager", store);
        Kit.Set(mgr, "_instansRankingPoint", rankingPoint);
    }

    // ゲーム一覧の筐体（ボタン → OnGame）
    static GameObject GameBoxPrefab()
    {
        var box = Kit.Button("GameBox", null).gameObject;
        var house = box.AddComponent<GameHousing>();
        box.GetComponent<Button>().onClick.AddListener(house.OnGame);
        house._gameImage = Kit.Image("GameImage", box);
        house._lockImage = Kit.Image("LockImage", box, Kit.Sprite("lock"));
        house._lockImage.gameObject.SetActive(false);
        house._titleT = Kit.Text("Title", box);
        house._dispT = Kit.Text("Disp", box);
        house._nowSale = Kit.Text("NowSale", box, "Coming Soon");
        return Engine.Prefab(box);
    }

    // コインショップの商品（ボタン → OnPush）
    static GameObject ShopItemPrefab()
    {
        var go = Kit.Obj("ShopItem", null);
        var item = go.AddComponent<ShopItem>();
        item._coinImage = Kit.Image("CoinImage", go);
        item._nameText = Kit.Text("Name", go);
        item._priceText = Kit.Text("Price", go);
        item._bonusText = Kit.Text("Bonus", go);
        item._button = Kit.Button("Buy", go, item.OnPush);
        item._buyText = Kit.Text("Text", item._button.gameObject, "BUY");
        return Engine.Prefab(go);
    }

    // ゲームごとのランキング画面（タグ Ranking、非表示）とその1行のプレハブ
    static GameObject RankingViewPrefab()
    {
        var box = Kit.Obj("RankingBox", null, typeof(RectTransform));
        var row = box.AddComponent<RankingBox>();
        row._rect = box.GetComponent<RectTransform>();
        row._flame = Kit.Image("Flame", box);
        row._rankFlameSp = new[] { Kit.Sprite("rank_1st"), Kit.Sprite("rank_2nd"), Kit.Sprite("rank_3rd") };
        row._rankText = Kit.Text("Rank", box);
        row._nameText = Kit.Text("Name", box);
        row._scoreText = Kit.Text("Score", box);
        Engine.Prefab(box);

        var view = Kit.Obj("GameRankingView", null, typeof(AudioSource));
        view.tag = "Ranking";
        var mgr = view.AddComponent<RankingMgr>();
        var content = Kit.Obj("Content", view, typeof(RectTransform));
        Kit.Set(mgr, "_createPoint", content);
        Kit.Set(mgr, "_rankingBox", box);
        mgr._contents = content.GetComponent<RectTransform>();
        mgr._titleImage = Kit.Image("Title", view);
        mgr._MyRabkText = Kit.Text("MyRank", view);
        mgr._lightButton = Kit.Button("Back", view, mgr.BackRankingView);
        mgr._RihgtButton = Kit.Button("Next", view, mgr.NextOnRankingView);
        Kit.Button("Close", view, mgr.AllClose);
        mgr._anim = Kit.Anim(view, Kit.Clip("RankingAnim", 0.2f));
        mgr._audio = view.GetComponent<AudioSource>();
        mgr._se = new[] { new AudioClip { name = "se_open" }, new AudioClip { name = "se_close" } };
        view.SetActive(false);
        return Engine.Prefab(view);
    }
}
