/*
 * Serializable container of persistent game state; the field initialisers supply the values a
 * fresh save starts with.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

using System;

[System.Serializable]
public class DataToSave
{

    public bool firstStart = true;
    public bool muteSound = false;
    public bool firstStartToday = true;

    public int lastDailyRewardDay = 0;

    public int crystalState = 1;

    public int subordersDayInGame = 0;

    public int checkCard = -1;

    public DateTime lastBoost;

    /// <summary>
    /// Defaults to DateTime's minimum value, which CanShowVideoOffer replaces with a fixed 2017
    /// date.
    /// </summary>
    public DateTime lastOffer;

    public int clicksFromLastAd = 1000000;

    public string saveEmail = string.Empty;

    public float TotalToro = 0;

    public Queue<System.DateTime> lastTimeInSpin = new Queue<System.DateTime>();

    public string savePath;
}
