/*
 * Runs a boss fight on top of the regular enemy flow. A boss button picks an index, pauses enemies
 * and tints the background, and half a second later that boss pops in with its name, HP bar and a
 * give-up button. BossHit scales each hit, sometimes as a critical, and feeds the HP bar. At zero
 * HP a clear popup offers a jam reward or five times it. A reward button or giving up restores the
 * enemy flow. One i_bossIndex selects entries in goBoss, colorBossBG, str_bossName, i_bossHP and
 * i_rewardJam, so those arrays must line up.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class BossManager : MonoBehaviour
{
    /// <summary>
    /// Set in OnEnable, so it refers to the most recently enabled BossManager.
    /// </summary>
    public static BossManager Instance;

    public Color[] colorBossBG;
    public Button[] btn_bossForRefresh;
    public GameObject[] goBoss;
    public string[] str_bossName;
    public Text txt_bossTitle;
    public int[] i_bossHP;
    public int[] i_rewardJam;
    /// <summary>
    /// Index into every per-boss array; -1 means no boss is chosen, so boss methods depend on
    /// GetBtnBoss having set it first.
    /// </summary>
    private int i_bossIndex;
    /// <summary>
    /// Remaining HP of the current boss, reset from i_bossHP on each spawn; the killing hit can
    /// take it below zero.
    /// </summary>
    private int bossHP;

    /// <summary>
    /// Scale the boss had before the spawn tween zeroed it; the hit and reset code scales back to
    /// this value.
    /// </summary>
    private Vector3 ve_bossOriginalScale;

    public GameObject goBtnGiveUp;

    public Image imgFade;
    public RectTransform rtPopupClear;
    public Text txt_pu_bossName, txt_pu_coinValue, txt_pu_jamValue, txt_pu_coinValueAds, txt_pu_jamValueAds;
    public GameObject goTxtClear;

    public RectTransform rtBtnAds;
    public RectTransform rtPopupGiveup;

    private void OnEnable()
    {
        Instance = this;

        // Starts with every boss, popup and the fade hidden, so no fight is in progress when the
        // object is enabled.
        InitAllFalse();
    }

    private void InitAllFalse()
    {
        for (int i = 0; i < goBoss.Length; ++i)
        {
            goBoss[i].SetActive(false);
        }
        goBtnGiveUp.SetActive(false);

        i_bossIndex = -1;
        // Alpha is cleared so the next DOFade on imgFade starts from transparent.
        imgFade.color = new Color(0, 0, 0, 0);
        imgFade.gameObject.SetActive(false);
        txt_bossTitle.gameObject.SetActive(false);
        rtPopupClear.gameObject.SetActive(false);
    }

    public void ButtonRefresh()
    {
        // Switching each button off and on again makes Unity run OnDisable and then OnEnable on
        // its components.
        for (int i = 0; i < btn_bossForRefresh.Length; ++i)
        {
            btn_bossForRefresh[i].gameObject.SetActive(false);
            btn_bossForRefresh[i].gameObject.SetActive(true);
        }
    }

    public void GetBtnBoss(int index)
    {
        SoundManager.Instance.PlayEffect("normal_button");

        i_bossIndex = index;

        InGameUIManager.Instance.HPBarHide();

        EnemyManager.Instance.EnemyPause();
        // The boss appears after 0.5 s, the same length as the background colour tween started
        // below.
        Invoke("BossSpawn", 0.5f);
        Camera.main.DOColor(colorBossBG[index], 0.5f);
    }

    private void BossSpawn()
    {
        EnemyManager.Instance.EnemyPause();

        // Hides the regular enemy selected by i_EnemySpawnIndex so it does not share the screen
        // with the boss.
        if (EnemyManager.Instance.goEnemy[GameDataManager.Instance.i_EnemySpawnIndex].activeSelf)
            EnemyManager.Instance.goEnemy[GameDataManager.Instance.i_EnemySpawnIndex].SetActive(false);

        for (int i = 0; i < goBoss.Length; ++i)
        {
            goBoss[i].SetActive(false);
        }

        // Read before the scale is zeroed on the next lines; otherwise the pop-in target and every
        // later hit tween would be zero.
        ve_bossOriginalScale = goBoss[i_bossIndex].transform.localScale;
        goBoss[i_bossIndex].SetActive(true);
        goBoss[i_bossIndex].transform.localScale = Vector2.zero;
        goBoss[i_bossIndex].transform.DOScale(ve_bossOriginalScale, 0.5f).SetEase(Ease.OutBounce).OnComplete(() =>
        {
            EnemyManager.Instance.EnemyPause();
        });

        goBtnGiveUp.SetActive(true);
        goBtnGiveUp.transform.localScale = Vector2.zero;
        goBtnGiveUp.transform.DOScale(1f, 0.5f);

        bossHP = i_bossHP[i_bossIndex];
        txt_bossTitle.gameObject.SetActive(true);
        txt_bossTitle.text = str_bossName[i_bossIndex];
        // The title starts fully transparent so the fade runs from alpha 0 to 1.
        txt_bossTitle.color = new Color(1, 1, 1, 0);
        txt_bossTitle.DOFade(1, 0.5f);

        // Full HP is passed as both maximum and current, with zero damage, to reset the bar.
        InGameUIManager.Instance.BossHPBarUpdate(i_bossHP[i_bossIndex], bossHP, 0);
    }

    public void BossHit(float Dmg)
    {
        // Incoming damage is cut to 5 %; for example 200 becomes 10.
        Dmg *= 0.05f;

        // About a 10 % chance per hit of a critical, which skips the five-hit bonus. The
        // multiplier is 7 plus the store critical level, so at level 2 a scaled 10 becomes 90.
        if (Random.Range(0.0f, 1.0f) <= 0.1f)
        {
            int iCri = 7 + GameDataManager.Instance.i_OutStoreCriticalLevel;
            Dmg *= iCri;
            bossHP -= (int)Dmg;
            InGameUIManager.Instance.BossHPBarUpdate(i_bossHP[i_bossIndex], bossHP, Dmg);
            CriticalAnimation();
        }
        else
        {
            if (SkillManager.Instance.isSkillFiveHitMode == true)
            {
                // A normal hit in five-hit mode is multiplied by 5, so 10 becomes 50.
                Dmg *= 5;
            }
            // The cast truncates, so a raw hit under 20 (scaled below 1) removes no HP, while the
            // bar still gets the fractional value.
            bossHP -= (int)Dmg;
            InGameUIManager.Instance.BossHPBarUpdate(i_bossHP[i_bossIndex], bossHP, Dmg);
            Invoke("BossHitAnimation", 0.1f);
        }

        // Checked after either branch, so the clear popup and the death tween both start on the
        // killing hit.
        if (bossHP <= 0)
        {
            ClearPopupOpen();
            DecayDeadBoss();
        }   
    }

    private void CriticalAnimation()
    {
        Invoke("CriticalAnimation", 0.1f);
    }

    private void BossHitAnimation()
    {
        // Stops any running colour tween so a rapid second hit restarts the flash from the hit
        // colour.
        goBoss[i_bossIndex].GetComponent<SpriteRenderer>().DOKill();
        goBoss[i_bossIndex].GetComponent<SpriteRenderer>().color = EnemyManager.Instance.c_hitColor;
        goBoss[i_bossIndex].GetComponent<SpriteRenderer>().DOColor(Color.white, 0.5f).OnComplete(BossHitColorInit);

        // Drops to 90 % of the original scale and tweens back, a squash on each hit.
        goBoss[i_bossIndex].transform.localScale = ve_bossOriginalScale * 0.9f;

        goBoss[i_bossIndex].transform.DOScale(ve_bossOriginalScale, 0.5f);
    }

    /// <summary>
    /// Completion callback of the hit flash; forces colour and scale back to their resting values.
    /// </summary>
    private void BossHitColorInit()
    {
        goBoss[i_bossIndex].GetComponent<SpriteRenderer>().DOKill();
        goBoss[i_bossIndex].GetComponent<SpriteRenderer>().color = Color.white;

        goBoss[i_bossIndex].transform.localScale = ve_bossOriginalScale;
    }

    private void DecayDeadBoss()
    {
        // Flashes the hit colour, then fades and shrinks to zero over 0.5 s. The callback reads
        // i_bossIndex when it runs, not when the tween was created.
        goBoss[i_bossIndex].GetComponent<SpriteRenderer>().color = EnemyManager.Instance.c_hitColor;
        goBoss[i_bossIndex].GetComponent<SpriteRenderer>().DOFade(0, 0.5f);
        goBoss[i_bossIndex].transform.DOScale(0, 0.5f).OnComplete(() =>
        {
            goBoss[i_bossIndex].SetActive(false);           
        });
    }

    private void ClearPopupOpen()
    {
        SoundManager.Instance.PlayEffect("popupopen");
        
        imgFade.color = new Color(0, 0, 0, 0);
        imgFade.gameObject.SetActive(true);
        imgFade.DOFade(0.7f, 0.5f);

        rtPopupClear.localScale = Vector2.zero;
        rtPopupClear.gameObject.SetActive(true);
        rtPopupClear.DOScale(1f, 0.5f);

        goTxtClear.SetActive(true);
        // Starts at five times its size and bounces down to normal in 0.3 s.
        goTxtClear.transform.localScale = Vector2.one * 5f;
        goTxtClear.transform.DOScale(1f, 0.3f).SetEase(Ease.OutBounce);

        rtBtnAds.gameObject.SetActive(true);
        goBtnGiveUp.SetActive(false);
        InGameUIManager.Instance.goTapFireEnemy.SetActive(false);
        InGameUIManager.Instance.goTapFireBoss.SetActive(false);

        // The ad option shows five times the base jam, the amount GetBtnRewardDoubleAd adds.
        txt_pu_jamValue.text = BigInt.Tostringbig(i_rewardJam[i_bossIndex]);
        txt_pu_jamValueAds.text = BigInt.Tostringbig(i_rewardJam[i_bossIndex] * 5);
    }

    public void GetBtnReward()
    {
        SoundManager.Instance.PlayEffect("normal_button");

        // Adds the base jam, saves it and refreshes the coin and jam display before closing.
        GameDataManager.Instance.i_jam += i_rewardJam[i_bossIndex];
        GameDataManager.Instance.DataSaveCoinJam();
        InGameUIManager.Instance.CoinJamUpdateByEnemyKilled();

        PopupCloseAndGameStart();
    }
    public void GetBtnRewardDoubleAd()
    {
        // Logs only when the Firebase service exists; the reward is granted either way.
        if (FirebaseService.Instance != null)
        {
            FirebaseService.Instance.SendFirebaseLog("Watch_RV_BossReward");
        }
        GameDataManager.Instance.i_jam += i_rewardJam[i_bossIndex] * 5;
        GameDataManager.Instance.DataSaveCoinJam();
        InGameUIManager.Instance.CoinJamUpdateByEnemyKilled();

        PopupCloseAndGameStart();
    }

    /// <summary>
    /// Used by both reward buttons: closes the popup, restores the enemy flow and advances boss
    /// progression.
    /// </summary>
    private void PopupCloseAndGameStart()
    {
        imgFade.DOFade(0, 0.3f).OnComplete(() =>
        {
            imgFade.gameObject.SetActive(false);
        });
        rtPopupClear.DOScale(0, 0.3f).OnComplete(() =>
        {
            rtPopupClear.gameObject.SetActive(false);
        });
        goTxtClear.SetActive(false);
        // Stops any running tween on the ad button before hiding it.
        rtBtnAds.DOKill();
        rtBtnAds.gameObject.SetActive(false);

        InGameUIManager.Instance.HPBarShow();
        EnemyManager.Instance.EnemyResume();
        txt_bossTitle.gameObject.SetActive(false);
        for (int i = 0; i < goBoss.Length; ++i)
        {
            goBoss[i].SetActive(false);
        }
        InGameUIManager.Instance.goTapFireEnemy.SetActive(true);

        // Advances the saved boss progression in GameDataManager, a counter separate from this
        // class's i_bossIndex, and persists it.
        GameDataManager.Instance.i_bossIndex++;
        GameDataManager.Instance.DataSaveEnemy();

        ButtonRefresh();
    }

    /// <summary>
    /// Only opens a confirm popup over the fade; the fight goes on until GetBtnGiveup or
    /// GetBtnGiveUpCancel is pressed.
    /// </summary>
    public void GetBtnGiveUpPopupOpen()
    {
        imgFade.color = new Color(0, 0, 0, 0);
        imgFade.gameObject.SetActive(true);
        imgFade.DOFade(0.7f, 0.5f);

        rtPopupGiveup.localScale = Vector2.zero;
        rtPopupGiveup.gameObject.SetActive(true);
        rtPopupGiveup.DOScale(1f, 0.5f);
    }

    public void GetBtnGiveUpCancel()
    {
        // Hides both at once, without a fade-out tween.
        imgFade.gameObject.SetActive(false);
        rtPopupGiveup.gameObject.SetActive(false);
    }

    /// <summary>
    /// Ends the fight with no reward and without advancing the saved boss progression.
    /// </summary>
    public void GetBtnGiveup()
    {
        SoundManager.Instance.PlayEffect("bossgiveup");

        for (int i = 0; i < goBoss.Length; ++i)
        {
            goBoss[i].SetActive(false);
        }

        InGameUIManager.Instance.HPBarShow();
        EnemyManager.Instance.EnemyResume();
        // Also resets i_bossIndex to -1 and hides the title, the give-up button and the clear
        // popup.
        InitAllFalse();

        GetBtnGiveUpCancel();
    }
}
