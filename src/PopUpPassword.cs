/*
 * Runs a password prompt for joining a room. Show and Hide clear the field. OnSubmit shows a
 * localized error when the field holds fewer than three characters; otherwise it calls the target
 * room's ExecuteJoin and closes the prompt.
 */
using UnityEngine;
using UnityEngine.UI;

public class PopUpPassword : MonoBehaviour
{
	public RoomView roomTarget;
	public UIInput password;
	public UILabel error;
	public GameObject popup;

	void Start ()
	{
	    password.value = string.Empty;
	    popup.SetActive(false);
	}

	public void Show()
	{
	    password.value = string.Empty;
		popup.SetActive(true);
	}

	public void Hide()
	{
		popup.SetActive(false);
		password.value = string.Empty;
	}

	public void OnSubmit()
	{
		if(password.value.Length<3)
		{
		  error.text = Localization.Get("RoomPasswordError1");
		  return;
		}
		roomTarget.ExecuteJoin();
		Hide();
	}

	// Update is called once per frame
	void Update ()
	{

	}
}
