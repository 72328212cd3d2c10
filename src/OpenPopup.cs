/*
 * Keeps one popup open at a time across every instance through the shared LAST_POPUP. Show closes
 * the previously opened popup, then opens or toggles its own, and reveals the top menu whenever
 * its popup ends up visible.
 */
using UnityEngine;
using UnityEngine.UI;

public class OpenPopup : MonoBehaviour {
	public static GameObject LAST_POPUP = null;
	public bool toggable = false;
	public GameObject Popup;
	// Use this for initialization
	void Start () {
	}
	public void Show(){
		if(LAST_POPUP!=null && LAST_POPUP!=Popup)
			LAST_POPUP.SetActive(false);

		Debug.Log("Popup.activeSelf = "+Popup.activeSelf);
		// A toggled popup that just closed is not recorded as LAST_POPUP.
		if(toggable){
			Popup.SetActive(!Popup.activeSelf);

			if(Popup.activeSelf){
				LAST_POPUP=Popup;
			}
		}else{
			Popup.SetActive(true);
			LAST_POPUP=Popup;
		}

		if(Popup.activeSelf){
			ShowHideMenu.Show2 ();
		}
	}
	public void Hide(){

		Popup.SetActive(false);
	}

}
