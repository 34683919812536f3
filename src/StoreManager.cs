/*
 * Runs the in-app coin shop on Unity IAP. Init registers five consumable product IDs and starts
 * UnityPurchasing with this object as listener. OnInitialized keeps the controller and
 * instantiates one ShopItem per store product. A ShopItem press reaches BuyNonConsumable, which
 * starts the purchase and stores the pack index in _selectNo; ProcessPurchase later uses that
 * index to credit coins, save them and show the purchase popup. The controller and extension
 * provider are static, so every instance shares them.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;

public class StoreManager : MonoBehaviour , IStoreListener
{
    /// <summary>
    /// Array position is the pack index used everywhere: the ShopItem icons, the bonus switch in
    /// OnInitialized and the coin amounts in ProcessPurchase all key on the same 0 to 4 position.
    /// </summary>
    [SerializeField]
    static string[] kProductNameConsumable =
    {
        "com.example.puchishot.coin01",
        "com.example.puchishot.coin02",
        "com.example.puchishot.coin03",
        "com.example.puchishot.coin04",
        "com.example.puchishot.coin05"
    };

    /// <summary>
    /// When true, ProcessPurchase returns Complete; when false, it returns Pending, which leaves
    /// the transaction unconfirmed with the store. ChangeProcessComplete flips it.
    /// </summary>
    private bool m_ProcessComplete = true;

    private static IStoreController m_StoreController;          // The Unity Purchasing system.
    private static IExtensionProvider m_StoreExtensionProvider; // The store-specific Purchasing subsystems.

    public bool ProcessComplete { get => m_ProcessComplete; set => m_ProcessComplete = value; }

    //プレファブ
    public GameObject _itemPrefab;
    public GameObject _instanvePoint;
    public GameObject _buyPopObj;
    public GameObject _popUp;
    public Text _buyPopText;
    public Text _coinText;
    public Text _restoreText;
    public Text _freeText;
    public Animation _anim;
    // コインに必要なやつ
    public List<GameObject> _itemList = new List<GameObject>();
    public RectTransform _scrollRect;

    public int _selectNo;

    private static IAppleExtensions appleExtensions;

    void Update()
    {
        // Rewritten every frame, so coins added by ProcessPurchase show at once.
        _coinText.text = UserDatas.UserData.Coin.ToString("N0");
    }

    // Start is called before the first frame update
    void Start()
    {
        Init();

        _restoreText.text = TextLanguage.COINSHOPRESTORE;
        _freeText.text = TextLanguage.COINSHOPFREE;
    }

    /// <summary>
    /// Plays the close animation on _anim but times the delay by the clip length of _buyPopObj's
    /// Animation, then deactivates the whole shop 0.1 s later. The Invoke string must keep matching
    /// the name OffActivPop.
    /// </summary>
    public void OnClose()
    {
        _anim.Play("BuyPopClose");
        float animationTime = _buyPopObj.GetComponent<Animation>().clip.length;
        Invoke("OffActivPop", animationTime + 0.1f);
    }

    public void OffActivPop()
    {
        gameObject.SetActive(false);
    }

    private bool IsInitialized()
    {
        // Both values are set together in OnInitialized; until then, restores and purchases are
        // refused.
        return m_StoreController != null && m_StoreExtensionProvider != null;
    }

    private void OnEnable()
    {
        _popUp.SetActive(true);
        // Resets the item list to y = 0 and z = 0 on each opening.
        _scrollRect.position = new Vector3(_scrollRect.transform.position.x, 0, 0);
    }

    public void RestorePurchases()
    {
        if (!IsInitialized()) {
            Debug.Log("RestorePurchases FAIL. Not initialized.");
            return;
        }

        // Restoring runs only on iOS and macOS, and the callback only logs the result.
        if (Application.platform == RuntimePlatform.IPhonePlayer ||
                                Application.platform == RuntimePlatform.OSXPlayer)
        {
            Debug.Log("RestorePurchases started ...");
            var apple = m_StoreExtensionProvider.GetExtension<IAppleExtensions>();

            apple.RestoreTransactions((result) =>
            {
                Debug.Log("RestorePurchases continuing: " + result + ". If no further messages, no purchases available to restore.");
            });
        }
        else
        {
            Debug.Log("RestorePurchases FAIL. Not supported on this platform. Current = " + Application.platform);
        }
    }

    public void Init()
    {
        //IAPボタンによるフェイクストアのUIのモード設定
        var module = StandardPurchasingModule.Instance();
        //フェイクストアのUIモードを指定
        //Developmentの部分を無くすと自動的に動かなくなるので商品のボタンが押せなくなる
        module.useFakeStoreUIMode = FakeStoreUIMode.StandardUser;

        //設定を保持しているオブジェクトか
        var builder = ConfigurationBuilder.Instance(module);
        //商品を登録
        for (var i = 0; i < kProductNameConsumable.Length; i++)
        {
            builder.AddProduct(kProductNameConsumable[i], ProductType.Consumable);
        }

        //AndroidCOnfigure.plistから引っこ抜いてきている
        string key = "YOUR_GOOGLE_PLAY_PUBLIC_KEY";
        // The key goes into the Google Play configuration before Initialize reads the finished
        // builder.
        builder.Configure<IGooglePlayConfiguration>().SetPublicKey(key);
        //作った設定を保持したマネージャーをGooglePlayに送る
        UnityPurchasing.Initialize(this, builder);
    }



    public void ChangeProcessComplete()
    {
        // A toggle, so two calls return it to its former value.
        m_ProcessComplete = !m_ProcessComplete;
        Debug.Log("m_ProcessComplete:" + m_ProcessComplete);
    }



    /// <summary>
    /// The store product is chosen by indexing kProductNameConsumable with selectNo; a selectNo
    /// outside 0 to 4 throws IndexOutOfRangeException before _selectNo changes.
    /// </summary>
    public void BuyNonConsumable(int selectNo,string productId)
    {
        //購入ボタン押したらコインの種別のIDを引っ張り出して購入
        BuyProductID(kProductNameConsumable[selectNo]);
        // ProcessPurchase credits coins according to this field, so it must hold the index of the
        // pack being bought.
        _selectNo = selectNo;
    }

    void BuyProductID(string productId)
    {
        if (m_StoreController == null)
        {
            Debug.LogError("初期化されてません!");
            return;
        }

        try
        {
            //プロダクトIDからProductを取り出す
            var product = m_StoreController.products.WithID(productId);
            if (product != null && product.availableToPurchase)
            {
                Debug.Log(string.Format("Purchasing product asychronously: '{0}'", product.definition.id));
                // The purchase runs asynchronously; its outcome arrives through ProcessPurchase or
                // OnPurchaseFailed.
                m_StoreController.InitiatePurchase(product);

            }
            else
            {
                Debug.Log("BuyProductID: FAIL. Not purchasing product, either is not found or is not available for purchase");
            }
        }
        catch (Exception e)
        {
            Debug.Log("BuyProductID: FAIL. Exception during purchase. " + e);
        }
    }

    public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
    {
        Debug.Log("初期化できたでー");
        m_StoreController = controller;
        m_StoreExtensionProvider = extensions;
        appleExtensions = extensions.GetExtension<IAppleExtensions>();

        if (m_StoreController != null)
        {
            List<string> priceList = new List<string>();

            //localizedTitleは多言語化対応
            List<string> nameList = new List<string>();
            // Titles and prices are collected in the store's product order.
            foreach (var item in m_StoreController.products.all)
            {
                priceList.Add(item.metadata.localizedPriceString);
                nameList.Add(item.metadata.localizedTitle);
            }

            // Row i pairs the store's i-th title and price with kProductNameConsumable[i], so both
            // orders must match.
            for (int i = 0; i < m_StoreController.products.all.Length; i++)
            {
                int selectNo = i;

                GameObject item = Instantiate(_itemPrefab);
                // The bonus shown depends on the index: 0, 20,000, 50,000, 300,000 and 800,000 for
                // packs 0 to 4.
                switch (i)
                {
                    case 0:
                        item.GetComponent<ShopItem>().SetStatus(nameList[i], priceList[i], kProductNameConsumable[i], selectNo,0);
                        break;
                    case 1:
                        item.GetComponent<ShopItem>().SetStatus(nameList[i], priceList[i], kProductNameConsumable[i], selectNo,20000);
                        break;
                    case 2:
                        item.GetComponent<ShopItem>().SetStatus(nameList[i], priceList[i], kProductNameConsumable[i], selectNo,50000);
                        break;
                    case 3:
                        item.GetComponent<ShopItem>().SetStatus(nameList[i], priceList[i], kProductNameConsumable[i], selectNo,300000);
                        break;
                    case 4:
                        item.GetComponent<ShopItem>().SetStatus(nameList[i], priceList[i], kProductNameConsumable[i], selectNo,800000);
                        break;
                }
                item.transform.SetParent(_instanvePoint.transform, false);
                _itemList.Add(item);
            }
        }
    }

    public void OnInitializeFailed(InitializationFailureReason error)
    {
        Debug.Log("初期化失敗" + error);
    }

    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
    {
        // Coins are credited only when the delivered product's ID equals the pack in _selectNo and
        // the product has a receipt.
        if (String.Equals(args.purchasedProduct.definition.id, kProductNameConsumable[_selectNo], StringComparison.Ordinal))
        {

            Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));

            //レシートがあるなら
            if (args.purchasedProduct.hasReceipt)
            {
                Debug.Log("receipt: present");

                Debug.Log("購入処理完了！");
                GetComponent<AudioSource>().Play();

                // Amounts depend on the index: 60,000, 140,000, 260,000, 800,000 and 2,000,000.
                // For example, _selectNo 2 adds 260,000 and sets the popup text to "260,000"
                // followed by TextLanguage.COINSHOPRES.
                int coin = 0;
                if (_selectNo == 0)
                {
                    coin = 60000;
                    UserDatas.UserData.Coin += coin;
                    _buyPopText.text = coin.ToString("N0") + TextLanguage.COINSHOPRES;
                }
                else if (_selectNo == 1)
                {
                    coin = 140000;
                    UserDatas.UserData.Coin += coin;
                    _buyPopText.text = coin.ToString("N0") + TextLanguage.COINSHOPRES;
                }
                else if (_selectNo == 2)
                {
                    coin = 260000;
                    UserDatas.UserData.Coin += coin;
                    _buyPopText.text = coin.ToString("N0") + TextLanguage.COINSHOPRES;
                }
                else if (_selectNo == 3)
                {
                    coin = 800000;
                    UserDatas.UserData.Coin += coin;
                    _buyPopText.text = coin.ToString("N0") + TextLanguage.COINSHOPRES;
                }
                else if (_selectNo == 4)
                {
                    coin = 2000000;
                    UserDatas.UserData.Coin += coin;
                    _buyPopText.text = coin.ToString("N0") + TextLanguage.COINSHOPRES;
                }

                // Saves the new total through SetCoin after the in-memory add.
                UserDatas.UserData.SetCoin(UserDatas.UserData.Coin);
                _buyPopObj.SetActive(true);
            }
        }
        else
        {
            Debug.Log(string.Format("Purchasing がまだ初期化に成功していない'{0}'", args.purchasedProduct.definition.id));
        }

        // The result depends only on m_ProcessComplete, in the non-matching branch too.
        return m_ProcessComplete ? PurchaseProcessingResult.Complete : PurchaseProcessingResult.Pending;
    }

    public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
    {
        Debug.Log(string.Format("'{0}'のプロダクトの購入に失敗しました。'{0}', PurchaseFailureReason: {1}", product.definition.storeSpecificId, failureReason));
    }

    public void OnCoinStore()
    {
        // Activating the shop runs OnEnable, which shows the popup and resets the scroll.
        gameObject.SetActive(true);
    }

    /// <summary>
    /// Chains two closes: the popup's close animation, then OnClose after that clip's length plus
    /// 0.1 s, which plays a close again and deactivates the whole shop after a further delay.
    /// Closing the popup therefore also closes the shop.
    /// </summary>
    public void PopClose()
    {
        _buyPopObj.GetComponent<Animation>().Play("BuyPopClose");
        float animationTime = _buyPopObj.GetComponent<Animation>().clip.length;
        Invoke("OnClose", animationTime + 0.1f);
    }
}
