/*
 * Runs the bonus wheel. `PrefersSave.SpinLifes` holds the index of the top ticket: values 2 to 0
 * leave that many spins plus one, and -1 means none, which starts a 3-hour cooldown from
 * `lastSpin`. `StartSpin` rolls a prize, hands it to `RouletteContr` and plays the animator.
 * `EndOfAnimation` applies the prize and offers to double it. `Double` retries a rewarded video
 * through `Adverst`, while `Claim` shows a native banner. `Update` draws the countdown and refills
 * the tickets.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Area730.Notifications;

public class SpinnerScr : MonoBehaviour
{
    public GameObject[] hearts;
    public GameObject textTime;
    public GameObject winAlert;
    public GameObject internetAlert;
    public GameObject exitAlert;
    public bool canExit = true;
    Times remainTime;
    TimeSpan spanGl;
    public GameObject roulette;
    int coof;
    int playerWin;
    public bool needShowVideo;
    public Text[] secundesTimer;
    public Text[] minutesTimer;
    public Text hoursTimer;
    public GameObject Timer;
    // Use this for initialization
    // Update is called once per frame
    void Start()
    {
        Debug.Log(Application.persistentDataPath);
        if (PrefersSave.SpinLifes < 0)
        {
            // If the cooldown has already passed, tickets are refilled to 2 at startup. A stored
            // value above 2 is capped.
            TimeSpan span = DateTime.Now - PrefersSave.lastSpin;
            if (span.TotalHours > 3)
            {
                PrefersSave.SpinLifes = 2;
            }
        }
        if (PrefersSave.SpinLifes > 2)
        {
            PrefersSave.SpinLifes = 2;
        }
        SetLifes();
    }
    void Update()
    {
        if (PrefersSave.SpinLifes < 0)
        {
            spanGl = DateTime.Now - PrefersSave.lastSpin;
            // For example, 1:02:07 left sets the seconds fields to "7" (units) and "0" (tens).
            // Hours use a single digit.
            TimeSpan left = new TimeSpan(3, 0, 0) - spanGl;
            textTime.GetComponent<Text>().text = left.Hours.ToString("00") + ":" + left.Minutes.ToString("00") + ":" + left.Seconds.ToString("00");
            secundesTimer[0].text = left.Seconds.ToString("00")[1].ToString();
            secundesTimer[1].text = left.Seconds.ToString("00")[0].ToString();
            minutesTimer[0].text = left.Minutes.ToString("00")[1].ToString();
            minutesTimer[1].text = left.Minutes.ToString("00")[0].ToString();
            hoursTimer.text = left.Hours.ToString("0")[0].ToString();
            // After 3 hours the tickets refill to 2, and the queue of spin times is cleared.
            if (spanGl.TotalHours >= 3 && PrefersSave.SpinLifes < 2)
            {
                PrefersSave.SpinLifes = 2;
                gameObject.GetComponent<Main>().save.lastTimeInSpin.Clear();
                SetLifes();
                textTime.GetComponent<Text>().text = "3:00:00";
            }
        }

        if (Input.GetKeyDown(KeyCode.Escape) || Input.GetKeyDown(KeyCode.Menu) || Input.GetKeyDown(KeyCode.Home))
        {
            // `backToGame` leaves only while no spin is running.
            backToGame();
        }
    }

    public void backToGame()
    {
        if (canExit)
        {
            gameObject.GetComponent<Main>().SaveData();
            gameObject.GetComponent<Ui_manager>().HideSpin();
        }
    }

    public void StartSpin()
    {
        print(gameObject.GetComponent<Main>().ad);
        if (gameObject.GetComponent<Ui_manager>().ChechkInternet())
        {
            // A spin needs internet, no pending native ad or video, and a wheel that is not
            // already spinning.
            if (!gameObject.GetComponent<Main>().ad.showNatAd && !needShowVideo && !gameObject.GetComponent<Main>().ad.needDoubleVideo)
            {
                if (PrefersSave.SpinLifes >= 0)
                {
                    if (!roulette.GetComponent<Animator>().GetBool("spinning"))
                    {
                        playerWin = 0;
                        // Gives 101 equally likely values from 0 to 100. The prizes are 500 for 31
                        // of them, 600 for 25, 700 for 20, 800 for 15, 900 for 6 and 1000 for 4.
                        int chance = UnityEngine.Random.Range(0, 101);
                        if (chance <= 30)
                        {
                            playerWin = 500;
                        }
                        else if (chance <= 55)
                        {
                            playerWin = 600;
                        }
                        else if (chance <= 75)
                        {
                            playerWin = 700;
                        }
                        else if (chance <= 90)
                        {
                            playerWin = 800;
                        }
                        else if (chance <= 96)
                        {
                            playerWin = 900;
                        }
                        else
                        {
                            playerWin = 1000;
                        }
                        Debug.Log("Win prize" + playerWin);
                        roulette.GetComponent<RouletteContr>().win = playerWin;
                        // Exit stays blocked until `EndOfAnimation` runs.
                        canExit = false;
                        gameObject.GetComponent<SoundManager>().playClick();
                        roulette.GetComponent<Animator>().Play("StopState");
                        roulette.GetComponent<Animator>().speed = 1;
                        roulette.GetComponent<Animator>().SetBool("spinning", true);

                        // Post-decrement: with 2 tickets, `hearts[2]` turns grey and the stored
                        // value becomes 1.
                        hearts[PrefersSave.SpinLifes--].GetComponent<Image>().sprite = Resources.Load("sprites/spin/bg_ticket2", typeof(Sprite)) as Sprite;
                        gameObject.GetComponent<Main>().save.lastTimeInSpin.Enqueue(DateTime.Now);
                        SetLifes();

                        // On the last ticket, schedules a one-shot notification for 3 hours later
                        // with a random id from 0 to 99. It also stamps `lastSpin`, which starts
                        // the cooldown.
                        if (PrefersSave.SpinLifes < 0)
                        {
                            TimeSpan period = new TimeSpan(3, 0, 0);
                            NotificationBuilder builder1 = new NotificationBuilder(
                                     UnityEngine.Random.Range(0,100),    
                                 " Spin Again for More Clicks!",
                                 "Get Bitcoin Cash"
                               )
                             .setTicker("Spin")
                             .setDefaults((int)NotificationDefaults.All)
                             .setAlertOnlyOnce(true)
                             .setDelay(period)
                             .setLargeIcon("logo_1")
                             .setRepeating(false)
                             .setAutoCancel(true);

                            AndroidNotifications.scheduleNotification(builder1.build());

                            PrefersSave.lastSpin = DateTime.Now;
                        }
                    }
                }
                else
                {
                    // `spanGl` is only refreshed in `Update` while tickets are at -1.
                    TimeSpan left = new TimeSpan(3, 0, 0) - spanGl;
                    string str1 = "New spins will be available in " + left.Hours.ToString("00") + ":" + left.Minutes.ToString("00") + ":" + left.Seconds.ToString("00");
                    gameObject.GetComponent<ShowToast>().showToastOnUiThread( str1);
                }
            }
            else
            {
                gameObject.GetComponent<ShowToast>().showToastOnUiThread("Please wait for server connection");
            }
        }
    }
    public void EndOfAnimation()
    {
        // The alert is activated first because `GameObject.Find` only finds active objects such as
        // `Text_mes`. The prize is subtracted here, not when the spin starts.
        winAlert.SetActive(true);
        canExit = true;
        GameObject.Find("Text_mes").GetComponent<Text>().text = " You won " + playerWin + " clicks, want to double it?";
        PrefersSave.clicksNeed -= playerWin;
    }
    void SetLifes()
    {
        if (PrefersSave.SpinLifes >= 0)
        {
            // Resets tickets 0 to `SpinLifes` to the active sprite. Higher tickets keep their grey
            // sprite.
            for (int i = PrefersSave.SpinLifes; i >= 0; i--)
            {
                hearts[i].GetComponent<Image>().sprite = Resources.Load("sprites/spin/bg_ticket", typeof(Sprite)) as Sprite;
            }
        }
        if (PrefersSave.SpinLifes >= 0)
        {
            Timer.SetActive(false);
        }
        else
        {
            Timer.SetActive(true);
        }
        
    }
    public void Double()
    {
        gameObject.GetComponent<SoundManager>().playClick();
        AppMetrica.Instance.ReportEvent("double");
        winAlert.SetActive(false);
        gameObject.GetComponent<Main>().ad.winPrizeSpin = playerWin;
        // `needShowVideo` also blocks new spins until the video succeeds.
        needShowVideo = true;
        StartCoroutine(TryShowVideo());
    }
    public void Claim()
    {
        winAlert.SetActive(false);
        gameObject.GetComponent<SoundManager>().playClick();
        gameObject.GetComponent<Main>().ad.ShowNAtiveBanner();
    }
    IEnumerator TryShowVideo()
    {
        // Retries once a second until `ShowVideoOffer` returns true, clearing `itIsOffer` before
        // each try.
        while (needShowVideo)
        {
            gameObject.GetComponent<Main>().ad.itIsOffer = false;
            needShowVideo = !gameObject.GetComponent<Main>().ad.ShowVideoOffer(false);
            yield return new WaitForSeconds(1);       
        }
    }
}
