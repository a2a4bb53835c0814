using UnityEngine;

public class AppLovinLisener : MonoBehaviour {

    public Adverst ad;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}


    /// <summary>
    /// Called by name from the AppLovin plugin; forwards the raw event string to Adverst.
    /// </summary>
    void onAppLovinEventReceived(string ev)
    {
        Debug.Log("Event Applovin");
        Debug.Log(ev);
        ad.ApplovinnEvent(ev);

    }

}
