/*
 * Keeps a single ad object alive across scenes and runs a two-step interstitial flow: the first
 * request loads an ad, and later calls display it once the plugin reports it is ready.
 */
using UnityEngine;

public class AdsGameObject : MonoBehaviour {

	private bool interstitalRequested = false;
	private static AdsGameObject instance = null;
	private string adUnitIDInterstitial = "YOUR_ADMOB_INTERSTITIAL_AD_UNIT_ID";

	void Awake() {
		// Any later copy destroys itself, so the first instance stays the only one.
		if(instance) {
			DestroyObject(gameObject);
		} else {
			instance = this;
			DontDestroyOnLoad(gameObject);
		}
	}

	// Use this for initialization
	void Start () {
	
	}
	
	public void ShowInterstital() {
		if(interstitalRequested && AdMobAndroid.isInterstitalReady()) {
			AdMobAndroid.displayInterstital();
			interstitalRequested = false;
		}
	}

	public void RequestInterstital() {
		if(interstitalRequested) {
			ShowInterstital();
			return;
		}

		interstitalRequested = true;
		AdMobAndroid.requestInterstital(adUnitIDInterstitial);
	}
}
