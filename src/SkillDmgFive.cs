/*
 * Sells a one-minute "five hit" mode for gems, priced by the number of past purchases. The active
 * state lives in SkillManager.Instance.isSkillFiveHitMode and is mirrored in ObscuredPrefs
 * together with the end time as a string. OnEnable reloads the saved flag; if it is set, the
 * countdown coroutine resumes, otherwise the price and affordability are shown. When time runs
 * out, the coroutine clears the flag and calls ButtonSetting again, which returns the panel to its
 * purchase state.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using CodeStage.AntiCheat.ObscuredTypes;

public class SkillDmgFive : MonoBehaviour
{
    #region 스킬 시간멈춤 관련
    public Text text_Price;
    public Text text_timmer;
    public GameObject goImgClock;                   //타이머 돌아갈 때 표시되는 이미지.
    #endregion

    #region Jam 차감관련
    public Image img_jam;
    public Text text_info;
    #endregion

    #region 버튼 관련
    public Button btn_upgrade;
    #endregion

    #region 시간계산
    DateTime timeNow;
    DateTime timeFiveMode;
    #endregion

    private void OnEnable()
    {
        ButtonSetting();
    }

    private void ButtonSetting()
    {
        // The saved flag replaces the in-memory one and defaults to false when nothing is stored.
        SkillManager.Instance.isSkillFiveHitMode = ObscuredPrefs.GetBool("IsSkillFiveHitMode", false);  //사이드 이펙텀때문에 isSkillFiveHitMode의 Get/Set은 SkillManager.Instance로 접근할 것.

        if (SkillManager.Instance.isSkillFiveHitMode == true)
        {
            btn_upgrade.interactable = false;

            // GetBtnSkillFiveHit writes this string before it sets the flag, so an active flag
            // comes with a stored end time.
            String strTimeFiveMode = ObscuredPrefs.GetString("TimeFiveMode");
            timeFiveMode = DateTime.Parse(strTimeFiveMode);                    //string -> DateTime으로 변환 후 대입.

            StopCoroutine(TimmerSkillFiveHit());
            StartCoroutine(TimmerSkillFiveHit());
        }
        else
        {
            text_Price.gameObject.SetActive(true);

            // The price is count squared times 100, except 50 for the first purchase; for example,
            // count 3 costs 900. The same formula is repeated in PriceButtonSetting and
            // GetBtnSkillFiveHit.
            int jamPrice = GameDataManager.Instance.i_skillFiveHitCout * GameDataManager.Instance.i_skillFiveHitCout * 100;
            if (GameDataManager.Instance.i_skillFiveHitCout == 0) jamPrice = 50;
            text_Price.text = BigInt.Tostringbig(jamPrice);
            // Timer elements are hidden while the purchase state is shown.
            text_timmer.gameObject.SetActive(false);
            goImgClock.SetActive(false);
            btn_upgrade.GetComponent<Image>().color = Color.white;

            PriceButtonSetting();
        }
    }

    private void PriceButtonSetting()
    {
        int jamPrice = GameDataManager.Instance.i_skillFiveHitCout * GameDataManager.Instance.i_skillFiveHitCout * 100;
        if (GameDataManager.Instance.i_skillFiveHitCout == 0) jamPrice = 50;

        // The button is enabled only when the gem balance covers the current price; otherwise it
        // and its labels are dimmed to half alpha.
        if (jamPrice <= GameDataManager.Instance.i_jam)
        {
            btn_upgrade.interactable = true;
            text_info.color = Color.white;
            text_Price.color = Color.white;
            img_jam.color = Color.white;
        }
        else
        {
            Color color = new Color(1, 1, 1, 0.5f);
            btn_upgrade.interactable = false;
            text_info.color = color;
            text_Price.color = color;
            img_jam.color = color;
        }
    }

    #region 버튼함수
    //스킬 업그레이드버튼 연결함수
    public void GetBtnSkillFiveHit()                           //스킬 바뀌고 UI처리 안해줌.
    {
        if (FirebaseService.Instance != null) FirebaseService.Instance.SendFirebaseLog("GetBtnSkillFiveHit");
        SoundManager.Instance.PlayEffect("normal_button");

        int jamPrice = GameDataManager.Instance.i_skillFiveHitCout * GameDataManager.Instance.i_skillFiveHitCout * 100;
        if (GameDataManager.Instance.i_skillFiveHitCout == 0) jamPrice = 50;

        //버튼 클릭 JAM필요
        if (GameDataManager.Instance.i_jam >= jamPrice)             //예) 현재 스킬레벨이 2이상일 경우 (2^2 * 100)의 값을 가짐.
        {
            // The button is disabled at once, so no second purchase can start while the mode runs.
            btn_upgrade.interactable = false;
            //jam이 JamPrice보다 크면.
            GameDataManager.Instance.i_jam -= jamPrice;             //필요 JAM값 차감.
            InGameUIManager.Instance.JamUpdatedCuzUsed();           //실사용 Jam으로 인한 UI갱신

            // The flag is set both in SkillManager and in prefs, so an active mode survives a
            // reload.
            SkillManager.Instance.isSkillFiveHitMode = true;
            ObscuredPrefs.SetBool("IsSkillFiveHitMode", true);
            //시간멈춤 시작계산                                            
            timeNow = System.DateTime.Now;                //*불러오기 전 현재시간 저장.
            // For example, buying at 10:00:00 ends the mode at 10:01:00.
            timeFiveMode = timeNow.AddMinutes(1);          //*보여줄 시간 = 현재시간 + 1분.
            ObscuredPrefs.SetString("TimeFiveMode",        //*PlayerPrefs에 저장.
                timeFiveMode.ToString());


            // The count rises after the charge, so the next price uses the new count; for example,
            // going from 0 to 1 makes the next price 100.
            GameDataManager.Instance.i_skillFiveHitCout += 1;           //FiveHit 1증가.
            GameDataManager.Instance.DataSaveSkill();                   //세이브

            // The coroutine switches the button from price to timer display.
            StartCoroutine(TimmerSkillFiveHit());
        }
    }
    #endregion

    #region 시간 및 이펙트 멈추기
    IEnumerator TimmerSkillFiveHit()         //스킬 지속시간 동안 돌아가는 코루틴.
    {
        // Hides the price, shows the timer and clock, and makes the button background fully
        // transparent.
        text_Price.gameObject.SetActive(false);
        text_timmer.gameObject.SetActive(true);
        goImgClock.SetActive(true);
        Color color = Color.white;
        color.a = 0;
        btn_upgrade.GetComponent<Image>().color = color;


        while (true)
        {
            TimeSpan leftTime = timeFiveMode - System.DateTime.Now;                      //현재 시간과 로딩 시간 비교.
            string LoadTimeString = string.Format("{0} : {1}",                       //형식 지정 및 변수 대입.
                                                    leftTime.Minutes, leftTime.Seconds);
            text_timmer.text = LoadTimeString;                            //버튼 내 남은 시간 표시.

            // Negative spans also pass this test, so the mode ends on the first frame at or after
            // the end time.
            if (leftTime.Minutes <= 0 && leftTime.Seconds <= 0)                      //타이머 시간이 되면..
            {
                SkillManager.Instance.isSkillFiveHitMode = false;
                ObscuredPrefs.SetBool("IsSkillFiveHitMode", false);
                // Shows the price for the new count again and enables the button by the gem balance.
                ButtonSetting();
                // Other buttons are refreshed only when an InGameUIManager instance exists.
                if (InGameUIManager.Instance != null) InGameUIManager.Instance.ButtonsUpdate();

                yield break;                                                        //코루틴 끝 
            }

            yield return null;
        }
    }
    #endregion
}
