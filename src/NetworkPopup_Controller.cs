using UnityEngine;

// The main menu's advert popup: asks the ad network for an interstitial.
public class NetworkPopup_Controller : MonoBehaviour {

	public void CheckAd(){
		Interstitials.showAd();
	}
}
