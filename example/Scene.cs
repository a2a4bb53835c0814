// Scene "1" (also loaded as "spin") as the Unity scene holds it: its objects, children and the public fields that src reads.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds the scene's object tree with small helpers that wrap new GameObject with a parent, a
/// RectTransform for UI, a loaded sprite, a colour or an inactive state, while Prefab registers
/// detached objects with Resources under their path. Build creates Main with the game's scripts
/// first, then the other root objects, then the Canvas with the counter, levels, cards, tutorials,
/// dialogs and spin screen. At the end it copies the created objects into the public fields of
/// Main, Ui_manager, SpinnerScr, WinnerScript, tutorial, SoundManager and Adverst. The order of
/// labels in each dialog fixes the child indexes that this wiring reads with GetChild.
/// </summary>
public static class Scene
{
    /// <summary>
    /// A null parent leaves the object at the scene root, as Main, Ads and Canvas are.
    /// </summary>
    static GameObject Obj(string name, Transform parent, params Type[] types)
    {
        var go = new GameObject(name, types);
        if (parent != null) go.transform.SetParent(parent);
        return go;
    }

    // A UI object (with a RectTransform) under parent.
    static GameObject UI(string name, GameObject parent, params Type[] types) =>
        Obj(name, parent.transform, types.Append(typeof(RectTransform)).ToArray());

    static GameObject Hidden(GameObject go)
    {
        go.SetActive(false);
        return go;
    }

    /// <summary>
    /// A null path gives no sprite, as for the plain BackgrBlack and Shade layers; otherwise the
    /// path is looked up under sprites/, and the as cast yields null for a resource that is not a
    /// Sprite.
    /// </summary>
    static Sprite Sprite(string path) => path == null ? null : Resources.Load("sprites/" + path, typeof(Sprite)) as Sprite;

    static Text Label(string name, GameObject parent, string text = "")
    {
        var t = UI(name, parent, typeof(Text)).GetComponent<Text>();
        t.text = text;
        return t;
    }

    static Image Picture(string name, GameObject parent, string sprite, Color? color = null)
    {
        var i = UI(name, parent, typeof(Image)).GetComponent<Image>();
        i.sprite = Sprite(sprite);
        i.color = color ?? Color.white;
        return i;
    }

    // An input field whose Text child shows what is typed.
    static InputField Field(string name, GameObject parent)
    {
        var f = UI(name, parent, typeof(InputField)).GetComponent<InputField>();
        // The shown text lives in a child label named after the field, so EmailField gets
        // EmailFieldText; Ui_manager.emailInputText is wired to that child.
        f.textComponent = Label(name + "Text", f.gameObject);
        return f;
    }

    // A dialog (inactive until shown) with its labels as children, in order.
    static GameObject Dialog(string name, GameObject parent, params (string name, string text)[] labels)
    {
        var d = UI(name, parent);
        // Labels become children in argument order, which fixes the GetChild indexes read when
        // WinnerScript is wired.
        foreach (var l in labels) Label(l.name, d, l.text);
        return Hidden(d);
    }

    static GameObject Prefab(string path, params Type[] types)
    {
        // The object is named after the last path segment, so "Prefabs/HitEffect" gives
        // "HitEffect"; a path without a slash keeps its whole text because LastIndexOf returns -1.
        var go = new GameObject(path.Substring(path.LastIndexOf('/') + 1), types);
        Resources.Register(path, go);
        return go;
    }

