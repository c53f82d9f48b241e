/*
 * Signs the player into Google Play Games on start, requesting id, email and profile. It keeps the
 * object alive across scene loads and submits leaderboard scores through the static Instance.
 */
using UnityEngine;
using SA.Android.GMS.Games;
using SA.Android.GMS.Auth;
using SA.Android.GMS.Common;

public class GooglePlay : MonoBehaviour
{
    public static GooglePlay Instance = null;
    void Start()
    {
        Instance = this;

        SignIn(); //구글 로그인
        DontDestroyOnLoad(gameObject);
    }

    void SignIn() //로그인 하기
    {
        var settings = new AN_GoogleSignInOptions.Builder(AN_GoogleSignInOptions.DEFAULT_GAMES_SIGN_IN);
        settings.RequestId();
        settings.RequestEmail();
        settings.RequestProfile();

        var client = AN_GoogleSignIn.GetClient(settings.Build());
        // The callback returns on failure and does nothing on success, so no sign-in result is
        // kept.
        client.SignIn((AN_GoogleSignInResult signInResult) => {

            if (!signInResult.IsSucceeded)
            {
                return;
            }
        });
    }

    public void GetLeaderBoard() //리더보드 1부가기
    {
        AN_Games.GetLeaderboardsClient();
    }

    public void UploadLeaderBoardScore(int score) //리더보드 2부가기 구글 리더보드에 점수 업로드 
    {
        string leaderBoardKey = "leaderboard_floor_ranking";

        AN_Games.GetLeaderboardsClient().SubmitScore(leaderBoardKey, score, "");
    }

}
