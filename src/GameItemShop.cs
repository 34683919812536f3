/*
 * Builds and runs the item shop for the selected game. Start clears UserData.GameItem, fills it
 * for the game id in SystemMan.gameID, and makes one GameItemBox per item. UseBuyItem toggles an
 * item's in-use flag and adds or removes its price from UserData.Coin in memory.
 * OnClose_and_Init_ItemShop saves that coin total, and re-enabling the shop clears every in-use
 * flag.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UserDatas;

public class GameItemShop : MonoBehaviour
{
    [SerializeField]
    GameObject _createPoint;
    [SerializeField]
    GameObject _itemBox;

    public Text _coinText;

    public List<GameObject> _itemList = new List<GameObject>();

    public Text _startbuttonText;

    /// <summary>
    /// Stays false until Start has built the rows. OnEnable runs before Start on the first enable,
    /// so the flag keeps OnEnable from reading items that do not exist yet.
    /// </summary>
    public bool _viewFlag;

    UserData _userData = new UserData();

    void Start()
    {
        _userData.InitStatus();

        //作成するアイテム配列を初期化してからスタート
        UserData.GameItem.Clear();


        UserData.CreateItem((GAMEMODE)SystemMan.gameID);
        _coinText.text = UserData.Coin.ToString("N0");
        _startbuttonText.text = TextLanguage.SHOPBUTTON;

        //アイテム箱作成
        for (int i = 0; i <= UserData.GameItem.Count-1; i++)
        {
            GameObject instance = Instantiate(_itemBox);
            instance.GetComponent<GameItemBox>().SetItemView(i, UserData.GameItem[i].SpriteNo,UserData.GameItem[i].ItemName,UserData.GameItem[i].Disp, UserData.GameItem[i].Price);
            instance.transform.SetParent(_createPoint.transform, false);
            _itemList.Add(instance);
        }

        _viewFlag = true;
    }


    /// <summary>
    /// 有効化されたとき
    /// </summary>
    void OnEnable()
    {
        //フラグがオンならば初期化を起動
        if (_viewFlag)
        {
            // InitStatus runs first, then every in-use flag is cleared; UserData.Coin is not
            // changed in this loop.
            _userData.InitStatus();
            //商品のステータスを確認してフラグがオンならオフに戻す
            for (int i = 0; i <= _itemList.Count-1; i++)
            {
                InitItemFlg(i);
            }
        }
    }
    void Update()
    {
   
        

    }
    /// <summary>
    /// 商品フラグ初期化処理
    /// </summary>
    /// <param name="selectnum"></param>
    public void InitItemFlg(int selectnum)
    {
        var items = UserData.GameItem[selectnum];
        if (items.UseFlg)
        {
            items.UseFlg = false;
            UserData.GameItem[selectnum] = items;
        }
    }

    /// <summary>
    /// ボタンが押されたときのフラグ切り替え処理
    /// </summary>
    ///<param name="selectnum"></param>
    public void UseBuyItem(int selectnum)
    {
        var items = UserData.GameItem[selectnum];

        //もしフラグがオフだったら実行
        if (items.UseFlg == false)
        {
            // Example: price 300 with 1000 coins leaves 700, and pressing again gives 1000 back.
            // Only OnClose_and_Init_ItemShop saves the total.
            items.UseFlg = true;
            UserData.GameItem[selectnum] = items;
            UserData.Coin -= items.Price;
            

        }
        //フラグがオンだったら実行
        else
        {
            items.UseFlg = false;
            UserData.GameItem[selectnum] = items;

            UserData.Coin += items.Price;
        }

        _coinText.text = UserData.Coin.ToString("N0");

    }

    /// <summary>
    /// アイテムショップをオンにする
    /// </summary>
    public void OnOpenItemShop()
    {
        gameObject.SetActive(true);
    }

    /// <summary>
    /// アイテムショップをオフにする
    /// </summary>
    public void OnCloseItemShop()
    {
        gameObject.SetActive(false);
    }

    /// <summary>
    /// 閉じた時にステータスを変更する
    /// </summary>
    public void OnClose_and_Init_ItemShop()
    {
        gameObject.SetActive(false);
        // Saves the in-memory coin total, with any active item prices already removed, then
        // reloads status.
        UserData.SetCoin(UserData.Coin);
        _userData.InitStatus();

    }



}
