/*
 * Holds one game tile: SetStatus fills its texts and picks its look from the sprite and the owned
 * flag, and OnGame sends the stored values back to the GameCenterMgr found by the "Manager" tag.
 */
using UnityEngine;
using UnityEngine.UI;
using SceneLoadManager;
using UserDatas;

//１ゲームごとに割り当てる画面構成
public class GameHousing : MonoBehaviour
{
    public int _id;
    public string _title;
    public string _disp;
    public int _getFlg;
    public int _unlLockMoney;
    public Text _titleT;
    public Text _dispT;
    public Text _nowSale;
    GameObject _manager;
    GameCenterMgr _managerCs;
    public Image _gameImage;
    public Image _lockImage;

    void Start()
    {
        // Needs an object tagged "Manager" that carries GameCenterMgr. SetStatus is called right
        // after Instantiate, before this Start runs, so it must not use _managerCs.
        _manager = GameObject.FindGameObjectWithTag("Manager");
        _managerCs = _manager.GetComponent<GameCenterMgr>();
    }

   
    void Update()
    {

    }
    /// <summary>
    /// 設定
    /// </summary>
    /// <param name="id"></param>
    /// <param name="name"></param>
    /// <param name="disp"></param>
    /// <param name="getFlg"></param>
    /// <param name="unlLockMoney"></param>
    public void SetStatus(int id,string name,string disp,int getFlg,int unlLockMoney)
    {
        // French, German and Spanish descriptions use best-fit sizing; every other language uses
        // the fixed font size.
        if(UserData.MyLanguage == Language.fr.ToString() || UserData.MyLanguage == Language.de.ToString() || UserData.MyLanguage == Language.es.ToString())
        {
            _dispT.resizeTextForBestFit = true;
        }
        else
        {
            _dispT.resizeTextForBestFit = false;
        }
        _id = id;
        _title = name;
        _disp = disp;

        _titleT.text = name;
        _dispT.text = disp;
        _getFlg = getFlg;
        _unlLockMoney = unlLockMoney;

        // The sprite path is built from the id, so game 1 loads "Prefabs/1".
        _gameImage.sprite = Resources.Load<Sprite>("Prefabs/"+_id);

        //もし画像がnullだったら
        if(_gameImage.sprite == null)
        {
            // With no sprite the tile is blacked out; because of the else-if, the lock image is
            // not switched on here even for an unowned game.
            _gameImage.color = Color.black;
        }
        //ゲットフラグが０だったら
        else if(_getFlg == 0)
        {
            // An unowned game with a sprite is dimmed to dark gray and shows its lock.
            _gameImage.color = new Color(0.2830189f, 0.2830189f, 0.2830189f); 
            _lockImage.gameObject.SetActive(true);

        }
    }

    /// <summary>
    /// ボタンを押したときに送るゲームのステータス情報
    /// </summary>
    public void OnGame()
    {
        _managerCs.OnGame(_id,_title,_disp,_getFlg,_unlLockMoney);
    }
}
