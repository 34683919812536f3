/*
 * Runs the player-name window. DoneNameInputWindow saves a non-empty name, sets coins, the DG
 * count and the three scores to 0, closes the window and sends the name to
 * RankingApi.SaveDetaStore.
 */
using UnityEngine;
using UnityEngine.UI;
using UserDatas;
using RankingAPI;

public class InputName : MonoBehaviour
{
    public InputField _NameInputField = default;

    [HideInInspector]
    public UserData _userData = new UserData();

    void Start()
    {
    }


    void Update()
    {
     
        
    }

    /// <summary>
    /// 名前入力ウィンドウをオンにする
    /// </summary>
    public void OnNameInputWindow()
    {
      
        gameObject.SetActive(true);
    }

    /// <summary>
    /// 名前入力ウィンドウを閉じ、データベースに送る
    /// </summary>
    public void DoneNameInputWindow()
    {
        _userData.UserName = _NameInputField.text;
        // With a null or empty entry nothing is saved and the window stays open.
        if(_userData.UserName != null && _userData.UserName != string.Empty)
        {
            _NameInputField.text = _userData.UserName;
            _userData.SetName(_NameInputField.text);
            // These resets run only once a name is saved.
            UserData.SetCoin(0);
            UserData.SetDGCount(0);
            _userData.SetOneshotScore(0);
            _userData.SetDogeScore(0);
            _userData.SetHighSpeedScore(0);
            Debug.Log(_userData.UserName);
            gameObject.SetActive(false);

            RankingApi.SaveDetaStore(_userData.UserName);
        }

        
    }

    public void InputNamefalse()
    {
        gameObject.SetActive(false);
    }

}
