/*
 * Lets an object be dragged and checks where it is let go. The position at pick-up is stored on
 * mouse down, the object follows the pointer on drag while keeping its z, and on release it is
 * tested against a target's box collider, picked by the object's name. If the drop misses, or the
 * target is inactive, the object goes back to the stored position. If it hits, the game gets
 * dragdestroy and then the step named after the object; the third pipe drop hides hand6.
 */
using UnityEngine;

/// <summary>
/// Makes its object draggable. Dropped on its target it hands on to the dairy game's next step;
/// anywhere else it goes back to where it was picked up.
/// </summary>
public class DairyDrag : MonoBehaviour {

	Vector3 start;

	void OnMouseDown () {
		start = transform.position;
	}

	void OnMouseDrag () {
		Vector3 pointer = Camera.main.ScreenToWorldPoint (Input.mousePosition);
		transform.position = new Vector3 (pointer.x, pointer.y, transform.position.z);
	}

	void OnMouseUp () {
		SceneFour game = FindObjectOfType<SceneFour> ();
		GameObject target = name == "Flour_Brush" ? game.flour_collider : name.StartsWith ("Pipe") ? game.milking_collider : game.cow_collider;
		BoxCollider box = target.GetComponent<BoxCollider> ();
		Vector3 offset = transform.position - target.transform.position - box.center;
		// Only the collider size is used, not the scale: a box of size 1 at (2, 1) takes any drop
		// within 0.5 of it on each axis, so (2.4, 1.3) hits.
		if (!target.activeSelf || Mathf.Abs (offset.x) > box.size.x / 2 || Mathf.Abs (offset.y) > box.size.y / 2) {
			transform.position = start;
			return;
		}
		game.dragdestroy (gameObject);
		switch (name) {
		case "Big_Water_Pipe":
			if (game.water_presses == 1) {
				game.drag (GameObject.Find ("Soap"));
				game.hand2.SetActive (true);
			} else {
				game.water_pipe_drag ();
			}
			break;
		case "Soap":
			game.hand2.SetActive (false);
			game.soap_drag ();
			break;
		case "Brush":
			game.hand3.SetActive (false);
			game.brush_drag ();
			break;
		case "Towel":
			game.hand4.SetActive (false);
			game.towel_drag ();
			break;
		case "Flour_Brush":
			game.hand5.SetActive (false);
			game.flour_brush_drag ();
			break;
		default:
			game.milk++;
			game.pipes_drag ();
			if (game.milk == 3)
				game.hand6.SetActive (false);
			break;
		}
	}
}
