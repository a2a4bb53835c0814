/*
 * Wires several ad and offerwall SDKs into the game. Awake and Start initialise them, SDK
 * callbacks store the latest available ads in fields, and button handlers show them. A background
 * thread started in Awake reads a remote flag into canShowVideoAd. ShowVideoOffer uses that flag
 * to choose between rotating through rewarded videos and falling back to interstitials, and Update
 * hides the prize icon once the request has finished. The completion callbacks of each provider
 * share the flags itIsOffer, offerWithoutDouble and offerDoub, which decide whether to show a
 * congratulation or to subtract winPrizeSpin or offerDouble from PrefersSave.clicksNeed.
 */
using UnityEngine;
using System.Collections.Generic;
using System.IO;

using System.Net;

public class Adverst : MonoBehaviour {

    FyberPlugin.OfferWallRequester ofR;
    FyberPlugin.RewardedVideoRequester fyberRequesrVideo;

    /// <summary>
    /// Latest rewarded video and offerwall ads passed in by OnAdAvailable. Each is null until one
    /// arrives, and is cleared by OnAdNotAvailable or as soon as it is started, so a stored ad is
    /// started once.
    /// </summary>
    FyberPlugin.Ad fyberVideo;
    FyberPlugin.Ad offAd;

    string ironSourcKey;

    bool canShowOfferSonic;

    FyberPlugin.VirtualCurrencyRequester virtRequester;

    string toroAppId;
    string toroSecretKey;
    string toroUserId;

    private GoogleMobileAds.Api.RewardBasedVideoAd adMobVideo;

    bool showGoogleCongr;

    private System.DateTime timeFromlastVideo;
    /// <summary>
    /// Interstitial delivered through ColonyAdRequestInterstital and cleared by ColonyOpen.
    /// ShowVideoOffer treats a non-null value as an AdColony ad being ready.
    /// </summary>
    private AdColony.InterstitialAd colonyAd;
    string[] zoneIdColony;
    /// <summary>
    /// True while an ad was opened from an offer button. Completion callbacks read it to decide on
    /// the congratulation, and most of them reset it to false.
    /// </summary>
    public bool itIsOffer;

    /// <summary>
    /// Static, so all instances share it. It selects the first video provider ShowVideoOffer tries:
    /// 0 AppLovin, 1 AdColony, 2 Fyber.
    /// </summary>
    private static int offerVdPrioritet = 0;
    private static int videoProority;

    private GoogleMobileAds.Api.BannerView bannerView;
    private GoogleMobileAds.Api.InterstitialAd intNatAd;

    public bool showNatAd;
    /// <summary>
    /// Set by ShowVideoOffer to the inverse of its isDouble argument. While it is true,
    /// CanShowVideoOffer skips the cooldown and completion callbacks subtract winPrizeSpin from
    /// PrefersSave.clicksNeed.
    /// </summary>
    public bool offerWithoutDouble;

    /// <summary>
    /// Amounts subtracted from PrefersSave.clicksNeed when a video completes: winPrizeSpin when
    /// offerWithoutDouble is set, offerDouble when offerDoub is set. Each is zeroed after use, so a
    /// second callback subtracts nothing.
    /// </summary>
    public int winPrizeSpin;
    public int offerDouble;
    public bool offerDoub;

    bool firtsTryShowBanner;

    public Ui_manager ui;
    public SoundManager sound;
    public ShowToast toast;
    public SpinnerScr spinScr;
    public Main gn;

    /// <summary>
    /// Polled by Update. While it is true, ShowVideoOffer(false) is retried every frame until it
    /// returns true.
    /// </summary>
    public bool needDoubleVideo;
    bool showStartApperBanner;
    bool wasShownBanner;

    /// <summary>
    /// Written by the background thread. A value of 1 enables the rewarded-video rotation in
    /// ShowVideoOffer. A value of 0, also set on any request failure, makes HideButton hide
    /// PrizeIcon, and any value other than 1 sends ShowVideoOffer to ShowNAtiveBanner.
    /// </summary>
    int canShowVideoAd;

