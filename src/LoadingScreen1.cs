/*
 * Runs the loading screen. It fades in two sprites, starts a staggered pulse on five letter
 * objects and repeats a click sound. After 4.5 seconds it moves to the main menu, but only when
 * GameManager's level is 0.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class LoadingScreen1 : MonoBehaviour {

	// Use this for initialization
	void Start () {
		GameObject.Find("hey").GetComponent<SpriteRenderer>().DOFade(1.0f,1.0f);
		GameObject.Find ("loading_text").GetComponent<SpriteRenderer>().DOFade (1.0f, 2.0f).SetDelay(0.0f);
        StartCoroutine(pulseLetters());
        StartCoroutine (waitToLoad ());
		StartCoroutine (sound());
    }
	
	IEnumerator pulseLetters(){
		yield return new WaitForSeconds (0f);
		// Each letter scales to 1.1 over 0.5 s and then yoyos forever. Start delays rise by 0.2 s
		// from 1.0 s, so the pulse ripples from "k" to "o".
		GameObject.Find ("k").transform.DOScale (new Vector2 (1.1f, 1.1f), 0.5f).SetEase (Ease.OutBack).SetDelay (1f).SetLoops (-1, LoopType.Yoyo);
		GameObject.Find ("i").transform.DOScale (new Vector2 (1.1f, 1.1f), 0.5f).SetEase (Ease.OutBack).SetDelay (1.2f).SetLoops (-1, LoopType.Yoyo);
		GameObject.Find ("dd").transform.DOScale (new Vector2 (1.1f, 1.1f), 0.5f).SetEase (Ease.OutBack).SetDelay (1.4f).SetLoops (-1, LoopType.Yoyo);
		GameObject.Find ("d").transform.DOScale (new Vector2 (1.1f, 1.1f), 0.5f).SetEase (Ease.OutBack).SetDelay (1.6f).SetLoops (-1, LoopType.Yoyo);
		GameObject.Find ("o").transform.DOScale (new Vector2 (1.1f, 1.1f), 0.5f).SetEase (Ease.OutBack).SetDelay (1.8f).SetLoops (-1, LoopType.Yoyo);
	}
	IEnumerator sound(){
		yield return new WaitForSeconds (0.5f);
		GameObject.Find ("click").GetComponent<AudioSource> ().Play ();
		yield return new WaitForSeconds (0.6f);
		// Each run starts a fresh copy of itself, so a click plays 0.5 s in and then every 1.1 s
		// (0.6 + 0.5).
		StartCoroutine (sound ());
	}

	// Update is called once per frame
	void Update () {
	}

	IEnumerator  waitToLoad(){
        yield return new WaitForSeconds(4.0f);
        // If level is anything but 0, the coroutine just ends and this screen loads no scene.
        if (GameManager.Instance.level == 0)
        {
            yield return new WaitForSeconds(0.5f);
            SceneManager.LoadScene("MainMenu");
        }
	}
}
