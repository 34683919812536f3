/*
 * Ties a UI Button to SystemMan: a click passes id to ButtonReseive. Until SystemMan returns a
 * label for id, each Update retries setting the child Text and hides bomb, shot, invincible and
 * hyper-bomb buttons whose style is NON.
 */
using UnityEngine;
using UnityEngine.UI;

public class SysButton : MonoBehaviour
{
    private SystemMan systemMan;
    private Button selfButton;
    private Text buttonText;
    [SerializeField]
    private int buttonID;

    [SerializeField]
    private Enums.BUTTONID id;

    private bool _changeStr = false;
    public bool _textThroughFlg = false;
    public bool _useFlag = false;

    void Start()
    {
        systemMan = SystemMan.Instance;
        selfButton = GetComponent<Button>();
        // The label is the Text on the button's first child.
        buttonText = selfButton.transform.GetChild(0).GetComponent<Text>();
        selfButton.onClick.AddListener(OnClickButton);
    }

    void Update()
    {
        if(!_changeStr)
        {
            string st = systemMan.GetButtonStr(id);
            // An empty string means no label yet, so it is tried again next frame.
            if (st.Length > 0)
            {
                buttonText.text = st;
                _changeStr = true;
            }

            // This check runs each frame until a label has been set.
            switch(id)
            {
                case Enums.BUTTONID.BOMB:
                case Enums.BUTTONID.SHOT:
                case Enums.BUTTONID.INVINCIVLE:
                case Enums.BUTTONID.HYPERBOM:
                    if (systemMan.gameMan.GetButtonStyle(id) == Enums.BUTTON.NON)
                    {
                        this.gameObject.SetActive(false);
                    }
                    break;
            }
        }

        // While _useFlag is set, the object is re-enabled every Update.
        if(_useFlag)
        {
            this.gameObject.SetActive(true);
        }

    }

    public void OnClickButton()
    {
        systemMan.ButtonReseive(id);
    }
}
