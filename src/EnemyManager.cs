/*
 * Runs the single-enemy tap battle. It picks which pooled enemy object is shown and sizes its HP
 * and kill rewards from the level and floor held in GameDataManager. It applies hits, and on a
 * kill it pays out, animates the dead enemy away and spawns the next. The spawn index selects the
 * object in goEnemy and wraps after 70, while the level keeps growing and drives HP, rewards and
 * the ten-dot progress bar. Spawn indexes that are multiples of ten bring up a floor-clear chest
 * button, whose popup pays coins and gems with a ten-times ad option, and spawn indexes above 65
 * open a one-time rate prompt.
 */
using DG.Tweening;
using ScottGarland;
using UnityEngine;
using UnityEngine.UI;

public class EnemyManager : MonoBehaviour
{
    /// <summary>
    /// Re-pointed to this component every time OnEnable runs.
    /// </summary>
    public static EnemyManager Instance;

    /// <summary>
    /// Indexed directly by the spawn index, which reaches 70, so the array needs at least 71
    /// entries.
    /// </summary>
    public GameObject[] goEnemy;
    /// <summary>
    /// Seven camera colours, one per band of ten spawn indexes, applied by BGcolorUpdate.
    /// </summary>
    public Color[] colorEnemyFloor;

    /// <summary>
    /// Ten progress dots, one per enemy on the current floor, addressed 0 to 9.
    /// </summary>
    public Image[] img_ui_enemyDot;
    public Image img_ui_playerGun;

    public Color c_hitColor;
    public int i_enemyFullHP;
    /// <summary>
    /// Hits can push this below zero, and any value at or under zero counts as a kill.
    /// </summary>
    public int i_enemyHP;
    int i_enemyReward;
    int i_jamReward;

    public ParticleSystem ptcl_Critical;

    /// <summary>
    /// Scale of the current enemy captured at spawn, which hit and death tweens return to.
    /// </summary>
    Vector2 ve_enemyOriginalScale;

    [Header("---Button Chest Box---")]
    public RectTransform rtBtnChestBox;

    public Image imgFade;

    [Header("--Popup Floor Reward--")]
    public RectTransform rtPopupFloorClear;
    public RectTransform rt_pu_chestbox;
    public Text txt_floorClear;
    public RectTransform rt_pu_btnAds;
    public Text txt_floorRewardCoin;
    public Text txt_floorRewardJam;
    public Text txt_floorRewardCoinAds;
    public Text txt_floorRewardJamAds;

    [Header("--Popup Rate--")]
    public RectTransform rtRatePopup;

    /// <summary>
    /// Runs on every enable, so the level-skip check and the UI reset repeat each time.
    /// </summary>
    private void OnEnable()
    {
        Instance = this;
        SettingLoad();
    }

    void SettingLoad()
    {
        // Must run before EnemyUIIndexSet, which rederives the floor and dot position from the
        // level this may have just raised.
        BestFitSetting();
        EnemyUIIndexSet();

        rtBtnChestBox.gameObject.SetActive(false);
        imgFade.gameObject.SetActive(false);
        rtPopupFloorClear.gameObject.SetActive(false);
        rt_pu_chestbox.gameObject.SetActive(false);
        txt_floorClear.gameObject.SetActive(false);
    }

