using Holoville.HOTween;
using Holoville.HOTween.Plugins;
using UnityEngine;
using UnityEngine.UI;

public class QuitTableAnimation : MonoBehaviour {
	public UILabel label;
	// Use this for initialization
	void Start () {
	    // Label starts invisible, 20 units left of its hover position (-46 vs -26).
	    label.alpha = 0f;
		label.gameObject.transform.localPosition = new Vector3(-46,1,0);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	void OnHover(bool isOver){
		// Stops any running slide and fade so quick hover in and out doesn't leave two tweens
		// fighting over position or alpha.
		HOTween.Kill(label.gameObject.transform);
		HOTween.Kill(label);
		Debug.Log("isOver = "+ isOver);
		if(isOver){
		HOTween.To(label.gameObject.transform, 
		           .4f, 
		           new TweenParms().Prop("localPosition", new Vector3(-26,1,0), false)
		           .Ease(EaseType.EaseOutQuad));

		    HOTween.To(label, 
				.4f, 
				new TweenParms().Prop("alpha", 1, false)
				.Ease(EaseType.EaseOutQuad));
		}else{

		    HOTween.To(label.gameObject.transform, 
				.4f, 
				new TweenParms().Prop("localPosition", new Vector3(-46,1,0), false)
				.Ease(EaseType.EaseInQuad));

			HOTween.To(label, 
				.4f, 
				new TweenParms().Prop("alpha", 0, false)
				.Ease(EaseType.EaseInQuad));

		}
	}
}
