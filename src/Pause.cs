/*
 * Drives a pause/options popup that fades in a dark overlay and scales the popup open, and shows
 * ON/OFF button pairs for background music and sound effects. Each toggle flips the matching flag
 * on SoundManager, saves it, and calls LoadUpdate so the visible button matches the new flag.
 * Closing tweens both elements back out and calls Init on completion, which hides them and leaves
 * them ready for the next open.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class Pause : MonoBehaviour
{
    #region 변수
    public Image imgFade;
    public RectTransform rtPausePopup;
    public GameObject goBtnEffectON;
    public GameObject goBtnEffectOFF;
    public GameObject goBtnBGMON;
    public GameObject goBtnBGMOFF;
    #endregion

    #region 초기화
    private void OnEnable()
    {
        Init();
    }
    void Init()
    {
        // Alpha starts at zero so the DOFade to 0.8 in GetBtnOption fades in from fully
        // transparent.
        imgFade.color = new Color(0, 0, 0, 0);
        imgFade.gameObject.SetActive(false);

        // Zero scale is the starting point for the DOScale pop-in in GetBtnOption.
        rtPausePopup.localScale = Vector2.zero;
        rtPausePopup.gameObject.SetActive(false);

        LoadUpdate();
    }
    /// <summary>
    /// For each sound flag, exactly one of its ON/OFF buttons is left active, matching the current
    /// SoundManager value.
    /// </summary>
    void LoadUpdate()
    {
        if (SoundManager.Instance.isBGMOn)
        {
            goBtnBGMON.SetActive(true);
            goBtnBGMOFF.SetActive(false);
        }
        else
        {
            goBtnBGMON.SetActive(false);
            goBtnBGMOFF.SetActive(true);
        }

        if (SoundManager.Instance.isEffectOn)
        {
            goBtnEffectON.SetActive(true);
            goBtnEffectOFF.SetActive(false);
        }
        else
        {
            goBtnEffectON.SetActive(false);
            goBtnEffectOFF.SetActive(true);
        }
    }
    #endregion

    #region 버튼 함수
    public void GetBtnOption()
    {
        SoundManager.Instance.PlayEffect("normal_button");

        imgFade.gameObject.SetActive(true);
        imgFade.DOFade(0.8f, 0.5f);

        rtPausePopup.gameObject.SetActive(true);
        // The scale is set back to zero before the tween, so each open grows from 0 to 1 over 0.5
        // seconds.
        rtPausePopup.localScale = Vector2.zero;
        rtPausePopup.DOScale(1f, 0.5f);

        LoadUpdate();
    }
    public void GetBtnBGM()
    {
        SoundManager.Instance.PlayEffect("normal_button");

        // The flag is flipped before DataSave, so the saved value is the new state, and LoadUpdate
        // then swaps which button is shown.
        if (SoundManager.Instance.isBGMOn)
        {
            SoundManager.Instance.isBGMOn = false;
            SoundManager.Instance.StopBGM(false, 1f);
            SoundManager.Instance.DataSave();
            LoadUpdate();
        }
        else
        {
            SoundManager.Instance.isBGMOn = true;
            SoundManager.Instance.PlayBGM(true, 5f);
            SoundManager.Instance.DataSave();
            LoadUpdate();
        }
    }
    public void GetBtnEffect()
    {
        SoundManager.Instance.PlayEffect("normal_button");

        // Only the flag changes here, with no audio call; it is saved and the buttons are
        // refreshed the same way as for music.
        if (SoundManager.Instance.isEffectOn)
        {
            SoundManager.Instance.isEffectOn = false;
            SoundManager.Instance.DataSave();
            LoadUpdate();
        }
        else
        {
            SoundManager.Instance.isEffectOn = true;
            SoundManager.Instance.DataSave();
            LoadUpdate();
        }
    }
    public void GetBtnRate()
    {
        SoundManager.Instance.PlayEffect("normal_button");

        // Application.OpenURL hands the address to the system's default handler.
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.tapgunman");
    }
    public void GetBtnClose()
    {
        SoundManager.Instance.PlayEffect("normal_button");

        imgFade.DOFade(0f, 0.5f);
        // Init runs only after the 0.5-second shrink finishes, so the overlay and popup are
        // deactivated once the close animation is done rather than cut off midway.
        rtPausePopup.DOScale(0f, 0.5f).OnComplete(Init);
    }
    public void GetBtnLeaderBoard()
    {
        // Unlike the other handlers, this one plays no button sound.
        GooglePlay.Instance.GetLeaderBoard();
    }
    #endregion
}