    /// <summary>
    /// When the level is at most 1 on floor 1, jumps the start to match equipped gun index 2 to 8.
    /// Gun indexes up to 1 or above 8 keep level 1. Level and spawn index stay equal, and the floor
    /// matches the level's band of ten, so level 21 is enemy 1 of floor 3. EnemySpawn later wraps
    /// spawn indexes 81 and 131 to 11 and 61.
    /// </summary>
    void BestFitSetting()
    {
        if (GameDataManager.Instance.i_EnemyLevel <= 1 && GameDataManager.Instance.i_DungeonFloor == 1)
        {
            if (GameDataManager.Instance.i_gun_equiped_index <= 1)
                return;
            else if (GameDataManager.Instance.i_gun_equiped_index == 2)
            {
                GameDataManager.Instance.i_EnemyLevel = 21;
                GameDataManager.Instance.i_DungeonFloor = 3;
                GameDataManager.Instance.i_EnemySpawnIndex = 21;
            }
            else if (GameDataManager.Instance.i_gun_equiped_index == 3)
            {
                GameDataManager.Instance.i_EnemyLevel = 31;
                GameDataManager.Instance.i_DungeonFloor = 4;
                GameDataManager.Instance.i_EnemySpawnIndex = 31;
            }
            else if (GameDataManager.Instance.i_gun_equiped_index == 4)
            {
                GameDataManager.Instance.i_EnemyLevel = 41;
                GameDataManager.Instance.i_DungeonFloor = 5;
                GameDataManager.Instance.i_EnemySpawnIndex = 41;
            }
            else if (GameDataManager.Instance.i_gun_equiped_index == 5)
            {
                GameDataManager.Instance.i_EnemyLevel = 51;
                GameDataManager.Instance.i_DungeonFloor = 6;
                GameDataManager.Instance.i_EnemySpawnIndex = 51;
            }
            else if (GameDataManager.Instance.i_gun_equiped_index == 6)
            {
                GameDataManager.Instance.i_EnemyLevel = 61;
                GameDataManager.Instance.i_DungeonFloor = 7;
                GameDataManager.Instance.i_EnemySpawnIndex = 61;
            }
            else if (GameDataManager.Instance.i_gun_equiped_index == 7)
            {
                GameDataManager.Instance.i_EnemyLevel = 81;
                GameDataManager.Instance.i_DungeonFloor = 9;
                GameDataManager.Instance.i_EnemySpawnIndex = 81;
            }
            else if (GameDataManager.Instance.i_gun_equiped_index == 8)
            {
                GameDataManager.Instance.i_EnemyLevel = 131;
                GameDataManager.Instance.i_DungeonFloor = 14;
                GameDataManager.Instance.i_EnemySpawnIndex = 131;
            }
        }
    }

    public void EnemySpawn()
    {
        // Wraps the spawn index back by 70 and saves it: 71 becomes 1, 131 becomes 61.
        if (GameDataManager.Instance.i_EnemySpawnIndex > 70) { GameDataManager.Instance.i_EnemySpawnIndex -= 70; GameDataManager.Instance.DataSaveEnemy(); }
        BGcolorUpdate();

        // Leaves the previous index (70 after the wrap to 1) active so its death tween in
        // DecayDeadEnemy can finish and deactivate it.
        for (int i = 0; i < goEnemy.Length; i++)
        {
            if (i != GameDataManager.Instance.i_EnemySpawnIndex && i != (GameDataManager.Instance.i_EnemySpawnIndex == 1 ? 70 : GameDataManager.Instance.i_EnemySpawnIndex - 1))
            {
                if (goEnemy[i].activeSelf) goEnemy[i].SetActive(false);
            }
        }

        // Setting the colour to white also restores the alpha that a death fade on this object
        // left at zero.
        goEnemy[GameDataManager.Instance.i_EnemySpawnIndex].SetActive(true);
        goEnemy[GameDataManager.Instance.i_EnemySpawnIndex].GetComponent<SpriteRenderer>().color = Color.white;
        // Captured before the shrink. DecayDeadEnemy restores this scale before deactivating, so a
        // reused object is not captured at its 1.5x death size.
        ve_enemyOriginalScale = goEnemy[GameDataManager.Instance.i_EnemySpawnIndex].transform.localScale;
        goEnemy[GameDataManager.Instance.i_EnemySpawnIndex].transform.localScale = Vector2.one * 0.1f;
        goEnemy[GameDataManager.Instance.i_EnemySpawnIndex].transform.DOScale(ve_enemyOriginalScale, 0.3f);
        EnemyHPRewardSetting();
        // Spawn indexes 66 to 70 open the rate popup until isRateOnce has been set.
        if (GameDataManager.Instance.i_EnemySpawnIndex > 65)
        {
            if (!GameDataManager.Instance.isRateOnce) RatePopupOpen();
        }
    }

