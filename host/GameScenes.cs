// ゲーム本編のシーン（GamePlay, Battle）と、その Resources（ゲームごとの GameMan プレハブ、使用中アイテムのアイコン）
// Unity のシーン/プレハブファイルの代わりに、本物のクラスで最小限の組み立てをする。絵は空、音は無音。
using UnityEngine;
using UnityEngine.UI;
using SceneLoadManager;

public static class GameScenes
{
    public static void Register()
    {
        Engine.RegisterScene("GamePlay", GamePlay);
        Engine.RegisterScene("Battle", Battle);
        Engine.Build(() =>
        {
            // 使用中アイテムのアイコン（UseItemIcons が SpriteNo で読む）
            for (int i = 0; i < 5; i++)
            {
                Engine.RegisterResource("Prefabs/ItemIcon" + i, Engine.Prefab(Kit.Image("ItemIcon" + i, null, Kit.Sprite("itemicon" + i)).gameObject));
            }

            // 両ゲーム共通: 敵弾、自機を狙う３WAY、爆発（0 自機 / 1 敵）
            var bullet = Kit.Obj("Bullet", null, typeof(SpriteRenderer), typeof(Bullet));
            Hit(bullet, 0.3f);
            Engine.Prefab(bullet);
            var aimed = Barrage("Barrage", bullet, new { bar = global::Barrage.BARMODE.NWAY, num = 3, repeat = 1, speed = 6, angle2 = 30, aim = true, time = 1 });

            var exp0 = Kit.Obj("Explosion00", null, typeof(MeshRenderer), typeof(Explosion00));
            var exp1 = Kit.Obj("Explosion01", null, typeof(SpriteRenderer), typeof(Explosion01));
            Kit.Set(exp1.GetComponent<Explosion01>(), "spr", Sprites("explosion", 3));
            var explosions = new[] { Engine.Prefab(exp0), Engine.Prefab(exp1) };

            Engine.RegisterResource("Prefabs/Game0/GameMan", WipeOut(bullet, aimed, explosions));
            Engine.RegisterResource("Prefabs/Game1/GameMan", Avoid(aimed, explosions));
        });
    }

