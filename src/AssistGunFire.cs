/*
 * Runs an automatic fire blaster turret and its shop row. On enable it sets damage from the
 * equipped gun index and the blaster level, prices the next upgrade, and lets ButtonUpdate choose
 * between the buy controls (level 0) and the level-up controls. While the level is above zero,
 * Update fires every duration seconds: it plays the fire particles and hits enemies one second
 * later. Purchases spend coin, save through GameDataManager, and are followed by a recompute and a
 * redraw. Level, coin and skill levels come from GameDataManager, which other code shares.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
public class AssistGunFire : MonoBehaviour
{
    public Button btn_assistGunFire;
    public Button btn_buy;
    public Text text_buy;
    public Text text_buyPrice;
    public Image img_buyCoinIcon;

    public Text text_GunName_Lv;
    public Text text_price;
    public Text text_atkValue;
    public Image img_coin;

    public Text text_skillDMG;

    public ParticleSystem ptcl_Fire;

    public GameObject goAssistGunFire;

    /// <summary>
    /// Damage per shot: level squared plus the gun base, plus the leadership bonus once learned.
    /// </summary>
    float f_FireDmg;

    /// <summary>
    /// Next upgrade cost once the blaster is owned; buying it at level 0 uses GunManager's fire
    /// price.
    /// </summary>
    long l_lvUpPrice;

    /// <summary>
    /// Time accumulated since the last shot.
    /// </summary>
    float total;
    /// <summary>
    /// Interval between shots: 4 s from OnEnable, reduced by the assistant-speed skill in
    /// ButtonUpdate.
    /// </summary>
    float duration;
    public Text text_duration;
    public Text text_skillAssistantSpeed;

    /// <summary>
    /// Gun-derived part of the damage, written by BasicDmgSetting.
    /// </summary>
    float basicAtkValue = 0;
    /// <summary>
    /// Leadership bonus kept apart so ButtonUpdate can display it by itself.
    /// </summary>
    float f_FireSkillDmg;

    public RectTransform rtBulletImg;
    public RectTransform rtGunImg;

    void OnEnable()
    {
        // ButtonUpdate only replaces this when the speed skill is learned, so the 4 s base must be
        // set here first.
        duration = 4f;
        // Has to come before the damage formula, which reads basicAtkValue.
        BasicDmgSetting();

        AssistGunFireDmgPriceSetting();

        // Primes the timer 0.1 s before a full interval, so the first shot comes about 0.1 s after
        // enabling, using any interval already shortened by ButtonUpdate.
        total = duration - 0.1f;

        if (GameDataManager.Instance.i_assistFireLevel == 0)
        {
            goAssistGunFire.SetActive(false);
            ptcl_Fire.gameObject.SetActive(false);
        }
        else
        {
            goAssistGunFire.SetActive(true);
            ptcl_Fire.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Picks a base value for equipped gun index 0 to 8, then multiplies it by 800. Index 2 gives
    /// 100 × 800 = 80000.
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

        basicAtkValue *= 800;
    }

    /// <summary>
    /// Derives damage and upgrade price from the level, then redraws. Level 3 with gun index 2
    /// gives 9 + 80000 = 80009 damage and 9 × 180 + 10000 = 11620 coins.
    /// </summary>
    void AssistGunFireDmgPriceSetting()
    {
        f_FireDmg
            = GameDataManager.Instance.i_assistFireLevel * GameDataManager.Instance.i_assistFireLevel + basicAtkValue;
        // The long cast on the first factor keeps the whole price product in 64-bit arithmetic.
        l_lvUpPrice = (long)GameDataManager.Instance.i_assistFireLevel
            * GameDataManager.Instance.i_assistFireLevel * 180 + 10000;

        if (GameDataManager.Instance.i_skillLeadershipLv >= 1)
        {
            // The bonus SkillManager computes from the unboosted damage is stored for display and
            // then added.
            f_FireSkillDmg = SkillManager.Instance.SkillLeaderShip(f_FireDmg);
            f_FireDmg += f_FireSkillDmg;
        }

        ButtonUpdate();
    }

    /// <summary>
    /// At level 0 shows the buy controls with GunManager's fire price, faded to 0.3 alpha and not
    /// clickable when coin is short. Otherwise it shows name and level, upgrade price (0.5 alpha
    /// when unaffordable), damage, leadership bonus and the shot interval.
    /// </summary>
    public void ButtonUpdate()
    {
        if (GameDataManager.Instance.i_assistFireLevel == 0)
        {
            text_GunName_Lv.text = "Auto Fire blaster";

            btn_assistGunFire.gameObject.SetActive(false);
            text_price.gameObject.SetActive(false);
            text_price.gameObject.SetActive(false);
            img_coin.gameObject.SetActive(false);

            btn_buy.gameObject.SetActive(true);
            text_buy.gameObject.SetActive(true);
            text_buyPrice.gameObject.SetActive(true);
            img_buyCoinIcon.gameObject.SetActive(true);

            text_buyPrice.text = BigInt.Tostringbig(GunManager.Instance.i_firePrice);

            if (GameDataManager.Instance.big_coin >= GunManager.Instance.i_firePrice)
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


            btn_assistGunFire.gameObject.SetActive(true);
            text_price.gameObject.SetActive(true);
            text_price.gameObject.SetActive(true);
            img_coin.gameObject.SetActive(true);

            text_GunName_Lv.text = "Fire blaster Lv." + GameDataManager.Instance.i_assistFireLevel.ToString();
            text_price.text = BigInt.Tostringbig(l_lvUpPrice);

            if (GameDataManager.Instance.big_coin >= l_lvUpPrice)
            {
                btn_assistGunFire.interactable = true;
                text_price.color = Color.white;
                img_coin.color = Color.white;
            }
            else
            {
                btn_assistGunFire.interactable = false;
                text_price.color = new Color(1f, 1f, 1f, 0.5f);
                img_coin.color = new Color(1f, 1f, 1f, 0.5f);
            }

            if (GameDataManager.Instance.i_skillLeadershipLv >= 1)
            {
                text_skillDMG.gameObject.SetActive(true);
                // Shows only the leadership bonus that was added to the damage, truncated to int.
                text_skillDMG.text = "+" + BigInt.Tostringbig((int)f_FireSkillDmg);
            }
            else
            {
                text_skillDMG.gameObject.SetActive(false);
            }


            // Five-hit mode shows five times the int-truncated damage; only the label changes,
            // f_FireDmg stays as is.
            if (SkillManager.Instance.isSkillFiveHitMode)
            {
                // Removes colour tweens on the label, such as the level-up fade, so the booster
                // colour set below is not replaced.
                DOTween.Kill(text_atkValue);

                text_atkValue.text = BigInt.Tostringbig((int)f_FireDmg * 5);
                text_atkValue.color = GameDataManager.Instance.color_DMGBoosterText;
            }
            else
            {
                text_atkValue.text = BigInt.Tostringbig((int)f_FireDmg);
                text_atkValue.color = GameDataManager.Instance.color_normalText;
            }

            if (GameDataManager.Instance.i_skillAssistantSpeedLv >= 1)
            {
                text_skillAssistantSpeed.gameObject.SetActive(true);

                float speedCut = GameDataManager.Instance.i_skillAssistantSpeedLv * 0.1f;

                text_skillAssistantSpeed.text = "-" + speedCut;

                // 0.1 s less per skill level from the 4 s base. Level 2 gives 3.8 s. Without the
                // skill, it stays 4 s from OnEnable.
                duration = 4f - speedCut;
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
    /// Serves both the buy and upgrade buttons. The first purchase charges GunManager's fire price
    /// and activates the blaster; later ones charge l_lvUpPrice and play a pulse. A short balance
    /// spends nothing, but the row is redrawn either way.
    /// </summary>
    public void GetButtonAssistFireLevelUp()
    {
        SoundManager.Instance.PlayEffect("upgrade_button");

        if (GameDataManager.Instance.i_assistFireLevel == 0)
        {
            Debug.Log("GameDataManager.Instance.big_coin = " + GameDataManager.Instance.big_coin);
            if (GameDataManager.Instance.big_coin >= GunManager.Instance.i_firePrice)
            {
                GameDataManager.Instance.big_coin -= GunManager.Instance.i_firePrice;
                // Coin is saved and the on-screen total refreshed before the level changes; the
                // level has its own save call.
                GameDataManager.Instance.DataSaveCoinJam();
                InGameUIManager.Instance.CoinUpdatedCuzUsed();

                GameDataManager.Instance.i_assistFireLevel++;
                GameDataManager.Instance.DataSaveGunLv();

                goAssistGunFire.SetActive(true);
                ptcl_Fire.gameObject.SetActive(true);
            }
        }
        else
        {
            if (GameDataManager.Instance.big_coin >= l_lvUpPrice)
            {
                GameDataManager.Instance.big_coin -= l_lvUpPrice;
                GameDataManager.Instance.DataSaveCoinJam();
                InGameUIManager.Instance.CoinUpdatedCuzUsed();

                GameDataManager.Instance.i_assistFireLevel++;
                GameDataManager.Instance.DataSaveGunLv();

                // Sets the gun, bullet and name label to a larger scale and the equipped colour at
                // once; the tweens below return them to scale 1 and the normal colour over 0.3 s
                // after a 0.1 s delay.
                rtGunImg.GetComponent<RectTransform>().localScale = Vector2.one * 1.2f;
                rtBulletImg.localScale = Vector2.one * 1.15f;
                rtBulletImg.GetComponent<Image>().color = StoreUI.Instance.equippedColor;
                text_atkValue.DOColor(StoreUI.Instance.equippedColor, 0f);
                text_GunName_Lv.GetComponent<RectTransform>().localScale = Vector2.one * 1.15f;
                text_GunName_Lv.DOColor(StoreUI.Instance.equippedColor, 0f);

                rtGunImg.GetComponent<RectTransform>().DOScale(1, 0.3f).SetDelay(0.1f);
                rtBulletImg.DOScale(1, 0.3f).SetDelay(0.1f);
                rtBulletImg.GetComponent<Image>().DOColor(GameDataManager.Instance.color_normalText,
                    0.3f).SetDelay(0.1f);
                text_atkValue.DOColor(GameDataManager.Instance.color_normalText,
                    0.3f).SetDelay(0.1f);
                text_GunName_Lv.GetComponent<RectTransform>().DOScale(1, 0.3f).SetDelay(0.1f);
                text_GunName_Lv.DOColor(GameDataManager.Instance.color_normalText,
                    0.3f).SetDelay(0.1f);
            }
        }

        // Redraws with the old price first; the following call recomputes for the new level and
        // redraws once more.
        ButtonUpdate();
        AssistGunFireDmgPriceSetting();
    }

    /// <summary>
    /// Counts time only while the blaster is owned; after a shot the timer returns to zero and any
    /// excess time is discarded.
    /// </summary>
    void Update()
    {
        if (GameDataManager.Instance.i_assistFireLevel > 0)
        {
            total += Time.deltaTime;

            if (total >= duration)
            {
                FireAssistGunFire();

                total = 0;
            }
        }
    }

    /// <summary>
    /// Turns the particle object on if it is inactive, then plays it. Damage follows one second
    /// later through Invoke by method name, so EnemyHitDelay must keep that exact name.
    /// </summary>
    void FireAssistGunFire()
    {
        SoundManager.Instance.PlayEffect("fire");

        if (!ptcl_Fire.gameObject.activeSelf)
        {
            ptcl_Fire.gameObject.SetActive(true);
        }

        ptcl_Fire.Play();

        Invoke("EnemyHitDelay", 1f);
    }

    void EnemyHitDelay()
    {
        // Uses f_FireDmg as it stands when the delayed call runs; the five-times display value is
        // not applied here.
        EnemyManager.Instance.EnemyHit(f_FireDmg);
    }
}