    void EnemyHPRewardSetting()
    {
        // HP is floor x level² x 3, times 7 on every tenth level: level 10 on floor 1 gives 300,
        // then 2100.
        i_enemyFullHP = GameDataManager.Instance.i_DungeonFloor * GameDataManager.Instance.i_EnemyLevel * GameDataManager.Instance.i_EnemyLevel * 3;
        if (GameDataManager.Instance.i_EnemyLevel % 10 == 0) i_enemyFullHP *= 7;
        // Coins are level² x 250, plus 5% per coin store level, truncated: level 10 with store
        // level 2 gives 25000 + 2500 = 27500.
        i_enemyReward = GameDataManager.Instance.i_EnemyLevel * GameDataManager.Instance.i_EnemyLevel * 250;

        if (GameDataManager.Instance.i_OutStoreCoinLevel >= 1)
        {
            float increase = (GameDataManager.Instance.i_OutStoreCoinLevel * 0.05f) * i_enemyReward;
            i_enemyReward += (int)increase;
        }

        // Gems are level x 1.8 truncated, so level 3 gives 5 and level 10 gives 18.
        float fjamReward = GameDataManager.Instance.i_EnemyLevel * 1.8f;
        i_jamReward = (int)fjamReward;
        i_enemyHP = i_enemyFullHP;

        StartCoroutine(HPBarLateUpdate());
    }

    System.Collections.IEnumerator HPBarLateUpdate()
    {
        float total = 0f;
        float duration = 0.3f;
        // Because duration starts at 0.3 and total at 0, the first check already passes. The bar
        // is refreshed with 0 damage before StartCoroutine returns.
        while (true)
        {
            duration += Time.deltaTime;
            if (duration >= total)
            {
                InGameUIManager.Instance.HPBARUpdate(i_enemyFullHP, i_enemyHP, 0);
                yield break;
            }
            yield return null;
        }
    }

    public void EnemyHit(float Dmg)
    {
        // 10% chance of a critical, which multiplies damage by 7 plus the critical store level and
        // ignores five-hit mode. At store level 2, 10 damage becomes 90.
        if (Random.Range(0f, 1f) <= 0.1f)
        {
            int criticalMultiply = 7 + GameDataManager.Instance.i_OutStoreCriticalLevel;
            Dmg *= criticalMultiply;

            i_enemyHP -= (int)Dmg;
            InGameUIManager.Instance.HPBARUpdate(i_enemyFullHP, i_enemyHP, Dmg);
            // Invoke finds the animation method by its name string after 0.1 s, so renaming
            // CriticalAnimation or EnemyHitAnimation stops these effects.
            Invoke("CriticalAnimation", 0.1f);
        }
        else
        {
            // HP loss is truncated to int, while the UI receives the unrounded damage.
            if (SkillManager.Instance.isSkillFiveHitMode) Dmg *= 5f;
            i_enemyHP -= (int)Dmg;
            InGameUIManager.Instance.HPBARUpdate(i_enemyFullHP, i_enemyHP, Dmg);
            Invoke("EnemyHitAnimation", 0.1f);
        }

        if (i_enemyHP <= 0)
        {
            // Order matters: rewards use the dying level's values, and DecayDeadEnemy takes the
            // current index and scale before NextEnemySpawn advances them.
            EnemyKillGetReward();
            DecayDeadEnemy(GameDataManager.Instance.i_EnemySpawnIndex, ve_enemyOriginalScale);
            NextEnemySpawn();
        }
    }

