/*
 * Animates the player's gun for each shot and passes the shot on to GunManager for damage.
 * Parallel arrays hold a right and a left gun object and muzzle particle per gun index;
 * GunSelectedSetting shows only the equipped one, plus the left copy in double mode. Each tap
 * resets any running recoil, plays a random sound, kicks the gun and tweens it back, moves the hit
 * effect and disables the fire button for a short reload.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GunAnim : MonoBehaviour {

    public Button btnTapToFire;
    public GameObject[] goGunRight;
    public ParticleSystem[] ptclGunRight;
    public GameObject[] goGunLeft;
    public ParticleSystem[] ptclGunLeft;
    /// <summary>
    /// Index used for all four arrays. It is set only in GunSelectedSetting, so that must run again
    /// after the equipped gun or double mode changes.
    /// </summary>
    public int i_gunSelectIndex;
    public ParticleSystem ptEnemyGun_hit;

    void OnEnable() {
        GunSelectedSetting();
    }

    public void GunSelectedSetting() {
        i_gunSelectIndex = GameDataManager.Instance.i_gun_equiped_index;

        // The loop bound comes from goGunRight alone, so the other three arrays must be at least
        // as long, and the equipped index must be within range.
        for (int i = 0; i < goGunRight.Length; i++) {
            goGunRight[i].SetActive(false);
            goGunLeft[i].SetActive(false);
            ptclGunRight[i].gameObject.SetActive(false);
            ptclGunLeft[i].gameObject.SetActive(false);
        }

        if (AdsMode.Instance.isTimeDoubleMode) {
            goGunRight[i_gunSelectIndex].SetActive(true);
            goGunLeft[i_gunSelectIndex].SetActive(true);
            ptclGunRight[i_gunSelectIndex].gameObject.SetActive(true);
            ptclGunLeft[i_gunSelectIndex].gameObject.SetActive(true);
        } else {
            goGunRight[i_gunSelectIndex].SetActive(true);
            goGunLeft[i_gunSelectIndex].SetActive(false);
            ptclGunRight[i_gunSelectIndex].gameObject.SetActive(true);
            ptclGunLeft[i_gunSelectIndex].gameObject.SetActive(false);
        }
        ptEnemyGun_hit.gameObject.SetActive(true);
    }
    /// <summary>
    /// The enemy and boss taps differ only in which GunManager damage call follows the shared
    /// animation and reload.
    /// </summary>
    public void GetTapToPlayerGunFire() {
        PlayerGunFireAnimation();
        StartCoroutine(GunReload());
        GunManager.Instance.GunShotAndDamage();
    }
    public void GetTapToPlayerGunFireToBoss() {
        PlayerGunFireAnimation();
        StartCoroutine(GunReload());
        GunManager.Instance.GunShotAndDamageToBoss();
    }

    private float f_playerGun_reload=0.15f;
    /// <summary>
    /// Blocks the fire button for 0.15s after a shot, checking elapsed time once per frame before
    /// re-enabling it.
    /// </summary>
    IEnumerator GunReload() {
        btnTapToFire.interactable = false;
        float total = 0;

        while (true) {
            total += Time.deltaTime;
            if (total >= f_playerGun_reload) {
                btnTapToFire.interactable = true;
                total = 0;
                break;
            }
            yield return null;
        }

    }
    void PlayerGunFireAnimation() {
        PlayerGunPositionReset();
        // Upper bound is exclusive, so 0, 1 or 2 is picked.
        int i = Random.Range(0, 3);
        if (i == 0) { SoundManager.Instance.PlayEffect("gun_0"); }
        if (i == 1) { SoundManager.Instance.PlayEffect("gun_1"); }
        if (i == 2) { SoundManager.Instance.PlayEffect("gun_2"); }

        // Recoil: snaps the gun 0.1 right and 0.02 down with a 1-degree tilt, then after 0.05s
        // tweens it back to rest over 0.2s. The left gun tilts the opposite way.
        goGunRight[i_gunSelectIndex].transform.localPosition = new Vector2(0.1f, -0.02f);
        goGunRight[i_gunSelectIndex].transform.DORotate(new Vector3(0, 0, -1f), 0);
        goGunRight[i_gunSelectIndex].transform.DOLocalMove(Vector2.zero, 0.2f).SetDelay(0.05f);
        goGunRight[i_gunSelectIndex].transform.DORotate(Vector3.zero, 0.2f).SetDelay(0.05f);

        EnemyHitParticleGroupPosSetting();

        ptclGunRight[i_gunSelectIndex].Play();
        ptEnemyGun_hit.Play();

        if (AdsMode.Instance.isTimeDoubleMode) {
            ptclGunLeft[i_gunSelectIndex].Play();
            goGunLeft[i_gunSelectIndex].transform.localPosition = new Vector2(0.1f, -0.02f);
            goGunLeft[i_gunSelectIndex].transform.DORotate(new Vector3(0, 0, 1f), 0);
            goGunLeft[i_gunSelectIndex].transform.DOLocalMove(Vector2.zero, 0.2f).SetDelay(0.05f);
            goGunLeft[i_gunSelectIndex].transform.DORotate(Vector3.zero, 0.2f).SetDelay(0.05f);
        }
    }
    void EnemyHitParticleGroupPosSetting() {
        // Random hit point in local units: x from -0.3 to 0.3, y from -4 to -2.2.
        ptEnemyGun_hit.transform.localPosition = new Vector2(Random.Range(-0.3f, 0.3f),Random.Range(-4.0f,-2.2f));
    }
    /// <summary>
    /// Kills unfinished recoil tweens and snaps the guns to rest, so rapid taps each start from the
    /// same pose.
    /// </summary>
    void PlayerGunPositionReset() {
        goGunRight[i_gunSelectIndex].transform.DOKill();
        goGunRight[i_gunSelectIndex].transform.localPosition = Vector3.zero;
        goGunRight[i_gunSelectIndex].transform.DORotate(Vector3.zero, 0);
        if (AdsMode.Instance.isTimeDoubleMode) {
            goGunLeft[i_gunSelectIndex].transform.DOKill();
            goGunLeft[i_gunSelectIndex].transform.localPosition = Vector3.zero;
            goGunLeft[i_gunSelectIndex].transform.DORotate(Vector3.zero, 0);
        }
    }




}
