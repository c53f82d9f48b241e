/*
 * Drives an automatic magic helper that, once bought, deals damage to the current enemy at
 * intervals and runs its own buy and upgrade panel. On enable it works out damage from the
 * equipped gun and the helper's level, sets the level-up price, hides every effect particle and
 * refreshes the panel. Update counts time and, each interval, starts a cast chain: MagicLoad plays
 * a charge effect, ShootAction fires two seconds later, and the bullet tween's completion triggers
 * the explosion, which applies the damage. The panel button spends coins, raises the saved level
 * and recomputes everything, with a short highlight animation on upgrades.
 */
using DG.Tweening;
using ScottGarland;
using UnityEngine;
using UnityEngine.UI;

public class AssistMagic : MonoBehaviour {

    public Button btn_assistMagic;
    public Button btn_buy;
    public Text text_buy;
    public Text text_buyPrice;
    public Image img_buyCoinIcon;
    public Text text_lv;  
    public Text text_price;
    public Text text_atkValue;
    public Image img_coin;
    public Text text_skillDMG;

    public ParticleSystem ptcl_MagicLoad;
    public ParticleSystem ptcl_MagicStart;   
    public ParticleSystem ptcl_bullet;
    public ParticleSystem ptcl_explosion;

    public GameObject goAssistMagic;

    /// <summary>
    /// Damage per hit, including any leadership bonus. It is read when the explosion lands, so a
    /// level-up between shot and hit changes that hit.
    /// </summary>
    private float f_MagicDmg;
    private float f_AddAtk;
    private long l_lvUpPrice;

    void OnEnable() {
        // Base cast interval in seconds. ButtonUpdate shortens it by the assistant-speed skill, so
        // it is reset here before that runs.
        duration = 6.5f;
        BasicDmgSetting();
        AssistMagicDmgPriceSetting();
        OnOffSetting();        
        // Starts the timer 0.1s short of the interval, so the first cast begins about 0.1s after
        // enabling instead of after a full wait. It runs after ButtonUpdate so it uses the
        // adjusted duration.
        total = duration -.1f;

        // Level 0 means the helper is not owned, so its visuals stay hidden.
        if(GameDataManager.Instance.i_assistMagicianLevel ==0) {
            goAssistMagic.SetActive(false);
        } else {
            goAssistMagic.SetActive(true);
        }
    }

    /// <summary>
    /// Picks a base attack from the equipped gun index (0 to 8) and scales it by 40000; e.g. index
    /// 2 gives 100 * 40000 = 4,000,000. Any other index leaves the field's previous value, which is
    /// 0 the first time.
    /// </summary>
    void BasicDmgSetting() {
        if(GameDataManager.Instance.i_gun_equiped_index==0) {
            basicAtkValue = 2;
        }
        if(GameDataManager.Instance.i_gun_equiped_index == 1) {
            basicAtkValue = 40;
        }
        if(GameDataManager.Instance.i_gun_equiped_index == 2) {
            basicAtkValue = 100;
        }
        if(GameDataManager.Instance.i_gun_equiped_index == 3) {
            basicAtkValue =200;
        }
        if(GameDataManager.Instance.i_gun_equiped_index == 4) {
            basicAtkValue = 500;
        }
        if(GameDataManager.Instance.i_gun_equiped_index == 5) {
            basicAtkValue = 1000;
        }
        if(GameDataManager.Instance.i_gun_equiped_index == 6) {
            basicAtkValue = 2000;
        }
        if(GameDataManager.Instance.i_gun_equiped_index == 7) {
            basicAtkValue = 2000;
        }
        if(GameDataManager.Instance.i_gun_equiped_index == 8) {
            basicAtkValue = 10000;
        }

        basicAtkValue = basicAtkValue * 40000;

    }

    /// <summary>
    /// Hides all four effect objects so none show until a cast turns them on.
    /// </summary>
    void OnOffSetting() {
        ptcl_MagicLoad.gameObject.SetActive(false);
        ptcl_MagicStart.gameObject.SetActive(false);      
        ptcl_bullet.gameObject.SetActive(false);
        ptcl_explosion.gameObject.SetActive(false);
    }

