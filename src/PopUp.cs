/*
 * Shows the popup for a chosen game. onPopUp fills it and picks Buy, Not Enough Coins or Start
 * from the owned flag and the coin total. GoGame either buys the game or, for owned games, asks
 * GameCenterMgr to load it. ClosePopUp only plays the close animation, and DeletePop hides the
 * popup and resets the image colour.
 */
using UnityEngine;
using UnityEngine.UI;
using UserDatas;
using RankingAPI;

public class PopUp : MonoBehaviour
{
    [SerializeField]
    GameCenterMgr _mgr;

    public Image _lockImage;
    public Text _titleT;
    public Text _buttonText;
    public int _id;
    public int _getFlg;
    int _buyCoin;
    public Button _gameButton;
    public Text _notText;
    public Image _gameImage;
    public Animation _anim;



    void Start()
    {

    }


    void Update()
    {
   
}

    /// <summary>
    /// ゲームステータスを受け取ってテキストへ表示
    /// </summary>
    /// <param name="id"></param>
    /// <param name="name"></param>
    /// <param name="disp"></param>
    /// <param name="getFlg"></param>
    /// <param name="buyCoin"></param>
    public void onPopUp(int id, string name, string disp,int getFlg,int buyCoin)
    {
        gameObject.SetActive(true);
        _titleT.text = name;
        _id = id;
        _getFlg = getFlg;
        _buyCoin = buyCoin;

        // Same id-based sprite path as GameHousing.
        _gameImage.sprite = Resources.Load<Sprite>("Prefabs/" + _id);
        //もし画像がnullだったら
        if (_gameImage.sprite == null)
        {
            // A missing sprite stays black only for owned games; the locked branch below
            // overwrites the colour with gray.
            _gameImage.color = Color.black;
        }
        //もしゲームに登録されていなかったら実行
        if (_getFlg != 1 && _id != 0 )
        {
            _gameButton.interactable = false;
            _notText.text = _buyCoin.ToString("N0");
            _buttonText.text = TextLanguage.NOTCOINS;
            _gameImage.color = new Color(0.2830189f, 0.2830189f, 0.2830189f);

            // Example: price 100000 with 120000 coins shows BUY and enables the button. With 50000
            // coins the button stays disabled under the NOTCOINS label.
            if (_buyCoin <= UserData.Coin)
            {
                _buttonText.text = TextLanguage.BUY;
                _gameButton.interactable = true;
                _lockImage.gameObject.SetActive(true);
                _gameImage.color = new Color(0.2830189f, 0.2830189f, 0.2830189f);
            }
            else if(_buyCoin > UserData.Coin)
            {
                _lockImage.gameObject.SetActive(true);
            }

        }
        else
        {
            //ゲームスタート
            _buttonText.text = "START";
            _notText.text = TextLanguage.BUYFLG;
            _notText.color = Color.red;
            _lockImage.gameObject.SetActive(false);
            _gameButton.interactable = true;

        }
    }

    /// <summary>
    /// ポップアップを閉じる
    /// </summary>
    public void ClosePopUp()
    { 
        _anim.Play("PopClose");

    }

    /// <summary>
    /// ポップアップオブジェクトを削除する
    /// </summary>
    public void DeletePop()
    {
        gameObject.SetActive(false);
        _gameImage.color = Color.white;
    }

    /// <summary>
    /// ゲームへ行く
    /// </summary>
    public void GoGame()
    {
        // Same test as onPopUp, so the button acts as Buy for unowned games and Start for owned
        // ones.
        if (_getFlg != 1 && _id != 0)
        {
            gameObject.SetActive(false);
            if (_buyCoin <= UserData.Coin)
            {
          
                // The flag is saved and read back into the tile. The tile's OnGame then passes 1,
                // and GameCenterMgr.StatusUpdate hides its lock on the next frame.
                EncryptedPlayerPrefs.SaveInt("GetFlag" + _id, 1);
                //ゲットフラグをプレイヤープレフに登録
                GameCenterMgr._gameList[_id].GetComponent<GameHousing>()._getFlg = EncryptedPlayerPrefs.LoadInt("GetFlag" + _id, 1);
                
                // Uses plain ToString for the label; GameCenterMgr.Update rewrites it in "N0" form
                // on frames when the store is closed.
                UserData.Coin -= _buyCoin;

                _mgr._coinText.text = UserData.Coin.ToString() ;
                // Saves the coins straight away. The popup is already hidden, so the player
                // reopens the tile to start the game; with too few coins it simply closes.
                UserData.SetCoin(UserData.Coin);
                GameCenterMgr._gameList[_id].GetComponent<GameHousing>()._gameImage.color = Color.white;

            }
   
        }
        else
        {
            // An owned game goes to the loading screen, which stores the id in SystemMan.gameID.
            _mgr.OnLoading(_id);
        }
    }


}
