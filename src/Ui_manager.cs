/*
 * Handles the main screen's buttons and panels: settings, FAQ, daily reward, exit, the internet
 * warning, card selection, spin and the x2 boost. Most actions first call ChechkInternet, which
 * also refuses every action while the tutorial is showing. It shares state through Main (save
 * data, boost multiplier, ad flags) and through the static PrefersSave values. The boost is timed
 * by a coroutine, and the offer and daily-reward panels feed their click counts into DoubleWin
 * through winsClick.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System;
using Assets.SimpleAndroidNotifications;

public class Ui_manager : MonoBehaviour
{
	/// <summary>
	/// selectedCardNow is -1 until a card is chosen; winsClick holds the click amount that
	/// DoubleWin passes to the ad object.
	/// </summary>
	private int selectedCardNow = -1, winsClick;
	private float boostTimer;

	public GameObject blackIm;
	public GameObject settings;
	public GameObject Faq;
	public GameObject BoostTm, BoostButton;
	public GameObject DailyReward, ExitMenu, InternetCheck;
	public GameObject[] cards;
	public GameObject checkUi;
	public GameObject emailInputText, emailOututputtext;
	public GameObject redeemUI, selectedCard, offerCongr, winMessage, winCanvas;
	private bool WInNow;
	public GameObject spin;
	public GameObject cellLevel;
	public GameObject[] textsLevel;
	private bool canBoost;
	private int daileRewardClicks;
	public InputField infp;

	// Use this for initialization
	void Start()
	{
		setlevelText();
	}

	// Update is called once per frame
	void Update()
	{
	}
	/// <summary>
	/// Saves through Main and loads the separate "spin" scene, unlike ShowSpin, which animates an
	/// in-scene panel.
	/// </summary>
	public void SHowSpin()
	{
		if (ChechkInternet())
		{
			GetComponent<SoundManager>().playClick();
			GetComponent<Main>().SaveData();
			SceneManager.LoadScene("spin");
		}
	}
	public void ShowFAQ()
	{
		GetComponent<SoundManager>().playClick();
		Faq.SetActive(true);
	}
	public void HideFaq()
	{
		GetComponent<SoundManager>().playClick();
		Faq.SetActive(false);
	}
	public void SaveSettings()
	{
		string resultEml = emailInputText.GetComponent<Text>().text;
		// A wallet is accepted only if it is 28 to 36 characters long and starts with '1' or '3';
		// anything else leaves the saved value unchanged.
		if (resultEml.Length > 27 && resultEml.Length < 37 && (resultEml[0] == '1' || resultEml[0] == '3'))
		{
			GetComponent<ShowToast>().showToastOnUiThread("changes saved");
			GetComponent<Main>().save.saveEmail = resultEml;
		}

		else
		{
			Debug.Log(resultEml);
			GetComponent<ShowToast>().showToastOnUiThread("wrong bitcoin wallet");
		}

	}
	public void ShowSettings()
	{
        // Settings can't open during the tutorial.
        if (GetComponent<tutorial>().showTut)
            return;
		GetComponent<SoundManager>().playClick();
		string result = GetComponent<Main>().save.saveEmail;
		// The input field is prefilled only when the saved value is longer than two characters.
		if(result.Length > 2)
		{
			infp.text = result;
		}
        
		settings.SetActive(true);
		blackIm.SetActive(true);
	}
	public void HideSettings()
	{
		GetComponent<SoundManager>().playClick();
		settings.SetActive(false);
		blackIm.SetActive(false);
	}
	public void AppTour()
	{
		GetComponent<SoundManager>().playClick();
		HideSettings();
		GetComponent<tutorial>().ShowZeroTut();
	}
	public void BoostStart()
	{
		if(ChechkInternet())
		{
			GetComponent<SoundManager>().playClick();
			DateTime dt = DateTime.Now;
			DateTime last = GetComponent<Main>().save.lastBoost;
			print(dt);
			print(last);
			print((dt - last).TotalMinutes);
			if (!ChechkInternet()) return;
			// A boost may start only when more than 15 minutes have passed since save.lastBoost.
			if ((dt - last).TotalMinutes > 15)
			{
				// The boost state is set only when ShowVideoOffer(false) returns true; otherwise
				// the player just gets a toast.
				if (GetComponent<Main>().ad.ShowVideoOffer(false))
				{
					canBoost = false;
					BoostTm.SetActive(true);
					BoostButton.SetActive(false);
					GetComponent<Main>().boostCoof = 2;
					// The boost lasts 59 seconds of scaled game time, counted down in BoostTimer.
					boostTimer = 59;
					// lastBoost is set one minute ahead, so the next boost opens 16 minutes after
					// this one starts, which is 15 minutes after it ends.
					GetComponent<Main>().save.lastBoost = DateTime.Now.AddMinutes(1);
					StartCoroutine(BoostTimer());
				}
				else
				{
					GetComponent<ShowToast>().showToastOnUiThread("Please wait for server connection");
				}
			}
			else
			{
				// Remaining wait time, for example 10 minutes elapsed gives 05:00.
				TimeSpan left = TimeSpan.FromMinutes(15) - (dt - last);
				string sToast = "Boost x2 will be available in " + left.Minutes.ToString("00") + ":" + left.Seconds.ToString("00") + " minutes";
				GetComponent<ShowToast>().showToastOnUiThread(sToast);

			}

		}
	}

	/// <summary>
	/// Counts boostTimer down each frame, then hides the timer, shows the button again and resets
	/// boostCoof to 1.
	/// </summary>
	IEnumerator BoostTimer()
	{
		Text text = BoostTm.transform.GetChild(0).GetComponent<Text>();
		while(boostTimer > 0)
		{
			// Time.deltaTime scales with Time.timeScale, so the countdown stops while the game is
			// paused.
			boostTimer -= Time.deltaTime;
			// The value is rounded to whole seconds, so 58.6 shows as "0:59".
			text.text = "0:" + Mathf.RoundToInt(boostTimer).ToString("00");
			yield return null;
		}
		BoostTm.SetActive(false);
		BoostButton.SetActive(true);
		GetComponent<Main>().boostCoof = 1;
	}

	public void ShowDeilyRew(int clicks)
	{
			GetComponent<SoundManager>().playClick();
			DailyReward.SetActive(true);
			DailyReward.transform.GetChild(1).GetComponent<Text>().text = "We give you " + clicks + " bonus clicks, thank you for being with us! ";
			// Kept so DoubleDayReward can double the same amount.
			daileRewardClicks = clicks;
	}
	public void HideDailyRewards()
	{
		GetComponent<SoundManager>().playClick();
		DailyReward.SetActive(false);
		GetComponent<Main>().ad.ShowNAtiveBanner();
	}
	public void ShowExit()
	{
		ExitMenu.SetActive(true);
	}
	public void HideExit()
	{
		ExitMenu.SetActive(false);
	}
	public void Exit()
	{
		Application.Quit();
	}
	public void ShowCheckInternet()
	{
		InternetCheck.SetActive(true);
	}
	public void HideCheckInternet()
	{
		// Restores normal time in case the game was paused when the warning appeared.
		Time.timeScale = 1;
		InternetCheck.SetActive(false);
	}
	public bool ChechkInternet()
	{
        // Returns false during the tutorial without showing the warning, so callers silently do
        // nothing.
        if (GetComponent<tutorial>().showTut)
            return false;
		if (Application.internetReachability == NetworkReachability.NotReachable)
		{
			ShowCheckInternet();
			return false;
		}
		else
			return true;
	}
	public void HideOfferCongr()
	{
		GetComponent<Main>().ad.ShowNAtiveBanner();
		Time.timeScale = 1;
		offerCongr.SetActive(false);
	}
	public void DoubleWin()
	{
		GetComponent<SoundManager>().playClick();
		Time.timeScale = 1;
		offerCongr.SetActive(false);
		// These flags on the ad object request the double-reward video for winsClick clicks; the
		// video itself is handled there.
		GetComponent<Main>().ad.offerDoub = true;
		GetComponent<Main>().ad.offerDouble = winsClick;
		GetComponent<Main>().ad.itIsOffer = false;
		GetComponent<Main>().ad.needDoubleVideo = true;
		AppMetrica.Instance.ReportEvent("double");
	}
	public void DoubleDayReward()
	{
		// Copies the daily reward amount into winsClick before DoubleWin reads it.
		winsClick = daileRewardClicks;
		DailyReward.SetActive(false);
		DoubleWin();
	}
	public void SelectCards(GameObject check)
	{
		// Card selection checks reachability directly, so it still works during the tutorial,
		// unlike ChechkInternet.
		if (Application.internetReachability == NetworkReachability.NotReachable)
		{
			GetComponent<ShowToast>().showToastOnUiThread("Check your internet connection and try again");
			return;
		}
		// Clears the highlight on the saved card and on the card chosen earlier before
		// highlighting the new one.
		if (GetComponent<Main>().save.checkCard >= 0)
			cards[GetComponent<Main>().save.checkCard].GetComponent<Image>().color = Color.white;
		if (selectedCardNow >= 0)
		{
			cards[selectedCardNow].GetComponent<Image>().color = Color.white;
		}
		// The card's CardsNumber.number doubles as its index into cards.
		selectedCardNow = check.GetComponent<CardsNumber>().number;
		if (!checkUi.activeSelf)
			checkUi.SetActive(true);
		check.GetComponent<Image>().color = new Color(0.5f, 0.5f, 0.5f, 1);
		// The check mark is moved onto the chosen card's anchored position.
		checkUi.GetComponent<RectTransform>().anchoredPosition = check.GetComponent<RectTransform>().anchoredPosition;
		
	}
	public void ShowOfferCongr(string clicks)
	{
		offerCongr.SetActive(true);
		offerCongr.transform.GetChild(0).GetComponent<Text>().text = "You earned " + clicks + " clicks, want to double it?";
		// The earned amount is subtracted from PrefersSave.clicksNeed, which the counters then
		// show; int.Parse throws if clicks is not a whole number.
		PrefersSave.clicksNeed -= int.Parse(clicks);
		winsClick = int.Parse(clicks);
	}
	public void RateUs()
	{
		GetComponent<SoundManager>().playClick();
		if(ChechkInternet())
			Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.rewardgame");
	}
	public void ShowSpin()
	{
		if(ChechkInternet())
		{
			GetComponent<SoundManager>().playClick();
			spin.SetActive(true);
			spin.GetComponent<Animator>().SetBool("show", true);
		}

	}
	public void HideSpin()
	{
		// The spin panel closes only when SpinnerScr.canExit allows it.
		if (GetComponent<SpinnerScr>().canExit)
		{
			GetComponent<SoundManager>().playClick();
			spin.GetComponent<Animator>().SetBool("show", false);
		}
	}
	public void setlevelText()
	{
		Vector3 cellPosition;
		// Puts cellLevel at the x of the label for the current level (GameState 1 to 4 uses
		// textsLevel[0] to textsLevel[3]) with y set to 0.
		switch (PrefersSave.GameState)
		{
			case 1:
				 cellPosition = textsLevel[0].GetComponent<RectTransform>().transform.localPosition;
				 cellPosition.y = 0;
				 cellLevel.GetComponent<RectTransform>().transform.localPosition = cellPosition;
				break;
			case 2:
				cellPosition = textsLevel[1].GetComponent<RectTransform>().transform.localPosition;
				cellPosition.y = 0;
				cellLevel.GetComponent<RectTransform>().transform.localPosition = cellPosition;
				break;
			case 3:
				cellPosition = textsLevel[2].GetComponent<RectTransform>().transform.localPosition;
				cellPosition.y = 0;
				cellLevel.GetComponent<RectTransform>().transform.localPosition = cellPosition;
				break;
			case 4:
				cellPosition = textsLevel[3].GetComponent<RectTransform>().transform.localPosition;
				cellPosition.y = 0;
				cellLevel.GetComponent<RectTransform>().transform.localPosition = cellPosition;
				break;
			default:
				 // Any other state falls back to the first level's label.
				 cellPosition = textsLevel[0].GetComponent<RectTransform>().transform.localPosition;
				cellPosition.y = 0;
				cellLevel.GetComponent<RectTransform>().transform.localPosition = cellPosition;
				break;
		}
	}
	public void SetActiveFaq(GameObject ob)
	{
		ob.SetActive(!ob.activeSelf);
	}
	public void ChangeIconFaq(GameObject par)
	{
		// A Sprite's ToString gives its name followed by "(UnityEngine.Sprite)", so this switches
		// between the active and the plain arrow.
		if(par.GetComponent<Image>().sprite.ToString() == "ic_arrow_active (UnityEngine.Sprite)")
		{
			par.GetComponent<Image>().sprite = Resources.Load("sprites/UI/ic_arrow", typeof(Sprite)) as Sprite;
		}
		else
		{
			par.GetComponent<Image>().sprite = Resources.Load("sprites/UI/ic_arrow_active", typeof(Sprite)) as Sprite;
		}
		
	}

}
