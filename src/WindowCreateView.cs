/*
 * Copies the room-creation form into the WindowCreate model every frame and checks a private
 * room's password on submit. SetData pushes the chosen settings into the offline game controller.
 */
using UnityEngine;


public class WindowCreateView : WindowCreateViewViewBase
{

	public LobbyManagerView manager;
	public UILabel gameName;
	public UIToggle check2;
	public UIToggle check3;
	public UIToggle check4;
	public UIToggle isComplex;
	public UIToggle isPrivate;
	public int pointsToWin;
	public UIToggle check21;
	public UIToggle check41;
	public UIToggle check5;
	public GameObject passwordForm;
	public UILabel password;
	public UILabel error;
	
	public override void Start ()
	{
		base.Start ();
	}

	public void OnSubmit(){
		// A private room needs a password label with at least 3 characters; otherwise the
		// localized error is shown and no room is created.
		if(WindowCreate.isPrivate && (password == null || password.text.Length < 3)){
			error.text = Localization.Get("RoomPasswordError1");
		}
		else
			manager.ExecuteCreateGameRoom ();
	}

	void Update ()
	{
		if(gameName != null)
			WindowCreate.gameName = gameName.text;
		// Both toggles are inverted, so a checked toggle sets isComplex and isPrivate to false.
		WindowCreate.isComplex = !isComplex.value;
		if(isPrivate != null){
			WindowCreate.isPrivate = !isPrivate.value;
			if(password != null)
				WindowCreate.password = password.text;
		}
		if(passwordForm != null){
			passwordForm.SetActive(WindowCreate.isPrivate);
		}
			
		// If several toggles are on, the later check wins; if none is on, pointsToWin and
		// nbPlayers keep their previous values.
		if(check21.value){
			pointsToWin = 21;
		}
		if(check41.value){
			pointsToWin = 41;
		}
		if(check5.value){
			pointsToWin = 5;
		}
		if(check2.value){
			WindowCreate.nbPlayers = 2;
		}
		if(check3.value){
			WindowCreate.nbPlayers = 3;
		}	
		if(check4.value){
			WindowCreate.nbPlayers = 4;
		}
		WindowCreate.pointsToWin = pointsToWin;
	}

	public void SetData(){
		RondaOfflineGameManagerController.NB_PLAYERS = WindowCreate.nbPlayers;
		RondaOfflineGameManagerController.IS_COMPLEX = WindowCreate.isComplex;
		RondaOfflineGameManagerController.NB_POINTS = WindowCreate.pointsToWin;
	}

}
