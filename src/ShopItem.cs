/*
 * One coin-pack row in the shop: SetStatus fills its texts and coin icon, and OnPush hands its
 * pack index and product ID to the StoreManager found by tag in Start.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShopItem : MonoBehaviour
{
    public int _getFlg;
    //if使うときに、selectnoによっては後ろのif文が入ってしまう場合があるため
    public int _selectNo;

    public string _id;

    public Button _button;
    public Text _nameText;
    public Text _priceText;
    public Text _buyText;
    public Text _bonusText;

    private GameObject _storeObj;
    private StoreManager _storeMgr;

    public Image _coinImage;

    void Start()
    {
        _storeObj = GameObject.FindGameObjectWithTag("ShopMgr");
        _storeMgr = _storeObj.GetComponent<StoreManager>();
    }

    void Update()
    {

    }

    public void SetStatus(string name,string price,string id,int selectNo,int bonus)
    {
        _nameText.text = name;
        _priceText.text = price;
        _id = id;
        _selectNo = selectNo;
        // A bonus of 20000 shows as "+20,000 coin" under a culture that groups digits with commas.
        _bonusText.text = "+" + bonus.ToString("N0") + " coin";

        Sprite[] sprites = Resources.LoadAll<Sprite>("Common/UI/Coin_atras");
        // The icon name is one-based: pack index 0 loads "Coin_1" and index 4 loads "Coin_5".
        selectNo++;
        _coinImage.sprite = System.Array.Find(sprites, sprite => sprite.name.Equals("Coin_" + selectNo));
    }

    public void OnPush()
    {
        _storeMgr.BuyNonConsumable(_selectNo,_id);
    }
}