    void AssistMagicDmgPriceSetting() {
        // Damage is level squared plus the gun base; e.g. level 10 with gun index 0 gives 100 +
        // 80000 = 80100. Needs BasicDmgSetting to have filled basicAtkValue first.
        f_MagicDmg = GameDataManager.Instance.i_assistMagicianLevel* GameDataManager.Instance.i_assistMagicianLevel + basicAtkValue;
        // Price is level squared times 800 plus a flat 1,000,000; e.g. level 10 costs 80000 +
        // 1000000 = 1,080,000. Computed in long, so very high levels do not overflow.
        l_lvUpPrice = (long)GameDataManager.Instance.i_assistMagicianLevel * GameDataManager.Instance.i_assistMagicianLevel * 800 + 100*10000 ;

        // The leadership skill returns a bonus computed from the raw damage, which is added on
        // top.
        if (GameDataManager.Instance.i_skillLeadershipLv >= 1) {
            f_AddAtk = SkillManager.Instance.SkillLeaderShip(f_MagicDmg);
            f_MagicDmg += f_AddAtk;
        }

        ButtonUpdate();
    }
    /// <summary>
    /// Switches the panel between two layouts: at level 0 a buy button priced by GunManager's magic
    /// price, otherwise a level-up button with level, price, damage and skill bonuses. A button is
    /// interactable only when coins cover its price and is dimmed otherwise. It reads f_MagicDmg,
    /// f_AddAtk and l_lvUpPrice, so those must be computed first, and it also sets duration.
    /// </summary>
    public void ButtonUpdate() {
        if(GameDataManager.Instance.i_assistMagicianLevel==0) {
            text_lv.text = "Auto Magic Stick";
            btn_assistMagic.gameObject.SetActive(false);
            text_price.gameObject.SetActive(false);
            text_price.gameObject.SetActive(false);
            img_coin.gameObject.SetActive(false);
            btn_buy.gameObject.SetActive(true);
            text_buy.gameObject.SetActive(true);
            text_buyPrice.gameObject.SetActive(true);
            img_buyCoinIcon.gameObject.SetActive(true);

            text_buyPrice.text = BigInt.Tostringbig(GunManager.Instance.i_magicPrice);
            if (GameDataManager.Instance.big_coin >= GunManager.Instance.i_magicPrice) {
                btn_buy.interactable = true;
                text_buy.color = Color.white;
                text_buyPrice.color = Color.white;
                img_buyCoinIcon.color = Color.white;
            } else {
                btn_buy.interactable = false;
                Color _color = new Color(1, 1, 1, 0.3f);
                text_buy.color = _color;
                text_buyPrice.color = _color;
                img_buyCoinIcon.color = _color;
            }
            text_skillDMG.gameObject.SetActive(false);
            text_skillAssistantSpeed.gameObject.SetActive(false);
        } else {
            btn_buy.gameObject.SetActive(false);
            text_buy.gameObject.SetActive(false);
            text_buyPrice.gameObject.SetActive(false);
            img_buyCoinIcon.gameObject.SetActive(false);

            btn_assistMagic.gameObject.SetActive(true);
            text_price.gameObject.SetActive(true);
            text_price.gameObject.SetActive(true);
            img_coin.gameObject.SetActive(true);
            text_lv.text = "Magic Stick Lv."+GameDataManager.Instance.i_assistMagicianLevel.ToString();
            text_price.text = BigInt.Tostringbig(l_lvUpPrice);
            text_atkValue.text= BigInt.Tostringbig ((int)f_MagicDmg);

            if (GameDataManager.Instance.big_coin >= l_lvUpPrice) {
                btn_assistMagic.interactable = true;
                text_price.color = Color.white;
                img_coin.color = Color.white;
            } else {
                btn_assistMagic.interactable = false;
                text_price.color = new Color(1, 1, 1, 0.5f);
                img_coin.color = new Color(1, 1, 1, 0.5f);
            }

            if (GameDataManager.Instance.i_skillLeadershipLv >= 1) {
                text_skillDMG.gameObject.SetActive(true);
                // Shows only the leadership bonus part that was added to the damage.
                text_skillDMG.text = "+" + BigInt.Tostringbig ((int)f_AddAtk);
            } else {
                text_skillDMG.gameObject.SetActive(false);
            }
            // In five-hit mode the label shows five times the damage in the booster color. DOKill
            // stops any color tween still running on this text, such as the upgrade flash, so it
            // cannot fade the booster color back to normal.
            if(SkillManager.Instance.isSkillFiveHitMode) {
                text_atkValue.DOKill();
                text_atkValue.text = ((int)f_MagicDmg*5).ToString();
                text_atkValue.color = GameDataManager.Instance.color_DMGBoosterText;
            } else {
                text_atkValue.text = BigInt.Tostringbig((int)f_MagicDmg);
                text_atkValue.color = GameDataManager.Instance.color_normalText;
            }

            // Without the assistant-speed skill, duration keeps its current value, 6.5 after
            // OnEnable.
            if(GameDataManager.Instance.i_skillAssistantSpeedLv<1) {
                text_duration.text = duration.ToString();

                text_skillAssistantSpeed.gameObject.SetActive(false);
            } else {
                text_skillAssistantSpeed.gameObject.SetActive(true);
                float speedCut=GameDataManager.Instance.i_skillAssistantSpeedLv * 0.1f;
                text_skillAssistantSpeed.text ="-"+speedCut;
                // Each assistant-speed level cuts 0.1s from the 6.5s base; e.g. level 5 gives 6s
                // between casts.
                duration = 6.5f-speedCut;
                text_duration.text = duration.ToString();
            }
        }
    }