    /// <summary>
    /// Hides every enemy object, including one still playing its death tween.
    /// </summary>
    public void EnemyPause()
    {
        for (int i = 0; i < goEnemy.Length; i++)
        {
            if (goEnemy[i].activeSelf) goEnemy[i].SetActive(false);
        }
    }

    public void EnemyResume()
    {
        Debug.Log("EnemyResume");
        // The spawn index is not wrapped here, so this relies on EnemySpawn having kept it within
        // the array.
        goEnemy[GameDataManager.Instance.i_EnemySpawnIndex].SetActive(true);
        goEnemy[GameDataManager.Instance.i_EnemySpawnIndex].GetComponent<SpriteRenderer>().DOColor(Color.white, 0.5f);
        BGcolorUpdate();
    }

    #region Enemy Anime
    void CriticalAnimation()
    {
        ptcl_Critical.Stop();
        ptcl_Critical.Play();
        InGameUIManager.Instance.CriticalTextAnimation();
    }

    void EnemyHitAnimation()
    {
        // Killing the renderer's running colour tween lets rapid hits restart the flash from
        // c_hitColor instead of stacking fades.
        goEnemy[GameDataManager.Instance.i_EnemySpawnIndex].GetComponent<SpriteRenderer>().DOKill();
        goEnemy[GameDataManager.Instance.i_EnemySpawnIndex].GetComponent<SpriteRenderer>().color = c_hitColor;
        goEnemy[GameDataManager.Instance.i_EnemySpawnIndex].GetComponent<SpriteRenderer>().DOColor(Color.white, 0.5f).OnComplete(EnemyHitColorInit);
        // A 10% squash that springs back over 0.5 s.
        goEnemy[GameDataManager.Instance.i_EnemySpawnIndex].transform.localScale = ve_enemyOriginalScale * 0.9f;
        goEnemy[GameDataManager.Instance.i_EnemySpawnIndex].transform.DOScale(ve_enemyOriginalScale, 0.5f);
    }

    /// <summary>
    /// Called when the flash fade finishes, snapping colour and scale to their rest values.
    /// </summary>
    void EnemyHitColorInit()
    {
        goEnemy[GameDataManager.Instance.i_EnemySpawnIndex].GetComponent<SpriteRenderer>().DOKill();
        goEnemy[GameDataManager.Instance.i_EnemySpawnIndex].GetComponent<SpriteRenderer>().color = Color.white;
        goEnemy[GameDataManager.Instance.i_EnemySpawnIndex].transform.localScale = ve_enemyOriginalScale;
    }

    void EnemyKillGetReward()
    {
        GameDataManager.Instance.big_coin += i_enemyReward;
        GameDataManager.Instance.i_jam += i_jamReward;
        InGameUIManager.Instance.CoinJamUpdateByEnemyKilled();
    }

    void DecayDeadEnemy(int i_decayEnemyIndex, Vector2 enemyOriginScal)
    {
        // Spawn indexes 10, 20 and so on up to 70 end a floor and show the chest button.
        if (i_decayEnemyIndex % 10 == 0 && i_decayEnemyIndex > 1) { FloorClear(); }

        // The first child sprite fades along with the body, which grows to 1.5x, turns red and
        // fades over 0.3 s.
        goEnemy[i_decayEnemyIndex].transform.GetChild(0).gameObject.GetComponent<SpriteRenderer>().DOFade(0, 0.3f);
        goEnemy[i_decayEnemyIndex].transform.DOScale(enemyOriginScal * 1.5f, 0.3f);
        goEnemy[i_decayEnemyIndex].GetComponent<SpriteRenderer>().DOColor(Color.red, 0.3f);
        goEnemy[i_decayEnemyIndex].GetComponent<SpriteRenderer>().DOFade(0f, 0.3f).OnComplete(() =>
        {
            // The scale is restored and the object deactivated only after the fade completes.
            goEnemy[i_decayEnemyIndex].transform.DOScale(enemyOriginScal, 0f).OnComplete(() =>
            {
                goEnemy[i_decayEnemyIndex].SetActive(false);
            });
        });
    }
    #endregion