    public GameObject PrizeIcon;

    /// <summary>
    /// Set by the background thread after a successful request and cleared by HideButton, so Update
    /// calls HideButton once per successful request.
    /// </summary>
    bool wasRequest;
    string Out;

    /// <summary>
    /// Alternation counter for ShowNAtiveBanner: 0 shows an AppLovin interstitial, 1 shows a
    /// StartApp ad.
    /// </summary>
    int bannerQuie = 0;

    /// <summary>
    /// Starts the blocking HTTP request on its own thread so the main thread keeps running. It then
    /// configures AdColony and requests the first interstitial for the single zone.
    /// </summary>
    void Awake()
    {
        System.Threading.Thread thr = new System.Threading.Thread(ThreadVideoAd);
        thr.Start();

        AdColony.AppOptions appOptions = new AdColony.AppOptions();

        appOptions.AdOrientation = AdColony.AdOrientationType.AdColonyOrientationPortrait;
        appOptions.UserId = SystemInfo.deviceUniqueIdentifier;


        // ColonyEndVideo re-requests using element 0 of this array.
        zoneIdColony = new string[]{"YOUR_ADCOLONY_ZONE_ID"};

    	AdColony.Ads.Configure("YOUR_ADCOLONY_APP_ID",  appOptions, zoneIdColony);
        AdColony.Ads.RequestInterstitialAd(zoneIdColony[0], null);
    }



    /// <summary>
    /// Called from Update on the main thread. Unity objects such as PrizeIcon must be changed
    /// there, which is why the background thread only sets fields.
    /// </summary>
    void HideButton()
    {
        if (canShowVideoAd == 0)
        {
            PrizeIcon.SetActive(false);

        }
        wasRequest = false;
    }

    /// <summary>
    /// Runs on the background thread. It downloads the whole response synchronously and reads the
    /// character at index 6 as a single digit.
    /// </summary>
    void ThreadVideoAd()
    {
        try
        {
            string url = "http://ads-config.example/admindir/activity.php?key_token=YOUR_KEY_TOKEN";
            HttpWebRequest req = (HttpWebRequest)WebRequest.Create(url);

            WebResponse response = req.GetResponse();
            Stream stream = response.GetResponseStream();
            StreamReader sr = new StreamReader(stream);
            Out = sr.ReadToEnd();
            sr.Close();

            // Example: a response whose seventh character is '1' gives canShowVideoAd = 1. A
            // response shorter than seven characters, or one with a non-digit at that position,
            // throws, and the catch sets 0.
            canShowVideoAd = int.Parse(Out[6].ToString());

            // Assigned only after canShowVideoAd has been stored. A failed request leaves it
            // false, so this path does not hide PrizeIcon.
            wasRequest = true;



        }
        catch(System.Exception e)
        {
            print (e);
            // Any network, length or parse failure turns off the rewarded-video rotation.
            canShowVideoAd = 0;
        }

    }