    //*******************************************
    // GamePlay: タイトル（アイテムのセットアップ）→ ゲーム → リザルト
    //*******************************************
    static void GamePlay()
    {
        // 真上から見下ろすカメラ
        var cam = Kit.Obj("Main Camera", null, typeof(Camera), typeof(CameraAdjust), typeof(Zoom));
        cam.tag = "MainCamera";
        cam.GetComponent<Camera>().orthographic = true;
        cam.transform.position = new Vector3(0, 10, 0);
        cam.transform.rotation = Quaternion.Euler(90, 0, 0);

        Kit.Obj("Loader", null, typeof(Loader));

        var load = Kit.Obj("LoadCanvas", null, typeof(Canvas), typeof(LoadCanvasManager));
        load.tag = "LoadCanvas";
        load.GetComponent<LoadCanvasManager>().Slider = Kit.Add<Slider>("Slider", load);

        Kit.Obj("InterAd", null, typeof(MovieInterAdManager)).tag = "InterAd";
        Kit.Add<AdfurikunMovieRewardUtility>("AdfurikunMovieRewardUtility", null).config.androidAppID = "android_app_id";

        // GameMan が "MainCanvas/Title" などで探す。三つとも最初は表示（GameResult は初回の OnEnable を数える）
        var canvas = Kit.Obj("MainCanvas", null, typeof(Canvas), typeof(CanvasScaler));
        var title = Kit.Obj("Title", canvas);
        var game = Kit.Obj("Game", canvas);
        var result = Kit.Obj("Result", canvas);
        var gameResult = result.AddComponent<GameResult>();

        // タイトル: ロゴ、所持コイン、アイテムのセットアップ、使用中アイテムのアイコン、START と EXIT
        var gameTitle = title.AddComponent<GameTitle>();
        gameTitle._gameTitleImg = Kit.Image("Logo", title);
        gameTitle._coinText = Kit.Text("Coin", title);
        gameTitle._audio = title.AddComponent<AudioSource>();
        gameTitle._clip = new[] { Se("title0"), Se("title1") };
        gameTitle._gameRe = gameResult;

        var shop = Kit.Obj("ItemShop", title);
        shop.tag = "ItemShop";
        var itemShop = shop.AddComponent<GameItemShop>();
        Kit.Set(itemShop, "_createPoint", Kit.Obj("Items", shop), "_itemBox", ItemBox());
        itemShop._coinText = Kit.Text("Coin", shop);
        Kit.Button("OK", shop, itemShop.OnClose_and_Init_ItemShop, "OK");
        Kit.Button("Back", shop, itemShop.OnCloseItemShop, "Back");
        Kit.Button("Items", title, itemShop.OnOpenItemShop, "Items");
        Kit.Obj("UseItems", title, typeof(UseItemIcons));
        // START はショップの内容（使ったコイン）を確定してから始める
        var start = SysButton("START", title, Enums.BUTTONID.START);
        start.onClick.AddListener(itemShop.OnClose_and_Init_ItemShop);
        itemShop._startbuttonText = start.GetComponentInChildren<Text>();
        SysButton("EXIT", title, Enums.BUTTONID.EXIT);

        // ゲーム中: スコア（またはタイム）とその見出し、残機、ボム、ボタン、アイテムボタン４つ、ミッション表示、ロゴ
        AutoText("ScoreLabel", game, UIAutoText.UITEXTKIND.SCORETEXT);
        AutoText("Score", game, UIAutoText.UITEXTKIND.SCORE);
        AutoText("Left", game, UIAutoText.UITEXTKIND.LEFT);
        AutoText("Bomb", game, UIAutoText.UITEXTKIND.BOMB);
        SysButton("BOMB", game, Enums.BUTTONID.BOMB);
        SysButton("SHOT", game, Enums.BUTTONID.SHOT);
        for (int i = 0; i < 4; i++)
        {
            var button = Kit.Button("Item" + (i + 1), game, null, "");
            Kit.Set(button.gameObject.AddComponent<SysButtonEx>(), "id", (Enums.GAMEBUTTONID)i);
        }
        var ui = game.AddComponent<GameUICNTRL>();
        ui._useBulletImg = Kit.Image("BulletUp", game, Kit.Sprite("bulletup")).gameObject;
        ui._useBulletImg.SetActive(false);
        ui._gameMessage = Kit.Text("Mission", game);
        ui._audio = game.AddComponent<AudioSource>();
        ui._se = Se("mission");
        Kit.Image("TitleLogo", game).gameObject.AddComponent<TitleSpriteLoader>();

        // リザルト: スコア（タイム）、獲得コイン、所持コイン、TITLE と EXIT、ランキング、シェア、動画で倍、レビューのお願い
        gameResult._score = Kit.Text("Score", result);
        gameResult._coin = Kit.Text("Coin", result);
        gameResult._totalText = Kit.Text("Total", result);
        SysButton("TITLE", result, Enums.BUTTONID.TITLE);
        SysButton("EXIT", result, Enums.BUTTONID.EXIT);
        Kit.Button("Ranking", result, gameResult.OnRainking, "Ranking");
        gameResult._sharButton = Kit.Button("Share", result, gameResult.OnClickShare, "Share");
        var review = Kit.Obj("ReviewPopUp", result);
        Kit.Button("Later", review, () => review.SetActive(false), "Later");
        review.SetActive(false);
        gameResult._reviewPopUp = review;
        // ゲームセンターと同じランキング表示（タグ Ranking、最初は非表示）
        var ranking = (GameObject)Object.Instantiate(Resources.Load("Prefabs/GameCenter/GameRankingView"), result.transform);
        ranking.name = "RankingView";
        gameResult._rankingView = ranking.GetComponent<RankingMgr>();

        // 動画リワード（最初は非表示、リザルトのボタンで開く）
        var reward = Kit.Obj("RewardPop", canvas);
        var rewardMgr = reward.AddComponent<MovieRewordMgr>();
        rewardMgr._anim = Kit.Anim(reward, Kit.Clip("PopOpen", 0.3f), Kit.Clip("BuyPopClose", 0.3f, null, true));
        rewardMgr._audio = reward.AddComponent<AudioSource>();
        rewardMgr._adinfoText = Kit.Text("Info", reward);
        Kit.Button("Play", reward, rewardMgr.playRewardMovie, "Play");
        Kit.Button("Close", reward, rewardMgr.ClosePop, "Close");
        rewardMgr._popUpObje = Kit.Obj("CoinGet", reward);
        rewardMgr._popText = Kit.Text("Text", rewardMgr._popUpObje);
        Kit.Button("OK", rewardMgr._popUpObje, () => rewardMgr._popUpObje.SetActive(false), "OK");
        rewardMgr._popUpObje.SetActive(false);
        reward.SetActive(false);
        gameResult._rewardButton = Kit.Button("Reward", result, () => reward.SetActive(true), "x2");
    }

