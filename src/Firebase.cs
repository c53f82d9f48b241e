/*
 * Persistent component, kept across scene loads, that forwards event names to Firebase Analytics
 * through AN_FirebaseAnalytics.LogEvent.
 */
using SA.Android.Firebase.Analytics;
using UnityEngine;

public class Firebase : MonoBehaviour
{
    public static Firebase Instance;

    private void OnEnable()
    {
        Instance = this;
        DontDestroyOnLoad(this.gameObject);
    }

    public void EventSend(string str_eventName)
    {
        AN_FirebaseAnalytics.LogEvent(str_eventName);
    }
}
