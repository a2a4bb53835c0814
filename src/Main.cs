/*
 * Runs the clicker's main loop around a counter of clicks still needed, `PrefersSave.clicksNeed`,
 * which lives in encrypted prefs and not in the binary save file. `Start` loads the `DataToSave`
 * file or begins fresh, applies the daily reward and picks the diamond sprite stage. Each
 * `DiamondClick` subtracts `boostCoof`, spawns effects, updates the stage, and may end in
 * `WinFunc`, the delayed first daily reward or an ad offer. Saves happen on focus loss, quit, the
 * back key and reward or ad events. Each save runs on a new thread, and all saves are serialized
 * with `LoadData` through `saveLock`.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using System.Threading;
using Area730.Notifications;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Main : MonoBehaviour
{
    private static int clicksneed = 0;
    public GameObject crystal;
    public DataToSave save;
    string savePath;
    public int boostCoof;
    public GameObject[] roat;
    public GameObject helloScreen;
    public GameObject winCanvas;
    public static int freeParticles;
    int crystalState;
    bool itWasFirstStart;
    static bool wasStartNow;
    public bool win;
    bool inUi;
    bool needShowAd;
    public Adverst ad;
    public GameObject sliderSound;
    float timeClick;
    public GameObject effectPrefap;
    public SpriteRenderer diamondSprite;
    /// <summary>
    /// Static, so every `Main` and every save thread share one lock, and a load never overlaps a
    /// write that is in progress.
    /// </summary>
    static readonly object saveLock = new object();

    // Use this for initialization
    void Start()
    {
        wasStartNow = true;
        boostCoof = 1;
        savePath = Path.Combine(Application.persistentDataPath, "bitcoincash106.dat");
        // With no file on disk, a fresh `DataToSave` replaces whatever `save` held. The file is
        // read below only when `save.firstStart` is false.
        if (!File.Exists(savePath))
        {
            save = new DataToSave();
            Debug.Log("delete saves");
        }
        // Must run before `SetCounters` and `FisrtStartToday`, because both read `clicksNeed`,
        // which is cached inside `PrefersSave`.
        PrefersSave.LoadData();
        if (!save.firstStart)
        {
            LoadData();
        }
        crystalState = save.crystalState;
        if (save.firstStart)
        {
            // Schedules a 24-hour repeating notification with id 211114, the same id
            // `FisrtStartToday` cancels and schedules again.
            TimeSpan period = new TimeSpan(24, 0, 0);
            NotificationBuilder builder1 = new NotificationBuilder(
                    211114,
                    "Get Your Daily Reward Now!",
                    "Get Your Daily Reward Now!"
            )
            .setTicker("Reward")
            .setDefaults((int)NotificationDefaults.All)
            .setAlertOnlyOnce(false)
            .setDelay((long)period.TotalMilliseconds)
            .setRepeating(true)
            .setAutoCancel(true)
            .setGroup("GR1")
            .setLargeIcon("logo_1")
            .setInterval((long)period.TotalMilliseconds);

            AndroidNotifications.scheduleNotification(builder1.build());
            Debug.Log("Notification");
        }
        // Remembered so that `DiamondClick` can grant the first daily reward later, once the
        // player has started clicking.
        itWasFirstStart = save.firstStart;

        if (!save.firstStart)
        {
            FisrtStartToday();
        }
        SetCounters();
        // A stored count at or below zero becomes 1, so the win still comes only through a click,
        // which calls `WinFunc`.
        if (PrefersSave.clicksNeed <= 0)
            PrefersSave.clicksNeed = 1;
        if (win)
            gameObject.GetComponent<Main>().ad.HideBanner();
        SetDiamondState();
    }

    // Update is called once per frame
    void Update()
    {
        // Each press closes one layer: settings first, then the spin panel. Only when neither is
        // open does it save and show the exit dialog.
        if (Input.GetKeyDown(KeyCode.Escape) || Input.GetKeyDown(KeyCode.Menu) || Input.GetKeyDown(KeyCode.Home))
        {
            if (gameObject.GetComponent<Ui_manager>().settings.activeSelf)
            {
                gameObject.GetComponent<Ui_manager>().HideSettings();
            }

            else if (gameObject.GetComponent<Ui_manager>().spin.activeSelf)
            {
                gameObject.GetComponent<Ui_manager>().HideSpin();
            }

            else
            {
                SaveData();
                gameObject.GetComponent<Ui_manager>().ShowExit();
            }
        }
    }

    void OnApplicationFocus(bool hasFocus)
    {
        // Losing focus, for example when switching apps, triggers a save.
        if (!hasFocus)
        {
            SaveData();
        }
    }

    /// <summary>
    /// Maps the remaining clicks to a crystal stage from 1 to 6. For example, 999500 gives 1,
    /// 950000 gives 2 (the second chain matches none), and 650000 gives 4. The sprite is reloaded,
    /// and `save.crystalState` updated, only when the stage changes.
    /// </summary>
    void SetCounters()
    {
        if (PrefersSave.clicksNeed > 999000)
        {
            crystalState = 1;
        }
        else if (PrefersSave.clicksNeed > 900000)
        {
            crystalState = 2;
        }

        if (PrefersSave.clicksNeed <= 900000 && PrefersSave.clicksNeed > 700000)
        {
            crystalState = 3;
        }
        else if (PrefersSave.clicksNeed <= 700000 && PrefersSave.clicksNeed > 500000)
        {
            crystalState = 4;
        }
        else if (PrefersSave.clicksNeed <= 500000 && PrefersSave.clicksNeed > 200000)
        {
            crystalState = 5;
        }
        else if (PrefersSave.clicksNeed <= 200000)
        {
            crystalState = 6;
        }
        if (crystalState != save.crystalState)
        {
            save.crystalState = crystalState;
            SetDiamondState();
        }
    }
    void OnApplicationQuit()
    {
        SaveData();
    }
    public void SaveData()
    {
        // Every call starts its own thread. The directory is captured on the calling thread, and
        // the thread writes to the `savePath` field under the lock.
        Thread thr = new Thread(new ThreadStart(SaveDataTherd));
        save.savePath = Application.persistentDataPath;
        thr.Start();
    }
    public void SaveDataTherd()
    {
        // One save at a time: the file can't be open twice.
        lock (saveLock)
        {
            if (!Directory.Exists(save.savePath))
            {
                Directory.CreateDirectory(save.savePath);
            }
            BinaryFormatter bf = new BinaryFormatter();
            FileStream file = File.OpenWrite(savePath);
            // Writes the whole `DataToSave` object, so each field it holds must be serializable by
            // `BinaryFormatter`.
            bf.Serialize(file, save);
            file.Close();
        }
    }
    void LoadData()
    {
        lock (saveLock)
        {
            if (File.Exists(savePath))
            {
                BinaryFormatter bf = new BinaryFormatter();
                FileStream file = File.Open(savePath, FileMode.Open);
                try
                {
                    // An unreadable file is replaced by a fresh `DataToSave`. The stream is closed
                    // in both cases.
                    save = (DataToSave)bf.Deserialize(file);
                }
                catch (Exception)
                {
                    // A broken save file counts as none, as in Start.
                    save = new DataToSave();
                }
                file.Close();
            }
        }
    }
    void FisrtStartToday()
    {
        int bonusClicks = 500;
        // `daysPassed` is an absolute difference, so a clock set backwards also counts as days
        // passed.
        int daynow = (System.DateTime.Today - System.DateTime.MinValue).Days; // the day's number, counted across years
        int daysPassed = Mathf.Abs(save.lastDailyRewardDay - daynow);
        if (daysPassed >= 1)
        {

            // The streak grows only when exactly one day has passed. A longer gap still pays the
            // reward but does not advance the streak. Once the streak exceeds 7, the reward rises
            // from 500 to 1000 clicks.
            if (daysPassed == 1)
            {
                save.subordersDayInGame += 1;
            }
            if (save.subordersDayInGame > 7)
            {
                bonusClicks = 1000;
            }

            save.lastDailyRewardDay = daynow;
            // The reward lowers the remaining count. The notification is then cancelled and
            // rescheduled, so it next fires 24 hours from now.
            PrefersSave.clicksNeed -= bonusClicks;
            AndroidNotifications.cancelNotification(211114);
            TimeSpan period = new TimeSpan(24, 0, 0);
            NotificationBuilder builder1 = new NotificationBuilder(
            211114,
                    "Get Your Daily Reward Now!",
                    "Get Your Daily Reward Now!"
            )
            .setTicker("Reward")
            .setDefaults((int)NotificationDefaults.All)
            .setAlertOnlyOnce(false)
            .setDelay((long)period.TotalMilliseconds)
            .setRepeating(true)
            .setAutoCancel(true)
            .setGroup("GR1")
            .setInterval((long)period.TotalMilliseconds);

            AndroidNotifications.scheduleNotification(builder1.build());
            SaveData();


            gameObject.GetComponent<Ui_manager>().ShowDeilyRew(bonusClicks);// получить награду за день
        }
    }
    /// <summary>
    /// Setting `win` makes `DiamondClick` ignore all further clicks.
    /// </summary>
    public void WinFunc()
    {
        SaveData();
        gameObject.GetComponent<WinnerScript>().HideUI();

        Instantiate(Resources.Load("Prefabs/NewFlare", typeof(GameObject)));
        win = true;
        gameObject.GetComponent<Main>().ad.HideBanner();
    }
    IEnumerator WaitForWin()
    {
        // Counts scaled `Time.deltaTime`, so the 5-second wait stops while the time scale is zero.
        float timer = 0;
        while (true)
        {
            timer += Time.deltaTime;
            if (timer >= 5)
                break;
            yield return null;
        }
        GetComponent<WinnerScript>().ShowWinAlert();
    }
    public void newStart()
    {
        AppMetrica.Instance.ReportEvent("more_prizes");
        SceneManager.LoadScene("1");
    }

    public void DiamondClick()
    {
        // Clicks do nothing after a win or while the tutorial shows.
        if (win || GetComponent<tutorial>().showTut)
            return;
        timeClick = Time.time;
        // The click that would reach zero needs an internet connection; without one it returns
        // before subtracting. For example, with 2 left and a boost of 2, the click stops here when
        // offline.
        if (PrefersSave.clicksNeed - boostCoof <= 0 && !GetComponent<Ui_manager>().ChechkInternet())
            return;
        Vector2 click = Input.mousePosition;

        Vector3 clickWorldPosition = Camera.main.ScreenToWorldPoint(click);

        PrefersSave.clicksNeed -= boostCoof;
        // The world z from `ScreenToWorldPoint` is replaced by -5 so the effect sits in front.
        clickWorldPosition.z = -5f;
        GameObject effectHit = Instantiate(effectPrefap);
        effectHit.transform.position = clickWorldPosition;
        if (PrefersSave.clicksNeed <= 0 && !win)
        {
            WinFunc();
            return;
        }
        else
        {
            if (boostCoof == 2)
            {
                GameObject dig1 = Instantiate(Resources.Load("Prefabs/PopDig", typeof(GameObject))) as GameObject;
                // The int overload of `Random.Range` excludes its maximum, so the y offset is -1,
                // 0 or 1, and the x offset is -2 to 1.
                float yrandom = UnityEngine.Random.Range(-1, 2);
                yrandom += transform.position.y;

                float xrandom = UnityEngine.Random.Range(-2, 2);
                xrandom += transform.position.x;

                dig1.transform.position = new Vector3(xrandom, yrandom, -5f);
            }
        }
        SetCounters();
        // With the default stored value of 650000, the count starts at 1000000. The first-start
        // reward therefore comes after 50 clicks.
        if (itWasFirstStart && PrefersSave.clicksNeed < 999950)
        {
            FisrtStartToday();
            itWasFirstStart = false;
        }
        // `clicksFromLastAd` holds the count at the last shown ad. Once more than 4000 further
        // clicks are spent (for example, from 900000 down to below 896000), `needShowAd` stays
        // true click after click until `ShowVideoOffer` returns true.
        if (save.clicksFromLastAd - 4000 > PrefersSave.clicksNeed)
        {
            needShowAd = true;
        }
        if (needShowAd)
        {
            needShowAd = !ad.ShowVideoOffer(false);
            if (!needShowAd)
            {
                save.clicksFromLastAd = PrefersSave.clicksNeed;
                SaveData();
            }
        }

        gameObject.GetComponent<SoundManager>().playHit();
    }
    void SetDiamondState()
    {
        // Loads a sprite named by the stage, for example `sprites/diamond/state_4`.
        string path = "sprites/diamond/state_" + crystalState.ToString();
        diamondSprite.sprite = Resources.Load(path, typeof(Sprite)) as Sprite;
    }
}