    void Start () {

        itIsOffer = false;
        //SUPER_SONIC INIT

        ironSourcKey = "YOUR_IRONSOURCE_APP_KEY";

        // Registers the rewarded video, interstitial and offerwall units, but this class handles
        // only the offerwall events, which it subscribes in OnEnable.
        IronSourceConfig.Instance.setClientSideCallbacks(false);
        IronSource.Agent.init(ironSourcKey, IronSourceAdUnits.REWARDED_VIDEO, IronSourceAdUnits.INTERSTITIAL,IronSourceAdUnits.OFFERWALL);

        StartApp.StartAppWrapper.init();
        StartApp.StartAppWrapper.loadAd();
        StartApp.StartAppWrapper.disableReturnAds();

        AppLovin.InitializeSdk ();
        AppLovin.LoadRewardedInterstitial ();
        // AppLovin events go to the scene object named here.
        // AppLovinLisener.onAppLovinEventReceived forwards each one to ApplovinnEvent.
        AppLovin.SetUnityAdListener ( "AppLovintEventListener" );

        IronSource.Agent.validateIntegration();
		AdColony.Ads.OnRequestInterstitial += ColonyAdRequestInterstital;
		AdColony.Ads.OnRewardGranted += ColonyOnRewardedGrant;
		AdColony.Ads.OnClosed += ColonyEndVideo;
		AdColony.Ads.OnOpened	+= ColonyOpen;

        toroSecretKey = "YOUR_OFFERTORO_SECRET_KEY";
        toroAppId = "YOUR_OFFERTORO_APP_ID";



        //TORO INIT
        OTOfferWallSettings.Instance.configInit(toroAppId, toroSecretKey, SystemInfo.deviceUniqueIdentifier);
        DelegateController.Instance.Create();

        print("toro init");


        print("AD START");
        // The StartApp banner is skipped while the tutorial is showing.
        if(!gn.GetComponent<tutorial>().showTut)
            ShowBanners();




        MyOffersSDK.setDebug(false);

        string userIdString = SystemInfo.deviceUniqueIdentifier;
        MyOffersSDK.init("YOUR_MYOFFERS_APP_ID", userIdString);
        // Rewards from the MyOffers wall arrive in MyOffersSDK_OnRewards.
        MyOffersSDK.OnRewards += MyOffersSDK_OnRewards;



        showGoogleCongr = false;

        AppMetrica.Instance.ActivateWithAPIKey("YOUR_APPMETRICA_API_KEY");
        AppMetrica.Instance.OnActivation += (YandexAppMetricaConfig config) => {
            Debug.Log("Metrica start");
        };


        //startApp InIT
        print("StartApp init");

        const string appId = "YOUR_FYBER_APP_ID";
        const string securityToken = "YOUR_FYBER_SECURITY_TOKEN";

        FyberPlugin.Fyber.With(appId).WithSecurityToken(securityToken).Start();

        virtRequester = FyberPlugin.VirtualCurrencyRequester.Create();
        ofR = FyberPlugin.OfferWallRequester.Create();
        fyberRequesrVideo = FyberPlugin.RewardedVideoRequester.Create();

        // Both requests answer asynchronously through OnAdAvailable or OnAdNotAvailable, which are
        // subscribed just below.
        fyberRequesrVideo.Request();


        ofR.Request();

        FyberPlugin.FyberCallback.AdAvailable += OnAdAvailable;
        FyberPlugin.FyberCallback.AdNotAvailable += OnAdNotAvailable;
        FyberPlugin.FyberCallback.RequestFail += OnRequestFail;
        FyberPlugin.FyberCallback.AdFinished += OnAdFinished;
        FyberPlugin.FyberCallback.VirtualCurrencySuccess += OnCurrencyResponse;
    }
		
	// Update is called once per frame
	void Update () {

        // ShowVideoOffer(false) returns true on the interstitial path or when a provider started,
        // which ends the retry.
        if (needDoubleVideo)
        {
            needDoubleVideo = !ShowVideoOffer(false);
        }

        if (wasRequest)
        {
            HideButton();
        }

	}


    /// <summary>
    /// Each subscription made here is removed again in OnDisable.
    /// </summary>
    void OnEnable()
    {
         //Subscribe to All Super Sonic Offerwall events
        IronSourceEvents.onOfferwallClosedEvent += SonicOfferwallClosed;
        IronSourceEvents.onOfferwallOpenedEvent += SonicOfferwallOpenedEvent;
        IronSourceEvents.onOfferwallShowFailedEvent += SonicOfferwallShowFailedEvent;
        IronSourceEvents.onOfferwallAdCreditedEvent += SonicOfferwallAdCreditedEvent;
        IronSourceEvents.onGetOfferwallCreditsFailedEvent += SonicGetOfferwallCreditsFailedEvent;
        IronSourceEvents.onOfferwallAvailableEvent += SonicOfferwallAvailableEvent;

        DelegateController.Instance.CloseOWAction += ToroClosed;
        DelegateController.Instance.CreditedOWAction += ToroCredits;

    }

