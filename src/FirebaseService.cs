using UnityEngine;
using SA.Android.Firebase.Analytics;

public class FirebaseService : MonoBehaviour
{
    /// <summary>
    /// Assigned in Start, so code that reads Instance before this Start has run gets null.
    /// </summary>
    public static FirebaseService Instance = null;

    void Start()
    {
        Instance = this;
        SendFirebaseLog("GameOpen");
        DontDestroyOnLoad(gameObject);
    }


    //SendFirebaseLog("eventText	"); 안에 넣는 스트링 변수에 다음과 같은 글자들이 있음 |
    //GameOpen, GameStart, ClickBoss, BossIn, ClickGun_10, ClickGun_50, ClickGun_100, ClickSkill |
    //StageClearBoss_50, StageClearBoss_100, StageClearBoss_150, StageClearBoss_200, MoveStore, |
    //BuyOneTimeStore, BuyOneTimeStore, BuySubStore, FrequencyResetStore, FrequencyResetStore, FrequencyResetStore  
    public void SendFirebaseLog(string str_eventName)
    {
        //Firebase.Analytics라는 이벤트명에다가 매개변수로 받아온 스트링값 넣어서 보내기
        AN_FirebaseAnalytics.LogEvent(str_eventName);
    }
}
