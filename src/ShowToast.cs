/*
 * Shows a short Android toast from Unity. showToastOnUiThread fetches the current activity through
 * UnityPlayer, keeps it and the text in fields, and has the activity run showToast on its UI
 * thread. showToast then builds the toast from those fields and shows it.
 */
using UnityEngine;

public class ShowToast : MonoBehaviour {

    string toastString;
    AndroidJavaObject currentActivity;

    /// <summary>
    /// Shows an Android toast with the text; Android wants it made on the UI thread.
    /// </summary>
    public void showToastOnUiThread(string toastString)
    {
        AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        currentActivity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
        this.toastString = toastString;
        currentActivity.Call("runOnUiThread", new AndroidJavaRunnable(showToast));
    }

    void showToast()
    {
        AndroidJavaObject context = currentActivity.Call<AndroidJavaObject>("getApplicationContext");
        AndroidJavaClass toast = new AndroidJavaClass("android.widget.Toast");
        // The text is wrapped in a java.lang.String object so that makeText receives a Java
        // string.
        AndroidJavaObject javaString = new AndroidJavaObject("java.lang.String", toastString);
        AndroidJavaObject message = toast.CallStatic<AndroidJavaObject>("makeText", context, javaString, toast.GetStatic<int>("LENGTH_SHORT"));
        message.Call("show");
    }
}