    void OnDisable()
    {
        //Unsubscribe OfferWall all events
        FyberPlugin.FyberCallback.AdAvailable -= OnAdAvailable;
        FyberPlugin.FyberCallback.AdNotAvailable -= OnAdNotAvailable;
        FyberPlugin.FyberCallback.RequestFail -= OnRequestFail;
        FyberPlugin.FyberCallback.AdFinished -= OnAdFinished;
        FyberPlugin.FyberCallback.VirtualCurrencySuccess -= OnCurrencyResponse;

        //Unsubscribe Super Sonic all events
        IronSourceEvents.onOfferwallClosedEvent -= SonicOfferwallClosed;
        IronSourceEvents.onOfferwallOpenedEvent -= SonicOfferwallOpenedEvent;
        IronSourceEvents.onOfferwallShowFailedEvent -= SonicOfferwallShowFailedEvent;
        IronSourceEvents.onOfferwallAdCreditedEvent -= SonicOfferwallAdCreditedEvent;
        IronSourceEvents.onGetOfferwallCreditsFailedEvent -= SonicGetOfferwallCreditsFailedEvent;
        IronSourceEvents.onOfferwallAvailableEvent -= SonicOfferwallAvailableEvent;

        DelegateController.Instance.CloseOWAction -= ToroClosed;
        DelegateController.Instance.CreditedOWAction -= ToroCredits;

    }

    //Fyber Callbacks
    void OnAdAvailable(FyberPlugin.Ad ad)
    {
        //Set up buttons for Rewarded Video and Offerwall availability

        Debug.Log("Fyber Avialable");


        Debug.Log(ad.AdFormat);

        // One callback serves both formats, so the ad goes into the field for its format.
        // ShowFyberOfferWall and ShowVideoOffer consume these fields.
        if (ad.AdFormat == FyberPlugin.AdFormat.OFFER_WALL)
        {
            offAd = ad;
        }

        if (ad.AdFormat == FyberPlugin.AdFormat.REWARDED_VIDEO)
        {
            fyberVideo = ad;
        }
    }

    /// <summary>
    /// Clearing the stored ad makes the show paths fall through, either to the "please try later"
    /// toast or to the next video provider.
    /// </summary>
    void OnAdNotAvailable(FyberPlugin.AdFormat adFormat)
    {
        Debug.Log("fyber not available");
        Debug.Log(adFormat);

        if (adFormat == FyberPlugin.AdFormat.OFFER_WALL)
        {
            offAd = null;

        }

        if (adFormat == FyberPlugin.AdFormat.REWARDED_VIDEO)
        {
            fyberVideo = null;
        }
    }

    void OnRequestFail(FyberPlugin.RequestError error)
    {
        print("OnRequestError: " + error.Description);
    }

    //OFFERWAL BUTTON
    public void ShowFyberOfferWall()
    {
        sound.playClick();
        if (ui.ChechkInternet())
        {
            AppMetrica.Instance.ReportEvent("fyber_offers_clicked");
            // The ad is cleared after starting so it cannot be started twice, and OnAdFinished
            // requests the next one. Setting itIsOffer lets OnCurrencyResponse show the earned
            // coins.
            if (offAd != null)
            {
                offAd.Start();
                offAd = null;
                itIsOffer = true;
            }
            else
            {
                toast.showToastOnUiThread("please try later");
            }
        }

    }


