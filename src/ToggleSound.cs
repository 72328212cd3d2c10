/*
 * Saves the mute state under the PlayerPrefs key "mute" (1 means muted), applies it by pausing the
 * AudioListener, and shows the matching on or off icon.
 */
using UnityEngine;

public class ToggleSound : MonoBehaviour {
    public bool mute = false;

	public GameObject on;
	public GameObject off;

	// Use this for initialization
	void Start () {
		// A missing key reads as 0, so sound starts unmuted on the first run.
		if (PlayerPrefs.GetInt("mute") == 1)
			mute = true;
		else mute = false;
		AudioListener.pause = mute;

		on.SetActive(!mute);
		off.SetActive(mute);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
    public void Toggle(){
        mute=!mute;
        if(mute)
            PlayerPrefs.SetInt("mute",1);
        if(!mute)
            PlayerPrefs.SetInt("mute",0);

        AudioListener.pause = mute;

		on.SetActive(!mute);
		off.SetActive(mute);
    }
}