    //*******************************************
    // Battle: タイムのランキングに名前を入れる。スワイプでカメラが横に流れる
    //*******************************************
    static void Battle()
    {
        var cam = Kit.Obj("Main Camera", null, typeof(Camera));
        cam.tag = "MainCamera";
        Kit.Add<CameraCtl>("CameraCtl", null).mainCamera = cam.GetComponent<Camera>();

        var canvas = Kit.Obj("Canvas", null, typeof(Canvas));
        var ranking = Kit.Add<RankingManager>("RankingManager", canvas);
        ranking.rankList = new RankList[5];
        ranking.top5RankText = new Text[5];
        for (int i = 0; i < 5; i++)
        {
            ranking.rankList[i] = new RankList { Name = "CPU" + (i + 1), Score = 500 - i * 100, Time = 10 * (i + 1) };
            ranking.top5RankText[i] = Kit.Text("Rank" + (i + 1), ranking.gameObject);
        }
        ranking.player = new PlayerDammy { Score = 250, Time = 25 };
        ranking.input = Kit.Add<InputField>("Name", canvas);
        ranking.enterButton = Kit.Button("Enter", canvas, ranking.SetScore, "Enter");
    }

    //*******************************************
    // Game 0: WipeOut stg（スコア）。自動で撃つ自機、流れてくる敵を逃がすと損害
    //*******************************************
    static GameObject WipeOut(GameObject bullet, GameObject aimed, GameObject[] explosions)
    {
        // 自機の弾（当たると火花を残す）
        var pbullet = Kit.Obj("PBullet", null, typeof(SpriteRenderer));
        Hit(pbullet, 0.3f);
        var spark = Kit.Obj("Spark", pbullet, typeof(SpriteRenderer), typeof(SpriteAnimeSequencer));
        Kit.Set(spark.GetComponent<SpriteAnimeSequencer>(), "spr", Sprites("spark", 2), "lifeTime", 0.2f, "pat", new[] { 0, 1 });
        spark.SetActive(false);
        Kit.Set(pbullet.AddComponent<PBullet>(), "hitEventObj", spark);
        Engine.Prefab(pbullet);

        // 通常の３WAY と、アイテムで強化した５WAY
        var player = Player(Design(pbullet, 1, -15, 0, 15), Design(pbullet, 2, -15, -5, 0, 5, 15));

        // ボス: 全方位弾を撃ち、倒すとステージクリア（ステージの目標）
        var ring = Barrage("Ring", bullet, new { bar = global::Barrage.BARMODE.ROUND, num = 12, repeat = 1, speed = 4, time = 1 });
        var boss = Kit.Obj("Boss", null, typeof(MeshRenderer));
        Enemy(boss, 2, 20, 1000).target = true;
        var bossSeq = boss.AddComponent<Sequencer>();
        bossSeq.lifeTime = -1;
        Kit.Set(bossSeq, "noteObj", new[] { ring });
        Kit.Rows(bossSeq, "seqLogic", new { seq = Sequencer.SEQMODE.SINGLE, note = 0, time = 2 });
        Kit.Add<RollY>("Turret", boss).rollSpeed = 90;
        Engine.Prefab(boss);

        // ステージ: 雑魚３体を乗せて流れ、終点でボスを出す
        var stage = Kit.Obj("Stage", null, typeof(StageCon));
        stage.transform.position = new Vector3(0, 0, 16);
        Kit.Set(stage.GetComponent<StageCon>(), "targets", 1, "speed", 2, "bossObj", boss, "bossPos", new Vector2(0, 8));
        Zako(stage, -3, -4, aimed);
        Zako(stage, 0, -2, aimed);
        Zako(stage, 3, 0, aimed);
        Engine.Prefab(stage);

        // 逃げられた時のカットイン
        var cutin = Kit.Obj("Cutin", null, typeof(SpriteRenderer), typeof(SpriteAnimeSequencerEx));
        Kit.Set(cutin.GetComponent<SpriteAnimeSequencerEx>(), "spr", Sprites("cutin", 1), "lifeTime", 1,
            "param", new[] { Ex(0.2f), Ex(1), Ex(1), Ex(0.2f) });

        var gm = Manager(0, player, new[] { stage, stage }, explosions, Enums.SCOREKIND.SCORE);
        Kit.Set(gm, "defBombLeft", 3, "bombStyle", Enums.BUTTON.BOMB, "bombKind", Enums.BOMBKIND.BOMB,
            "bombPfb", Engine.Prefab(Kit.Obj("Bomb", null, typeof(SpriteRenderer), typeof(Bomb00))),
            "suicideDamage", true, "_cutinPfb", Engine.Prefab(cutin));
        // CheckItem: [1] がボムのアイテム
        gm.buttonParam = new[]
        {
            Item(Kit.Obj("HawkEye", null, typeof(HawkEye)), Enums.ITEMTYPE.HAWKEYE, 1),
            Item(Kit.Obj("ItemBomb", null, typeof(BombGeneral)), Enums.ITEMTYPE.BOMB, 0),
        };
        return Engine.Prefab(gm.gameObject);
    }

