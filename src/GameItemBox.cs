/*
 * Shows one shop item row. SetItemView fills its texts, icon and price, and greys it out when the
 * player lacks coins. Update re-checks affordability every frame against the coin total taken at
 * Start. OnBuy toggles the item on or off through GameItemShop.UseBuyItem, which moves the coins,
 * and sets the button colour, status text and sound to match.
 */
using UnityEngine;
using UnityEngine.UI;
using UserDatas;



//アイテムのステータスを組み込んだクラス
public class GameItemBox : MonoBehaviour
{
    public Text _nameText;
    public Text _dispText;
    public Text _priceText;

    /// <summary>
    /// Index into UserData.GameItem; it is set by SetItemView before Update reads it.
    /// </summary>
    public int _selectnum;

    int _price;
    GameObject _storeObj;
    GameItemShop _gameShopMgr;
    public Button _useButton;
    public Image _iconImage;

    public Sprite[] _iconSprite;
    bool _onFlg;

    public GameObject _statusText;

    public AudioSource _audio;
    public AudioClip[] _se;

    /// <summary>
    /// Coin total captured once at Start. Update only changes rows whose price was affordable with
    /// this total, so a row that was unaffordable when the shop opened stays as SetItemView left
    /// it.
    /// </summary>
    int _stacCoin;

    void Start()
    {
        // Needs an object tagged "ItemShop" that carries GameItemShop.
        _storeObj = GameObject.FindGameObjectWithTag("ItemShop");
        _gameShopMgr = _storeObj.GetComponent<GameItemShop>();
        _statusText.gameObject.SetActive(false);

        //コインのストック
        _stacCoin = UserData.Coin;
    }

    void Update()
    {
        //もしコインがアイテムの値段よりも少なかったら
        if (UserData.Coin < UserData.GameItem[_selectnum].Price)
        {
            //コインのストックが値段を上回った時に何もしないように設定
            if(_stacCoin >= UserData.GameItem[_selectnum].Price)
            {

                //フラグがオフでない場合にボタンとテキストの処理を実行
                if (UserData.GameItem[_selectnum].UseFlg == false)
                {
                    // Skipped while the item is in use, so its button stays clickable for
                    // cancelling. Example: price 500, 800 coins at Start; buying another item that
                    // drops coins to 300 greys out this row.
                    _priceText.text = "NotCoin\n" + _price.ToString();
                    _priceText.color = Color.gray;
                    _useButton.interactable = false;
                }
            }
   
        }
        //もしプレイヤーのコインが値段を上回っていたら
        else
        {
            //フラグがオフならば実行
            if (UserData.GameItem[_selectnum].UseFlg == false)
            {
                //コインのストックが値段を下回った時に何もしないように設定
                if (_stacCoin >= UserData.GameItem[_selectnum].Price)
                {
                    // Re-enables the row once spending on other items is cancelled and coins are
                    // back at or above the price.
                    _useButton.interactable = true;
                    _priceText.text = _price.ToString();
                    

                    //テキストを隠す
                    _statusText.gameObject.SetActive(false);
                    //使用不可テキストを復活
                    _useButton.interactable = true;
                    _useButton.image.color = Color.white;
                    _priceText.color = Color.white;
                }
            }
         

        }
     
    }

    /// <summary>
    /// ネーム、ディスクリプション、プライス、セレクトナンバー入力
    /// </summary>
    /// <param name="name"></param>
    /// <param name="disp"></param>
    /// <param name="price"></param>
    /// <param name="selectnum"></param>
    public void SetItemView(int selectnum,int spriteNo, string name, string disp, int price)
    {
        // Same best-fit rule as GameHousing: French, German and Spanish texts shrink to fit.
        if(UserData.MyLanguage == Language.fr.ToString() || UserData.MyLanguage == Language.de.ToString() || UserData.MyLanguage == Language.es.ToString())
        {
            _dispText.resizeTextForBestFit = true;
            _nameText.resizeTextForBestFit = true;
        }
        else
        {
            _dispText.resizeTextForBestFit = false;
            _nameText.resizeTextForBestFit = false;
        }

        _nameText.text = name;
        _dispText.text = disp;
        _priceText.text = price.ToString();
        _selectnum = selectnum;
        // spriteNo must be a valid index into _iconSprite.
        _iconImage.sprite = _iconSprite[spriteNo]; 
        _price = price;

        //コインが足りなければ使用不可にする
        if (UserData.GameItem[selectnum].Price > UserData.Coin)
        {
            _useButton.interactable = false;
            _priceText.color = Color.gray;
            _priceText.text = "NotCoin\n" + _price.ToString();
        }
    }


    /// <summary>
    /// ボタンを押したら使うか使わないかスイッチする
    /// </summary>
    public void OnBuy()
    {
        // Both branches call UseBuyItem, which flips the flag and moves the coins. Here the button
        // greys while the item is active and plays _se[0]; cancelling restores white and plays
        // _se[1].
        if (UserData.GameItem[_selectnum].UseFlg == false)
        {
            _gameShopMgr.UseBuyItem(_selectnum);
            _statusText.gameObject.SetActive(true);
            _useButton.image.color = Color.gray;
            _audio.PlayOneShot(_se[0]);
        }
        else
        {
            _gameShopMgr.UseBuyItem(_selectnum);
            _useButton.image.color = Color.white;
            _priceText.color = Color.white;
            _statusText.gameObject.SetActive(false);
            _audio.PlayOneShot(_se[1]);
        }
    }
}
