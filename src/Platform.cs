/*
 * Static bridge from game code to methods on the running Android activity. Each method looks up
 * UnityPlayer's static currentActivity through Unity's JNI wrappers and invokes a Java method by
 * name, optionally passing string arguments. Every method returns early in the Windows editor, and
 * most skip the call when no activity is found. VideoAdIsReady is the only method that returns a
 * value from the Java side.
 */
using UnityEngine;

public class Platform : MonoBehaviour {

	/// <summary>
	/// SaveMe sets this to 1 just before ShowVideo; nothing in this class reads or resets it.
	/// </summary>
	public static int reward = 0;

	/// <summary>
	/// Forwards a back action to the activity's Back method.
	/// </summary>
	public static void BackKey(){

		// Only the Windows editor returns early; every other platform goes on to the Java calls
		// below.
		if (Application.platform == RuntimePlatform.WindowsEditor) {
			return;
		}

		// The class is looked up again on each call; nothing is cached between calls.
		AndroidJavaClass Player = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");

		AndroidJavaObject obj_Activity = Player.GetStatic<AndroidJavaObject> ("currentActivity");

		// With no current activity the call is skipped silently.
		if (obj_Activity != null)
		{
			// The Java method is resolved by this exact name at run time, so renaming either side
			// breaks the link without a compile error.
			obj_Activity.Call("Back");
		}
	}

	/// <summary>
	/// Asks the activity to show a banner via its showBanner method.
	/// </summary>
	public static void ShowBanner(){

		if (Application.platform == RuntimePlatform.WindowsEditor) {
			return;
		}

		AndroidJavaClass Player = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");

		AndroidJavaObject obj_Activity = Player.GetStatic<AndroidJavaObject> ("currentActivity");

		if (obj_Activity != null)
		{
			obj_Activity.Call("showBanner");
		}
	}

	/// <summary>
	/// Asks the activity to hide the banner via hideBanner.
	/// </summary>
	public static void HideBanner(){

		if (Application.platform == RuntimePlatform.WindowsEditor) {
			return;
		}

		AndroidJavaClass Player = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");

		AndroidJavaObject obj_Activity = Player.GetStatic<AndroidJavaObject> ("currentActivity");

		if (obj_Activity != null)
		{
			obj_Activity.Call("hideBanner");
		}
	}

	/// <summary>
	/// Requests the game-page interstitial through showInterstitialForGamePage.
	/// </summary>
	public static void ShowInterstitialForGamePage(){

		if (Application.platform == RuntimePlatform.WindowsEditor) {
			return;
		}

		AndroidJavaClass Player = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");

		AndroidJavaObject obj_Activity = Player.GetStatic<AndroidJavaObject> ("currentActivity");

		if (obj_Activity != null)
		{
			obj_Activity.Call("showInterstitialForGamePage");
		}
	}

	/// <summary>
	/// Requests the pause-page interstitial through showInterstitialForPausePage.
	/// </summary>
	public static void ShowInterstitialForPausePage(){

		if (Application.platform == RuntimePlatform.WindowsEditor) {
			return;
		}

		AndroidJavaClass Player = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");

		AndroidJavaObject obj_Activity = Player.GetStatic<AndroidJavaObject> ("currentActivity");

		if (obj_Activity != null)
		{
			obj_Activity.Call("showInterstitialForPausePage");
		}
	}

	/// <summary>
	/// Requests a video through the activity's showVideo; SaveMe calls this after setting reward.
	/// </summary>
	public static void ShowVideo(){

		if (Application.platform == RuntimePlatform.WindowsEditor) {
			return;
		}

		AndroidJavaClass Player = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");

		AndroidJavaObject obj_Activity = Player.GetStatic<AndroidJavaObject> ("currentActivity");

		if (obj_Activity != null)
		{
			obj_Activity.Call("showVideo");
		}
	}

