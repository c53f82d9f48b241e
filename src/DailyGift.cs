/*
 * Shows a daily jam gift popup for at most four claims. The claim count and last claimed day of
 * the month live in ObscuredPrefs. OnEnable loads them and opens the popup when today's day of the
 * month differs from the stored one. GiftSetting picks the amount and marks earlier gifts as
 * taken. The receive button stores the day and new count and adds the jam.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using DG.Tweening;
using System;
using UnityEngine;
using UnityEngine.UI;

public class DailyGift : MonoBehaviour
{
    public RectTransform rtPopup;
    public Image img_fade;
    private DateTime time;
    private int i_previus_day;
    private int i_getCount;
    private int i_jamValue;

    public Text[] text_jamValue;

    private void OnEnable()
    {
        // Number of gifts already claimed; only counts 0 to 3 go on to the day check.
        i_getCount = ObscuredPrefs.GetInt("I_getCount", 0);

        if(i_getCount <= 3)
        {
            TimeLoad();
        }
    }

    private void TimeLoad()
    {
        i_jamValue = 0;
        // The default of -1 never equals a day of the month (1 to 31), so the first run always
        // opens the popup.
        i_previus_day = ObscuredPrefs.GetInt("I_previus_day", -1);
        time = DateTime.Now;
        int today = time.Day;

        if (i_previus_day != today)
        {
            DailyGiftPopupOpen();
        }
    }

    private void GiftSetting()
    {
        // For example, count 2 labels the first two entries "GET" and sets 1000 jam.
        if(i_getCount == 0)
        {
            i_jamValue = 100;
        }
        if (i_getCount == 1)
        {
            text_jamValue[0].text = "GET";
            i_jamValue = 500;
        }
        if (i_getCount == 2)
        {
            text_jamValue[0].text = "GET";
            text_jamValue[1].text = "GET";
            i_jamValue = 1000;
        }
        if (i_getCount == 3)
        {
            text_jamValue[0].text = "GET";
            text_jamValue[1].text = "GET";
            text_jamValue[2].text = "GET";
            i_jamValue = 5000;
        }
    }

    private void DailyGiftPopupOpen()
    {
        img_fade.gameObject.SetActive(true);
        img_fade.color = new Color(0, 0, 0, 0);
        img_fade.DOFade(0.7f, 0.3f);

        rtPopup.gameObject.SetActive(true);
        rtPopup.localScale = Vector2.zero;
        rtPopup.DOScale(1f, 0.5f);

        GiftSetting();
    }

    public void GetBtnReccive()
    {
        img_fade.DOFade(0, 0.3f).OnComplete(() =>
        {
            img_fade.gameObject.SetActive(false);
        });
        rtPopup.DOScale(0, 0.3f).OnComplete(() =>
        {
            rtPopup.gameObject.SetActive(false);
            InGameUIManager.Instance.JamAnimation();
        });

        // Stores the day captured in TimeLoad, not the time of the button press.
        i_previus_day = time.Day;
        ObscuredPrefs.SetInt("I_previus_day", i_previus_day);

        i_getCount +=1;
        ObscuredPrefs.SetInt("I_getCount", i_getCount);

        GameDataManager.Instance.i_jam += i_jamValue;
        GameDataManager.Instance.DataSaveCoinJam();
    }
}
