/*
 * Runs the win sequence after a level. WinEx spawns an explosion, chooses the current and next
 * reward for PrefersSave.GameState, and starts a four-second wait before ShowWinAlert. The player
 * either claims the reward by entering a wallet in GetReward or moves up a level in Nextlevel.
 * Both paths reset the clicks and crystal state, save through Main, and reload scene "1".
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using Assets.SimpleAndroidNotifications;
using StartApp;

public class WinnerScript : MonoBehaviour {
    public Animator animWin;
    public Text congrText;
    private string winReward, nextReward;
	private int levelIndex;
	public GameObject getRewardAlert, alertCongr;
	public Text getText;
	public GameObject prizeAlert;
	public Text inputEmail,outputEmail;
	bool moveSlider = false;
	public GameObject winCoin, player;
	public InputField inpEmail;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	public void HideUI()
	{
		animWin.SetBool("Win", true);
	}
	public void WinEx()
	{
		Instantiate(Resources.Load("Prefabs/WinExplosion",typeof(GameObject)));
		StartCoroutine(Wins());
		// Rewards are display strings with a comma decimal; an unknown state leaves them as they
		// were.
		switch(PrefersSave.GameState)
		{
			case 1:
				nextReward = "0,3";
				winReward = "0,2";
				levelIndex = 0;
				break;
			case 2:
				nextReward = "0,4";
				winReward = "0,3";
				levelIndex = 1;
				break;
			case 3:
				nextReward = "0,5";
				winReward = "0,4";
				levelIndex = 2;
				break;
			// At level 4 both values are "0,5", so ShowWinAlert skips the offer to increase and
			// goes straight to GetNowReward.
			case 4:
				nextReward = "0,5";
				winReward = "0,5";
				levelIndex = 3;
				break;
			default:
				break;
		}
		winCoin.SetActive(true);
		player.SetActive(false);
	}
	IEnumerator Wins()
	{
		float timer = 0;
		while (timer < 4f)
		{
			timer += Time.deltaTime;
			yield return null;
		}
		ShowWinAlert();
	}
	
	public void ShowWinAlert()
	{
		// The congratulation alert offers a choice only when a higher reward exists.
		if (winReward != "0,5")
		{
			alertCongr.SetActive(true);
			
			congrText.text = "You won " + winReward +" BitCoin Cash!\n You could increase your Reward to " + nextReward.ToString() + " or\n Get this Reward now.";
		}
		else
		{
			GetNowReward();
		}
	}
	public void GetNowReward()
	{
		getRewardAlert.SetActive(true);
		alertCongr.SetActive(false);
		string result = GetComponent<Main>().save.saveEmail;
		// The saved wallet is prefilled only if it passes the same check GetReward uses.
		if(result.Length > 27 && result.Length < 37)
		{
			if (result[0] == '1' || result[0] == '3')
			{
				inpEmail.text = GetComponent<Main>().save.saveEmail;
			}
		}

	}
	
	public void GetReward()
	{
		var result = inputEmail.text;
		// Falls back to outputEmail when the input field's text is shorter than two characters.
		if(result.Length < 2)
		{
			result = outputEmail.text;
		}

		// The address must be 28 to 36 characters long and start with '1' or '3'.
		if (result.Length > 27 && result.Length < 37 && (result[0] == '1' || result[0] == '3'))
		{
			GetComponent<ShowToast>().showToastOnUiThread("You will get your reward within 10 buisness days");
			// A valid claim starts a new round from level 1 with 1000000 clicks to go.
			PrefersSave.clicksNeed = 1000000;
			GetComponent<Main>().save.crystalState = 1;
			PrefersSave.GameState = 1;
			string winEvent = "redeem_";
			winEvent += winReward;
			// The reported event name ends with the reward string, for example "redeem_0,3".
			AppMetrica.Instance.ReportEvent(winEvent);
			GetComponent<Main>().SaveData();
			SceneManager.LoadScene("1");
		}
		else
			GetComponent<ShowToast>().showToastOnUiThread("wrong bitcoin wallet");

	}
	public void Nextlevel()
	{
		// moveSlider blocks a second call before the scene reloads.
		if(!moveSlider)
		{
			PrefersSave.clicksNeed = 1000000;
			GetComponent<Main>().save.crystalState = 1;
			PrefersSave.GameState++;
			// GameState wraps from 4 back to 1.
			if (PrefersSave.GameState > 4)
				PrefersSave.GameState = 1;
			GetComponent<Main>().SaveData();
			moveSlider = true;
			SceneManager.LoadScene("1");
		}
	}
}
