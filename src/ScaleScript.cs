/*
 * Makes the object pulse forever, growing its scale by 0.1 on x and y and back.
 */
using UnityEngine;

public class ScaleScript : MonoBehaviour {

	// Use this for initialization
	void Start () {
			// The target is relative to the starting scale, so a scale of 1.0 ping-pongs between
			// 1.0 and 1.1 every 0.5 s.
			iTween.ScaleTo (gameObject, iTween.Hash ("x", gameObject.transform.localScale.x+0.1f, "y", gameObject.transform.localScale.y+0.1f, "time", 0.5f, "easetype", iTween.EaseType.linear, "loopType", iTween.LoopType.pingPong));			
	}
	
}
