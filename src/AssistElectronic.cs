/*
 * Runs an automatic taser turret and its shop row. On enable it works out damage from the equipped
 * gun index and the turret level, prices the next upgrade, and lets ButtonUpdate show either the
 * buy controls (level 0) or the level-up controls. Once the level is above zero, Update counts
 * frame time and, every duration seconds, plays the particle effect and hits enemies through
 * EnemyManager 0.2 s later. Buying or upgrading spends coin, saves through GameDataManager, then
 * recomputes values and redraws the row. The turret level, coin and skill levels live in
 * GameDataManager, which other code also reads and writes.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
public class AssistElectronic : MonoBehaviour
{
    public Button btn_assistElectronic;
    public Button btn_buy;
    public Text text_buy;
    public Text text_buyPrice;
    public Image img_buyCoinIcon;

    public Text text_lv;
    public Text text_price;
    public Text text_atkValue;
    public Image img_coin;

    public Text text_skillDMG;

    public ParticleSystem ptcl_Electronic;

    public GameObject goAssistElectronic;

    /// <summary>
    /// Total damage per shot: level squared plus the gun base, plus the leadership bonus when that
    /// skill is learned.
    /// </summary>
    float f_ElectronicDmg;
    /// <summary>
    /// The leadership bonus alone, kept so ButtonUpdate can show it as "+bonus".
    /// </summary>
    float f_ElectronicSkillDmg;

    /// <summary>
    /// Coin cost of the next upgrade for a turret already owned; the first purchase uses
    /// GunManager's price instead.
    /// </summary>
    long l_lvUpPrice;

    /// <summary>
    /// Seconds since the last shot; Update compares it against duration.
    /// </summary>
    float total;
    /// <summary>
    /// Seconds between shots: 4.5 from OnEnable, shortened in ButtonUpdate by the assistant-speed
    /// skill.
    /// </summary>
    float duration;
    public Text text_duration;
    public Text text_skillAssistantSpeed;

    /// <summary>
    /// Gun-based part of the damage, set by BasicDmgSetting and added in
    /// AssistElectronicDmgPriceSetting.
    /// </summary>
    float basicAtkValue = 0;

    public RectTransform rtBulletImg;
    public RectTransform rtGunImg;

    void OnEnable()
    {
        // Reset first, because ButtonUpdate only overwrites duration when the speed skill is
        // learned; otherwise this 4.5 s stays in use.
        duration = 4.5f;
        // Must run before the damage formula below, which adds basicAtkValue.
        BasicDmgSetting();

        AssistElectronicDmgPriceSetting();

        // Hides the effect; the level check below turns it back on for an owned turret.
        OnOffSetting();

        // Starts the timer 0.1 s short of a full interval, so the first shot comes about 0.1 s
        // after enabling. It runs after ButtonUpdate has applied any speed cut, so it uses the
        // shortened interval.
        total = duration - 0.1f;

        if (GameDataManager.Instance.i_assistElectronicLevel == 0)
        {
            goAssistElectronic.SetActive(false);
            ptcl_Electronic.gameObject.SetActive(false);
        }
        else
        {
            goAssistElectronic.SetActive(true);
            ptcl_Electronic.gameObject.SetActive(true);
        }
    }

    void OnOffSetting()
    {
        ptcl_Electronic.gameObject.SetActive(false);
    }

    /// <summary>
    /// Maps equipped gun index 0 to 8 to a base value, then scales it by 3000. Index 2 gives 100 ×
    /// 3000 = 300000; index 8 gives 10000 × 3000 = 30000000.
    /// </summary>
    void BasicDmgSetting()
    {
        if (GameDataManager.Instance.i_gun_equiped_index == 0)
        {
            basicAtkValue = 2;
        }

        if (GameDataManager.Instance.i_gun_equiped_index == 1)
        {
            basicAtkValue = 40;
        }

        if (GameDataManager.Instance.i_gun_equiped_index == 2)
        {
            basicAtkValue = 100;
        }

        if (GameDataManager.Instance.i_gun_equiped_index == 3)
        {
            basicAtkValue = 200;
        }

        if (GameDataManager.Instance.i_gun_equiped_index == 4)
        {
            basicAtkValue = 500;
        }

        if (GameDataManager.Instance.i_gun_equiped_index == 5)
        {
            basicAtkValue = 1000;
        }

        if (GameDataManager.Instance.i_gun_equiped_index == 6)
        {
            basicAtkValue = 2000;
        }

        if (GameDataManager.Instance.i_gun_equiped_index == 7)
        {
            basicAtkValue = 2000;
        }

        if (GameDataManager.Instance.i_gun_equiped_index == 8)
        {
            basicAtkValue = 10000;
        }

        basicAtkValue *= 3000;
    }

    /// <summary>
    /// Recomputes damage and upgrade price from the current level, then redraws the row. Level 5
    /// with gun index 2 gives 25 + 300000 = 300025 damage and 25 × 220 + 100000 = 105500 coins.
    /// </summary>
    void AssistElectronicDmgPriceSetting()
    {
        f_ElectronicDmg
            = GameDataManager.Instance.i_assistElectronicLevel * GameDataManager.Instance.i_assistElectronicLevel + basicAtkValue;
        // Casting the first factor to long makes the whole product 64-bit, so level squared times
        // 220 is not computed in int.
        l_lvUpPrice = (long)GameDataManager.Instance.i_assistElectronicLevel
            * GameDataManager.Instance.i_assistElectronicLevel * 220 + 100000;



        if (GameDataManager.Instance.i_skillLeadershipLv >= 1)
        {
            // SkillManager returns the bonus from the damage before the bonus; it is stored
            // separately for display, then added.
            f_ElectronicSkillDmg = SkillManager.Instance.SkillLeaderShip(f_ElectronicDmg);
            f_ElectronicDmg += f_ElectronicSkillDmg;
        }

        ButtonUpdate();
    }

    /// <summary>
    /// Switches between two layouts. At level 0 it shows the buy button with GunManager's price,
    /// greyed to 0.3 alpha and not clickable when coin is short. Otherwise it shows the level,
    /// upgrade price (0.5 alpha when unaffordable), damage, skill bonus and shot interval.
    /// </summary>
    public void ButtonUpdate()
    {
        if (GameDataManager.Instance.i_assistElectronicLevel == 0)
        {
            text_lv.text = "Auto Taser Gun";

            btn_assistElectronic.gameObject.SetActive(false);
            text_price.gameObject.SetActive(false);
            text_price.gameObject.SetActive(false);
            img_coin.gameObject.SetActive(false);

            btn_buy.gameObject.SetActive(true);
            text_buy.gameObject.SetActive(true);
            text_buyPrice.gameObject.SetActive(true);
            img_buyCoinIcon.gameObject.SetActive(true);

            text_buyPrice.text = BigInt.Tostringbig(GunManager.Instance.i_elecPrice);

            if (GameDataManager.Instance.big_coin >= GunManager.Instance.i_elecPrice)
            {
                btn_buy.interactable = true;
                text_buy.color = Color.white;
                text_buyPrice.color = Color.white;
                img_buyCoinIcon.color = Color.white;
            }
            else
            {
                btn_buy.interactable = false;
                Color color = new Color(1f, 1f, 1f, 0.3f);
                text_buy.color = color;
                text_buyPrice.color = color;
                img_buyCoinIcon.color = color;
            }

            text_skillDMG.gameObject.SetActive(false);
            text_skillAssistantSpeed.gameObject.SetActive(false);
        }
        else
        {
            btn_buy.gameObject.SetActive(false);
            text_buy.gameObject.SetActive(false);
            text_buyPrice.gameObject.SetActive(false);
            img_buyCoinIcon.gameObject.SetActive(false);


            btn_assistElectronic.gameObject.SetActive(true);
            text_price.gameObject.SetActive(true);
            text_price.gameObject.SetActive(true);
            img_coin.gameObject.SetActive(true);

            text_lv.text = "Taser Gun Lv." + GameDataManager.Instance.i_assistElectronicLevel.ToString();
            text_price.text = BigInt.Tostringbig(l_lvUpPrice);

            if (GameDataManager.Instance.big_coin >= l_lvUpPrice)
            {
                btn_assistElectronic.interactable = true;
                text_price.color = Color.white;
                img_coin.color = Color.white;
            }
            else
            {
                btn_assistElectronic.interactable = false;
                text_price.color = new Color(1f, 1f, 1f, 0.5f);
                img_coin.color = new Color(1f, 1f, 1f, 0.5f);
            }

            if (GameDataManager.Instance.i_skillLeadershipLv >= 1)
            {
                text_skillDMG.gameObject.SetActive(true);
                // Shows the bonus alone, as it was added to f_ElectronicDmg, truncated to int.
                text_skillDMG.text = "+" + BigInt.Tostringbig((int)f_ElectronicSkillDmg);
            }
            else
            {
                text_skillDMG.gameObject.SetActive(false);
            }


            // In five-hit mode the shown damage is five times the per-shot value; the cast to int
            // happens before the multiply, and only the text changes, not f_ElectronicDmg.
            if (SkillManager.Instance.isSkillFiveHitMode)
            {
                // Stops colour tweens on this text, such as those a level-up starts, so they do
                // not replace the booster colour set next.
                DOTween.Kill(text_atkValue);

                text_atkValue.text = BigInt.Tostringbig((int)f_ElectronicDmg * 5);
                text_atkValue.color = GameDataManager.Instance.color_DMGBoosterText;
            }
            else
            {
                text_atkValue.text = BigInt.Tostringbig((int)f_ElectronicDmg);
                text_atkValue.color = GameDataManager.Instance.color_normalText;
            }

            if (GameDataManager.Instance.i_skillAssistantSpeedLv >= 1)
            {
                text_skillAssistantSpeed.gameObject.SetActive(true);

                float speedCut = GameDataManager.Instance.i_skillAssistantSpeedLv * 0.1f;

                text_skillAssistantSpeed.text = "-" + speedCut;

                // Each skill level takes 0.1 s off the 4.5 s base. Level 3 gives 4.2 s. Without the
                // skill, the interval stays at 4.5 from OnEnable.
                duration = 4.5f - speedCut;
                text_duration.text = duration.ToString();
            }
            else
            {
                text_duration.text = duration.ToString();
                text_skillAssistantSpeed.gameObject.SetActive(false);
            }

        }
    }

    /// <summary>
    /// Handles both buttons. At level 0 it spends GunManager's first-purchase price and activates
    /// the turret; otherwise it spends l_lvUpPrice and plays a pulse animation. When coin is short
    /// nothing is spent, but the row is still redrawn.
    /// </summary>
    public void GetButtonAssistElectronicLevelUp()
    {
        SoundManager.Instance.PlayEffect("upgrade_button");

        if (GameDataManager.Instance.i_assistElectronicLevel == 0)
        {
            if (GameDataManager.Instance.big_coin >= GunManager.Instance.i_elecPrice)
            {
                GameDataManager.Instance.big_coin -= GunManager.Instance.i_elecPrice;
                // Coin and level are saved by separate calls; the on-screen coin count is
                // refreshed straight after spending.
                GameDataManager.Instance.DataSaveCoinJam();
                InGameUIManager.Instance.CoinUpdatedCuzUsed();

                GameDataManager.Instance.i_assistElectronicLevel++;
                GameDataManager.Instance.DataSaveGunLv();

                goAssistElectronic.SetActive(true);
                ptcl_Electronic.gameObject.SetActive(true);
            }
        }
        else
        {
            if (GameDataManager.Instance.big_coin >= l_lvUpPrice)
            {
                GameDataManager.Instance.big_coin -= l_lvUpPrice;
                GameDataManager.Instance.DataSaveCoinJam();
                InGameUIManager.Instance.CoinUpdatedCuzUsed();

                GameDataManager.Instance.i_assistElectronicLevel++;
                GameDataManager.Instance.DataSaveGunLv();

                // Snaps the gun, bullet and level label to a larger scale and the equipped colour;
                // the tweens below ease them back to scale 1 and the normal colour over 0.3 s
                // after a 0.1 s delay.
                rtGunImg.GetComponent<RectTransform>().localScale = Vector2.one * 1.2f;
                rtBulletImg.localScale = Vector2.one * 1.15f;
                rtBulletImg.GetComponent<Image>().color = StoreUI.Instance.equippedColor;
                text_atkValue.DOColor(StoreUI.Instance.equippedColor, 0f);
                text_lv.GetComponent<RectTransform>().localScale = Vector2.one * 1.15f;
                text_lv.DOColor(StoreUI.Instance.equippedColor, 0f);

                rtGunImg.GetComponent<RectTransform>().DOScale(1, 0.3f).SetDelay(0.1f);
                rtBulletImg.DOScale(1, 0.3f).SetDelay(0.1f);
                rtBulletImg.GetComponent<Image>().DOColor(GameDataManager.Instance.color_normalText,
                    0.3f).SetDelay(0.1f);
                text_atkValue.DOColor(GameDataManager.Instance.color_normalText,
                    0.3f).SetDelay(0.1f);
                text_lv.GetComponent<RectTransform>().DOScale(1, 0.3f).SetDelay(0.1f);
                text_lv.DOColor(GameDataManager.Instance.color_normalText,
                    0.3f).SetDelay(0.1f);
            }
        }

        // This first redraw still uses the old price; the next call recomputes damage and price
        // for the new level and redraws again.
        ButtonUpdate();
        AssistElectronicDmgPriceSetting();
    }

    /// <summary>
    /// Fires only for an owned turret. The timer is set to zero after a shot, so any time past
    /// duration is dropped rather than carried over.
    /// </summary>
    void Update()
    {
        if (GameDataManager.Instance.i_assistElectronicLevel > 0)
        {
            total += Time.deltaTime;

            if (total >= duration)
            {
                ShootAction();

                total = 0;
            }
        }
    }

    void InitPtcl()
    {
        ptcl_Electronic.gameObject.SetActive(true);
    }

    /// <summary>
    /// Damage is applied 0.2 s after the effect starts, through Invoke by method name.
    /// DamageSetting reads f_ElectronicDmg at that moment, and renaming it breaks this string
    /// reference.
    /// </summary>
    void ShootAction()
    {
        SoundManager.Instance.PlayEffect("elect");

        InitPtcl();
        ptcl_Electronic.Play();
        Invoke("DamageSetting", 0.2f);
    }

    void DamageSetting()
    {
        // Passes the stored per-shot damage; the five-times figure from ButtonUpdate is not
        // applied here.
        EnemyManager.Instance.EnemyHit(f_ElectronicDmg);
    }


}
