/*
 * Runs two actions on an in-game panel: a gem-priced purchase that grants coins, and a free gem
 * reward with a three-minute cooldown. OnEnable registers the static Instance and checks whether a
 * cooldown end time was saved. It then sets the coin price and value, and the state of the reward
 * button. Buying coins deducts gems, adds coins, saves, and plays a pooled coin-rain coroutine
 * that restores the buy button afterwards. The reward cooldown is kept in ObscuredPrefs as a
 * DateTime string. A per-frame coroutine counts down to that time, then unlocks the button and
 * recomputes the reward.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine;
using DG.Tweening;
using EZObjectPools;
using ScottGarland;
using CodeStage.AntiCheat.ObscuredTypes;

public class SkillCoinDrop : MonoBehaviour
{
    public static SkillCoinDrop Instance;
    #region 스컬 코인 변수
    #region 빌트인 변수
    public EZObjectPool coinPool;
    public GameObject goCoinSpace;
    public Button btn_upgrade;
    public GameObject goTxtLoading;
    #endregion

    #region 두개다
    /// <summary>
    /// Gem cost of the coin grant, set by CoinValueSetting to enemy level times 10; for example,
    /// level 7 costs 70.
    /// </summary>
    int i_jamPrice;                             //지불해야 하는 잼
    public Text text_jamPrice;
    public Image img_jam;
    #endregion

    #region 스컬 발동 코인버튼
    /// <summary>
    /// Coins granted per purchase: enemy level squared times 5000; for example, level 7 gives
    /// 245,000.
    /// </summary>
    BigInteger big_coinValue;                   //코인 벨류
    public Text text_coinValue;
    public Image img_coin;
    #endregion

    #region 보상버튼 {스컬코인}
    public Button btn_Reward;

    public Image img_RewardIcon;                 //보상 시 나오는 이미지들.
    /// <summary>
    /// Not persisted itself; OnEnable sets it while a saved target time exists, and the timer clears
    /// it once that time has passed.
    /// </summary>
    bool isLoadingTime = false;                  //보상 버튼은 광고를 짦은 간격으로 보지 못하게 쿨타임을 갖는다. 
    public Text text_TimeRewardLoading;
    public Image img_TimeIconRewardLoading;
    /// <summary>
    /// Filled by SetRewardJAMValue, which runs only when the button is in its unlocked state.
    /// </summary>
    int i_rewardJamValue;                        //보상 버튼의 JAM 보상 값.
    public Text text_rewardCoinValue;
    public Image img_rewardCoinImg;
    #endregion

    #region 시간계산에 필요한 필드들
    DateTime timeNow;
    /// <summary>
    /// End of the reward cooldown, reloaded from the saved string each time RewardButtonUpdate
    /// enters the locked branch.
    /// </summary>
    DateTime timeRewardLoad;
    #endregion
    #endregion

    private void OnEnable()
    {
        Instance = this;
        // A saved end time that has already passed still sets the flag; the countdown coroutine
        // then finds no time left on its first frame and unlocks the button.
        isLoadingTime = ObscuredPrefs.GetString("TimeRewardLoading") != "";
        // Prices are set before the reward button is updated.
        SkillCoinDropButtonSetting();
        RewardButtonUpdate();
    }

    #region 보상버튼 관련
    void SetRewardJAMValue()                                           //보상 JAM값 설정.
    {
        // The value is clamped to 200..100,000. For example, level 7 gives 140, which is raised to
        // 200; level 50 gives 1000; level 5000 or higher hits the cap.
        i_rewardJamValue = GameDataManager.Instance.i_EnemyLevel * 20; //적 레벨 * 20 값 세팅.
        if (i_rewardJamValue <= 200)                                    //최소값 200 설정.
        {
            i_rewardJamValue = 200;
        }

        if (i_rewardJamValue >= 1000 * 100)                             //최대값 제한.
        {
            i_rewardJamValue = 1000 * 100;
        }
    }

    public void GetRewardButton()
    {
        // The analytics event is sent on every press, including presses during the cooldown.
        if (FirebaseService.Instance != null) FirebaseService.Instance.SendFirebaseLog("Watch_RV_FreeJAM");

        SoundManager.Instance.PlayEffect("normal_button");
        // Presses while the cooldown runs do nothing beyond the log and the sound.
        if (isLoadingTime == false)
        {
            timeNow = System.DateTime.Now;                              //*불러오기 전 현재시간 저장.
            // The end time is stored with ToString and read back with DateTime.Parse, so both use
            // the current culture's date format.
            timeRewardLoad = timeNow.AddMinutes(3);                     //*보여줄 시간 = 현재시간 + 3분.
            ObscuredPrefs.SetString("TimeRewardLoading",                //*PlayerPrefs에 저장.
                timeRewardLoad.ToString());

            // The amount granted is the value computed when the button was last unlocked; it is
            // not recomputed at the time of the press.
            GameDataManager.Instance.i_jam += i_rewardJamValue;  //계산된 JAM 보상 넣어주기.
            GameDataManager.Instance.DataSaveCoinJam();

            // The flag is set before RewardButtonUpdate so that call takes the locked branch and
            // starts the countdown.
            isLoadingTime = true;
            RewardButtonUpdate();
            InGameUIManager.Instance.JamAnimation();
        }
    }

    void RewardButtonUpdate()
    {
        //로딩 중일 때
        if (isLoadingTime == true)
        {
            btn_Reward.interactable = false;                                                //버튼 비활성화
            btn_Reward.GetComponent<Image>().color = new Color(1, 1, 1, 0);                 //배경 보이지 않게.
            img_RewardIcon.gameObject.SetActive(false);                                     //설명 이미지, 텍스트 감추기.
            img_rewardCoinImg.color = new Color(1, 1, 1, 0.5f);                             //코인 이미지택스트 값 미리 보여주기.
            text_rewardCoinValue.color = new Color(1, 1, 1, 0.5f);
            text_rewardCoinValue.text = "Wait... >";
            text_TimeRewardLoading.gameObject.SetActive(true);                              //타이머 띄우기.
            img_TimeIconRewardLoading.gameObject.SetActive(true);

            // Reading the saved string here lets the countdown also work right after OnEnable,
            // where timeRewardLoad has not been assigned yet.
            string timeLoadString = ObscuredPrefs.GetString("TimeRewardLoading");   //PlayerPrfes로 저장된 시간 불러옴.
            timeRewardLoad = DateTime.Parse(timeLoadString);                                //string -> DateTime으로 변환 후 대입.

            StopCoroutine(RewardLoadingTime());                                             //코루틴 재시작.
            StartCoroutine(RewardLoadingTime());
        }
        else
        {
            // The reward is recomputed on each unlock, so a level change during the cooldown shows
            // up in the next reward.
            SetRewardJAMValue();
            btn_Reward.interactable = true;                                         //버튼 활성화
            btn_Reward.GetComponent<Image>().color = Color.white;                   //배경 보이게.
            img_RewardIcon.gameObject.SetActive(true);                              //설명 이미지, 텍스트 보이기.
            img_rewardCoinImg.color = Color.white;                                  //코인 이미지택스트 값 미리 보여주기.
            text_rewardCoinValue.color = Color.white;
            text_rewardCoinValue.text = BigInt.Tostringbig(i_rewardJamValue);
            text_TimeRewardLoading.gameObject.SetActive(false);                     //타이머 UI들 숨기기.
            img_TimeIconRewardLoading.gameObject.SetActive(false);
        }
    }

    IEnumerator RewardLoadingTime()         //보상버튼 쿨타임 남은 시간동안 돌아가는 코루틴.
    {
        while (true)
        {
            // The span turns negative once the end time has passed.
            TimeSpan leftTime = timeRewardLoad - DateTime.Now;                       //현재 시간과 로딩 시간 비교.
            // The components are shown without padding; for example, 2 minutes 5 seconds displays
            // as "2 : 5".
            string LoadTimeString = string.Format("{0} : {1}",                       //형식 지정 및 변수 대입.
                                                    leftTime.Minutes, leftTime.Seconds);
            text_TimeRewardLoading.text = LoadTimeString;                            //코인 보상 버튼 내 남은 시간 표시.

            // Any span under one second also passes this test because Seconds is then 0; for
            // example, 0.4 s left unlocks the button.
            if (leftTime.Minutes <= 0 && leftTime.Seconds <= 0)                      //타이머 시간이 되면..
            {
                isLoadingTime = false;
                RewardButtonUpdate();                                               //업데이트 하고
                yield break;                                                        //코루틴 끝 
            }
            // The remaining time is checked and redrawn once per frame.
            yield return null;
        }
    }

    /// <summary>
    /// Plays the same coin rain as CoinDropAnimation, but at the end it only refreshes the coin
    /// display and restores no buttons.
    /// </summary>
    IEnumerator RewardCoinDropAnimation()
    {
        while (true)
        {
            // i runs from 0 to 40, giving 41 spawns 0.03 s apart, about 1.23 seconds in all.
            for (int i = 0; i <= 40; i++)
            {
                GameObject goCoin = null;

                // When goCoin comes back null, that coin is skipped, but the wait and the count
                // still happen.
                coinPool.TryGetNextObject(goCoinSpace.GetComponent<RectTransform>().position, Quaternion.identity, out goCoin);

                if (goCoin) //오브젝트 풀에 장전된 탄이 있습니까?
                {
                    // A zero-duration fade puts alpha back to 1 on a reused coin that faded out
                    // last time.
                    goCoin.GetComponent<Image>().DOFade(1, 0f);
                    goCoin.transform.localScale = Vector3.one;
                    // Each coin starts at local y 1030 with a random x within ±575, then falls to
                    // anchored y -300 over 0.8 s.
                    Vector3 vec3Destination = new Vector3(UnityEngine.Random.Range(-575f, 575f), 1030f, 0f);
                    goCoin.GetComponent<RectTransform>().localPosition = vec3Destination;
                    goCoin.GetComponent<RectTransform>().DOAnchorPosY(-300, 0.8f);
                    // The fade starts after a 1 s delay, once the fall has ended, and takes 0.6 s.
                    // The coin is then deactivated, so it can be taken from the pool again.
                    goCoin.GetComponent<Image>().DOFade(0, 0.6f).SetDelay(1f).OnComplete(() =>
                    {
                        goCoin.SetActive(false);
                    });
                }
                yield return new WaitForSeconds(0.03f);
                // This exit comes after the last wait, so the outer while loop never runs a second
                // pass.
                if (i == 40)
                {
                    InGameUIManager.Instance.CoinUpdatedCuzUsed();
                    yield break;
                }
            }
            yield return null;
        }
    }
    #endregion

    void CoinValueSetting()
    {
        // For example, level 7 gives 7 × 2 × 5 = 70 gems.
        i_jamPrice = GameDataManager.Instance.i_EnemyLevel * 2 * 5;

        // The level is cast to BigInteger before the product, so a large level cannot overflow it.
        big_coinValue = ((BigInteger)GameDataManager.Instance.i_EnemyLevel * GameDataManager.Instance.i_EnemyLevel) * 5000; //지급할 코인 값 예) 적 레벨^2 * 5000.
        text_coinValue.text = BigInt.Tostringbig(big_coinValue);
    }
    #region 버튼 함수
    public void GetBtnSkillCoinDrop()
    {
        if (FirebaseService.Instance != null) FirebaseService.Instance.SendFirebaseLog("GetBtnSkillCoinDrop");
        AdmobService.Instance.GetNonReward();
        SoundManager.Instance.PlayEffect("normal_button");

        //버튼 클릭 JAM필요
        if (GameDataManager.Instance.i_jam >= i_jamPrice)
        {
            //jam이 JamPrice보다 크면.
            GameDataManager.Instance.i_jam -= i_jamPrice;         //필요 JAM값 차감.
            // The gem balance is updated before the coins are added.
            InGameUIManager.Instance.JamUpdatedCuzUsed();           //실사용 Jam으로 인한 UI갱신
            // Coins are added and saved at once; the coroutine that follows is only visual.
            GameDataManager.Instance.big_coin += big_coinValue;
            GameDataManager.Instance.DataSaveCoinJam();             //코인 저장

            // The buy button stays hidden and the loading text shown until CoinDropAnimation
            // restores them after the last coin.
            btn_upgrade.gameObject.SetActive(false);
            goTxtLoading.SetActive(true);

            StartCoroutine(CoinDropAnimation());

            // The used flag is saved through DataSaveSkill, separately from the coin and gem save
            // above.
            GameDataManager.Instance.isCoinDropSkillUsed = true;
            GameDataManager.Instance.DataSaveSkill();               //스킬 사용여부 저장
        }
        else //필요한 JAM이 부족할 때
        {
            // The message is temporary; TextJamBack puts the price back after one second.
            text_jamPrice.text = "Need Jam";
            StartCoroutine(TextJamBack());
        }
    }
    IEnumerator TextJamBack()
    {
        // Time.deltaTime is scaled, so this one-second wait follows Time.timeScale.
        float total = 0;
        float duration = 1;

        while (true)
        {
            total += Time.deltaTime;

            if (total >= duration)
            {
                text_jamPrice.text = i_jamPrice.ToString();
                yield break;
            }
            yield return null;
        }
    }
    #endregion

    #region 스킬 초기화
    private void SkillCoinDropButtonSetting()
    {
        //스킬 초기화
        goTxtLoading.SetActive(false);
        // Resets the loading state that CoinDropAnimation shows while coins fall.
        btn_upgrade.gameObject.SetActive(true);

        // This has to run first, because the price text and the affordability check below both
        // read i_jamPrice.
        CoinValueSetting();
        text_jamPrice.text = BigInt.Tostringbig(i_jamPrice);

        //JAM 숫자 세팅
        if (GameDataManager.Instance.i_jam >= i_jamPrice)
        {
            // When the player can afford it, the button is clickable and everything is at full
            // opacity; otherwise it is disabled and dimmed to half alpha.
            btn_upgrade.interactable = true;
            img_coin.color = Color.white;
            img_jam.color = Color.white;
            text_jamPrice.color = Color.white;
            text_coinValue.color = Color.white;
        }
        else
        {
            btn_upgrade.interactable = false;
            Color color = new Color(1, 1, 1, 0.5f);

            img_coin.color = color;
            img_jam.color = color;
            text_jamPrice.color = color;
            text_coinValue.color = color;
        }
    }
    #endregion

    #region 코인 떨어지는 이펙트 코루틴
    /// <summary>
    /// Plays the coin rain after a purchase. After the 41st coin it shows the buy button, price
    /// text and gem icon again, then refreshes the coin display.
    /// </summary>
    IEnumerator CoinDropAnimation()
    {
        while (true)
        {
            for (int i = 0; i <= 40; i++)
            {
                GameObject goCoin = null;

                coinPool.TryGetNextObject(goCoinSpace.GetComponent<RectTransform>().position, Quaternion.identity, out goCoin);

                if (goCoin) //오브젝트 풀에 장전된 탄이 있습니까?
                {
                    goCoin.GetComponent<Image>().DOFade(1, 0f);
                    goCoin.transform.localScale = Vector3.one;
                    Vector3 vec3Destination = new Vector3(UnityEngine.Random.Range(-575f, 575f), 1030f, 0f);
                    goCoin.GetComponent<RectTransform>().localPosition = vec3Destination;
                    goCoin.GetComponent<RectTransform>().DOAnchorPosY(-300, 0.8f);
                    goCoin.GetComponent<Image>().DOFade(0, 0.6f).SetDelay(1f).OnComplete(() =>
                    {
                        goCoin.SetActive(false);
                    });
                }
                yield return new WaitForSeconds(0.03f);
                if (i == 40)
                {
                    goTxtLoading.SetActive(false);
                    btn_upgrade.gameObject.SetActive(true);
                    text_jamPrice.gameObject.SetActive(true);
                    img_jam.gameObject.SetActive(true);
                    InGameUIManager.Instance.CoinUpdatedCuzUsed();
                    yield break;
                }
            }
            yield return null;
        }
    }
    #endregion
}
