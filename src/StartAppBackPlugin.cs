using UnityEngine;
using StartApp;

public class StartAppBackPlugin : MonoBehaviour {


    

    // Use this for initialization
    void Start () {
        // Loads an ad at start so one can be ready when back is pressed.
        StartAppWrapper.loadAd();
    }
	
	// Update is called once per frame
	void Update () {
	    // Escape is reported for the Android back key.
	    if(Input.GetKeyUp(KeyCode.Escape)) 
	    {
	        // The ad plugin calls back to this object by its name. False means no ad was shown.
	        if (!StartAppWrapper.onBackPressed(gameObject.name))  // Callback with this
	        {
	            // No ad available - Close current activity and return to lower one
                exit();
	        }
	    }
	}
    void exit()
    {
        Application.Quit();
    }
}