    void NextEnemySpawn()
    {
        // EnemySpawn runs before EnemyUIIndexSet, so HP is computed with the previous level's
        // floor. Level 11 is sized with floor 1, and the floor becomes 2 only afterwards.
        GameDataManager.Instance.i_EnemyLevel++;
        GameDataManager.Instance.i_EnemySpawnIndex++;
        GameDataManager.Instance.DataSaveEnemy();

        EnemySpawn();
        EnemyUIIndexSet();
    }

    #region Enemy UI Dot
    void EnemyUIIndexSet()
    {
        int index = UIIndexSet(GameDataManager.Instance.i_EnemyLevel);
        TopUIUpdate(index);

        if (InGameUIManager.Instance != null) InGameUIManager.Instance.FloorUpdate();
    }

    /// <summary>
    /// Reduces a level to its 1 to 10 position and its floor by subtracting 10 per floor. Level 23
    /// gives position 3 on floor 3, and level 20 gives 10 on floor 2. Levels of 10 or less come
    /// back unchanged with floor 1.
    /// </summary>
    int UIIndexSet(int level)
    {
        int UIIndex = level;
        int floor = 1;

        while (true)
        {
            if (UIIndex <= 10) break;
            else
            {
                UIIndex = UIIndex - 10;
                floor++;
                continue;
            }
        }

        // Side effect: stores the floor, and uploads it when it exceeds the saved maximum.
        GameDataManager.Instance.i_DungeonFloor = floor;
        if(floor > GameDataManager.Instance.i_maxFloor)
        {
            GameDataManager.Instance.DataSaveUploadMaxFloor();
        }

        return UIIndex;
    }

    void BGcolorUpdate()
    {
        // Indexes 1 to 10 use entry 0 and 61 to 70 use entry 6. Indexes above 70 leave the camera
        // colour unchanged.
        if (GameDataManager.Instance.i_EnemySpawnIndex <= 10) Camera.main.DOColor(colorEnemyFloor[0], 0.5f);
        if (GameDataManager.Instance.i_EnemySpawnIndex > 10 && GameDataManager.Instance.i_EnemySpawnIndex <= 20) Camera.main.DOColor(colorEnemyFloor[1], 0.5f);
        if (GameDataManager.Instance.i_EnemySpawnIndex > 20 && GameDataManager.Instance.i_EnemySpawnIndex <= 30) Camera.main.DOColor(colorEnemyFloor[2], 0.5f);
        if (GameDataManager.Instance.i_EnemySpawnIndex > 30 && GameDataManager.Instance.i_EnemySpawnIndex <= 40) Camera.main.DOColor(colorEnemyFloor[3], 0.5f);
        if (GameDataManager.Instance.i_EnemySpawnIndex > 40 && GameDataManager.Instance.i_EnemySpawnIndex <= 50) Camera.main.DOColor(colorEnemyFloor[4], 0.5f);
        if (GameDataManager.Instance.i_EnemySpawnIndex > 50 && GameDataManager.Instance.i_EnemySpawnIndex <= 60) Camera.main.DOColor(colorEnemyFloor[5], 0.5f);
        if (GameDataManager.Instance.i_EnemySpawnIndex > 60 && GameDataManager.Instance.i_EnemySpawnIndex <= 70) Camera.main.DOColor(colorEnemyFloor[6], 0.5f);
    }

    /// <summary>
    /// Index must be 1 to 10. For index 4, all dots return to white at full alpha, dots 0 to 2 fade
    /// to 0.3 alpha, dot 3 turns red and the gun moves beside it.
    /// </summary>
    void TopUIUpdate(int index)
    {
        EnemyUIDotONAll();
        if (index > 1)
        {
            EnemyUIDotOFF(index - 2);
        }

        GunUIMove(index - 1);
        img_ui_enemyDot[index - 1].color = Color.red;
    }