    /// <summary>
    /// Handles the end of both Fyber formats and requests the next ad of the format that just
    /// finished.
    /// </summary>
    public void OnAdFinished(FyberPlugin.AdResult result)
    {


        if (result.AdFormat == FyberPlugin.AdFormat.OFFER_WALL)
        {
            // After an offerwall, this request makes Fyber report earned coins to
            // OnCurrencyResponse, and a new requester loads the next offerwall.
            virtRequester.Request();


            ofR = FyberPlugin.OfferWallRequester.Create();

            ofR.Request();
        }



        if (result.AdFormat == FyberPlugin.AdFormat.REWARDED_VIDEO)
        {
           
            // Rewards apply only when the video closed after finishing. Any other close still
            // resets the flags and requests the next video.
            if (result.Message == "CLOSE_FINISHED")
            {
                // A video started from an offer button, rather than a double video, shows a fixed
                // congratulation of 500.
                if (itIsOffer && !offerWithoutDouble)
                {
                    AppMetrica.Instance.ReportEvent("video_offers_completed");
                    ui.ShowOfferCongr("500");

                }

                if (offerWithoutDouble)
                {
                    PrefersSave.clicksNeed -= winPrizeSpin;
                    winPrizeSpin = 0;
                }

                if(offerDoub)
                {
                    PrefersSave.clicksNeed -= offerDouble;
                    offerDouble = 0;
                }





            }

            // The flags are reset whatever the outcome, so a later ad from another provider does
            // not reuse them.
            offerWithoutDouble = false;
			offerDoub = false;
            itIsOffer = false;



            fyberRequesrVideo.Request();

            Screen.orientation = ScreenOrientation.Portrait;
        }
    }

    public void OnCurrencyResponse(FyberPlugin.VirtualCurrencyResponse response)
    {
        // The amount is shown only when it is positive and the offerwall was opened through
        // ShowFyberOfferWall.
        if (int.Parse(response.DeltaOfCoins.ToString()) > 0 && itIsOffer)
        {
            AppMetrica.Instance.ReportEvent("fyber_offers_completed");


			ui.ShowOfferCongr (response.DeltaOfCoins.ToString ());
        }
    }

    void OnApplicationPause(bool isPaused)
    {
        // Forwards pause and resume to the IronSource agent.
        IronSource.Agent.onApplicationPause(isPaused);
    }

    void SonicOfferwallAvailableEvent(bool canShowOfferwall)
    {
        Debug.Log("Sonic live");
        canShowOfferSonic = canShowOfferwall;

    }

    void SonicOfferwallOpenedEvent()
    {
        Debug.Log("Open event");
    }

    void SonicOfferwallShowFailedEvent(IronSourceError error)
    {
        Debug.Log("Fail");
    }

    void SonicOfferwallAdCreditedEvent(Dictionary<string, object> dict)
    {
       // The credited amount is read from the "credits" key; a missing key makes the dictionary
       // indexer throw.
       if (int.Parse( dict["credits"].ToString()) > 0)
        {
            AppMetrica.Instance.ReportEvent("supersonic_offers_completed");


            ui.ShowOfferCongr(dict["credits"].ToString());
        }

    }

    void SonicGetOfferwallCreditsFailedEvent(IronSourceError error)
    {
       


        Debug.Log("SonicOfferwalRewardFails");
    }
    void SonicOfferwallClosed()
    {
        // Closing the offerwall asks IronSource for credits. They arrive in
        // SonicOfferwallAdCreditedEvent, or a failure arrives in
        // SonicGetOfferwallCreditsFailedEvent.
        IronSource.Agent.getOfferwallCredits();
        Debug.Log("Close event");
    }

    //BUTTON OFFERWALL
    public void swhoSonicOfferWall()
    {
        sound.playClick();
        if (ui.ChechkInternet())
        {
            AppMetrica.Instance.ReportEvent("supersonic_offers_clicked");
            itIsOffer = true;
            IronSource.Agent.showOfferwall();
            print("show offer");
        }

    }
        
    //STARAppERR BANNER
    public void ShowBanners()
    {
        Debug.Log("show startapp banner");
        showStartApperBanner = true;
        StartApp.StartAppWrapper.addBanner(StartApp.StartAppWrapper.BannerType.AUTOMATIC, StartApp.StartAppWrapper.BannerPosition.BOTTOM);
    }