    /// <summary>
    /// Returns whatever string the activity's videoAdIsReady gives, or an empty string in the
    /// Windows editor or when no activity exists.
    /// </summary>
    public static string VideoAdIsReady()
    {
        string state = string.Empty;

        if (Application.platform == RuntimePlatform.WindowsEditor)
        {
            return state;
        }

        AndroidJavaClass Player = new AndroidJavaClass("com.unity3d.player.UnityPlayer");

        AndroidJavaObject obj_Activity = Player.GetStatic<AndroidJavaObject>("currentActivity");

        if (obj_Activity != null)
        {
            // Call<string> converts the Java return value into a C# string.
            state = obj_Activity.Call<string>("videoAdIsReady");
        }

        return state;
    }

    /// <summary>
    /// Requests a native ad through showNative.
    /// </summary>
    public static void ShowNative(){

		if (Application.platform == RuntimePlatform.WindowsEditor) {
			return;
		}

		AndroidJavaClass Player = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");

		AndroidJavaObject obj_Activity = Player.GetStatic<AndroidJavaObject> ("currentActivity");

		if (obj_Activity != null)
		{
			obj_Activity.Call("showNative");
		}
	}

	/// <summary>
	/// Passes code and price to the Java pay method as two string arguments, in that order.
	/// </summary>
	public static void Pay(string code, string price){

		if (Application.platform == RuntimePlatform.WindowsEditor) {
			return;
		}

		AndroidJavaClass Player = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");

		AndroidJavaObject obj_Activity = Player.GetStatic<AndroidJavaObject> ("currentActivity");

		if (obj_Activity != null)
		{
			obj_Activity.Call("pay", code, price);
		}

	}

	/// <summary>
	/// Calls TomorrowTurnOn on the activity; the name is matched exactly, capital T included.
	/// </summary>
	public static void TomorrowTurnOn(){

		if (Application.platform == RuntimePlatform.WindowsEditor) {
			return;
		}

		AndroidJavaClass Player = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");

		AndroidJavaObject obj_Activity = Player.GetStatic<AndroidJavaObject> ("currentActivity");

		if (obj_Activity != null)
		{
			obj_Activity.Call("TomorrowTurnOn");
		}

	}

	/// <summary>
	/// Calls ThreeDaysTurnOn on the activity, name matched exactly.
	/// </summary>
	public static void ThreeDaysTurnOn(){

		if (Application.platform == RuntimePlatform.WindowsEditor) {
			return;
		}

		AndroidJavaClass Player = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");

		AndroidJavaObject obj_Activity = Player.GetStatic<AndroidJavaObject> ("currentActivity");

		if (obj_Activity != null)
		{
			obj_Activity.Call ("ThreeDaysTurnOn");
		}

	}

    /// <summary>
    /// Unlike the methods above, this and the two below call the activity without a null check, so
    /// a null currentActivity throws here.
    /// </summary>
    public static void LoginGameCenter()
    {

        if (Application.platform == RuntimePlatform.WindowsEditor)
        {
            return;
        }

        AndroidJavaClass Player = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject obj_Activity = Player.GetStatic<AndroidJavaObject>("currentActivity");

        obj_Activity.Call("LoginGameCenter");
        
    }

    public static void SubmitScore( int score)
    {

        if (Application.platform == RuntimePlatform.WindowsEditor)
        {
            return;
        }

        AndroidJavaClass Player = new AndroidJavaClass("com.unity3d.player.UnityPlayer");

        AndroidJavaObject obj_Activity = Player.GetStatic<AndroidJavaObject>("currentActivity");

        // The score goes across as a decimal string, so 120 is sent as "120".
        obj_Activity.Call("submitScoreByScore", score.ToString());
    }

    /// <summary>
    /// Calls showRankByScore on the activity.
    /// </summary>
    public static void ShowRank()
    {

        if (Application.platform == RuntimePlatform.WindowsEditor)
        {
            return;
        }

        AndroidJavaClass Player = new AndroidJavaClass("com.unity3d.player.UnityPlayer");

        AndroidJavaObject obj_Activity = Player.GetStatic<AndroidJavaObject>("currentActivity");

        obj_Activity.Call("showRankByScore");
    }
}
