/*
 * Shows PrefersSave.clicksNeed on seven digit counters. Each frame, Update compares the last fully
 * shown value with the current one. When they differ, SetCounters splits the number into digits
 * and passes one to each counter's CountertScr.Rotate. It keeps retrying until all seven calls
 * return true.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using Assets.SimpleAndroidNotifications;

public class CounterManager : MonoBehaviour {
    public GameObject[] counters;
    /// <summary>
    /// lastClicks changes only when every counter accepted its digit, so a counter that returns
    /// false makes Update call SetCounters again next frame.
    /// </summary>
    private int sets = 1, lastClicks;
    public Main mainScr;
	// Use this for initialization
	void Start () {
        SetCounters(PrefersSave.clicksNeed);
	}
	
	// Update is called once per frame
	void Update () {

		if (Input.GetKeyDown(KeyCode.W))
        {
            // Each W press shows the current value of sets and then increments it.
            SetCounters(sets++);
        }
        if(lastClicks != PrefersSave.clicksNeed)
        {
            SetCounters(PrefersSave.clicksNeed);
        }
	}
    public void SetCounters(int clicks)
    {
        int numbLenght = clicks.ToString().Length - 1;
        char[] nums = new char [7];
        int localCurrent = 0;
        for (int i = 0; i < 7; i++)
        {
            nums[i] = '0';
        }
        // Digits are copied in reverse, so counters[0] gets the ones digit: 125 fills nums with
        // 5,2,1,0,0,0,0, and the unused places stay '0'.
        for (int i = numbLenght; i >= 0; i-- )
        {
            nums[localCurrent++] = clicks.ToString()[i];
        }
        int checkEnd = 0;
        for (int i = 0; i <= 6;i++ )
        {
            if (counters[i].GetComponent<CountertScr>().Rotate(nums[i].ToString()) == true)
                checkEnd++;
        }
        if (checkEnd == 7)
            lastClicks = clicks;
    }
    public void SetColors(Color c)
    {
        foreach (var i in counters) i.GetComponent<CountertScr>().SetColor(c);
    }
}
