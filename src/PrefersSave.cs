/*
 * Holds game values in `EncryptedPlayerPrefs` and `PlayerPrefs` behind static properties.
 * `clicksNeed` and `GameState` return statics cached by `LoadData`, which must run first.
 * `SpinLifes` reads the prefs on every get. `clicksNeed` is stored as `ddCl`, the count times
 * 0.65, and read back by dividing and rounding. For example, the default of 650000 reads as
 * 1000000.
 */
using System;
using UnityEngine;
public class PrefersSave{
    private static float ddCl;
    private static int gameState;
    private static int spinsLife;
    public static int clicksNeed
    {
        get
        {
            return Mathf.RoundToInt(ddCl / 0.65f);
        }
        set
        {
            ddCl = value * 0.65f;
            EncryptedPlayerPrefs.SetFloat("ddCl", ddCl);
        }
    }
    public static int GameState
    {
        get
        {
            return gameState;
        }
        set
        {
            gameState = value;
            EncryptedPlayerPrefs.SetInt("State", value);
        }
    }
    public static int SpinLifes
    {
        get
        {
            return EncryptedPlayerPrefs.GetInt("hearts",2);
        }
        set
        {
            spinsLife = value;
            EncryptedPlayerPrefs.SetInt("hearts", value);
        }
    }
    public static void LoadData()
    {
        spinsLife = 2;
        ddCl = EncryptedPlayerPrefs.GetFloat("ddCl", 650000);
        gameState = EncryptedPlayerPrefs.GetInt("State", 1);        
    }
    public static DateTime lastSpin
    {
        get
        {
            // The default "0" becomes `DateTime` with zero ticks, so before any spin the elapsed
            // time is very large.
            long temp = Convert.ToInt64(EncryptedPlayerPrefs.GetString("TmSpin", "0"));
            return DateTime.FromBinary(temp);
        }
        set
        {
            EncryptedPlayerPrefs.SetString("TmSpin", value.ToBinary().ToString());
        }
    }
    public static bool WasTutorial
    {
        get
        {
            // Uses plain `PlayerPrefs`, with 1 meaning true.
            if (PlayerPrefs.GetInt("WAS_TUT", 0) == 1)
            {
                return true;
            }
            else
                return false;
        }
        set
        {
            if (value)
                PlayerPrefs.SetInt("WAS_TUT", 1);
            else
                PlayerPrefs.SetInt("WAS_TUT", 0);
        }
    }
}
