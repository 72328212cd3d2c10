/*
 * Drives the chat window: it mirrors the model's text into a text list, and three flags select
 * which sections (chat, history, info) are shown. Toggling a flag rebuilds the text through
 * ExecuterebuildText, and each flag change updates its button's Active and Inactive children and
 * the window's title and visibility.
 */
using System;
using UnityEngine;
using System.Linq;


public class TchatView : TchatViewViewBase
{

	public UIInput input;
	public UITextList textList;

	public GameObject btnGame, btnInfo, btnTchat;
	public GameObject tchatWindow;

	public bool visibleTchat = true;

	public override void Start ()
	{
		base.Start();
	}

	public override void textChanged (string value)
	{
		base.textChanged (value);


		// Rebuilds the list from the full text on each change, one entry per newline-separated
		// line; an empty text yields one empty entry.
		textList.Clear();

		string[] str = value.Split('\n');
		for(int i = 0; i < str.Count(); i++){
			textList.Add (str[i]);
		}

	}

	public void HideTchat(){
		Tchat.showGame = false;
		Tchat.showInfo = false;
		Tchat.showTchat = false;
	}

	public override void ExecutesubmitMessage (string arg)
	{
		base.ExecutesubmitMessage (arg);

		// Clears the input field after the base has run the submit command.
		input.value = string.Empty;
	}


	#region Actions

	public void ToggleTchat(){
		Tchat.showTchat = !Tchat.showTchat;
		ExecuterebuildText ();
	}

	public void ToggleInfo(){
		Tchat.showInfo = !Tchat.showInfo;
		ExecuterebuildText ();
	}

	public void ToggleGame(){
		Tchat.showGame = !Tchat.showGame;
		ExecuterebuildText ();
	}
	#endregion

	public override void showInfoChanged (bool value)
	{
		base.showInfoChanged (value);

		btnInfo.transform.FindChild ("Active").gameObject.SetActive (value);
		btnInfo.transform.FindChild ("Inactive").gameObject.SetActive (!value);

		CheckVisibility ();
	}

	public override void showGameChanged (bool value)
	{
		base.showGameChanged (value);

		btnGame.transform.FindChild ("Active").gameObject.SetActive (value);
		btnGame.transform.FindChild ("Inactive").gameObject.SetActive (!value);

		CheckVisibility ();
	}

	public override void showTchatChanged (bool value)
	{
		base.showTchatChanged (value);

		btnTchat.transform.FindChild ("Active").gameObject.SetActive (value);
		btnTchat.transform.FindChild ("Inactive").gameObject.SetActive (!value);

		CheckVisibility ();
	}

	public void CheckVisibility(){
		// The title lists the enabled sections in the fixed order chat, history, info, one per
		// line, so showTchat and showInfo give T'CHAT then INFORMATIONS. The window is active only
		// when at least one flag is set.
		bool visibleTchat = false;
		string str = string.Empty;
		if(Tchat.showTchat){
			str += "T'CHAT";
		}
		if(Tchat.showGame){
			if(str != string.Empty){
				str += "\n";
			}
			str+="HISTORIQUE";
		}
		if(Tchat.showInfo){
			if(str != string.Empty){
				str += "\n";
			}
			str+="INFORMATIONS";
		}

		tchatWindow.transform.FindChild("Title").GetComponent<UILabel>().text = "" + str;

		if(Tchat.showGame || Tchat.showInfo || Tchat.showTchat) visibleTchat = true;

		tchatWindow.SetActive (visibleTchat);
	}
}