    public void HideBanner()
    {
        StartApp.StartAppWrapper.removeBanner(StartApp.StartAppWrapper.BannerPosition.BOTTOM);
    }

    /// <summary>
    /// Adds the banner directly when wasShownBanner is set. Otherwise it goes through ShowBanners,
    /// which also sets showStartApperBanner.
    /// </summary>
    public void ShowBannerAgain()
    {
        if (wasShownBanner)
        {
            StartApp.StartAppWrapper.addBanner(StartApp.StartAppWrapper.BannerType.AUTOMATIC, StartApp.StartAppWrapper.BannerPosition.BOTTOM);
        }
        else
        {
            ShowBanners();
        }
    }


    /// <summary>
    /// Alternates between two interstitial providers, one per call. The StartApp ad is reloaded
    /// right after it is shown so it is ready the next time its turn comes.
    /// </summary>
    public void ShowNAtiveBanner()
    {

        // Example: the first call sees 0, shows AppLovin and moves to 1; the second sees 1, shows
        // StartApp and moves to 2; the third resets 2 to 0 and shows AppLovin again.
        if (bannerQuie > 1)
        {
            bannerQuie = 0;
        }

        if (bannerQuie == 0)
        {
            AppLovin.ShowInterstitial();
            bannerQuie ++;
        }

        else if (bannerQuie == 1)
        {
            StartApp.StartAppWrapper.showAd();
            StartApp.StartAppWrapper.loadAd();
            bannerQuie ++;

        }

    }


    public void ShowVOffer()
    {
        sound.playClick();

        // While the spinner needs its own video, no offer video is started, but itIsOffer is still
        // set.
        if (!spinScr.needShowVideo)
        {
            ShowVideoOffer(true);
        }

        itIsOffer = true;


    }

    public void ShowOfferToro()
    {
        sound.playClick();
        if (ui.ChechkInternet())
        {
            AppMetrica.Instance.ReportEvent("offertoro_offers_clicked");
            SDKInit.Instance.ShowOfferWall();

        }
    }

    public void ToroInitSuccsess()
    {

    }

    public void ToroClosed()
    {

        // Asks OfferToro for the credits earned. ToroCredits is subscribed to CreditedOWAction in
        // OnEnable.
        SDKInit.Instance.GetOfferWallCredits();
    }

    public void ToroCredits(float credits, float totalCredits)
    {
     
        if (credits > 0.0f)
        {
            AppMetrica.Instance.ReportEvent("offertoro_offers_completed");

            ui.ShowOfferCongr(credits.ToString());
        }


    }

