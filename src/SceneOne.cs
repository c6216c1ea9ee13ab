/*
 * Plays a menu intro. A character jumps in, then three title objects run their
 * _2dxFX_Teleportation value down one after another: Farming, Vegetation, Dairy. Each animation
 * coroutine lowers the value by 0.1 every 0.05 s by restarting itself, then starts the next
 * coroutine. After that the three play buttons grow in and receive colliders. The button
 * coroutines play a sound, store a level number in GameManager.Instance and load scene 1.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;

public class SceneOne : MonoBehaviour {

	// Use this for initialization
	IEnumerator Start () {
		yield return new WaitForSeconds (0.5f);
		GameObject.Find("Character").transform.DOJump (new Vector2 (-4.19f,-1.17f),3f, 1, 0.5f);
		yield return new WaitForSeconds (0.5f);
		StartCoroutine (farming_animation ());
	}

	void Update()
	{
		if (Input.GetKey (KeyCode.Escape)) {
			// Goes back one build index. GetKey is true on every frame the key stays held.
			Application.LoadLevel (Application.loadedLevel - 1);
		}
	}
	IEnumerator farming_animation()
	{
		yield return new WaitForSeconds (0.05f);
		// Each call waits 0.05 s, subtracts 0.1 and starts a fresh copy of itself. From 1 this
		// takes about ten steps, or 0.5 s, and the 0.01 threshold absorbs float rounding near
		// zero.
		if (GameObject.Find ("Farming").GetComponent<_2dxFX_Teleportation> ().Teleportation > 0.01f)
		{
			GameObject.Find ("Farming").GetComponent<_2dxFX_Teleportation> ().Teleportation -= 0.1f;
			StartCoroutine (farming_animation ());
		} 
		else
		{
			print ("Farming_Animation_Finsih");
			StartCoroutine (vegetation_animation ());
		}



	}

	IEnumerator vegetation_animation()
	{
		yield return new WaitForSeconds (0.05f);
		if (GameObject.Find ("Vegetation").GetComponent<_2dxFX_Teleportation> ().Teleportation > 0.01f)
		{
			GameObject.Find ("Vegetation").GetComponent<_2dxFX_Teleportation> ().Teleportation -= 0.1f;
			StartCoroutine (vegetation_animation ());
		} 
		else
		{
			print ("Vegetation_Animation_Finsih");
			StartCoroutine (dairy_animation ());
		}
	}

	IEnumerator dairy_animation()
	{
		yield return new WaitForSeconds (0.05f);
		if (GameObject.Find ("Dairy").GetComponent<_2dxFX_Teleportation> ().Teleportation > 0.01f)
		{
			GameObject.Find ("Dairy").GetComponent<_2dxFX_Teleportation> ().Teleportation -= 0.1f;
			StartCoroutine (dairy_animation ());
		} 
		else
		{
			print ("Dairy_Animation_Finsih");
			yield return new WaitForSeconds (0.3f);
			// The play buttons scale up 0.3 s apart. Only after the last one do they get jelly
			// effects and their collider sizes.
			GameObject.Find ("Farming_Play").transform.DOScale (new Vector2 (1f,1f),0.5f).SetEase(Ease.OutBack);
			yield return new WaitForSeconds (0.3f);
			GameObject.Find ("Vegetation_Play").transform.DOScale (new Vector2 (1f,1f),0.5f).SetEase(Ease.OutBack);
			yield return new WaitForSeconds (0.3f);
			GameObject.Find ("Dairy_Play").transform.DOScale (new Vector2 (1f,1f),0.5f).SetEase(Ease.OutBack);
			yield return new WaitForSeconds (0.5f);
			GameObject.Find ("Farming_Play").GetComponent<_2dxFX_Jelly> ().enabled = true;
			GameObject.Find ("Vegetation_Play").GetComponent<_2dxFX_Jelly> ().enabled = true;
			GameObject.Find ("Dairy_Play").GetComponent<_2dxFX_Jelly> ().enabled = true;
			GameObject.Find ("Farming_Play").GetComponent<BoxCollider> ().size = new Vector2 (1.71f, 0.78f);
			GameObject.Find ("Vegetation_Play").GetComponent<BoxCollider> ().size = new Vector2 (1.76f, 0.83f);
			GameObject.Find ("Dairy_Play").GetComponent<BoxCollider> ().size = new Vector2 (1.76f, 0.83f);


		}
	}

	IEnumerator farming_btn()
	{
		GameObject.Find ("Farming_Sound").GetComponent<AudioSource> ().Play ();
		yield return new WaitForSeconds (0.5f);
		// Farming, dairy and vegetation set level 1, 2 and 3, but all three load the same scene
		// index 1.
		GameManager.Instance.level = 1;
		print ("Farming");
		Application.LoadLevel (1);
	}

	IEnumerator vegetation_btn()
	{
		GameObject.Find ("Vegetation_Sound").GetComponent<AudioSource> ().Play ();
		yield return new WaitForSeconds (0.5f);
		print ("Vegetaion");
		GameManager.Instance.level = 3;
		Application.LoadLevel(1);
	}

	IEnumerator dairy_btn()
	{
		GameObject.Find ("Dairy_Sound").GetComponent<AudioSource> ().Play ();
		yield return new WaitForSeconds (0.5f);
		GameManager.Instance.level = 2;
		print ("Dairy");
		Application.LoadLevel(1);
	}
}
