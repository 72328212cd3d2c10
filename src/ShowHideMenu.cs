/*
 * Lets any script show or hide the top menu, together with this object's btnMenuOn child, through
 * static calls such as OpenPopup's Show2. Start caches both objects and hides them; until it runs,
 * the statics are null and Show2 and Hide2 do nothing.
 */
using UnityEngine;

public class ShowHideMenu:MonoBehaviour{
		public static GameObject TOP_MENU;
		public static GameObject instance;

		// Use this for initialization
		void Start ()
		{
			// GameObject.Find only returns active objects, so TopMenu must be active when this
			// Start runs.
			TOP_MENU = GameObject.Find("TopMenu");
			instance = this.gameObject;
			instance.transform.Find("btnMenuOn").gameObject.SetActive(false);
			TOP_MENU.SetActive(false);
		}	

		// Update is called once per frame
		void Update ()
		{
	
		}

		public static void Show2(){
			UnityEngine.Debug.Log("TOP_MENU = "+TOP_MENU);
			UnityEngine.Debug.Log("instance = "+instance);

			if(TOP_MENU!=null){
				TOP_MENU.SetActive(true);
			}

			if(instance!=null){
				instance.transform.Find("btnMenuOn").gameObject.SetActive(true);
			}

		}
		public static void Hide2(){
			if(TOP_MENU!=null){
				TOP_MENU.SetActive(false);
			}
			
			if(instance!=null){
				instance.transform.Find("btnMenuOn").gameObject.SetActive(false);
			}
		}

		public void Show()
		{
			Show2();
		}

		public void Hide()
		{
			Hide2();
		}
}
