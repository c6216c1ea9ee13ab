/*
 * Runs a step-by-step dairy cleaning and milking scene in a fixed order: soap, brush, water pipe,
 * towel, flour brush, then the milk pipes. Each public *_drag method starts a short coroutine that
 * shrinks the used tool, plays its particle burst for 1 s, and then unlocks the next tool. A tool
 * is unlocked by attaching DairyDrag through drag, and a looping hint hand is shown at its target.
 * Objects are looked up by name with GameObject.Find each time, so every named object must exist
 * and be active when its step runs. When milk is exactly 3 the cow is enabled, and the cow runs
 * the pump animation and brings in the end buttons.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;

public class SceneFour : MonoBehaviour {

	/// <summary>
	/// Hint hands assigned in the Inspector. Most steps activate one and loop it toward the next
	/// drop target with iTween. hand1 and hand7 are instead driven by components already on them.
	/// </summary>
	public GameObject hand1;
	public GameObject hand2;
	public GameObject hand3;
	public GameObject hand4;
	public GameObject hand5;
	public GameObject hand6;
	/// <summary>
	/// Drop areas switched per step. flour_collider is active only during the flour-brush step, and
	/// milking_collider only from milking_btn until pipes_drag sees milk at 3.
	/// </summary>
	public GameObject milking_collider;
	public GameObject flour_collider;
	public GameObject cow_collider;
	public GameObject hand7;

	/// <summary>
	/// Both are reset to zero in Start. water_presses counts runs of water_btn, and milk gates
	/// pipes_drag, which proceeds only at exactly 3.
	/// </summary>
	[HideInInspector] public int water_presses;
	[HideInInspector] public int milk;
	bool check;
	int check_helper;

	// Use this for initialization
	void Start () {
	  water_presses = 0;
		milk = 0;
		check = false;
		check_helper = 0;

		GameObject.Find ("Cow_Sound").GetComponent<AudioSource> ().Play ();

		}

	public void drag (GameObject Givenobject)
	{
		// Each call attaches another DairyDrag, which is what makes the object draggable.
		// dragdestroy removes the first one found.
		Givenobject.AddComponent<DairyDrag> ();
	}

	public void dragdestroy (GameObject Givenobject)
	{
		Destroy (Givenobject.GetComponent<DairyDrag>());
	}

	// Update is called once per frame
	void Update () {

	}

	IEnumerator water_btn()
	{
		GameObject.Find ("Button_Sound").GetComponent<AudioSource> ().Play ();

		// Stops the first hint's motion and hides it once the water pipe is pressed.
		GameObject.Find ("Hand_Indication1").GetComponent<iTween>().enabled = false;
		GameObject.Find ("Hand_Indication1").SetActive (false);

		// Disabling the button blocks repeat presses until brush_wait turns it back on. The heat
		// effect is swapped for jelly after a 0.3 s pause.
		GameObject.Find ("Water_Pipe").GetComponent<tk2dButton> ().enabled = false;
		GameObject.Find ("Button_Sound").GetComponent<AudioSource> ().Play ();
		GameObject.Find ("Water_Pipe").GetComponent<_2dxFX_Heat> ().enabled = false;
		yield return new WaitForSeconds (0.3f);

		GameObject.Find ("Water_Pipe").GetComponent<_2dxFX_Jelly> ().enabled = true;
		iTween.MoveTo (GameObject.Find ("Big_Water_Pipe"), iTween.Hash ("x", 3.951186f, 
			"y", -2.101935f, "easetype", iTween.EaseType.easeOutBack));

		drag (GameObject.Find ("Big_Water_Pipe"));

		water_presses++;
		print ("a");
	}

	public void soap_drag()
	{
		StartCoroutine (soap_wait ());
	}

	IEnumerator soap_wait()
	{
		// The first 0.5 s wait and the shrink window let the soap disappear before its particles
		// burst for 1 s. The other *_wait coroutines repeat this pattern.
		yield return new WaitForSeconds (0.5f);

		iTween.ScaleTo (GameObject.Find ("Soap"), iTween.Hash ("x", 0f,
			"y", 0f, "easetype", iTween.EaseType.easeInBack));
		yield return new WaitForSeconds (0.4f);

		GameObject.Find ("Soap_Particle").GetComponent<ParticleSystem> ().Play ();


		yield return new WaitForSeconds (1f);
		GameObject.Find ("Soap_Particle").GetComponent<ParticleSystem> ().Stop ();
		GameObject.Find ("Brush").GetComponent<_2dxFX_Heat> ().enabled = true;
		
		drag (GameObject.Find ("Brush"));

		hand3.SetActive (true);
		iTween.MoveTo (hand3, iTween.Hash ("x", 1.224121f,
			"y", 0.1068502f, "looptype", iTween.LoopType.loop));
	}

	public void brush_drag()
	{
		StartCoroutine (brush_wait ());
	}

	IEnumerator brush_wait()
	{
		yield return new WaitForSeconds (0.5f);

		iTween.ScaleTo (GameObject.Find ("Brush"), iTween.Hash ("x", 0f,
			"y", 0f, "easetype", iTween.EaseType.easeInBack));
		yield return new WaitForSeconds (0.5f);

		GameObject.Find ("Brush_Particle").GetComponent<ParticleSystem> ().Play ();

		yield return new WaitForSeconds (1f);
		GameObject.Find ("Brush_Particle").GetComponent<ParticleSystem> ().Stop ();

		// The water pipe returns to a pressable state: its jelly goes off, and 0.2 s later its
		// heat and button come back on, with hand1 pointing at it again.
		GameObject.Find ("Water_Pipe").GetComponent<_2dxFX_Jelly> ().enabled = false;

		yield return new WaitForSeconds (0.2f);

		GameObject.Find ("Water_Pipe").GetComponent<_2dxFX_Heat> ().enabled = true;
		GameObject.Find ("Water_Pipe").GetComponent<tk2dButton> ().enabled = true;

		 hand1.SetActive(true);
		 hand1.GetComponent<iTween>().enabled = true;

	}

	public void water_pipe_drag()
	{
		StartCoroutine (water_pipe_wait ());
	}

	IEnumerator water_pipe_wait()
	{
		GameObject.Find ("Water_Pipe").GetComponent<_2dxFX_Jelly> ().enabled = false;

		iTween.ScaleTo (GameObject.Find ("Water_Pipe"), iTween.Hash ("x", 0f,
			"y", 0f, "easetype", iTween.EaseType.easeInBack));

		yield return new WaitForSeconds (0.5f);

		GameObject.Find ("Water_Pipe_Particle").GetComponent<ParticleSystem> ().Play ();

		yield return new WaitForSeconds (1f);
		GameObject.Find ("Water_Pipe_Particle").GetComponent<ParticleSystem> ().Stop ();
		// Unlocks the towel. Unlike the brush and flour brush, it gets no heat highlight.
		drag (GameObject.Find ("Towel"));

		hand4.SetActive(true);
		iTween.MoveTo (hand4, iTween.Hash ("x", 1.017503f,
			"y", 0.2349782f, "looptype", iTween.LoopType.loop));

	}

	public void towel_drag()
	{
		StartCoroutine (towel_wait ());
	}

	IEnumerator towel_wait()
	{
		yield return new WaitForSeconds (0.5f);

		iTween.ScaleTo (GameObject.Find ("Towel"), iTween.Hash ("x", 0f,
			"y", 0f, "easetype", iTween.EaseType.easeInBack));
		yield return new WaitForSeconds (0.5f);

		GameObject.Find ("Towel_Particle").GetComponent<ParticleSystem> ().Play ();

		yield return new WaitForSeconds (1f);
		GameObject.Find ("Towel_Particle").GetComponent<ParticleSystem> ().Stop ();


		// The flour brush grows from its hidden scale back to 1 and is highlighted before it
		// becomes draggable.
		iTween.ScaleTo (GameObject.Find ("Flour_Brush"), iTween.Hash ("x", 1f,
			"y", 1f, "easetype", iTween.EaseType.easeOutBack));


		GameObject.Find ("Flour_Brush").GetComponent<_2dxFX_Heat> ().enabled = true;

		// The Vector2 values convert to Vector3 with z = 0, so this sets the box's x and y centre
		// and extent and zeroes its depth.
		GameObject.Find ("Flour_Brush").GetComponent<BoxCollider> ().center = new Vector2 (0.12f, 0f);
		GameObject.Find ("Flour_Brush").GetComponent<BoxCollider> ().size = new Vector2 (0.65f, 2.94f);

		// Cow_Collider is disabled before flour_collider is enabled, so only the flour target is
		// live in this step. Once inactive, Cow_Collider can no longer be found by name.
		GameObject.Find ("Cow_Collider").SetActive (false);
		flour_collider.SetActive (true);

		drag (GameObject.Find ("Flour_Brush"));
		hand5.SetActive(true);
		iTween.MoveTo (hand5, iTween.Hash ("x", 1.128682f,
			"y", -2.993757f, "looptype", iTween.LoopType.loop));
	}

	public void flour_brush_drag()
	{
		StartCoroutine (flour_brush_wait ());
	}

	IEnumerator flour_brush_wait()
	{
		yield return new WaitForSeconds (0.5f);

		iTween.ScaleTo (GameObject.Find ("Flour_Brush"), iTween.Hash ("x", 0f,
			"y", 0f, "easetype", iTween.EaseType.easeInBack));
		yield return new WaitForSeconds (0.5f);

		GameObject.Find ("Flour_Brush_Particle").GetComponent<ParticleSystem> ().Play ();

		yield return new WaitForSeconds (1f);
		GameObject.Find ("Flour_Brush_Particle").GetComponent<ParticleSystem> ().Stop ();

		// The flour drop area is switched off once used, and the milk object then moves in to
		// (0.28, 0.73).
		flour_collider.SetActive (false);

		iTween.MoveTo (GameObject.Find ("Milk"), iTween.Hash ("x", 0.28f,
			"y", 0.73f, "easetype", iTween.EaseType.easeOutBack));
	}

	IEnumerator milking_btn()
	{
		print ("btn");
		GameObject.Find ("Button_Sound").GetComponent<AudioSource> ().Play ();
		yield return new WaitForSeconds (0.5f);

		// Milk jumps to (9.64, 1.1) in one 0.5 s arc of height 2. At the same time the three pipes
		// drop to local y -2.27 and become draggable.
		GameObject.Find ("Milk").transform.DOJump (new Vector2 (9.64f, 1.1f),2f, 1, 0.5f).SetEase(Ease.Linear);
		GameObject.Find ("Pipe1").transform.DOLocalMoveY (-2.27f, 0.5f).SetEase(Ease.OutBack);
		GameObject.Find ("Pipe2").transform.DOLocalMoveY (-2.27f, 0.5f).SetEase(Ease.OutBack);
		GameObject.Find ("Pipe3").transform.DOLocalMoveY (-2.27f, 0.5f).SetEase(Ease.OutBack);
		drag (GameObject.Find ("Pipe1"));
		drag (GameObject.Find ("Pipe2"));
		drag (GameObject.Find ("Pipe3"));
		hand6.SetActive(true);
		iTween.MoveTo (hand6, iTween.Hash ("x", 1.828572f,
			"y", -0.464602f, "looptype", iTween.LoopType.loop));
		milking_collider.SetActive (true);
	}

	public void pipes_drag()
	{
		// Only an exact count of 3 continues. Any other value leaves the scene unchanged, so this
		// can safely run after every pipe drop.
		if(milk == 3)
		{
		milking_collider.SetActive (false);
		print ("Done");
		iTween.MoveTo (GameObject.Find ("Milk_Can"), iTween.Hash ("x", 3.90376f,
			"y", -1.724963f));
		// The cow's collider is enabled, and hand7 is shown with its DownArrowEffect pointing at
		// the cow.
		GameObject.Find ("Cow").GetComponent<BoxCollider> ().enabled = true;

			hand7.SetActive (true);
			hand7.GetComponent<DownArrowEffect> ().enabled = true;
		
		}

	}

	public void cow_btn()
	{
		GameObject.Find ("Cow").GetComponent<tk2dButton> ().enabled = false;
		GameObject.Find ("Button_Sound").GetComponent<AudioSource> ().Play ();
		hand7.GetComponent<iTween> ().enabled = false;
		hand7.SetActive (false);
		GameObject.Find ("Pump_Sound").GetComponent<AudioSource> ().Play ();
		// Each pipe punches 0.1 upward ten times at 0.5 s per loop. Pipe2, Pipe3 and Pipe1 start
		// at 0, 0.5 and 1 s, so Pipe1 ends at 1 + 10 × 0.5 = 6 s, which matches the wait in
		// cow_wait.
		GameObject.Find ("Pipe1").transform.DOPunchPosition (new Vector2 (0,0.1f), 0.5f, 2, 1f, false).SetLoops(10).SetDelay(1f);
		GameObject.Find ("Pipe2").transform.DOPunchPosition (new Vector2 (0,0.1f), 0.5f, 2, 1f, false).SetLoops(10);
		GameObject.Find ("Pipe3").transform.DOPunchPosition (new Vector2 (0,0.1f), 0.5f, 2, 1f, false).SetLoops(10).SetDelay(0.5f);

		StartCoroutine (cow_wait ());
	}

	IEnumerator cow_wait()
	{
		yield return new WaitForSeconds (6f);
		GameObject.Find ("Pump_Sound").GetComponent<AudioSource> ().Stop ();
		// The pipes leave downward 0.3 s apart, and the milk can then moves to x 10. Only after
		// that do the win sound and the end buttons appear.
		iTween.MoveTo (GameObject.Find ("Pipe1"), iTween.Hash ("y", -10f,
			"easetype", iTween.EaseType.easeInBack));
		yield return new WaitForSeconds (0.3f);

		iTween.MoveTo (GameObject.Find ("Pipe2"), iTween.Hash ("y", -10f,
			"easetype", iTween.EaseType.easeInBack));
		yield return new WaitForSeconds (0.3f);

		iTween.MoveTo (GameObject.Find ("Pipe3"), iTween.Hash ("y", -10f,
			"easetype", iTween.EaseType.easeInBack));
		yield return new WaitForSeconds (0.3f);

		iTween.MoveTo (GameObject.Find ("Milk_Can"), iTween.Hash ("x", 10f));
		yield return new WaitForSeconds (0.3f);

		GameObject.Find ("Winning_Sound").GetComponent<AudioSource> ().Play ();
		iTween.MoveTo (GameObject.Find ("Home_Button"), iTween.Hash ("y", -2.6f,
			"easetype", iTween.EaseType.easeOutBounce));
		yield return new WaitForSeconds (0.2f);

		iTween.MoveTo (GameObject.Find ("Replay_Button"), iTween.Hash ("x", -1.99f,
			"easetype", iTween.EaseType.easeOutBack));

		iTween.MoveTo (GameObject.Find ("Rate_Button"), iTween.Hash ("x", 3.19f,
			"easetype", iTween.EaseType.easeOutBack));
	}

	IEnumerator home_btn()
	{
		GameObject.Find ("Button_Sound").GetComponent<AudioSource> ().Play ();
		yield return new WaitForSeconds (0.3f);
		// LoadLevel takes effect at the end of the frame, so the PlayerPrefs update below still
		// runs. It writes 2 when Value is 1 and 1 otherwise, so repeated presses alternate 1, 2,
		// 1.
		Application.LoadLevel (2);

		if (PlayerPrefs.GetInt ("Value", 0) == 1) {
			PlayerPrefs.SetInt ("Value", 2);
		}
		else {
			PlayerPrefs.SetInt ("Value", 1);
		}
	}

	IEnumerator replay_btn()
	{
		GameObject.Find ("Button_Sound").GetComponent<AudioSource> ().Play ();
		yield return new WaitForSeconds (0.3f);
		// Behaves exactly like home_btn: loads scene 2 and toggles Value between 1 and 2.
		Application.LoadLevel (2);

		if (PlayerPrefs.GetInt ("Value", 0) == 1) {
			PlayerPrefs.SetInt ("Value", 2);
		}
		else {
			PlayerPrefs.SetInt ("Value", 1);
		}
	}

	IEnumerator rate_btn()
	{
		GameObject.Find ("Button_Sound").GetComponent<AudioSource> ().Play ();
		yield return new WaitForSeconds (0.3f);

		// Opens a fixed external URL 0.3 s after the button sound.
		Application.OpenURL ("https://play.google.com/store/apps/details?id=com.example.farming.simulator");
	}
}