    void GunUIMove(int index)
    {
        // The gun sits 55 units left of the target dot and keeps its own height.
        Vector3 moveVec = new Vector2(img_ui_enemyDot[index].GetComponent<RectTransform>().localPosition.x - 55f, img_ui_playerGun.GetComponent<RectTransform>().localPosition.y);

        // Position 1 snaps instead of tweening, so the gun does not slide back across the bar
        // when the next floor begins.
        if (index == 0) { img_ui_playerGun.GetComponent<RectTransform>().localPosition = moveVec; return; }
        img_ui_playerGun.GetComponent<RectTransform>().DOAnchorPos(moveVec, 0.15f);
    }

    void EnemyUIDotONAll()
    {
        for (int i = 0; i <= 9; i++)
        {
            img_ui_enemyDot[i].color = Color.white;
        }
    }

    void EnemyUIDotOFF(int index)
    {
        for (int i = 0; i <= index; i++)
        {
            img_ui_enemyDot[i].DOFade(0.3f, 0.1f);
        }
    }
    #endregion

    void FloorClear()
    {
        SoundManager.Instance.PlayEffect("bossclear");
        rtBtnChestBox.gameObject.SetActive(true);
        rtBtnChestBox.localScale = Vector2.zero;
        // The chest button bounces in from zero scale, then slides to its resting spot after a 0.3
        // s delay.
        rtBtnChestBox.DOScale(1f, 0.5f).SetEase(Ease.OutBounce);
        rtBtnChestBox.anchoredPosition = new Vector2(-567, 1377);
        rtBtnChestBox.DOAnchorPos(new Vector3(-193, 1050, 0), 0.5f).SetDelay(0.3f);
        AdsMode.Instance.Initialize();
    }

    public void GetBtnFloorClearPopupOpen()
    {
        SoundManager.Instance.PlayEffect("popupopen");
        rtBtnChestBox.gameObject.SetActive(false);

        imgFade.color = new Color(0, 0, 0, 0);
        imgFade.gameObject.SetActive(true);
        imgFade.DOFade(0.7f, 0.5f);

        rtPopupFloorClear.gameObject.SetActive(true);
        rtPopupFloorClear.localScale = Vector2.zero;
        rtPopupFloorClear.DOScale(1f, 0.5f).SetEase(Ease.OutBack);

        rt_pu_chestbox.gameObject.SetActive(true);
        rt_pu_chestbox.localScale = Vector2.zero;
        rt_pu_chestbox.DOScale(1f, 0.4f).SetEase(Ease.OutBounce).SetDelay(0.2f);

        // By the time the player taps, NextEnemySpawn has already advanced level and floor. After
        // clearing level 10 the floor is 2, so the text reads 1F Clear!.
        int floor = GameDataManager.Instance.i_DungeonFloor - 1;
        txt_floorClear.gameObject.SetActive(true);
        txt_floorClear.text = floor + "F Clear!";
        txt_floorClear.GetComponent<RectTransform>().localScale = Vector2.one * 5f;
        txt_floorClear.GetComponent<RectTransform>().DOScale(1f, 0.4f).SetEase(Ease.OutBounce);

        // Shown rewards are level² x 500 coins and level x 10 gems, the ad column ten times that;
        // the level is cast to BigInteger before the product, so a high level cannot overflow it.
        BigInteger rewardCoin = (BigInteger)GameDataManager.Instance.i_EnemyLevel * GameDataManager.Instance.i_EnemyLevel * 500;
        // These use the already advanced level: after level 10 it is 11, giving 60500 coins and
        // 110 gems, or 605000 and 1100 in the ad column.
        int rewardJam = GameDataManager.Instance.i_EnemyLevel * 10;

        txt_floorRewardCoin.text = BigInt.Tostringbig(rewardCoin);
        txt_floorRewardJam.text = BigInt.Tostringbig(rewardJam);

        txt_floorRewardCoinAds.text = BigInt.Tostringbig(rewardCoin * 10);
        txt_floorRewardJamAds.text = BigInt.Tostringbig(rewardJam * 10);
    }

