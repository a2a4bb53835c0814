/*
 * Bridges an Android offer-wall library through `AndroidJavaClass`. `init`, `setDebug` and
 * `showOfferWall` call static Java methods, and pause and resume are forwarded together with the
 * current activity. Rewards come back as JSON to `onReward` and are raised through the static
 * `OnRewards` event. `Awake` keeps one instance alive across scenes and destroys any extra copies.
 */
using System;
using UnityEngine;

[Serializable]
public struct MyOffersRewards {

	[Serializable]
	public struct RewardItem {
		public string currency;
		public int amount;
	}

	public RewardItem[] rewards;

	/// <summary>
	/// Adds up all amounts whatever their currency. `foreach` throws if `rewards` is null.
	/// </summary>
	public int getSumRewards() {

		int result = 0;

		foreach (RewardItem rewardItem in rewards) {
			result += rewardItem.amount;
		}

		return result;
	}
}

public class MyOffersSDK : MonoBehaviour {

	public delegate void EventHandlerParams(MyOffersRewards rewards);
	public static event EventHandlerParams OnRewards;

	private static MyOffersSDK instance;

	private static string MyOffersClass = "com.boy.lem.on.MyOffersManager";
	private static string unityClass = "com.unity3d.player.UnityPlayer";

	private void Awake() {

		if (instance == null) {
			instance = this;
			DontDestroyOnLoad(gameObject); 
		} else {
			Destroy(gameObject);
		}

	}

	public static void init(string apiKey, string userId) {
		
		AndroidJavaClass unity = new AndroidJavaClass (unityClass);
		AndroidJavaObject activity = unity.GetStatic<AndroidJavaObject>("currentActivity");

		AndroidJavaClass myOffersClass = new AndroidJavaClass(MyOffersClass);
		// The Java method is passed `java.lang.String` objects built from the key and the user id,
		// alongside the activity.
		myOffersClass.CallStatic("init", activity, new AndroidJavaObject("java.lang.String", apiKey), new AndroidJavaObject("java.lang.String", userId));

	}

	public static void setDebug(bool flag) {

		AndroidJavaClass myOffersClass = new AndroidJavaClass(MyOffersClass);
		myOffersClass.CallStatic("setDebug", new AndroidJavaObject("java.lang.Boolean", flag));

	}

	private void OnApplicationPause(bool isPause) {
		
		AndroidJavaClass myOffersClass = new AndroidJavaClass(MyOffersClass);
		if (isPause)
			myOffersClass.CallStatic("onPause");
		else {
			AndroidJavaClass unity = new AndroidJavaClass (unityClass);
			AndroidJavaObject activity = unity.GetStatic<AndroidJavaObject>("currentActivity");
			myOffersClass.CallStatic("onResume", activity);
		}
	}

	public static void showOfferWall() {
		
		AndroidJavaClass myOffersClass = new AndroidJavaClass(MyOffersClass);
		myOffersClass.CallStatic("showOfferWall");

	}

	public void onReward(string rewardsJson) {

		// The JSON is parsed only when there is a subscriber, so rewards arriving with no listener
		// are dropped.
		if (OnRewards != null) {

			MyOffersRewards rewards = JsonUtility.FromJson<MyOffersRewards>(rewardsJson);
			OnRewards(rewards);
		}
	}
}
