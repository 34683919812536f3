/*
 * Runs the options panel. Start sets the title and moves the speed slider to the saved value.
 * Update turns the slider value into the touch-move gain each frame and saves it. OnEnable
 * disables the button for the current language. Each language method saves the new choice, hides
 * the panel and reloads the GameCenter scene, so GameCenterMgr.Start rebuilds the tiles and texts
 * in that language.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UserDatas;

public class OptionMgr : MonoBehaviour
{
    public Animation anim;

    public Text _titileText;

    /// <summary>
    /// Button order is 0 jp, 1 en, 2 zhcn, 3 zhtw, 4 ko, 5 fr, 6 es, 7 de, so the array needs at
    /// least eight entries.
    /// </summary>
    public Button[] _changeButton;

    public Slider _playerSpeed;

    public Text _nowSpeed;

    UserData _userData = new UserData();

    void Start()
    {
        _titileText.text = TextLanguage.OPTITLE;

        _userData.InitStatus();
        // InitStatus runs first, so the slider starts from the saved player speed.
        _playerSpeed.value = UserData.PlayerSpeed;
    }

    void Update()
    {
        // Truncates to one decimal: 1.37 becomes 13.7, then 13, then 1.3; 1.99 becomes 1.9, never
        // 2.0. The int cast rounds toward zero.
        SystemMan.touchMoveGain = (float)(((int)(_playerSpeed.value * 10)) / 10.0);
        // Logs every frame while the panel is active.
        Debug.Log("Speed" + SystemMan.touchMoveGain);
        _nowSpeed.text = SystemMan.touchMoveGain.ToString("f1");
        // Saves every frame, whether or not the slider moved.
        UserData.SetPlayerSpeed(SystemMan.touchMoveGain);

    }

    private void OnEnable()
    { 
        // Compares against the enum names as strings. If none matches, every button keeps its
        // previous interactable state.
        if (UserData.MyLanguage == Language.jp.ToString())
        {
            // Only the current language's button is disabled; the other seven stay clickable.
            _changeButton[0].interactable = false;
            _changeButton[1].interactable = true;
            _changeButton[2].interactable = true;
            _changeButton[3].interactable = true;
            _changeButton[4].interactable = true;
            _changeButton[5].interactable = true;
            _changeButton[6].interactable = true;
            _changeButton[7].interactable = true;
        }
        else if (UserData.MyLanguage == Language.en.ToString())
        {
            _changeButton[0].interactable = true;
            _changeButton[1].interactable = false;
            _changeButton[2].interactable = true;
            _changeButton[3].interactable = true;
            _changeButton[4].interactable = true;
            _changeButton[5].interactable = true;
            _changeButton[6].interactable = true;
            _changeButton[7].interactable = true;
        }
        else if (UserData.MyLanguage == Language.zhcn.ToString())
        {
            _changeButton[0].interactable = true;
            _changeButton[1].interactable = true;
            _changeButton[2].interactable = false;
            _changeButton[3].interactable = true;
            _changeButton[4].interactable = true;
            _changeButton[5].interactable = true;
            _changeButton[6].interactable = true;
            _changeButton[7].interactable = true;
        }
        else if (UserData.MyLanguage == Language.zhtw.ToString())
        {
            _changeButton[0].interactable = true;
            _changeButton[1].interactable = true;
            _changeButton[2].interactable = true;
            _changeButton[3].interactable = false;
            _changeButton[4].interactable = true;
            _changeButton[5].interactable = true;
            _changeButton[6].interactable = true;
            _changeButton[7].interactable = true;
        }
        else if (UserData.MyLanguage == Language.ko.ToString())
        {
            _changeButton[0].interactable = true;
            _changeButton[1].interactable = true;
            _changeButton[2].interactable = true;
            _changeButton[3].interactable = true;
            _changeButton[4].interactable = false;
            _changeButton[5].interactable = true;
            _changeButton[6].interactable = true;
            _changeButton[7].interactable = true;
        }
        else if (UserData.MyLanguage == Language.fr.ToString())
        {
            _changeButton[0].interactable = true;
            _changeButton[1].interactable = true;
            _changeButton[2].interactable = true;
            _changeButton[3].interactable = true;
            _changeButton[4].interactable = true;
            _changeButton[5].interactable = false;
            _changeButton[6].interactable = true;
            _changeButton[7].interactable = true;
        }
        else if (UserData.MyLanguage == Language.es.ToString())
        {
            _changeButton[0].interactable = true;
            _changeButton[1].interactable = true;
            _changeButton[2].interactable = true;
            _changeButton[3].interactable = true;
            _changeButton[4].interactable = true;
            _changeButton[5].interactable = true;
            _changeButton[6].interactable = false;
            _changeButton[7].interactable = true;
        }
        else if (UserData.MyLanguage == Language.de.ToString())
        {
            _changeButton[0].interactable = true;
            _changeButton[1].interactable = true;
            _changeButton[2].interactable = true;
            _changeButton[3].interactable = true;
            _changeButton[4].interactable = true;
            _changeButton[5].interactable = true;
            _changeButton[6].interactable = true;
            _changeButton[7].interactable = false;
        }


    }

    /// <summary>
    /// 日本語に変更する
    /// </summary>
    public void OnChangeLangJp()
    {
        // The choice is saved before the reload, so the rebuilt scene reads the new language.
        UserData.MyLanguage = Language.jp.ToString();
        UserData.SetLanguage(UserData.MyLanguage);
        this.gameObject.SetActive(false);

        //シーンのリロードをする
        SceneManager.LoadScene(SceneLoadManager.SceneName.GameCenter.ToString());
    }


    /// <summary>
    /// 英語に変更する
    /// </summary>
    public void OnChangeLangEn()
    {
        UserData.MyLanguage = Language.en.ToString();
        UserData.SetLanguage(UserData.MyLanguage);
        this.gameObject.SetActive(false);

        //シーンのリロードをする
        SceneManager.LoadScene(SceneLoadManager.SceneName.GameCenter.ToString());
    }

    /// <summary>
    /// 簡体字中国語に変更する
    /// </summary>
    public void OnChangeLangzhch()
    {
        UserData.MyLanguage = Language.zhcn.ToString();
        UserData.SetLanguage(UserData.MyLanguage);
        this.gameObject.SetActive(false);

        //シーンのリロードをする
        SceneManager.LoadScene(SceneLoadManager.SceneName.GameCenter.ToString());
    }

    /// <summary>
    /// 繁体字中国語に変更する
    /// </summary>
    public void OnChangeLangzhtw()
    {
        UserData.MyLanguage = Language.zhtw.ToString();
        UserData.SetLanguage(UserData.MyLanguage);
        this.gameObject.SetActive(false);

        //シーンのリロードをする
        SceneManager.LoadScene(SceneLoadManager.SceneName.GameCenter.ToString());
    }

    /// <summary>
    /// 韓国語に変更する
    /// </summary>
    public void OnChangeLangko()
    {
        UserData.MyLanguage = Language.ko.ToString();
        UserData.SetLanguage(UserData.MyLanguage);
        this.gameObject.SetActive(false);

        //シーンのリロードをする
        SceneManager.LoadScene(SceneLoadManager.SceneName.GameCenter.ToString());
    }

    /// <summary>
    /// Same steps as the other language methods, for French. GameHousing and GameItemBox switch
    /// their descriptions to best fit in this language.
    /// </summary>
    public void OnChangeLangfr()
    {
        UserData.MyLanguage = Language.fr.ToString();
        UserData.SetLanguage(UserData.MyLanguage);
        this.gameObject.SetActive(false);

        //シーンのリロードをする
        SceneManager.LoadScene(SceneLoadManager.SceneName.GameCenter.ToString());
    }

    /// <summary>
    /// Same steps for Spanish, which also gets best-fit description text.
    /// </summary>
    public void OnChangeLanges()
    {
        UserData.MyLanguage = Language.es.ToString();
        UserData.SetLanguage(UserData.MyLanguage);
        this.gameObject.SetActive(false);

        //シーンのリロードをする
        SceneManager.LoadScene(SceneLoadManager.SceneName.GameCenter.ToString());
    }

    /// <summary>
    /// Same steps for German, which also gets best-fit description text.
    /// </summary>
    public void OnChangeLangde()
    {
        UserData.MyLanguage = Language.de.ToString();
        UserData.SetLanguage(UserData.MyLanguage);
        this.gameObject.SetActive(false);

        //シーンのリロードをする
        SceneManager.LoadScene(SceneLoadManager.SceneName.GameCenter.ToString());
    }
    /// <summary>
    /// クローズ
    /// </summary>
    public void Close()
    {
        // Only plays the "BuyPopClose" animation; this method does not deactivate the panel.
        anim.Play("BuyPopClose");
    }
}
