/*
 * Steps through a five-step tutorial overlay. It starts automatically when PrefersSave.WasTutorial
 * is false, and AppTour in Ui_manager can start it again. While showTut is true, Ui_manager
 * refuses its actions. Each step lifts one UI element to sibling index 20 so it draws above the
 * dark background. The next step puts it back using savePos. StartGame restores the last element,
 * marks the tutorial as done and shows the banner again.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
public class tutorial : MonoBehaviour
{
    public GameObject zeroTut, firstTut, secondTut, thirdTut, fouthTut;
    public Color blackOutColor, standartTextColor;
	public GameObject backgrBlack,player, panelOffers, buttonOffers, spinButton;
	/// <summary>
	/// Holds only one saved index, so the steps must run in order or the wrong element is restored.
	/// </summary>
	private int savePos;
	public bool showTut;
	// Use this for initialization
	void Start()
	{
		if (PrefersSave.WasTutorial == false)
		{
			ShowZeroTut();
		}
	}

	// Update is called once per frame
	void Update()
	{
	}

	public void ShowZeroTut()
	{
		backgrBlack.SetActive(true);
		zeroTut.SetActive(true);
        showTut = true;
		GetComponent<Main>().ad.HideBanner();
	}

	public void ShowFirstTutorial()
	{
		GetComponent<SoundManager>().playClick();
		firstTut.SetActive(true);
		zeroTut.SetActive(false);
		
	}
	public void ShowSecondTutorial()
	{
		GetComponent<SoundManager>().playClick();
		savePos = panelOffers.transform.GetSiblingIndex();
		panelOffers.transform.SetSiblingIndex(20);
		firstTut.SetActive(false);
		secondTut.SetActive(true);
		
	}
	public void ShowThirdTut()
	{
		GetComponent<SoundManager>().playClick();
		secondTut.SetActive(false);
		player.SetActive(true);
        // The offers panel returns to its place before the offers button's index is saved over
        // savePos.
        panelOffers.transform.SetSiblingIndex(savePos);
		savePos = buttonOffers.transform.GetSiblingIndex();
		buttonOffers.transform.SetSiblingIndex(20);
		thirdTut.SetActive(true);
		
	}
	public void ShowFourthTut()
	{
		GetComponent<SoundManager>().playClick();
		buttonOffers.transform.SetSiblingIndex(savePos);
		savePos = spinButton.transform.GetSiblingIndex();
		spinButton.transform.SetSiblingIndex(20);
		thirdTut.SetActive(false);
		fouthTut.SetActive(true);
		
	}
	public void StartGame()
	{
		GetComponent<SoundManager>().playClick();
		Time.timeScale = 1.0f;
		fouthTut.SetActive(false);
		spinButton.transform.SetSiblingIndex(savePos);
		backgrBlack.SetActive(false);
		// Once this is set, Start no longer opens the tutorial.
		PrefersSave.WasTutorial = true;
        showTut = false;
		GetComponent<Main>().save.firstStart = false;
		GetComponent<Main>().ad.ShowBannerAgain();
	}
}
