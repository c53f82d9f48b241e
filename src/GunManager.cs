/*
 * Holds the player's gun damage and sends each shot to the enemy or the boss, doubling the damage
 * in double mode. OnEnable registers the static instance, enables the gun animator, computes
 * damage and upgrade price from saved data, and re-enables the assist helpers. An optional
 * auto-fire coroutine taps the gun every 0.4s.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GunManager : MonoBehaviour {

    public static GunManager Instance;
    public GunAnim gunAnimScript;

    public float f_gunDmg;

    public int i_gunUpgradePrice;

    public GameObject[] goAssist;
    public  int i_firePrice; 
    public  int i_elecPrice;
    public int i_cannonPrice;
    public int i_magicPrice;


    private void OnEnable() {
        Instance = this;
        InitSetting();
        GunDMGSetting();
        GunRefresh();
    }

    /// <summary>
    /// Turning each assist object off and on makes its components run OnEnable again, so their
    /// settings are recomputed from current data.
    /// </summary>
    public void GunRefresh() {
        for (int i = 0; i < goAssist.Length; i++) {
            goAssist[i].SetActive(false);
            goAssist[i].SetActive(true);
        }
    }


    void InitSetting() {
        gunAnimScript.gameObject.SetActive(true);
    }
    /// <summary>
    /// Base damage comes from the equipped gun index; levels above 1 add level squared, e.g. level
    /// 10 with index 0 gives 100 + 20 = 120. Each store damage level adds 5%, so level 4 multiplies
    /// by 1.2, giving 144.
    /// </summary>
    void GunDMGSetting() {
        float _basicDmg = 0;

        if(GameDataManager.Instance.i_gun_equiped_index==0) {
            _basicDmg = 20;
        }
        if(GameDataManager.Instance.i_gun_equiped_index == 1) {
            _basicDmg = 400;
        }
        if(GameDataManager.Instance.i_gun_equiped_index == 2) {
            _basicDmg = 1000;
        }
        if(GameDataManager.Instance.i_gun_equiped_index == 3) {
            _basicDmg = 1500;
        }
        if(GameDataManager.Instance.i_gun_equiped_index == 4) {
            _basicDmg = 3000;
        }
        if(GameDataManager.Instance.i_gun_equiped_index == 5) {
            _basicDmg = 5000;
        }
        if(GameDataManager.Instance.i_gun_equiped_index == 6) {
            _basicDmg = 10000;
        }
        if(GameDataManager.Instance.i_gun_equiped_index == 7) {
            _basicDmg = 10000;
        }
        if(GameDataManager.Instance.i_gun_equiped_index == 8) {
            _basicDmg = 100000;
        }

        if(GameDataManager.Instance.i_playerGunLevel==1) {
            f_gunDmg = _basicDmg;
        } else {
            f_gunDmg = GameDataManager.Instance.i_playerGunLevel * GameDataManager.Instance.i_playerGunLevel + _basicDmg;
        }

        if (GameDataManager.Instance.i_OutStoreDMGLevel >= 1) {
            float _DMGBoost = GameDataManager.Instance.i_OutStoreDMGLevel * 0.05f + 1;
            f_gunDmg *= _DMGBoost;
        }

        // Upgrade price is level squared times 100 times the dungeon floor; e.g. level 10 on floor
        // 3 costs 30000.
        i_gunUpgradePrice = (GameDataManager.Instance.i_playerGunLevel * GameDataManager.Instance.i_playerGunLevel * 100 * GameDataManager.Instance.i_DungeonFloor);



      
        
    }

    /// <summary>
    /// Call after the saved gun level changes to recompute damage and price.
    /// </summary>
    public void PlayerGunLevelUp() {
        GunDMGSetting();
    }

    public void GunShotAndDamage() {
        // Double mode doubles enemy hits, as it does boss hits.
        if(AdsMode.Instance.isTimeDoubleMode) {
            EnemyManager.Instance.EnemyHit(f_gunDmg * 2);
        } else {
            EnemyManager.Instance.EnemyHit(f_gunDmg);
        }
    }

    public void GunShotAndDamageToBoss() {
        if (AdsMode.Instance.isTimeDoubleMode) {
            BossManager.Instance.BossHit(f_gunDmg * 2);
        } else {
            BossManager.Instance.BossHit(f_gunDmg);
        }
    }

    /// <summary>
    /// Re-runs gun selection so the left gun appears or hides as double mode changes.
    /// </summary>
    public void DoubleModeOnOff() {
        gunAnimScript.GunSelectedSetting();
    }

    Coroutine cor_Automode;
    public void AutoModeOn() {
        // Stops a running auto-fire loop first so only one runs at a time.
        if (cor_Automode != null) { StopCoroutine(cor_Automode); }
        cor_Automode = StartCoroutine(AutoModeStart());
    }
    IEnumerator AutoModeStart() {
        float total= 0;
        float duration = 0.4f;
        while (true) {
            total += Time.deltaTime;
            if(total>=duration) {
                // Fires at whichever target panel is active. These calls do not go through the
                // fire button, so its reload lock does not apply here.
                if(InGameUIManager.Instance.goTapFireEnemy.activeSelf) {
                    gunAnimScript.GetTapToPlayerGunFire();
                }
                if(InGameUIManager.Instance.goTapFireBoss.activeSelf) {
                    gunAnimScript.GetTapToPlayerGunFireToBoss();
                }

                total = 0;
                // The mode flag is checked only after a shot tick, so auto fire ends up to 0.4s
                // after the mode is turned off.
                if(!AdsMode.Instance.isAutoShootMode) { break; }
            }            
            yield return null;
        }
    }
}
