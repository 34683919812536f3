/*
 * Holds the user-facing UI text as public static fields and fills them for one language at a time.
 * LanguageTextList reads the language code that UserData.InitStatus stored in UserData.MyLanguage
 * and assigns that language's strings, falling back to English for any other value. Other code
 * reads the fields directly; for example, UserData.CreateItem copies the item names and
 * descriptions. So LanguageTextList has to run after InitStatus and before those reads, and until
 * then the fields hold null.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Derives from MonoBehaviour, yet every member is static, so the strings are read and refreshed
/// without any instance of this component being present in a scene.
/// </summary>
public class TextLanguage : MonoBehaviour
{
    //ほーむ
    public static string YES, NOTCOINS, BUY, BUCK, OPTITLE, SHOPTITLE, SHOPBUTTON,BUYFLG, COINSHOPTITLE, COINSHOPRESTORE, COINSHOPFREE, 
                        ONCOINSHOP ,ONITEMSHOP, COINSHOPRES,UNRELEASED,NONSCORE, ADINFO;
   //ツールチップ
   public static string LIFE,BULLEETUP,BOM,HYPERBOM,INVINCIBLE,LIFEDISCRIPTION,BULLEETUPDISCRIPTION,BOMDISCRIPTION,HYPERBOMDISCRIPTION,INVINCIBLEDISCRIPTION;
   
   //レビュー催促ポップアップ
   public static string REVIEWINFO, NOREVIEW, YESWREVIEW;
    //そうさ
    public static string ONESHOTSTG,AVOIDSTG,HIGHSPEEDSTG,ONESHOTSTGDISCRIPTION,AVOIDSTGDISCRIPTION,HIGHSPEEDSTGDISCRIPTION, ONESHOTSTGMISSION,AVOIDSTGMISSION,HIGHSPEEDSTGMISSION;
    //メール、ツイッター用
    public static string SHAREPR;

    private static Dictionary<string, int> bs;

    /// <summary>
    /// Can be called again to switch language: it reassigns the strings for the current MyLanguage
    /// value, but ITEMS values already built by CreateItem keep the string references they were
    /// given and so keep the old language.
    /// </summary>
    public static void LanguageTextList()
    {
        // MyLanguage is static and is set by InitStatus; if InitStatus has not run yet it is still
        // null, and a null string in this switch matches no case and lands in default, giving
        // English.
        string userLanguage = UserDatas.UserData.MyLanguage;


        // Cases compare exact, case-sensitive codes, which are the Language enum names produced by
        // ToString in InitStatus; a stored value such as "JP" or "ja" matches nothing and gets the
        // default English text.
        switch (userLanguage)
        {
            // Japanese. Every case fills the same group of fields, so a new field needs an
            // assignment in each case, including default, or that language leaves it null or
            // holding whatever an earlier call set.
            case "jp":
                YES = "はい";
                NOTCOINS = "コイン不足";
                BUY = "買う";
                BUCK = "戻る";

                // OPTITLE, SHOPTITLE and SHOPBUTTON are single-line labels; unlike COINSHOPRES and
                // the mission strings, they contain no newline.
                OPTITLE = "オプション";
                SHOPTITLE = "アイテムセットアップ";
                SHOPBUTTON = "スタート";

                // COINSHOPTITLE and ONCOINSHOP hold the same text in this case and in every other
                // one, but they are separate fields, so changing one does not change the other.
                COINSHOPTITLE = "コインショップ";
                COINSHOPRESTORE = "リストア";

                COINSHOPFREE = "無料";
                ONITEMSHOP = "アイテムショップ";
                ONCOINSHOP = "コインショップ";

                // Starts with a newline, so when it is joined after other text it appears on the
                // next line; every language keeps this leading \n.
                COINSHOPRES = "\nコイン購入しました";
                UNRELEASED = "未発売";

                // BUYFLG is the label for an item already bought, kept apart from BUY, which is
                // the action label.
                BUYFLG = "購入済み";

                // Item names; UserData.CreateItem copies LIFE, BOM, BULLEETUP, HYPERBOM and
                // INVINCIBLE into ITEMS entries, so changing these texts after the items exist
                // does not affect those entries.
                LIFE = "自機数アップ";
                BULLEETUP = "弾の威力アップ";
                BOM = "ボム";
                HYPERBOM = "ハイパーボム";
                INVINCIBLE = "無敵";

                // Descriptions paired one-to-one with the five item names above; CreateItem passes
                // each one alongside its name, for example LIFE with LIFEDISCRIPTION.
                LIFEDISCRIPTION = "自機数が+3される";
                BULLEETUPDISCRIPTION = "弾の威力が上がる";
                BOMDISCRIPTION = "敵と弾を一瞬で消し去る";
                HYPERBOMDISCRIPTION = "敵・弾・障害物を全て消し去る";
                INVINCIBLEDISCRIPTION = "一定時間無敵になる";

                NONSCORE = "スコアなし";

                // REVIEWINFO is the review request message; NOREVIEW and YESWREVIEW are the labels
                // of its two buttons.
                REVIEWINFO = "遊んでいただきありがとうございます！楽しんでもらえたのであれば、★5のレビューをおねがいします。";
                NOREVIEW = "後で";
                YESWREVIEW = "レビューする";
                // The three game-mode titles are the same English text in every case, so only
                // their descriptions and missions are translated.
                ONESHOTSTG = "WipeOut stg";
                AVOIDSTG = "Avoid stg";
                HIGHSPEEDSTG = "HighSpeed stg";

                // Per-mode descriptions, one for each of the three titles above and in the same
                // order: ONESHOTSTG, AVOIDSTG, HIGHSPEEDSTG.
                ONESHOTSTGDISCRIPTION = "次々に現れる敵を全て倒せ！";
                AVOIDSTGDISCRIPTION = "敵の攻撃や障害物をずっと避け続けろ！";
                HIGHSPEEDSTGDISCRIPTION = "高速で移動する自機を操作し生き残れ！";
                // ADINFO and SHAREPR are standalone messages, the reward-video prompt and the
                // sharing text, and do not depend on any other field.
                ADINFO = "動画をみてコインをゲット！";
                SHAREPR = "シューティングゲームのワールドランキングに挑戦しよう！";

                // Each mission string has a fixed header line, "- Mission -" or its translation,
                // then a newline and the goal, so it renders as two lines.
                ONESHOTSTGMISSION = "- Mission -\n一体も敵を逃がすな！";
                AVOIDSTGMISSION = "- Mission -\n全てのものを避けろ！";
                // Each case ends in break because C# forbids falling through into the next case.
                break;
            // English; default below assigns the same English strings, so en and any unmatched
            // code show identical text.
            case "en":
                YES = "Yes";
                NOTCOINS = "Lack of coins";
                BUY = "Buy";
                BUCK = "Back";

                OPTITLE = "Option";
                SHOPTITLE = "Item setup";
                SHOPBUTTON = "Start";

                COINSHOPTITLE = "Coin shop";
                COINSHOPRESTORE = "Restore";

                ONITEMSHOP = "Item shop";
                ONCOINSHOP = "Coin shop";
                COINSHOPFREE = "Free";

                COINSHOPRES = "\ncoins bought";
                UNRELEASED = "Unreleased";

                BUYFLG = "Purchased";

                LIFE = "Machines num up";
                BULLEETUP = "Bullets power up";
                BOM = "Bomb";
                HYPERBOM = "Hyper Bomb";
                INVINCIBLE = "Invincible";

                LIFEDISCRIPTION = "Add 3 machines";
                BULLEETUPDISCRIPTION = "Make enemies easier to defeat";
                BOMDISCRIPTION = "Instantly erase enemies and bullets";
                HYPERBOMDISCRIPTION = "Erase all enemies, bullets and obstacles";
                INVINCIBLEDISCRIPTION = "Become invincible for a certain period of time";

                NONSCORE = "No score";

                REVIEWINFO = "Thank you for playing! If you enjoyed, please make a review of ★ 5.";
                NOREVIEW = "Later";
                YESWREVIEW = "To review";
                ONESHOTSTG = "WipeOut stg";
                AVOIDSTG = "Avoid stg";
                HIGHSPEEDSTG = "HighSpeed stg";

                ONESHOTSTGDISCRIPTION = "Defeat all the enemies that appear one after another!";
                AVOIDSTGDISCRIPTION = "Avoid enemy attacks and obstacles all the time!";
                HIGHSPEEDSTGDISCRIPTION = "Manipulate the moving your machine at high speed and survive!";
                ADINFO = "Watch a video and get a coin!";
                SHAREPR = "Let's challenge the world ranking of shooting game!";

                ONESHOTSTGMISSION = "- Mission -\nDo not let an enemy escape!";
                AVOIDSTGMISSION = "- Mission -\nAvoid all things!";
                break;
            // Simplified Chinese, chosen when InitStatus finds SystemLanguage.ChineseSimplified
            // with no saved code, or when the saved code is zhcn.
            case "zhcn":
                YES = "是的";
                NOTCOINS = "缺钱";
                BUY = "买";
                BUCK = "回报";

                OPTITLE = "选项";
                SHOPTITLE = "项目设置";
                SHOPBUTTON = "开始";

                COINSHOPTITLE = "硬币店";
                COINSHOPRESTORE = "恢复";

                ONITEMSHOP = "项目店";
                ONCOINSHOP = "硬币店";
                COINSHOPFREE = "免费";

                COINSHOPRES = "\n个硬币买了";
                UNRELEASED = "尚未发布";

                BUYFLG = "购买";

                LIFE = "机器数量增加";
                BULLEETUP = "子弹加电";
                BOM = "炸弹";
                HYPERBOM = "超炸弹";
                INVINCIBLE = "不可战胜的";

                LIFEDISCRIPTION = "添加3台机器";
                BULLEETUPDISCRIPTION = "提高子弹的力量";
                BOMDISCRIPTION = "立即消灭敌人和子弹";
                HYPERBOMDISCRIPTION = "擦除所有敌人，子弹和障碍物";
                INVINCIBLEDISCRIPTION = "在一段时间内变得无敌";

                NONSCORE = "没有分数";

                REVIEWINFO = "谢谢你玩！ 如果你喜欢它，请检讨★5";
                NOREVIEW = "后来";
                YESWREVIEW = "审查";
                ONESHOTSTG = "WipeOut stg";
                AVOIDSTG = "Avoid stg";
                HIGHSPEEDSTG = "HighSpeed stg";

                ONESHOTSTGDISCRIPTION = "击败一个接一个出现的所有敌人！";
                AVOIDSTGDISCRIPTION = "始终避免敌人的攻击和障碍！";
                HIGHSPEEDSTGDISCRIPTION = "操纵高速移动机器并存活！";
                ADINFO = "观看视频并获得一枚硬币！";
                SHAREPR = "让我们挑战射击游戏的世界排名！";

                ONESHOTSTGMISSION = "- 使命 -\n不要让敌人逃脱！";
                AVOIDSTGMISSION = "- 使命 -\n避免一切！";
                break;
            // Traditional Chinese; mirrors the zhcn case field for field, with traditional-script
            // text.
            case "zhtw":
                YES = "是的";
                NOTCOINS = "缺錢";
                BUY = "買";
                BUCK = "回報";

                OPTITLE = "選項";
                SHOPTITLE = "項目設置";
                SHOPBUTTON = "開始";

                COINSHOPTITLE = "硬幣店";
                COINSHOPRESTORE = "恢復";

                ONITEMSHOP = "項目店";
                ONCOINSHOP = "硬幣店";

                COINSHOPFREE = "免費";

                COINSHOPRES = "\n個硬幣買了";
                UNRELEASED = "尚未發布";

                BUYFLG = "購買";

                LIFE = "機器數量增加";
                BULLEETUP = "子彈加電";
                BOM = "炸彈";
                HYPERBOM = "超炸彈";
                INVINCIBLE = "不可戰勝的";

                LIFEDISCRIPTION = "添加3台機器";
                BULLEETUPDISCRIPTION = "提高子弹的力量";
                BOMDISCRIPTION = "立即消滅敵人和子彈";
                HYPERBOMDISCRIPTION = "擦除所有敵人，子彈和障礙物";
                INVINCIBLEDISCRIPTION = "在一段時間內變得無敵";

                NONSCORE = "沒有分數";

                REVIEWINFO = "謝謝你玩！如果你喜歡它，請檢討★5";
                NOREVIEW = "後來";
                YESWREVIEW = "審查";
                ONESHOTSTG = "WipeOut stg";
                AVOIDSTG = "Avoid stg";
                HIGHSPEEDSTG = "HighSpeed stg";

                ONESHOTSTGDISCRIPTION = "擊敗一個接一個出現的所有敵人！";
                AVOIDSTGDISCRIPTION = "始終避免敵人的攻擊和障礙！";
                HIGHSPEEDSTGDISCRIPTION = "操縱高速移動機器並存活！";
                ADINFO = "觀看視頻並獲得一枚硬幣！";
                SHAREPR = "讓我們挑戰射擊遊戲的世界排名！";

                ONESHOTSTGMISSION = "- 使命 -\n不要讓敵人逃脫！";
                AVOIDSTGMISSION = "- 使命 -\n避免一切！";

                break;
            // Korean, reached from SystemLanguage.Korean with nothing saved, or from a saved ko
            // code.
            case "ko":
                YES = "예";
                NOTCOINS = "동전 부족";
                BUY = "구매";
                BUCK = "돌아 가기";

                OPTITLE = "옵션";
                SHOPTITLE = "아이템 설정";
                SHOPBUTTON = "스타트";

                COINSHOPTITLE = "코인 샵";
                COINSHOPRESTORE = "복원";

                ONITEMSHOP = "아이템 샵";
                COINSHOPFREE = "무료";
                ONCOINSHOP = "코인 샵";

                COINSHOPRES = "\n코인 구입했습니다";
                UNRELEASED = "미발매";

                BUYFLG = "구입 한";

                LIFE = "기계 수 업";
                BULLEETUP = "총알의 위력 업";
                BOM = "폭탄";
                HYPERBOM = "하이퍼 폭탄";
                INVINCIBLE = "무적";

                LIFEDISCRIPTION = "3 대의 기계 추가";
                BULLEETUPDISCRIPTION = "총알의 위력이 오른다";
                BOMDISCRIPTION = "적과 총알을 즉시 지우기";
                HYPERBOMDISCRIPTION = "모든 적, 총알 및 장애물 지우기";
                INVINCIBLEDISCRIPTION = "일정 시간 무적이되는";

                NONSCORE = "점수 없음";

                REVIEWINFO = "놀아 주셔서 감사합니다! 즐겨 줄 수 있었던 경우 ★ 5 리뷰를 부탁합니다.";
                NOREVIEW = "나중에";
                YESWREVIEW = "리뷰하기";
                ONESHOTSTG = "WipeOut stg";
                AVOIDSTG = "Avoid stg";
                HIGHSPEEDSTG = "HighSpeed stg";

                ONESHOTSTGDISCRIPTION = "차례 차례로 나타나는 적을 모두 쓰러 뜨려 라!";
                AVOIDSTGDISCRIPTION = "적의 공격이나 장애물을 피하고 계속해!";
                HIGHSPEEDSTGDISCRIPTION = "빠른 속도로 움직이는 기계를 조작하고 생존하십시오!";
                ADINFO = "동영상을보고 동전을 얻을!";
                SHAREPR = "슈팅 게임의 세계 랭킹에 도전하자!";

                ONESHOTSTGMISSION = "- 미션 -\n한 마리도 적을 놓치지 마라 !";
                AVOIDSTGMISSION = "- 미션 -\n모든 것을 피해 라！";
                break;
            // French, reached from SystemLanguage.French with nothing saved, or from a saved fr
            // code.
            case "fr":
                YES = "Oui";
                NOTCOINS = "No coins";
                BUY = "Achat";
                BUCK = "Retour";

                OPTITLE = "Option";
                SHOPTITLE = "Configuration des items";
                SHOPBUTTON = "Start";

                COINSHOPTITLE = "Magasin de coins";
                COINSHOPRESTORE = "Restaurer";

                ONITEMSHOP = "Magasin d’items";
                ONCOINSHOP = "Magasin de coins";
                COINSHOPFREE = "Gratuit";

                COINSHOPRES = "\nCoins acheté";
                UNRELEASED = "Non publié";

                BUYFLG = "Acheté";

                LIFE = "Augmenter le nombre de machine";
                BULLEETUP = "Améliorer la puissance des balles";
                BOM = "Bomb";
                HYPERBOM = "Hyper Bomb";
                INVINCIBLE = "Invincible";

                LIFEDISCRIPTION = "Nombre de machines +3";
                BULLEETUPDISCRIPTION = "La puissance de la balles augmente";
                BOMDISCRIPTION = "Efface instantanément les ennemis et les balles";
                HYPERBOMDISCRIPTION = "Effacer tous les ennemis, les balles et les obstacles";
                INVINCIBLEDISCRIPTION = "Devenir invincible pendant un certain temps";

                NONSCORE = "Aucun score";

                REVIEWINFO = "Merci d'avoir joué! Si vous avez apprécié, s'il vous plaît faire une critique de ★ 5.";
                NOREVIEW = "Plus tard";
                YESWREVIEW = "Noter le jeu";
                ONESHOTSTG = "WipeOut stg";
                AVOIDSTG = "Avoid stg";
                HIGHSPEEDSTG = "HighSpeed stg";

                ONESHOTSTGDISCRIPTION = "Vaincre tous les ennemis qui apparaissent les uns après les autres !";
                AVOIDSTGDISCRIPTION = "Eviter les attaques de l'ennemi et les obstructions !";
                HIGHSPEEDSTGDISCRIPTION = "Utilisez et déplacez les aéronefs survivants se déplacant à très grande vitesse !";
                ADINFO = "Regardez une vidéo et obtenez une pièce!";
                SHAREPR = "Défions le classement mondial du jeu de tir!";

                ONESHOTSTGMISSION = "- Mission -\nNe laissez pas un ennemi s'échapper!";
                AVOIDSTGMISSION = "- Mission -\nEvitez tout !";
                break;
            // Spanish, reached from SystemLanguage.Spanish with nothing saved, or from a saved es
            // code.
            case "es":
                YES = "Si";
                NOTCOINS = "Escasez de monedas";
                BUY = "Para comprar";
                BUCK = "De vuelta";

                OPTITLE = "Opcion";
                SHOPTITLE = "Configuración de items";
                SHOPBUTTON = "Empezar";

                COINSHOPTITLE = "Tienda de monedas";
                COINSHOPRESTORE = "Restaurar";

                ONITEMSHOP = "Tienda de articulos";
                ONCOINSHOP = "Tienda de monedas";

                // Assignment order inside a case does not matter, because each line sets one
                // independent field; here COINSHOPFREE comes after COINSHOPRES, unlike in the jp
                // case.
                COINSHOPRES = "\nmonedas compró";
                COINSHOPFREE = "Gratis";
                UNRELEASED = "Aún no lanzado";

                BUYFLG = "Comprado";

                LIFE = "Aumento del número de máquina";
                BULLEETUP = "Aumentar la potencia de bala";
                BOM = "Bomba";
                HYPERBOM = "Hiper Bomba";
                INVINCIBLE = "Invincible";

                LIFEDISCRIPTION = "Añadir 3 máquinas";
                BULLEETUPDISCRIPTION = "El poder de la bala aumenta.";
                BOMDISCRIPTION = "Borra instantáneamente enemigos y balas.";
                HYPERBOMDISCRIPTION = "Borrar todos los enemigos, balas y obstáculos.";
                INVINCIBLEDISCRIPTION = "Ser invencible por un cierto período de tiempo";

                NONSCORE = "Sin puntaje";

                REVIEWINFO = "¡Gracias por jugar! Si disfrutaste, por favor haz una revisión de ★ 5.";
                NOREVIEW = "Despues";
                YESWREVIEW = "Para revisar";
                ONESHOTSTG = "WipeOut stg";
                AVOIDSTG = "Avoid stg";
                HIGHSPEEDSTG = "HighSpeed stg";
                ONESHOTSTGDISCRIPTION = "¡Derrota a todos los enemigos que aparecen uno tras otro!";
                AVOIDSTGDISCRIPTION = "¡Evita los ataques enemigos y los obstáculos todo el tiempo!";
                HIGHSPEEDSTGDISCRIPTION = "¡Opere su propia máquina que se mueve a alta velocidad y sobreviva!";
                ADINFO = "Mira un video y consigue una moneda!";
                SHAREPR = "Vamos a desafiar el ranking mundial de juego de disparos!";

                ONESHOTSTGMISSION = "- Misión -\n¡No dejes escapar a un enemigo!";
                AVOIDSTGMISSION = "- Misión -\n¡Evita todas las cosas!";
                break;
            // German, reached from SystemLanguage.German with nothing saved, or from a saved de
            // code.
            case "de":
                YES = "Ja";
                NOTCOINS = "No coins";
                BUY = "Zu kaufen";
                BUCK = "Zurück";

                OPTITLE = "Option";
                SHOPTITLE = "Konfiguration der Items";
                SHOPBUTTON = "Start";

                COINSHOPTITLE = "Coins Shop";
                COINSHOPRESTORE = "Wiederherstellen";

                ONITEMSHOP = "Items Shop";
                ONCOINSHOP = "Coins Shop";

                COINSHOPRES = "\nCoins gekauft";
                COINSHOPFREE = "Kostenlos";
                UNRELEASED = "Nicht veröffentlicht";

                BUYFLG = "Gekauft";

                LIFE = "Erhöhen Sie die Anzahl der Maschinen";
                BULLEETUP = "Verbessere die Kraft der Bälle";
                BOM = "Bomb";
                HYPERBOM = "Hyper Bomb";
                INVINCIBLE = "Unbesiegbar";

                LIFEDISCRIPTION = "Fügen Sie 3 Maschinen hinzu";
                BULLEETUPDISCRIPTION = "Die Kraft der Kugel nimmt zu";
                BOMDISCRIPTION = "Löschen Sie sofort Feinde und Kugeln";
                HYPERBOMDISCRIPTION = "Löschen Sie alle Feinde, Kugeln und Hindernisse";
                INVINCIBLEDISCRIPTION = "Werden Sie für eine bestimmte Zeit unbesiegbar";

                NONSCORE = "Keine Punktzahl";

                REVIEWINFO = "Danke fürs Spielen! Wenn es Ihnen gefallen hat, machen Sie bitte eine Bewertung zu ★ 5.";
                NOREVIEW = "Später";
                YESWREVIEW = "Zu überprüfen";
                ONESHOTSTG = "WipeOut stg";
                AVOIDSTG = "Avoid stg";
                HIGHSPEEDSTG = "HighSpeed stg";
                ONESHOTSTGDISCRIPTION = "Besiege alle Feinde, die nacheinander erscheinen!";
                AVOIDSTGDISCRIPTION = "Vermeiden Sie feindliche Angriffe und Hindernisse!";
                HIGHSPEEDSTGDISCRIPTION = "Verwenden und bewegen Sie das überlebende Flugzeug mit sehr hoher Geschwindigkeit!";
                ADINFO = "Sehen Sie sich ein Video an und erhalten Sie eine Münze!";
                SHAREPR = "Fordern wir die Weltrangliste des Schießspiels heraus!";

                ONESHOTSTGMISSION = "- Mission -\n¡Lass keinen Feind entkommen!";
                AVOIDSTGMISSION = "- Mission -\nVermeide alles!";
                break;
            // Any other code, including null, gets English text; this also covers any code that
            // has no case of its own here.
            default:
                YES = "Yes";
                NOTCOINS = "Lack of coins";
                BUY = "Buy";
                BUCK = "Back";

                OPTITLE = "Option";
                SHOPTITLE = "Item setup";
                SHOPBUTTON = "Start";

                COINSHOPTITLE = "Coin shop";
                COINSHOPRESTORE = "Restore";

                ONITEMSHOP = "Item shop";
                ONCOINSHOP = "Coin shop";
                COINSHOPFREE = "Free";

                COINSHOPRES = "\ncoins bought";
                UNRELEASED = "Unreleased";

                BUYFLG = "Purchased";

                LIFE = "Machines num up";
                BULLEETUP = "Bullets power up";
                BOM = "Bomb";
                HYPERBOM = "Hyper Bomb";
                INVINCIBLE = "Invincible";

                LIFEDISCRIPTION = "Add 3 machines";
                BULLEETUPDISCRIPTION = "Make enemies easier to defeat";
                BOMDISCRIPTION = "Instantly erase enemies and bullets";
                HYPERBOMDISCRIPTION = "Erase all enemies, bullets and obstacles";
                INVINCIBLEDISCRIPTION = "Become invincible for a certain period of time";

                NONSCORE = "No score";

                REVIEWINFO = "Thank you for playing! If you enjoyed, please make a review of ★ 5.";
                NOREVIEW = "Later";
                YESWREVIEW = "To review";
                ONESHOTSTG = "WipeOut stg";
                AVOIDSTG = "Avoid stg";
                HIGHSPEEDSTG = "HighSpeed stg";

                ONESHOTSTGDISCRIPTION = "Defeat all the enemies that appear one after another!";
                AVOIDSTGDISCRIPTION = "Avoid enemy attacks and obstacles all the time!";
                HIGHSPEEDSTGDISCRIPTION = "Manipulate the moving your machine at high speed and survive!";
                ADINFO = "Watch a video and get a coin!";
                SHAREPR = "Let's challenge the world ranking of shooting game!";

                ONESHOTSTGMISSION = "- Mission -\nDo not let an enemy escape!";
                AVOIDSTGMISSION = "- Mission -\nAvoid all things!";
                // After this last break, every field the chosen case assigned holds that
                // language's text until the next call.
                break;
        }

    }
}
