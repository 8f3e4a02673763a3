/*
 * Opens the Android chooser with a plain-text message. CallShare builds an ACTION_SEND intent
 * carrying the subject and text, wraps it with the static Intent.createChooser under the given
 * title, and starts the chooser from UnityPlayer's current activity.
 */
using UnityEngine;

/// <summary>
/// Hands a text to the phone's share sheet through an Android ACTION_SEND intent.
/// </summary>
public class Share : MonoBehaviour {

    public string title;
    public string content;

    public static void CallShare(string title, string subject, string text)
    {
        AndroidJavaClass intentClass = new AndroidJavaClass("android.content.Intent");
        AndroidJavaObject intent = new AndroidJavaObject("android.content.Intent");
        // Each setter returns the Intent itself, hence the object result type; the returned value
        // is dropped.
        intent.Call<AndroidJavaObject>("setAction", "android.intent.action.SEND");
        intent.Call<AndroidJavaObject>("setType", "text/plain");
        intent.Call<AndroidJavaObject>("putExtra", "android.intent.extra.SUBJECT", subject);
        intent.Call<AndroidJavaObject>("putExtra", "android.intent.extra.TEXT", text);

        AndroidJavaObject chooser = intentClass.CallStatic<AndroidJavaObject>("createChooser", intent, title);
        AndroidJavaClass player = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject activity = player.GetStatic<AndroidJavaObject>("currentActivity");
        activity.Call("startActivity", chooser);
    }
}
