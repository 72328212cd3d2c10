/*
 * Animate slides go off to the left at x = -1250 and moves go2 to (0, 22, 0), both over 0.4
 * seconds with ease-out.
 */
using Holoville.HOTween;
using Holoville.HOTween.Plugins;
using UnityEngine;


public class RegisterAnimation : MonoBehaviour
{
		public GameObject go;
		public GameObject go2;
		// Use this for initialization
		void Start ()
		{
		
		}
	
		// Update is called once per frame
		void Update ()
		{
	
		}

		public void Animate ()
		{
				// Killing any running tween on each transform first stops a repeated Animate call
				// from stacking two position tweens; the false argument makes the targets absolute
				// positions.
				HOTween.Kill (go.transform);

				HOTween.To (go.transform, 
	           .4f, 
	           new TweenParms ().Prop ("localPosition", new Vector3 (-1250, 0, 0), false)
						.Ease (EaseType.EaseOutQuad));

				HOTween.Kill (go2.transform);

				HOTween.To (go2.transform, 
			.4f, 
			new TweenParms ().Prop ("localPosition", new Vector3 (0, 22, 0), false)
						.Ease (EaseType.EaseOutQuad));
		}			
}