    public void GetBtnNormalReward()
    {
        SoundManager.Instance.PlayEffect("normal_button");
        BigInteger rewardCoin = (BigInteger)GameDataManager.Instance.i_EnemyLevel * GameDataManager.Instance.i_EnemyLevel * 500;
        // Paid coins and gems match the shown amounts.
        int rewardJam = GameDataManager.Instance.i_EnemyLevel * 10;

        GameDataManager.Instance.big_coin += rewardCoin;
        GameDataManager.Instance.i_jam += rewardJam;
        // Totals are saved right away, before the popup closes.
        GameDataManager.Instance.DataSaveCoinJam();
        InGameUIManager.Instance.CoinJamUpdateByEnemyKilled();
        FloorPopupClose();
    }

    public void GetBtnAdsReward()
    {
        // The analytics log is skipped when no FirebaseService instance exists.
        if(FirebaseService.Instance != null)
        {
            FirebaseService.Instance.SendFirebaseLog("Watch_RV_FloorReward");
        }
        // Ad reward pays ten times the normal coins and level x 100 gems, matching the ad column
        // shown.
        BigInteger rewardCoin = (BigInteger)GameDataManager.Instance.i_EnemyLevel * GameDataManager.Instance.i_EnemyLevel * 500 * 10;
        int rewardJam = GameDataManager.Instance.i_EnemyLevel * 100;

        GameDataManager.Instance.big_coin += rewardCoin;
        GameDataManager.Instance.i_jam += rewardJam;
        GameDataManager.Instance.DataSaveCoinJam();
        InGameUIManager.Instance.CoinJamUpdateByEnemyKilled();
        FloorPopupClose();
    }

    void FloorPopupClose()
    {
        SoundManager.Instance.PlayEffect("normal_button");
        // The fade is cut instantly instead of tweened, and the ad button scale is reset before
        // the popup shrinks and deactivates.
        imgFade.color = new Color(0, 0, 0, 0);
        imgFade.gameObject.SetActive(false);
        rt_pu_btnAds.localScale = Vector2.one;
        rtPopupFloorClear.DOScale(0f, 0.3f).OnComplete(()=>
        {
            rtPopupFloorClear.gameObject.SetActive(false);
        });
    }

    void RatePopupOpen()
    {
        SoundManager.Instance.PlayEffect("popupopen");
        imgFade.gameObject.SetActive(true);
        imgFade.color = new Color(0, 0, 0, 0);
        imgFade.DOFade(0.75f, 0.5f);

        rtRatePopup.gameObject.SetActive(true);
        rtRatePopup.localScale = Vector2.zero;
        rtRatePopup.DOScale(1f, 0.5f).SetEase(Ease.OutBounce);

        // Setting and saving the flag stops later spawns from reopening this popup.
        GameDataManager.Instance.isRateOnce = true;
        GameDataManager.Instance.DataSaveOnce();
    }

    public void GetBtnRateClose()
    {
        SoundManager.Instance.PlayEffect("normal_button");
        // Fade and popup tween out over 0.3 s and deactivate only when their tweens complete.
        imgFade.DOFade(0f, 0.3f).OnComplete(() =>
        {
            imgFade.gameObject.SetActive(false);
        });

        rtRatePopup.DOScale(0f, 0.3f).OnComplete(() =>
        {
            rtRatePopup.gameObject.SetActive(false);
        });
    }

    public void GetBtnRate()
    {
        // Opens the app's store page, then closes the popup the same way the close button does.
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.tapgunman");
        GetBtnRateClose();
    }
}
