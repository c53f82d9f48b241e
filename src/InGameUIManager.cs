using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

/// <summary>
/// In-game HUD: coin, gem and floor texts, the enemy and boss HP bars, damage and critical texts, the
/// tap-to-fire buttons, the screen lock and the ads-failed message. Redraws the upgrade panels after
/// every coin or gem change.
/// </summary>
public class InGameUIManager : MonoBehaviour
{
    public static InGameUIManager Instance;

    public Text txt_coin;
    public Text txt_jam;
    public RectTransform rtJamIcon;
    public Text txt_floor;

    public Image img_enemyHPBar;
    public Text txt_enemyHP;
    public Image img_bossHPBar;
    public Text txt_bossHP;
    public Text txt_damage;
    public Text txt_critical;

    public GameObject goTapFireEnemy;
    public GameObject goTapFireBoss;

    public GameObject goScreenLock;
    public GameObject goAdsFail;

    //코인, 보석이 바뀌면 새로고침 할 패널들
    public PlayerGunUpgradeUI playerGunUpgradeUI;
    public AssistGunFire assistGunFire;
    public AssistElectronic assistElectronic;
    public AssistCannon assistCannon;
    public AssistMagic assistMagic;
    public SkillLeadership skillLeadership;
    public SkillSpeeder skillSpeeder;

    /// <summary>
    /// Last step of SuperManager's chain: draws the HUD and spawns the first enemy.
    /// </summary>
    private void OnEnable()
    {
        Instance = this;

        txt_coin.text = BigInt.Tostringbig(GameDataManager.Instance.big_coin);
        txt_jam.text = BigInt.Tostringbig(GameDataManager.Instance.i_jam);
        FloorUpdate();
        txt_damage.gameObject.SetActive(false);
        txt_critical.gameObject.SetActive(false);
        goScreenLock.SetActive(false);
        goAdsFail.SetActive(false);
        HPBarShow();

        EnemyManager.Instance.EnemySpawn();
    }

    /// <summary>
    /// Kills, upgrades and skills change coins or gems and then call one of these three; the save
    /// happens here, so a restart resumes with the amounts shown.
    /// </summary>
    public void CoinUpdatedCuzUsed()
    {
        txt_coin.text = BigInt.Tostringbig(GameDataManager.Instance.big_coin);
        GameDataManager.Instance.DataSaveCoinJam();
        ButtonsUpdate();
    }

    public void JamUpdatedCuzUsed()
    {
        txt_jam.text = BigInt.Tostringbig(GameDataManager.Instance.i_jam);
        GameDataManager.Instance.DataSaveCoinJam();
        ButtonsUpdate();
    }

    public void CoinJamUpdateByEnemyKilled()
    {
        txt_coin.text = BigInt.Tostringbig(GameDataManager.Instance.big_coin);
        txt_jam.text = BigInt.Tostringbig(GameDataManager.Instance.i_jam);
        GameDataManager.Instance.DataSaveCoinJam();
        ButtonsUpdate();
    }

    public void JamAnimation()
    {
        txt_jam.text = BigInt.Tostringbig(GameDataManager.Instance.i_jam);
        rtJamIcon.DOKill(true);
        rtJamIcon.DOPunchScale(Vector3.one * 0.3f, 0.5f, 10, 1f);
        ButtonsUpdate();
    }

    /// <summary>
    /// Nothing else redraws these panels' buttons after a coin or gem change.
    /// </summary>
    public void ButtonsUpdate()
    {
        playerGunUpgradeUI.ButtonUpdate();
        assistGunFire.ButtonUpdate();
        assistElectronic.ButtonUpdate();
        assistCannon.ButtonUpdate();
        assistMagic.ButtonUpdate();
        skillLeadership.ButtonUpdate();
        skillSpeeder.ButtonUpdate();
    }

    public void HPBARUpdate(int fullHP, int hp, float dmg)
    {
        HPBarDraw(img_enemyHPBar, txt_enemyHP, fullHP, hp, dmg);
    }

    public void BossHPBarUpdate(int fullHP, int hp, float dmg)
    {
        HPBarDraw(img_bossHPBar, txt_bossHP, fullHP, hp, dmg);
    }

    void HPBarDraw(Image img_bar, Text txt_hp, int fullHP, int hp, float dmg)
    {
        // Fill is kept in 0..1, so an overkill leaves an empty bar.
        float fill = (float)hp / fullHP;
        img_bar.fillAmount = fill < 0 ? 0 : (fill > 1 ? 1 : fill);
        txt_hp.text = BigInt.Tostringbig(hp < 0 ? 0 : hp) + " / " + BigInt.Tostringbig(fullHP);

        if (dmg > 0)
        {
            txt_damage.DOKill(false);
            txt_damage.gameObject.SetActive(true);
            txt_damage.text = "-" + BigInt.Tostringbig((long)dmg);
            txt_damage.color = Color.white;
            txt_damage.DOFade(0f, 0.5f);
        }
    }

    /// <summary>
    /// Boss fight: the enemy bar and its fire button make way for the boss's.
    /// </summary>
    public void HPBarHide()
    {
        BossBarsOn(true);
    }

    public void HPBarShow()
    {
        BossBarsOn(false);
    }

    void BossBarsOn(bool isBoss)
    {
        img_enemyHPBar.gameObject.SetActive(!isBoss);
        txt_enemyHP.gameObject.SetActive(!isBoss);
        goTapFireEnemy.SetActive(!isBoss);

        img_bossHPBar.gameObject.SetActive(isBoss);
        txt_bossHP.gameObject.SetActive(isBoss);
        goTapFireBoss.SetActive(isBoss);
    }

    public void CriticalTextAnimation()
    {
        txt_critical.DOKill(false);
        txt_critical.gameObject.SetActive(true);
        txt_critical.color = Color.white;
        txt_critical.DOFade(0f, 0.6f).OnComplete(() =>
        {
            txt_critical.gameObject.SetActive(false);
        });
    }

    public void FloorUpdate()
    {
        txt_floor.text = GameDataManager.Instance.i_DungeonFloor + "F";
    }

    public void ScreenLock()
    {
        goScreenLock.SetActive(true);
    }

    public void InvokeScreenUnlock()
    {
        Invoke("ScreenUnlock", 3f);
    }

    void ScreenUnlock()
    {
        goScreenLock.SetActive(false);
    }

    public void AdsLoadFail()
    {
        goAdsFail.SetActive(true);
        Invoke("AdsFailHide", 1.5f);
    }

    void AdsFailHide()
    {
        goAdsFail.SetActive(false);
    }
}