    // 雑魚: ステージと流れてきて、手前で揺れながら降りつつ撃つ。逃げ切ると自機の損害
    static void Zako(GameObject stage, float x, float z, GameObject barrage)
    {
        var e = Kit.Obj("Zako", stage, typeof(MeshRenderer), typeof(MoveSequencer), typeof(DanChecker), typeof(MoveRoll));
        e.transform.localPosition = new Vector3(x, 0, z);
        Kit.Set(e.AddComponent<SuicideReceptor>(), "bomb", true, "kill", true);
        Enemy(e, 1, 3, 100);
        Kit.Rows(e.GetComponent<MoveSequencer>(), "seqLogic",
            new { seq = MoveSequencer.SEQMODE.SWING, pos = new Vector3(2, 0, -8), speed = 0.25f, time = 6 },
            new { seq = MoveSequencer.SEQMODE.SUICIDE });
        Kit.Set(e.GetComponent<DanChecker>(), "barrageObj", barrage, "cycle", 2);
    }

    //*******************************************
    // Game 1: Avoid stg（生存タイム）。撃たない自機、終わりのないステージ
    //*******************************************
    static GameObject Avoid(GameObject aimed, GameObject[] explosions)
    {
        var player = Player(Design(null, 0));

        // 岩（ぶつかると自機は落ちる）、子羊（体当たり）、撃ってくる敵
        var rock = Mover("Rock", typeof(Environ), typeof(RollXYZ));
        Kit.Set(rock.GetComponent<RollXYZ>(), "randomAngle", true, "rollSpeed", new Vector3(30, 60, 0));
        var lamb = Mover("Lamb", typeof(Lamb));
        var shooter = Mover("Shooter", typeof(Lamb), typeof(DanChecker));
        Kit.Set(shooter.GetComponent<DanChecker>(), "barrageObj", aimed, "cycle", 2);

        // 落雷（予告のあと自機に損害。無敵でしのぐ）
        var warning = Kit.Obj("Warning", null, typeof(SpriteRenderer), typeof(SuicideTimer));
        Kit.Set(warning.GetComponent<SuicideTimer>(), "lifeTime", 2);
        var thunder = Kit.Obj("Thunder", null, typeof(SpriteRenderer), typeof(EventIgniter), typeof(SuicideTimer));
        Kit.Set(thunder.GetComponent<EventIgniter>(), "playerDamage", true);
        Kit.Set(thunder.GetComponent<SuicideTimer>(), "lifeTime", 0.5f);

        // 岩の波
        var wave = Kit.Obj("Wave", null, typeof(WaveGene));
        Kit.Rows(wave.GetComponent<WaveGene>(), "noteStyle", new { noteObj = Engine.Prefab(rock), bornPos = new Vector2(0, 16), bornArea = new Vector2(14, 0), speed = 1 });
        Kit.Rows(wave.GetComponent<WaveGene>(), "noteLogic", new { mode = WaveGene.NOTEMODE.GENE, note = new[] { 0 }, repeat = 3, time = 6 });

        var stage = Kit.Obj("Stage", null);
        var waveMan = Kit.Add<WaveMan>("WaveMan", stage);
        Kit.Rows(waveMan, "noteLogic", new { mode = WaveMan.NOTEMODE.GENE, wavePfb = new[] { Engine.Prefab(wave) }, pairPfb = new GameObject[0], repeat = 1, time = 6 });
        var endless = Kit.Add<EndlessGene>("Endless", stage);
        Kit.Rows(endless, "noteStyle", new { noteObj = Engine.Prefab(lamb), bornPos = new Vector2(0, 16), bornArea = new Vector2(14, 0) });
        Kit.Rows(endless, "noteLogic", new { mode = EndlessGene.NOTEMODE.GENE, note = 0, repeat = 2, time = 4 });
        // 10 秒からは撃ってくる敵も
        var endlessEx = Kit.Add<EndlessGeneEx>("EndlessEx", stage);
        Kit.Set(endlessEx, "startSec", 10);
        Kit.Rows(endlessEx, "noteStyle", new { noteObj = Engine.Prefab(shooter), bornPos = new Vector2(0, 16), bornArea = new Vector2(12, 0), speed = 1 });
        Kit.Rows(endlessEx, "noteLogic", new { mode = EndlessGeneEx.NOTEMODE.GENE, note = new[] { 0 }, repeat = 1, time = 4 });
        var storm = Kit.Add<FluctGene>("Storm", stage);
        Kit.Set(storm, "noteObj", new[] { Engine.Prefab(warning), Engine.Prefab(thunder) });
        Kit.Rows(storm, "seqLogic",
            new { seq = FluctGene.SEQMODE.STOP, time = 20, flucTime = 10, flucMode = true },
            new { seq = FluctGene.SEQMODE.SINGLE, note = 0, time = 2 },
            new { seq = FluctGene.SEQMODE.SINGLE, note = 1, time = 1 });
        Engine.Prefab(stage);

        var gm = Manager(1, player, new[] { stage }, explosions, Enums.SCOREKIND.TIME);
        // CheckItem/InitItem: [1] ボム、[2] ハイパーボム
        gm.buttonParam = new[]
        {
            Item(Kit.Obj("Invincible", null, typeof(Invincible)), Enums.ITEMTYPE.INVINCIBLE, 1),
            Item(Kit.Obj("ItemBomb", null, typeof(BombGeneral)), Enums.ITEMTYPE.BOMB, 0),
            Item(Kit.Obj("HyperBomber", null, typeof(HyperBomber)), Enums.ITEMTYPE.HYPERBOMB, 0),
        };
        return Engine.Prefab(gm.gameObject);
    }

