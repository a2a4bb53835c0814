using UnityEngine;

public class AnimScr : MonoBehaviour {



	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    /// <summary>
    /// Deactivates this whole GameObject until something re-enables it.
    /// </summary>
    public void Off()
    {
        gameObject.SetActive(false);
    }

  
}