    /// <summary>
    /// On the rotation path (canShowVideoAd == 1) it checks the cooldown, then tries providers in
    /// the order AppLovin, AdColony, Fyber, starting at offerVdPrioritet. Each provider that is not
    /// ready advances the counter, so the next one is tried in the same call. It returns false only
    /// on this path when nothing started. Otherwise it shows an interstitial through
    /// ShowNAtiveBanner.
    /// </summary>
    public bool ShowVideoOffer(bool isDouble)
    {

        if (canShowVideoAd == 1)
        {
             print("***Video offer***");
             // Must be set before CanShowVideoOffer runs, because that method lets non-double
             // requests skip the cooldown.
             offerWithoutDouble = !isDouble;

            if (itIsOffer)
            {
                AppMetrica.Instance.ReportEvent("video_offers");
            }


            print(offerVdPrioritet);
            if (CanShowVideoOffer())
            {
                print("***Video offer***");
                

                // The counter reaches 3 after Fyber plays or after all three slots were skipped,
                // and wraps back to 0 here.
                if (offerVdPrioritet > 2)
                {
                    offerVdPrioritet = 0;
                }


                // Example: the counter is 1, no AdColony ad is ready and a Fyber video is stored.
                // Slot 1 is skipped (counter 2), Fyber starts (counter 3), and the next call
                // resets the counter to 0 and tries AppLovin first.
                if (offerVdPrioritet == 0)
                {
                    if (AppLovin.IsIncentInterstitialReady())
                    {
                        AppLovin.ShowRewardedInterstitial();
                        // Only double videos record lastOffer, which starts the five-minute
                        // cooldown.
                        if (isDouble)
                        	gn.save.lastOffer = System.DateTime.Now;
                        offerVdPrioritet++;
                        print("applovin_0");
                        
                        return true;
                    }
                    print("applovin_0+");

                    offerVdPrioritet++;
                }


                if (offerVdPrioritet == 1)
                {
                    if (colonyAd != null)
                    {
                        if (isDouble)
                            gn.save.lastOffer = System.DateTime.Now;
                        AdColony.Ads.ShowAd(colonyAd);
                        offerVdPrioritet++;
                        
                        print("colony_2");
                        return true;
                    }

                    print("colony_2+");

                    offerVdPrioritet++;
                }

                print(fyberVideo);
                if (offerVdPrioritet == 2)
                {
                    if (fyberVideo != null)
                    {
                        offerVdPrioritet++;
                        if (isDouble)
                            gn.save.lastOffer = System.DateTime.Now;
                        print("fyber_3");
                        fyberVideo.Start();
                        fyberVideo = null;
                        return true;
                    }

                    offerVdPrioritet++;

                    print("fyber_3+");
                }


              // No provider from the starting slot onward was ready. Slots before the starting
              // slot are not tried in this call.
              print("Close1");
            }
            else
            {
               print("Close2");
                return false;
            }



            return false;
        }

        // Interstitial path: a double offer shows only when the cooldown allows it and then
        // restarts the cooldown, and a non-double request always shows. Both cases return true.
        if (isDouble)
        {
            if (CanShowVideoOffer())
            {
                ShowNAtiveBanner();
                gn.save.lastOffer = System.DateTime.Now;
            }
        }
        else
        {
            ShowNAtiveBanner();
        }

        return true;


    }



	/// <summary>
	/// Stores the loaded interstitial; ShowVideoOffer uses a non-null colonyAd as its readiness
	/// check.
	/// </summary>
	public void ColonyAdRequestInterstital(AdColony.InterstitialAd ad)
	{
        Debug.Log ("Colony Request");
		colonyAd = ad;
	}

	/// <summary>
	/// Runs on every close and applies the reward logic used by the other completion handlers,
	/// except that winPrizeSpin is skipped when offerDoub is also set. It then resets the flags and
	/// requests the next interstitial.
	/// </summary>
	public void ColonyEndVideo(AdColony.InterstitialAd ad)
	{
		Debug.Log ("End Video");
        if (itIsOffer && !offerWithoutDouble)
        {
            AppMetrica.Instance.ReportEvent("video_offers_completed");
            ui.ShowOfferCongr("500");
        }

        if (offerWithoutDouble && !offerDoub)
        {
            PrefersSave.clicksNeed -= winPrizeSpin;
            winPrizeSpin = 0;
        }
			
		if (offerDoub)
		{
			PrefersSave.clicksNeed -= offerDouble;
            offerDouble = 0;
		}
			

        offerDoub = false;


        offerWithoutDouble = false;
        itIsOffer = false;
	
		AdColony.Ads.RequestInterstitialAd (zoneIdColony [0], null);
	}

	/// <summary>
	/// Only reports analytics; the game reward for AdColony is applied in ColonyEndVideo.
	/// </summary>
	public void ColonyOnRewardedGrant(string zoneId,bool success,string name,int amount)
	{

        AppMetrica.Instance.ReportEvent("video_offers_completed");

	}


	public void ColonyOpen (AdColony.InterstitialAd ad)
	{
		// Clearing the ad on open stops ShowVideoOffer from showing it again; a new one is
		// requested when it closes.
		colonyAd = null;
	}