    public static void Build(string name)
    {
        // Both names build the same objects; any other name throws before anything is created.
        if (name != "1" && name != "spin") throw new ArgumentException("no scene " + name);

        // Main first, so its Start runs before the others'.
        var main = Obj("Main", null, typeof(Main), typeof(Ui_manager), typeof(SpinnerScr), typeof(WinnerScript), typeof(tutorial),
            typeof(SoundManager), typeof(ShowToast), typeof(Animator), typeof(AudioSource));
        var m = main.GetComponent<Main>();
        var ui = main.GetComponent<Ui_manager>();
        var spinner = main.GetComponent<SpinnerScr>();
        var winner = main.GetComponent<WinnerScript>();
        var tour = main.GetComponent<tutorial>();
        var sound = main.GetComponent<SoundManager>();

        var ad = Obj("Ads", null, typeof(Adverst)).GetComponent<Adverst>();
        Obj("AppLovintEventListener", null, typeof(AppLovinLisener)).GetComponent<AppLovinLisener>().ad = ad;
        Obj("MyOffersSDK", null, typeof(MyOffersSDK));
        Obj("StartAppBackPlugin", null, typeof(StartAppBackPlugin));
        Obj("Background", null, typeof(SpriteRenderer), typeof(BackgroundResizer)).GetComponent<SpriteRenderer>().sprite = new Sprite("background", 10.8f, 19.2f);
        var crystal = Obj("Crystal", null, typeof(SpriteRenderer));
        var winCoin = Hidden(Obj("WinCoin", null, typeof(SpriteRenderer)));
        winCoin.GetComponent<SpriteRenderer>().sprite = Sprite("coin");

        var canvas = Obj("Canvas", null, typeof(RectTransform));

        // The flip counter: index 0 is the ones digit; shown most significant first.
        var counter = UI("Counter", canvas);
        var digits = new GameObject[7];
        // Building from 6 down makes Digit6 the counter's first child, so the screen listing shows
        // the most significant digit first while digits[i] still holds place i.
        for (int i = 6; i >= 0; i--)
        {
            var d = digits[i] = UI("Digit" + i, counter, typeof(Animator), typeof(CountertScr));
            // Each digit gets four empty faces, for example Digit3Face1 to Digit3Face4, assigned
            // to txt1 to txt4 in that order.
            var faces = Enumerable.Range(1, 4).Select(f => Label("Digit" + i + "Face" + f, d).gameObject).ToArray();
            var c = d.GetComponent<CountertScr>();
            (c.txt1, c.txt2, c.txt3, c.txt4) = (faces[0], faces[1], faces[2], faces[3]);
            d.GetComponent<Animator>().AddClipEvent("rotatNow", true, 0.3f, "EndRotate");
        }
        // CounterManager sits on the Counter object and receives the digits and Main; the
        // example's screen command finds it by searching all objects.
        var counters = counter.AddComponent<CounterManager>();
        counters.counters = digits;
        counters.mainScr = m;

        var levels = UI("Levels", canvas);
        var cell = Picture("LevelCell", levels, "UI/level_cell").gameObject;
        var textsLevel = Enumerable.Range(1, 4).Select(i => Label("Level" + i, levels, i.ToString()).gameObject).ToArray();
        // Labels 1 to 4 sit 150 apart at x = -225, -75, 75 and 225, all at y = 40.
        for (int i = 0; i < 4; i++) textsLevel[i].transform.localPosition = new Vector3(-225 + 150 * i, 40);

        var panelOffers = Picture("PanelOffers", canvas, "UI/panel_offers").gameObject;
        var buttonOffers = Picture("ButtonOffers", canvas, "UI/btn_offers").gameObject;
        var spinButton = Picture("SpinButton", canvas, "UI/btn_spin").gameObject;
        var prizeIcon = Picture("PrizeIcon", canvas, "UI/ic_prize").gameObject;
        var boostButton = Picture("BoostButton", canvas, "UI/btn_boost").gameObject;
        var boostTm = Dialog("BoostTm", canvas, ("BoostTime", "0:59"));

        var cardsPanel = UI("Cards", canvas);
        var cards = Enumerable.Range(0, 4).Select(i => Picture("Card" + i, cardsPanel, "cards/card_" + i).gameObject).ToArray();
        for (int i = 0; i < cards.Length; i++)
        {
            cards[i].AddComponent<CardsNumber>().number = i;
            // Card i carries number i and sits at x = -300 + 200i, giving -300, -100, 100 and 300.
            cards[i].GetComponent<RectTransform>().anchoredPosition = new Vector2(-300 + 200 * i, 0);
        }
        var check = Hidden(Picture("CardCheck", cardsPanel, "UI/ic_check").gameObject);

        // With no sprite the picture is a plain black layer at 0.7 alpha, and it starts hidden.
        var black = Hidden(Picture("BackgrBlack", canvas, null, new Color(0, 0, 0, 0.7f)).gameObject);
        // Makes five tutorial dialogs, ZeroTut to FourthTut, each with one text label; the array
        // order matches tour.zeroTut to tour.fouthTut below.
        var tours = new[] { ("Zero", "Tap the diamond to count the clicks down"), ("First", "Offers take clicks off faster"),
            ("Second", "Open the offer walls here"), ("Third", "Spin the wheel for bonus clicks"), ("Fourth", "Count down to zero and get your reward") }
            .Select(t => Dialog(t.Item1 + "Tut", canvas, (t.Item1 + "TutText", t.Item2))).ToArray();

        var shade = Hidden(Picture("Shade", canvas, null, new Color(0, 0, 0, 0.5f)).gameObject);
        var settings = Dialog("Settings", canvas, ("SettingsTitle", "Settings"));
        var email = Field("EmailField", settings);
        var slider = UI("SoundSlider", settings, typeof(Slider)).GetComponent<Slider>();
        // The slider's value is ignored, and any change just calls SoundManager.SLiderChanged.
        slider.onValueChanged += v => sound.SLiderChanged();

        var faq = Dialog("Faq", canvas, ("FaqQuestion", "How do I get my reward?"));
        // The answer label is hidden on its own, so showing Faq shows only the question and the
        // arrow.
        Hidden(Label("FaqAnswer", faq, "Count the clicks down to zero and enter your wallet.").gameObject);
        Picture("FaqArrow", faq, "UI/ic_arrow");

        var daily = Dialog("DailyReward", canvas, ("DailyTitle", "Daily reward"), ("DailyText", ""));
        var exit = Dialog("ExitMenu", canvas, ("ExitText", "Do you want to exit?"));
        var internet = Dialog("InternetCheck", canvas, ("InternetText", "Check your internet connection"));
        var offerCongr = Dialog("OfferCongr", canvas, ("OfferText", ""));
        var winAlert = Dialog("WinAlert", canvas, ("CongrText", ""));
        var redeem = Dialog("Redeem", canvas, ("RedeemTitle", "Enter your wallet"), ("RedeemSaved", ""));
        // The field is added after both labels, which makes it Redeem's child 2.
        var redeemField = Field("RedeemField", redeem);

        var spin = Hidden(UI("Spin", canvas, typeof(Animator), typeof(AnimScr)));
        spin.GetComponent<Animator>().AddClipEvent("show", false, 0.5f, "Off");
        var roulette = Picture("Roulette", spin, "spin/wheel").gameObject;
        roulette.AddComponent<Animator>().AddClipEvent("spinning", true, 4f, "EndSpin");
        // RouletteContr gets the spinner so that EndSpin can hand the stopped wheel back to
        // SpinnerScr.
        roulette.AddComponent<RouletteContr>().spinner = spinner;
        // Spent tickets until SpinnerScr.SetLifes lights the ones left.
        var hearts = Enumerable.Range(0, 3).Select(i => Picture("Heart" + i, spin, "spin/bg_ticket2").gameObject).ToArray();
        var timer = UI("SpinTimer", spin);
        // Indexes 0 to 5 hold TimeText, Hours, Min1, Min0, Sec1 and Sec0; the spinner wiring below
        // takes the minute and second pairs ones digit first, as {Min0, Min1} and {Sec0, Sec1}.
        var timerTexts = new[] { "TimeText", "Hours", "Min1", "Min0", "Sec1", "Sec0" }.Select(n => Label(n, timer)).ToArray();
        var spinWin = Dialog("SpinWin", spin, ("Text_mes", ""));

        m.save = new DataToSave { firstStart = false };
        m.ad = ad;
        m.crystal = crystal;
        m.diamondSprite = crystal.GetComponent<SpriteRenderer>();
        m.sliderSound = slider.gameObject;
        m.effectPrefap = Prefab("Prefabs/HitEffect", typeof(ParticleSystem), typeof(Particles));
        var pop = Prefab("Prefabs/PopDig", typeof(FlyingDigits)).GetComponent<FlyingDigits>();
        (pop.speed, pop.maxHeight) = (2f, 1.5f);
        Prefab("Prefabs/NewFlare");
        Prefab("Prefabs/WinExplosion");

        (ui.blackIm, ui.settings, ui.Faq, ui.BoostTm, ui.BoostButton) = (shade, settings, faq, boostTm, boostButton);
        (ui.DailyReward, ui.ExitMenu, ui.InternetCheck, ui.offerCongr, ui.spin) = (daily, exit, internet, offerCongr, spin);
        (ui.cards, ui.checkUi, ui.cellLevel, ui.textsLevel) = (cards, check, cell, textsLevel);
        (ui.infp, ui.emailInputText, ui.redeemUI, ui.winCanvas) = (email, email.textComponent.gameObject, redeem, canvas);

        (spinner.hearts, spinner.roulette, spinner.winAlert, spinner.Timer) = (hearts, roulette, spinWin, timer);
        (spinner.textTime, spinner.hoursTimer) = (timerTexts[0].gameObject, timerTexts[1]);
        (spinner.minutesTimer, spinner.secundesTimer) = (new[] { timerTexts[3], timerTexts[2] }, new[] { timerTexts[5], timerTexts[4] });

        winner.animWin = main.GetComponent<Animator>();
        winner.animWin.AddClipEvent("Win", true, 2f, "WinEx");
        (winner.alertCongr, winner.congrText, winner.winCoin, winner.player) = (winAlert, winAlert.transform.GetChild(0).GetComponent<Text>(), winCoin, crystal);
        (winner.getRewardAlert, winner.inpEmail, winner.inputEmail) = (redeem, redeemField, redeemField.textComponent);
        // Child indexes follow Dialog's label order: WinAlert's child 0 is CongrText, and Redeem's
        // child 1 is RedeemSaved rather than the field added after it.
        winner.outputEmail = redeem.transform.GetChild(1).GetComponent<Text>();

        (tour.zeroTut, tour.firstTut, tour.secondTut, tour.thirdTut, tour.fouthTut) = (tours[0], tours[1], tours[2], tours[3], tours[4]);
        (tour.backgrBlack, tour.player, tour.panelOffers, tour.buttonOffers, tour.spinButton) = (black, crystal, panelOffers, buttonOffers, spinButton);

        (sound.click, sound.hit, sound.audio, sound.musicSlider) = (new AudioClip("click"), new AudioClip("hit"), main.GetComponent<AudioSource>(), slider);

        (ad.ui, ad.sound, ad.toast, ad.spinScr, ad.gn, ad.PrizeIcon) = (ui, sound, main.GetComponent<ShowToast>(), spinner, m, prizeIcon);
    }
}
