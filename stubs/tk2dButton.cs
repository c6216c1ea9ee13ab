// Replacement for 2D Toolkit's button, which can't be had here: a tap on its object sends messageName
// to targetObject while the button is enabled.
using UnityEngine;

public class tk2dButton : MonoBehaviour {
	public GameObject targetObject;
	public string messageName;

	void OnMouseUp () {
		if (enabled) targetObject.SendMessage (messageName);
	}
}