    /// <summary>
    /// At level 0 this buys the helper for GunManager's magic price; otherwise it pays l_lvUpPrice
    /// for one more level. Coins and level are saved separately after each purchase, and nothing
    /// changes when coins fall short.
    /// </summary>
    public void GetButtonAssistMagicLevelUp() {
        SoundManager.Instance.PlayEffect("upgrade_button");
        if (GameDataManager.Instance.i_assistMagicianLevel == 0) {
            if (GameDataManager.Instance.big_coin >= GunManager.Instance.i_magicPrice) {
                GameDataManager.Instance.big_coin -= GunManager.Instance.i_magicPrice;
                GameDataManager.Instance.DataSaveCoinJam();
                InGameUIManager.Instance.CoinUpdatedCuzUsed();
                GameDataManager.Instance.i_assistMagicianLevel++;
                GameDataManager.Instance.DataSaveGunLv();
                // Update starts counting now that the level is above 0.
                goAssistMagic.SetActive(true);
            }
        } else {
            if (GameDataManager.Instance.big_coin >= l_lvUpPrice) {
                GameDataManager.Instance.big_coin -= l_lvUpPrice;
                GameDataManager.Instance.DataSaveCoinJam();
                InGameUIManager.Instance.CoinUpdatedCuzUsed();

                GameDataManager.Instance.i_assistMagicianLevel++;
                GameDataManager.Instance.DataSaveGunLv();

                // Upgrade flash: enlarges the gun, bullet and level label and tints them at once,
                // then after 0.1s tweens them back to normal size and color over 0.3s.
                rtGunImg.GetComponent<RectTransform> ().localScale = Vector2.one * 1.2f;
                rtBulletImg.localScale = Vector2.one * 1.15f;
                   rtBulletImg.GetComponent<Image> ().color = StoreUI.Instance.equippedColor;

                text_atkValue.DOColor (StoreUI.Instance.equippedColor,0f);

                text_lv.GetComponent<RectTransform>().localScale = Vector2.one * 1.15f;
                text_lv.DOColor(StoreUI.Instance.equippedColor, 0f);


                rtGunImg.GetComponent<RectTransform>().DOScale(1f, 0.3f).SetDelay(0.1f);
                rtBulletImg.DOScale(1f, 0.3f).SetDelay(0.1f);

                rtBulletImg.GetComponent<Image>().DOColor(GameDataManager.Instance.color_normalText, 0.3f).SetDelay(0.1f);
                text_atkValue.DOColor(GameDataManager.Instance.color_normalText, 0.3f).SetDelay(0.1f);

                text_lv.GetComponent<RectTransform>().DOScale(1f, 0.3f).SetDelay(0.1f);
                text_lv.DOColor(GameDataManager.Instance.color_normalText, 0.3f).SetDelay(0.1f);
            }
        }
        // This first ButtonUpdate still uses the old price and damage; AssistMagicDmgPriceSetting
        // then recomputes them for the new level and calls ButtonUpdate again.
        ButtonUpdate();
        AssistMagicDmgPriceSetting();
    }

    public RectTransform rtBulletImg;
    public RectTransform rtGunImg;
    float basicAtkValue;

    float total;
    float duration;

    public Text text_duration;
    public Text text_skillAssistantSpeed;

    /// <summary>
    /// Starts one cast chain every duration seconds while the helper is owned. The timer resets
    /// when a cast starts, so casts begin duration apart regardless of the roughly 3.75s each chain
    /// takes.
    /// </summary>
    void Update() {
        if (GameDataManager.Instance.i_assistMagicianLevel > 0) {
            total += Time.deltaTime;
            if (total >= duration) {
                MagicLoad();
                total = 0;
            }
        }
    }

    void InitPtcl() {
        // Moves the bullet back to the launch point, since the previous shot left it at the
        // explosion.
        ptcl_bullet.transform.position = ptcl_MagicStart.transform.position;
        ptcl_MagicStart.gameObject.SetActive(true);
        ptcl_bullet.gameObject.SetActive(true);
        ptcl_explosion.gameObject.SetActive(true);
    }

    void MagicLoad() {
        ptcl_MagicLoad.gameObject.SetActive(true);
        ptcl_MagicLoad.Play();
        Invoke("ShootAction", 2f);
    }

    void ShootAction() {
        SoundManager.Instance.PlayEffect("magic");
        InitPtcl();
        ptcl_MagicStart.Play();
        ptcl_bullet.gameObject.SetActive(true);
        ptcl_bullet.Play();
        // The bullet flies to the explosion's position in 1.75s and damage is applied only on
        // arrival, so each hit lands about 3.75s after charging starts.
        ptcl_bullet.transform.DOMove(ptcl_explosion.transform.position, 1.75f).OnComplete(ExplosionPatriclePlay);
    }

    void ExplosionPatriclePlay() {
        SoundManager.Instance.PlayEffect("maigc_hit");
        ptcl_bullet.gameObject.SetActive(false);
        ptcl_explosion.Play();
        EnemyManager.Instance.EnemyHit(f_MagicDmg);
    }
}