    //*******************************************
    // 部品
    //*******************************************

    // ゲームマネージャ（プレハブの根。複製は "GameMan(Clone)" で探される）と星の背景
    static GameMan Manager(int id, GameObject player, GameObject[] stages, GameObject[] explosions, Enums.SCOREKIND scoreKind)
    {
        var gm = Kit.Add<GameMan>("GameMan", null);
        Kit.Set(gm, "titleSpr", Kit.Sprite("title" + id), "playerPfb", player, "stagePfb", stages,
            "explosionPfb", explosions, "seExplosion", new[] { Se("explosion0"), Se("explosion1") },
            "leftKind", Enums.LEFTKIND.LEFT, "scoreKind", scoreKind);

        var star = Kit.Obj("Star", null, typeof(SpriteRenderer));
        Kit.Set(Kit.Add<StarBG>("StarBG", gm.gameObject), "parts", new[] { Engine.Prefab(star) },
            "matWidth", 3, "matHeight", 5, "spacing", 6, "moveHeight", -20);
        return gm;
    }

    // 自機: 当たり判定と自機の印、無敵の色を変える体、噴射の炎
    static GameObject Player(params Player.ShotDesign[] designs)
    {
        var go = Kit.Obj("Player", null, typeof(MeshRenderer), typeof(AudioSource));
        Hit(go, 0.5f);
        go.AddComponent<TouchObj>().kind = TouchObj.HITKIND.PLAYER;
        var player = go.AddComponent<Player>();
        player.shotDesign = designs;
        player.moveArea = new Vector2(7, 12);
        Kit.Set(player, "meshBody", go.GetComponent<MeshRenderer>(), "seShot", Se("shot"));
        var flame = Kit.Obj("Flame", go, typeof(SpriteRenderer), typeof(SpriteAnime));
        Kit.Set(flame.GetComponent<SpriteAnime>(), "spr", Sprites("flame", 2), "autoFlag", true, "totalTime", 0.2f);
        return Engine.Prefab(go);
    }

