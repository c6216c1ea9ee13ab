/*
 * Drives the main menu. Awake loads ad consent and requests a banner, then Start shows it, picks
 * which of two background tracks plays, animates the title and play button in sequence and starts
 * looping animal sounds. Update shows the revoke-consent object while consent is granted. Button
 * coroutines play a click, wait 0.3 s, then open a web page or load the next scene by build index.
 * The consent, restore and purchase methods forward to Mediation and InAppController.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using DG.Tweening;

public class MainMenu : MonoBehaviour {

    public GameObject revokeConsent;

    /// <summary>
    /// Consent is loaded before the banner is requested, and both happen in Awake, which runs
    /// before Start calls ShowBanner.
    /// </summary>
    private void Awake()
    {
        Mediation.Instance.LoadConsent();
        Mediation.Instance.RequestBanner();
    }

    IEnumerator Start () {
        Mediation.Instance.ShowBanner();

        // If BGSound1 is silent it is started and BGSound2 stopped. Otherwise BGSound2 is started
        // if silent. When both are already playing, neither branch runs.
        if (!GameObject.Find("BGSound1").GetComponent<AudioSource>().isPlaying)
        {
            GameObject.Find("BGSound1").GetComponent<AudioSource> ().Play ();
            GameObject.Find("BGSound2").GetComponent<AudioSource>().Stop();
            Debug.Log("BGSound1");
        }
        else if (!GameObject.Find("BGSound2").GetComponent<AudioSource>().isPlaying)
        {
            GameObject.Find("BGSound2").GetComponent<AudioSource> ().Play ();
            GameObject.Find("BGSound1").GetComponent<AudioSource>().Stop();
            Debug.Log("BGSound2");
        }


        yield return new WaitForSeconds (0.5f);
		GameObject.Find ("Title").transform.DOLocalMoveY (1.3f, 0.5f, false).SetEase (Ease.OutBounce);

		yield return new WaitForSeconds (0.3f);
		GameObject.Find ("Play_Button").transform.DOScale (new Vector2 (1f, 1f), 1f).SetEase (Ease.OutBack);

        yield return new WaitForSeconds(0.3f);
        GameObject.Find("CowBoy_Sound").GetComponent<AudioSource>().Play();

        yield return new WaitForSeconds(0.8f);
        // This runs 1.1 s after the button's 1 s scale tween began, so the collider is resized
        // only after the tween has finished.
        GameObject.Find("Play_Button").GetComponent<BoxCollider>().size = new Vector2(1.7f, 0.87f);

        StartCoroutine(cow_sound());
        StartCoroutine(horse_sound());
    }
	
	void Update () {
        // This is checked every frame, so a consent change made elsewhere shows or hides the
        // object without a reload. Any status other than the three listed leaves it as it is.
        if (MoPubAndroid.CurrentConsentStatus == MoPubAndroid.Consent.Status.Consented)
        {
            revokeConsent.gameObject.SetActive(true);
        }
        else if (MoPubAndroid.CurrentConsentStatus == MoPubAndroid.Consent.Status.Unknown || MoPubAndroid.CurrentConsentStatus == MoPubAndroid.Consent.Status.Denied)
        {
            revokeConsent.gameObject.SetActive(false);
        }
    }   

    public void gdpr()
    {
        Mediation.Instance.RevokeConsent();
    }

    void _restore()
    {
        InAppController.Instance.RestorePurchases();
    }

    void _remove()
    {
       InAppController.Instance.BuyInAppProduct(0);
    }

    IEnumerator cow_sound(){
		GameObject.Find("Cow_Bell_Sound").GetComponent<AudioSource> ().Play ();

		yield return new WaitForSeconds (0.3f);
		GameObject.Find ("Cow_Sound").GetComponent<AudioSource> ().Play ();

		yield return new WaitForSeconds (10f);
		// Bell, then the moo 0.3 s later, then a restart, giving one cycle about every 10.3 s.
		StartCoroutine (cow_sound());
	}

	IEnumerator horse_sound(){
		yield return new WaitForSeconds (0.5f);
		GameObject.Find ("Horse_Sound").GetComponent<AudioSource> ().Play ();

		yield return new WaitForSeconds (10f);
		// The cycle is 10.5 s and runs alongside cow_sound's 10.3 s cycle, so the two sounds
		// slowly drift apart.
		StartCoroutine (horse_sound());
	}

	IEnumerator privacy_btn(){
		
		GameObject.Find("Button_Sound").GetComponent<AudioSource> ().Play ();

		yield return new WaitForSeconds (0.3f);

		print("Privacy_Button");

		Application.OpenURL ("http://studio.example/privacy-policy.html");
	}

	IEnumerator more_btn(){
		
		GameObject.Find("Button_Sound").GetComponent<AudioSource> ().Play ();

		yield return new WaitForSeconds (0.3f);

		print("More_Button");

		Application.OpenURL ("https://play.google.com/store/apps/dev?id=DEVELOPER_ID");
	}

	IEnumerator play_btn(){
		GameObject.Find("Play_Button_Sound").GetComponent<AudioSource> ().Play ();

		yield return new WaitForSeconds (0.3f);

		print("Play_Button");
		// Loads whichever scene follows this one in the build order.
		SceneManager.LoadScene (SceneManager.GetActiveScene().buildIndex + 1);
    }
}