    /// <summary>
    /// Rewards count only while online, and the summed batch must be positive before anything is
    /// shown.
    /// </summary>
    private void MyOffersSDK_OnRewards(MyOffersRewards rewards)
    {
        if (ui.ChechkInternet())
        {
            Debug.Log("MyOffersSDK_OnRewards: " + JsonUtility.ToJson(rewards));

            int sum = 0;

            sum += rewards.getSumRewards();

            if (sum > 0)
            {
                ui.ShowOfferCongr(sum.ToString());
                AppMetrica.Instance.ReportEvent("myoffers_offers_completed");
            }

        }
    }


    public void showMyOffer()
    {
        if (ui.ChechkInternet())
        {
            sound.playClick();
            AppMetrica.Instance.ReportEvent("myoffers_offers_clicked");
            itIsOffer = true;
            MyOffersSDK.showOfferWall();
        }
    }

    /// <summary>
    /// Cooldown gate. Non-double requests always pass. Otherwise it needs internet and more than
    /// five minutes since save.lastOffer, and it shows a countdown toast when blocked. Offline it
    /// returns false with no toast.
    /// </summary>
    public bool CanShowVideoOffer()
    {
        if (offerWithoutDouble)
        {
            return true;
        }

        if (ui.ChechkInternet())
        {
            System.DateTime now = System.DateTime.Now;

            Debug.Log("Can show video");

            // An unset DateTime has year 1, so it is replaced with a fixed date in 2017 and the
            // difference becomes an ordinary past interval.
            if (gn.save.lastOffer.Year < 2017)
            {
                gn.save.lastOffer = new System.DateTime(2017, 12, 10, 10, 10, 10);
            }

            System.TimeSpan last = now - gn.save.lastOffer;

            Debug.Log("Can show video " + last.TotalMinutes);

            // Example: last offer at 10:00:00 and now 10:03:20 gives 3.33 minutes. That is not
            // more than 5, so left is 1:40 and the toast ends with "1:40".
            if (last.TotalMinutes > 5)
            {
				return true;
            }
            else
            {
                System.TimeSpan left = System.TimeSpan.FromMinutes(5) - last;
                toast.showToastOnUiThread("Crazy offer will be available in " + left.Minutes + ":" + left.Seconds.ToString("00"));
                return false;
            }
        }
       
        return false;
    }


    /// <summary>
    /// Receives raw AppLovin event strings through AppLovinLisener. A reward approval applies the
    /// same reward logic as OnAdFinished. A hidden rewarded ad triggers loading the next one so
    /// that IsIncentInterstitialReady can become true again.
    /// </summary>
    public void ApplovinnEvent(string ev)
    {
        Debug.Log("Applovin event end");
        Debug.Log(ev);

        // Matching is by substring, so any event text containing these markers counts.
        if (ev.Contains("REWARDAPPROVEDINFO"))
        {
            if (itIsOffer && !offerWithoutDouble)
            {
                AppMetrica.Instance.ReportEvent("video_offers_completed");
                ui.ShowOfferCongr("500");

            }

            if (offerWithoutDouble)
            {
                PrefersSave.clicksNeed -= winPrizeSpin;
                winPrizeSpin = 0;
            }

            if (offerDoub)
            {
                PrefersSave.clicksNeed -= offerDouble;
                offerDouble = 0;
            }

        }
        else if (ev.Contains("HIDDENREWARDED"))
        {
            AppLovin.LoadRewardedInterstitial();

        }


    }

    /// <summary>
    /// Shows the rewarded ad without setting itIsOffer or checking the cooldown, and does nothing
    /// if no ad is ready.
    /// </summary>
    public void ShowAppLovin()
    {
        AppMetrica.Instance.ReportEvent("gift_video");
        if (AppLovin.IsIncentInterstitialReady())
        {
            AppLovin.ShowRewardedInterstitial();
        }

    }

}
