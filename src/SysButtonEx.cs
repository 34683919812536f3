/*
 * Binds a UI button to one game-button slot of the current game manager once a game manager
 * exists, and forwards its clicks to SystemMan.GameButtonReseive.
 */
using UnityEngine;
using UnityEngine.UI;

public class SysButtonEx : MonoBehaviour {

	SystemMan systemMan;
	// Use this for initialization
	void Start () {
		systemMan = SystemMan.Instance;
		selfButton = GetComponent<Button>();
		buttonText = selfButton.transform.GetChild(0).GetComponent<Text>();
		selfButton.onClick.AddListener(OnClickButton);
	}

	private Button selfButton;
	private Text buttonText;

	public 	bool 	_useFlag = false;
	[SerializeField]
	private Enums.GAMEBUTTONID id;
	bool _changeStr = false;
	bool _textUpdate = false;
	Enums.ITEMTYPE itemType;
	public bool _textThroughFlg = false;
	
	// Update is called once per frame
	void Update () {
		// Runs only after gameMan is available, and _changeStr then stays true so setup is not
		// repeated. A slot past the end of the table, or one typed NON, hides the button.
		if (!_changeStr && systemMan.gameMan){
			if ((int)id >= systemMan.gameMan.buttonParam.Length
				|| systemMan.gameMan.buttonParam[(int)id].typ == Enums.GAMEBUTTONTYPE.NON) {
				this.gameObject.SetActive (false);
				return;
			}
			// init image
			this.gameObject.GetComponent<Image>().sprite = systemMan.gameMan.buttonParam[(int)id].spr;
			_changeStr = true;
			if (buttonText && systemMan.gameMan.buttonParam[(int)id].typ == Enums.GAMEBUTTONTYPE.ITEM) {
				_textUpdate = true;
				itemType = systemMan.gameMan.buttonParam[(int)id].itemType;
			}
		}
		// Item buttons refresh every frame from the shared item table. A count of 3 shows "x3",
		// and a count of zero makes the button non-interactable and fully transparent.
		if (_textUpdate) {
			int itemNum = systemMan.GetItemNum(itemType);
			if (itemNum > 0) {
				buttonText.text = "x" + systemMan.GetItemNum(itemType);
				selfButton.interactable = true;
				selfButton.image.color = new Color (1, 1, 1, 1f);
				buttonText.color = new Color (1, 1, 1, 1f);
			} else {
				selfButton.interactable = false;
				selfButton.image.color = new Color (1, 1, 1, 0f);
				buttonText.color = new Color (1, 1, 1, 0f);
			}
			
		}
		
	}

	public void OnClickButton()
	{
		systemMan.GameButtonReseive(id);
	}




}
