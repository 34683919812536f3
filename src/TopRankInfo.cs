/*
 * Holds top-ranked player names collected through Top1AddName and writes them into a UI text.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class TopRankInfo : MonoBehaviour {

	public Text _infoText;

	public List<string> _nameTop1 = new List<string>();


	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	public	void InitSetText()
	{
		// 代入した文字数が０値の場合の表現
		if (_nameTop1.Count != 0) {
			_infoText.text = "▶ WipeOut stg No1Player: " + _nameTop1[0] + " / AvoidStg No1Player:" + _nameTop1[1];
		} else {
			_infoText.text = "TopForRanking";
		} 
	}

	public void Top1AddName(string name)
	{
		_nameTop1.Add(name);
	}



}
