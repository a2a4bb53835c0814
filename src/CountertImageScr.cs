/*
 * Shows one digit as an Image sprite loaded from Resources under "sprites/" plus the digit. It
 * remembers the last digit so an unchanged digit skips the load, and Rotate always reports true.
 */
using UnityEngine;
using UnityEngine.UI;

public class CountertImageScr : MonoBehaviour {
    private string currentNumb;
    
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
        
	}
    public bool Rotate(string x)
    {
        if (x == currentNumb)
            return true;
        GetComponent<Image>().sprite = Resources.Load("sprites/"+x, typeof(Sprite))as Sprite;
        currentNumb = x;
        return true;
    }
    public void SetColor(Color c)
    {
        GetComponent<Image>().color = c;
    }
}
