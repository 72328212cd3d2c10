/*
 * Checks the sign-up form on the client, then sends the registration to a SmartFox extension
 * command. It shows results through the model's errorMessage, which the binding copies into
 * errorLabel. ExecuteSubmit registers onExtensionResponse just before sending. The handler removes
 * itself once the submit reply arrives, so each submission gets one response. FixedUpdate also
 * pumps the SmartFox event queue.
 */
using UnityEngine;
using Sfs2X;
using Sfs2X.Entities;
using Sfs2X.Requests;
using Sfs2X.Core;
using Sfs2X.Entities.Data;

public class SignUpScreenView : SignUpScreenViewViewBase 
{
	public UILabel username;
	public UILabel email;
    public UIInput pass;
    public UIInput pass2;
	public UIToggle news;
	public UIToggle rules;
	public UILabel errorLabel;
	public GameObject popupActivation;
	
	
//	Strings de commandes
	private string CMD_SUBMIT = "$SignUp.Submit";
	private string CMD_ACTIVATE = "$SignUp.Activate"; 
	private string CMD_RECOVER = "$SignUp.Recover"; 
	
	/// <summary>
	/// Called by the errorMessage binding, so every assignment to SignUpScreen.errorMessage below
	/// ends up in errorLabel.
	/// </summary>
	public override void errorMessageChanged(string value)
	{
			base.errorMessageChanged(value);
		errorLabel.text = value;
	}
	
	public override void ExecuteSubmit()
	{
			base.ExecuteSubmit();
			// Clears any earlier message first; then the checks below stop at the first failure,
			// each setting its own message.
			SignUpScreen.errorMessage = string.Empty;
		if(username.text.Length < 4) 
		{
			SignUpScreen.errorMessage = "Le pseudo doit avoir au moins 4 charactères";
			return;
		}
		
		// The pattern needs an ASCII letter followed by at least one ASCII letter or digit. For
		// example, "ab12" passes, while "1abc" and "ab_c" both fail with the same
		// starts-with-a-letter message.
		System.Text.RegularExpressions.Regex usernamePattern = new System.Text.RegularExpressions.Regex("^[A-Za-z][A-Za-z0-9]+$");
		
		if(!usernamePattern.IsMatch(username.text)) 
		{
			SignUpScreen.errorMessage = "Le pseudo doit commencer par une lettre";
			return;
		}
		
		//check rules acceptance
		if(!rules.value)
		{
			SignUpScreen.errorMessage = "Veuillez accepter les conditions générales d'utilisation";
			return;
		}
		
		// Only compares the two entries; no password length or content check is made.
		if(pass.value != pass2.value)
		{
			SignUpScreen.errorMessage = "Les mots de passe ne sont pas identiques";
			return;
		}
		
		// Register the response handler. Very important otherwise it will fail silently
 		SFSManagerController.smartFox.RemoveEventListener(SFSEvent.EXTENSION_RESPONSE, onExtensionResponse);
		// Removing first means repeated submits leave a single registration, so one reply is not
		// handled twice.
		SFSManagerController.smartFox.AddEventListener(SFSEvent.EXTENSION_RESPONSE, onExtensionResponse);
		
		int n = 0;
		// The news toggle is sent as an int, 1 when checked and 0 otherwise.
		if(news.value) n = 1;
		ISFSObject sfsObj = new SFSObject();
		sfsObj.PutUtfString("username", username.text);
		sfsObj.PutUtfString("nickname", username.text);
		sfsObj.PutUtfString("password", pass.value);
		sfsObj.PutUtfString("email", email.text);
		sfsObj.PutInt("news", n);
		// Sends the selected avatar's index, read through the avatars list model seeded in
		// InitializeViewModel.
		sfsObj.PutInt("avatar", SignUpScreen.avatarsList.selection.index);
		sfsObj.PutInt("facebookaccount", 0);
		
		Debug.Log ("ExecuteSubmit :" + CMD_SUBMIT);
		
		// The request goes to the CMD_SUBMIT extension command, with the last joined room as its
		// room argument.
		SFSManagerController.smartFox.Send (new ExtensionRequest(CMD_SUBMIT, sfsObj, SFSManagerController.smartFox.LastJoinedRoom, false ));
	}
	
	public void onExtensionResponse(BaseEvent evt)
	{
		// SmartFox extension responses carry the command name under "cmd" and its data object
		// under "params".
		string _cmd = (string)evt.Params["cmd"];
		ISFSObject _par = (ISFSObject)evt.Params["params"];
		Debug.Log("onExtensionResponse = "+evt);
		
		
		// Replies for other commands are ignored and leave the listener registered.
		if(_cmd == CMD_SUBMIT)
		{
			SFSManagerController.smartFox.RemoveEventListener(SFSEvent.EXTENSION_RESPONSE, onExtensionResponse);
			
			
			// An "errorMessage" key takes priority; "success" is checked only when there is no
			// error. A reply with neither key changes nothing.
			if(_par.ContainsKey("errorMessage"))
			{
				SignUpScreen.errorMessage = _par.GetUtfString("errorMessage");
			}
			else if(_par.ContainsKey("success"))
			{
				Debug.Log ("Success, thanks for registering");
				username.text = "";
				email.text = "";
				pass.value = "";
				pass2.value = "";
				// The success text goes through errorMessage too, since that is the only message
				// channel bound to the label.
				SignUpScreen.errorMessage = Localization.Get("RegisterSuccess");
			}

			
			
		}
	}
	
	/// <summary>
	/// Runs on Unity's fixed timestep. It calls the SmartFox client's ProcessEvents directly, which
	/// dispatches queued events such as the extension response above.
	/// </summary>
	void FixedUpdate()
	{
		SFSManagerController.smartFox.ProcessEvents();

	}
	
}
