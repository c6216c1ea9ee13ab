using UnityEngine;

/// <summary>
/// Once enabled, bobs its object down and up without end through an iTween on that object.
/// </summary>
public class DownArrowEffect : MonoBehaviour {

	void Start () {
		iTween.MoveTo (gameObject, iTween.Hash ("y", transform.position.y - 0.3f, "time", 0.5f, "looptype", iTween.LoopType.pingPong));
	}
}
