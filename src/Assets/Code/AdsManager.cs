/*
 * Shows a Unity Ads advertisement every 300 seconds of frame time, and keeps the object across
 * scene loads so the countdown carries on.
 */
using UnityEngine;
using UnityEngine.Advertisements;
public class AdsManager : MonoBehaviour {
	float t = 300;
	string gameID = string.Empty;
	void Start () {
		DontDestroyOnLoad(gameObject);
	}
	
	void Update ()
	{
		t -= Time.deltaTime;
		if(t<0)
		{
			// Reset before showing, so the next ad comes a full 300 seconds later.
			t = 300;
			ShowAds();
		}
	
	}
	public void ShowAds()
	{
		Advertisement.Show();
	}
	void Awake()
	{
		gameID = "YOUR_UNITY_ADS_GAME_ID";
		Advertisement.Initialize ( gameID );
		Debug.Log("dudu"+	Advertisement.isInitialized);
	}
}