    // 自機の撃ち方: 角度ごとに一発
    static Player.ShotDesign Design(GameObject bullet, int power, params float[] angles)
    {
        var shots = new Player.ShotParam[angles.Length];
        for (int i = 0; i < angles.Length; i++)
        {
            shots[i] = new Player.ShotParam { obj = bullet, speed = 10, angle = angles[i], offset = new Vector2(0, 1) };
        }
        return new Player.ShotDesign { shot = shots, rapidTime = 0.1f, power = power };
    }

    // 敵の共通部品: 当たり判定、敵の印、状態（HP・得点・赤く光る体）
    static Status Enemy(GameObject e, float radius, int hp, int score)
    {
        Hit(e, radius);
        e.AddComponent<TouchObj>().kind = TouchObj.HITKIND.ENEMY;
        var status = e.AddComponent<Status>();
        status._hp = hp;
        status.myScore = score;
        status._meshRander = e.GetComponent<MeshRenderer>();
        return status;
    }

    // 床の上を流れてくる障害物（WaveGene/EndlessGene が向きと速さを入れる）
    static GameObject Mover(string name, params System.Type[] components)
    {
        var go = Kit.Obj(name, null, components);
        go.AddComponent<MeshRenderer>();
        Hit(go, 1);
        Kit.Set(go.AddComponent<MoveXZ>(), "lifeTime", 15);
        return go;
    }

    // 弾幕: 一回分の撃ち方を持ち、撃ち終わると消える
    static GameObject Barrage(string name, GameObject bullet, object logic)
    {
        var barrage = Kit.Add<Barrage>(name, null);
        barrage.lifeTime = 1;
        Kit.Set(barrage, "ballObj", bullet);
        Kit.Rows(barrage, "barLogic", logic);
        return Engine.Prefab(barrage.gameObject);
    }

    // アイテムボタン（SysButtonEx が画像と残り数を出す）
    static GameMan.ButtonParam Item(GameObject prefab, Enums.ITEMTYPE type, int num)
    {
        return new GameMan.ButtonParam
        {
            typ = Enums.GAMEBUTTONTYPE.ITEM, spr = Kit.Sprite("button_" + type), item = Engine.Prefab(prefab), itemType = type, itemDefNum = num,
        };
    }

    // アイテムのセットアップの一枠（使う/やめるボタン -> OnBuy）
    static GameObject ItemBox()
    {
        var go = Kit.Obj("ItemBox", null, typeof(AudioSource));
        var box = go.AddComponent<GameItemBox>();
        box._iconImage = Kit.Image("Icon", go);
        box._nameText = Kit.Text("Name", go);
        box._dispText = Kit.Text("Disp", go);
        box._priceText = Kit.Text("Price", go);
        box._statusText = Kit.Text("Status", go, "ON").gameObject;
        box._useButton = Kit.Button("Use", go, box.OnBuy, "Use");
        box._iconSprite = Sprites("itemicon", 5);
        box._audio = go.GetComponent<AudioSource>();
        box._se = new[] { Se("on"), Se("off") };
        return Engine.Prefab(go);
    }

    // ボタン（子の Text が要る）に SysButton を付ける
    static Button SysButton(string name, GameObject parent, Enums.BUTTONID id)
    {
        var button = Kit.Button(name, parent, null, name);
        Kit.Set(button.gameObject.AddComponent<SysButton>(), "id", id);
        return button;
    }

    static void AutoText(string name, GameObject parent, UIAutoText.UITEXTKIND kind)
    {
        Kit.Set(Kit.Text(name, parent).gameObject.AddComponent<UIAutoText>(), "kind", kind);
    }

    // トリガーの当たり判定
    static void Hit(GameObject go, float radius)
    {
        var c = go.AddComponent<SphereCollider>();
        c.isTrigger = true;
        c.radius = radius;
    }

    static SpriteAnimeSequencerEx.ExParam Ex(float scaleX)
    {
        return new SpriteAnimeSequencerEx.ExParam { pat = 0, scale = new Vector2(scaleX, 1) };
    }

    static Sprite[] Sprites(string name, int count)
    {
        var sprites = new Sprite[count];
        for (int i = 0; i < count; i++)
        {
            sprites[i] = Kit.Sprite(name + i);
        }
        return sprites;
    }

    static AudioClip Se(string name)
    {
        return new AudioClip { name = name };
    }
}
