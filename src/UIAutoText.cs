/*
 * Writes a HUD string into this object's Text component every frame, picked by the serialized
 * kind. The display mode (score, time, distance, lives or bombs) is read from SystemMan's game
 * manager on the first Update and kept behind _ready. The values themselves are read fresh from
 * SystemMan each frame. Unity runs Start before the first Update, so systemMan and text are set by
 * the time they are used.
 */
using UnityEngine;

using UnityEngine.UI;

public class UIAutoText : MonoBehaviour
{
	public enum UITEXTKIND
	{
		SCORE,
		LEFT,
		BOMB,
		START,
		EXIT,
		BOMBBUTTON,
		SHOTBUTTON,
		SCORETEXT,
	}
	SystemMan systemMan;
	[SerializeField] private UITEXTKIND kind;
	/// <summary>
	/// One flag serves whichever branch kind picks, and the mode it caches is never read again
	/// after the first frame.
	/// </summary>
	private bool _ready;
	Enums.SCOREKIND scoreKind;
	float lengthMulti;
	Enums.LEFTKIND leftKind;
	Enums.BOMBKIND bombKind;
	Enums.BUTTON buttonType;
	private Text text;
	private void TextChange(string str)
	{
		if (text)
		{
			text.text = str;
		}
	}
	void Start()
	{
		systemMan = SystemMan.Instance;
		text = gameObject.GetComponent<Text>();
	}

	// Update is called once per frame
	void Update()
	{
		float time;
		switch (kind)
		{
			case UITEXTKIND.SCORE:
				if (!_ready)
				{
					scoreKind = systemMan.gameMan.GetScoreKind();
					lengthMulti = systemMan.gameMan.GetScoreLengthMulti();
					_ready = true;
				}
				switch (scoreKind)
				{
					case Enums.SCOREKIND.SCORE:
						text.text = string.Format("{0:00000000}", SystemMan.scoreCount);
						break;
					case Enums.SCOREKIND.TIME:
						time = SystemMan.timeCount;
						// Minutes, seconds and hundredths, so 125.37 seconds shows as 02:05:37.
						text.text = string.Format("{0:00}:{1:00}:{2:00}", (int)(time / 60), (int)(time % 60), (int)((time % 1.0f) * 100));
						break;
					case Enums.SCOREKIND.LENGTH:
						time = SystemMan.timeCount * lengthMulti;
						// Distance is elapsed time times lengthMulti, shown with two decimals, so
						// time 10 with a multiplier of 0.5 shows as 05.00.
						text.text = string.Format("{0:00}.{1:00} ", (int)time, (int)((time % 1.0f) * 100));
						break;
					case Enums.SCOREKIND.NON:
						text.text = string.Empty;
						break;

				}
				break;
			case UITEXTKIND.SCORETEXT:
				if (!_ready)
				{
					scoreKind = systemMan.gameMan.GetScoreKind();
					lengthMulti = systemMan.gameMan.GetScoreLengthMulti();
					_ready = true;
				}
				switch (scoreKind)
				{
					case Enums.SCOREKIND.SCORE:
						text.text = string.Format("SCORE");
						break;
					case Enums.SCOREKIND.TIME:
						time = SystemMan.timeCount;
						text.text = string.Format("TIME");
						break;
					case Enums.SCOREKIND.LENGTH:
						time = SystemMan.timeCount * lengthMulti;
						text.text = string.Format("LIGHT YEAR");
						break;
					case Enums.SCOREKIND.NON:
						text.text = string.Empty;
						break;

				}
				break;
			case UITEXTKIND.LEFT:
				if (!_ready)
				{
					leftKind = systemMan.gameMan.GetLeftKind();
					_ready = true;
				}
				// A negative lives count is shown as x0.
				text.text = leftKind == Enums.LEFTKIND.NON ? string.Empty : string.Format("x{0:0}", Mathf.Max(0, systemMan.GetPlayerLeft()));
				break;
			case UITEXTKIND.BOMB:
				if (!_ready)
				{
					bombKind = systemMan.gameMan.GetBombKind();
					_ready = true;
				}
				text.text = bombKind == Enums.BOMBKIND.NON ? string.Empty : string.Format(" x{0:0}", systemMan.bombCount);
				break;


			// START, EXIT, BOMBBUTTON and SHOTBUTTON land here and leave the text as it is.
			default:
				break;

		}
	}
}
