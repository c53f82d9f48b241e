/*
 * Runs a support cannon that, once bought, fires on a timer and damages the enemy, and drives the
 * panel used to buy and level it. OnEnable takes a base attack from the equipped gun, then works
 * out the cannon damage and level-up price from the saved cannon level, which also refreshes the
 * panel and the firing interval. Update counts time and calls ShootAction once per interval. The
 * bullet effect is tweened to the explosion point, and the damage lands in ExplosionPatriclePlay
 * when it arrives. Level, coins and skill levels live in GameDataManager, and the buy handler
 * writes them back and saves them before refreshing the panel.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class AssistCannon : MonoBehaviour
{
    public Button btn_assistCannon;
    public Button btn_buy;

    public Text text_buy;
    public Text text_buyPrice;
    public Image img_buyCoinIcon;

    public Text text_lv;
    public Text text_price;
    public Text text_atkValue;
    public Image img_coin;


    public Text text_skillDMG;

    //캐논효과
    public ParticleSystem ptcl_fire;
    public ParticleSystem ptcl_bullet;
    public ParticleSystem ptcl_explosion;


    public GameObject goAssistCannon;


    private float f_CannonDmg;
    private long l_lvUpPrice;

    /// <summary>
    /// Seconds since the last shot; Update fires once this reaches duration.
    /// </summary>
    float total;
    /// <summary>
    /// Seconds between shots: 5.5 by default, lowered by ButtonUpdate by 0.1 per assistant speed
    /// level.
    /// </summary>
    float duration;

    public Text text_duration;
    public Text text_skillAssistantSpeed;

    /// <summary>
    /// Gun-dependent base part of the cannon damage, already multiplied by 15000 in
    /// BasicDmgSetting.
    /// </summary>
    private float basicAtkValue;
    /// <summary>
    /// Leadership bonus last added to f_CannonDmg, shown as the "+" text.
    /// </summary>
    private float f_CannonSkillDmg;

    public RectTransform rtBulletImg;
    public RectTransform rtGunImg;

    /// <summary>
    /// The order matters. The base attack must be set before the damage formula reads it, and total
    /// is set only after ButtonUpdate (reached through AssistCannonDmgPriceSetting) has adjusted
    /// duration. Setting total to duration minus 0.1 makes the first shot come about 0.1 s after
    /// enabling rather than a full interval later.
    /// </summary>
    private void OnEnable()
    {
        duration = 5.5f;
        BasicDmgSetting();
        AssistCannonDmgPriceSetting();
        OnOffSetting();
        InitPtcl();


        total = duration - 0.1f;

        //캐논 레벨0이면 비활성화
        if (GameDataManager.Instance.i_assistCannonLevel == 0)
        {
            // With no cannon owned, the cannon and all three effects are hidden; ButtonUpdate has
            // already shown the buy controls instead.
            goAssistCannon.SetActive(false);
            ptcl_fire.gameObject.SetActive(false);
            ptcl_bullet.gameObject.SetActive(false);
            ptcl_explosion.gameObject.SetActive(false);
            return;
        }
        else
        {
            goAssistCannon.SetActive(true);
            ptcl_fire.gameObject.SetActive(true);
            ptcl_bullet.gameObject.SetActive(true);
            ptcl_explosion.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Picks a base attack for equipped gun index 0 to 8 and scales it by 15000, e.g. index 2 gives
    /// 100 × 15000 = 1,500,000. Indexes 6 and 7 share the same value.
    /// </summary>
    private void BasicDmgSetting()
    {
        if (GameDataManager.Instance.i_gun_equiped_index == 0)
        {
            basicAtkValue = 2f;
        }
        if (GameDataManager.Instance.i_gun_equiped_index == 1)
        {
            basicAtkValue = 40;
        }
        if (GameDataManager.Instance.i_gun_equiped_index == 2)
        {
            basicAtkValue = 100f;
        }
        if (GameDataManager.Instance.i_gun_equiped_index == 3)
        {
            basicAtkValue = 200f;
        }
        if (GameDataManager.Instance.i_gun_equiped_index == 4)
        {
            basicAtkValue = 500f;
        }
        if (GameDataManager.Instance.i_gun_equiped_index == 5)
        {
            basicAtkValue = 1000f;
        }
        if (GameDataManager.Instance.i_gun_equiped_index == 6)
        {
            basicAtkValue = 2000f;
        }
        if (GameDataManager.Instance.i_gun_equiped_index == 7)
        {
            basicAtkValue = 2000f;
        }
        if (GameDataManager.Instance.i_gun_equiped_index == 8)
        {
            basicAtkValue = 10000f;
        }

        basicAtkValue *= 15000f;
    }

    /// <summary>
    /// Hides all three effects; OnEnable calls InitPtcl right after, which shows them again with
    /// the bullet back at the muzzle.
    /// </summary>
    private void OnOffSetting()
    {

        ptcl_fire.gameObject.SetActive(false);
        ptcl_bullet.gameObject.SetActive(false);
        ptcl_explosion.gameObject.SetActive(false);

    }

    /// <summary>
    /// Damage is the level squared plus the base attack. The price is the level squared times 400
    /// plus 500,000, worked out as long so the product cannot overflow int. At level 10 with gun
    /// index 0, damage is 100 + 30,000 = 30,100 and the price is 40,000 + 500,000 = 540,000.
    /// </summary>
    private void AssistCannonDmgPriceSetting()
    {
        f_CannonDmg = GameDataManager.Instance.i_assistCannonLevel * GameDataManager.Instance.i_assistCannonLevel + basicAtkValue;
        l_lvUpPrice = (long)GameDataManager.Instance.i_assistCannonLevel * GameDataManager.Instance.i_assistCannonLevel * 400 + 500000;

        // The leadership bonus is added to the damage and kept for the text below.
        if (GameDataManager.Instance.i_skillLeadershipLv >= 1)
        {
            f_CannonSkillDmg = SkillManager.Instance.SkillLeaderShip(f_CannonDmg);
            f_CannonDmg += f_CannonSkillDmg;
        }


        ButtonUpdate();
    }


    /// <summary>
    /// Switches the panel between the buy state at level 0 and the level-up state, greying the
    /// active button when coins fall short of its price. It also sets duration, so the firing
    /// interval only follows a changed speed skill level once this runs.
    /// </summary>
    public void ButtonUpdate()
    {
        if (GameDataManager.Instance.i_assistCannonLevel == 0)
        {
            text_lv.text = "Auto Cannon";
            btn_assistCannon.gameObject.SetActive(false);
            text_price.gameObject.SetActive(false);
            text_price.gameObject.SetActive(false);
            img_coin.gameObject.SetActive(false);


            btn_buy.gameObject.SetActive(true);
            text_buy.gameObject.SetActive(true);
            text_buyPrice.gameObject.SetActive(true);
            img_buyCoinIcon.gameObject.SetActive(true);

            // The first purchase uses the price held by GunManager, not the level formula.
            text_buyPrice.text = BigInt.Tostringbig(GunManager.Instance.i_cannonPrice);

            if (GameDataManager.Instance.big_coin >= GunManager.Instance.i_cannonPrice)
            {
                btn_buy.interactable = true;

                text_buy.color = Color.white;
                text_buyPrice.color = Color.white;
                img_buyCoinIcon.color = Color.white;
            }
            else
            {
                btn_buy.interactable = false;

                // Unaffordable buy controls are drawn at 30% opacity; the level-up controls below
                // use 50%.
                Color color = new Color(1f, 1f, 1f, 0.3f);
                text_buy.color = color;
                text_buyPrice.color = color;
                img_buyCoinIcon.color = color;
            }

            text_skillDMG.gameObject.SetActive(false);


            text_skillAssistantSpeed.gameObject.SetActive(false);

            // Returning here leaves the attack, skill and duration texts, and duration itself,
            // untouched while the cannon is not owned.
            return;
        }
        else
        {
            btn_buy.gameObject.SetActive(false);
            text_buy.gameObject.SetActive(false);
            text_buyPrice.gameObject.SetActive(false);
            img_buyCoinIcon.gameObject.SetActive(false);

            btn_assistCannon.gameObject.SetActive(true);
            text_lv.text = "Cannon Lv." + GameDataManager.Instance.i_assistCannonLevel.ToString();
            text_price.text = BigInt.Tostringbig(l_lvUpPrice);
            text_price.gameObject.SetActive(true);
            text_price.gameObject.SetActive(true);
            img_coin.gameObject.SetActive(true);

            // The level-up button is clickable only when the BigInteger coin balance covers
            // l_lvUpPrice.
            if (GameDataManager.Instance.big_coin >= l_lvUpPrice)
            {
                btn_assistCannon.interactable = true;

                text_price.color = Color.white;
                img_coin.color = Color.white;
            }
            else
            {
                btn_assistCannon.interactable = false;

                text_price.color = new Color(1f, 1f, 1f, 0.5f);
                img_coin.color = new Color(1f, 1f, 1f, 0.5f);

            }


        }

        if (GameDataManager.Instance.i_skillLeadershipLv >= 1)
        {
            text_skillDMG.gameObject.SetActive(true);

            // The bonus is cast to int before formatting, so fractions are dropped.
            text_skillDMG.text = "+" + BigInt.Tostringbig((int)f_CannonSkillDmg);
        }
        else
        {
            text_skillDMG.gameObject.SetActive(false);
        }


        if (SkillManager.Instance.isSkillFiveHitMode)
        {
            text_atkValue.DOKill();

            // The damage is truncated to int before being multiplied by 5 for display. DOKill
            // stops colour tweens on this text, such as those started by a level-up, so they do
            // not overwrite the booster colour.
            text_atkValue.text = BigInt.Tostringbig((int)f_CannonDmg * 5);
            text_atkValue.color = GameDataManager.Instance.color_DMGBoosterText;
        }
        else
        {
            text_atkValue.text = BigInt.Tostringbig((int)f_CannonDmg);
            text_atkValue.color = GameDataManager.Instance.color_normalText;
        }


        //내구도향상Lv

        if (GameDataManager.Instance.i_skillAssistantSpeedLv < 1)
        {
            text_duration.text = duration.ToString();

            text_skillAssistantSpeed.gameObject.SetActive(false);
        }
        else
        {
            text_skillAssistantSpeed.gameObject.SetActive(true);
            // Each speed level takes 0.1 s off the 5.5 s base, e.g. level 3 gives 5.2 s.
            float speedCut = GameDataManager.Instance.i_skillAssistantSpeedLv * 0.1f;
            text_skillAssistantSpeed.text = "-" + speedCut;

            // This value is also the interval Update waits between shots.
            duration = 5.5f - speedCut;
            text_duration.text = duration.ToString();
        }

    }

    /// <summary>
    /// At level 0 this charges GunManager's cannon price and switches the cannon on. Otherwise it
    /// charges l_lvUpPrice, which was worked out for the current level, and plays a short pop on
    /// the gun, bullet and level text. Each branch checks coins, deducts them, saves them,
    /// refreshes the coin display, then raises and saves the level. With too few coins nothing
    /// changes, but the panel is still refreshed.
    /// </summary>
    public void GetButtonAssistCannonLevelUp()
    {
        SoundManager.Instance.PlayEffect("upgrade_button");

        //캐논무기 레벨업!

        if (GameDataManager.Instance.i_assistCannonLevel == 0)
        {
            //데이터값은 레벨중심이니 버튼누르기전 가격에 걸리면 코인깎고 레벨업
            if (GameDataManager.Instance.big_coin >= GunManager.Instance.i_cannonPrice)
            {
                //코인 감소
                GameDataManager.Instance.big_coin -= GunManager.Instance.i_cannonPrice;

                //코인 세이브
                GameDataManager.Instance.DataSaveCoinJam();

                //코인 갱신
                InGameUIManager.Instance.CoinUpdatedCuzUsed();

                //캐논 레벨업
                GameDataManager.Instance.i_assistCannonLevel += 1;

                //캐논 레벨업 세이브
                GameDataManager.Instance.DataSaveGunLv();

                //캐논 활성화
                goAssistCannon.SetActive(true);
            }
        }
        else
        {
            if (GameDataManager.Instance.big_coin >= l_lvUpPrice)
            {
                //코인 감소
                GameDataManager.Instance.big_coin -= l_lvUpPrice;

                //코인 세이브
                GameDataManager.Instance.DataSaveCoinJam();

                //코인 갱신
                InGameUIManager.Instance.CoinUpdatedCuzUsed();

                //캐논 레벨업
                GameDataManager.Instance.i_assistCannonLevel += 1;

                //캐논 레벨업 세이브
                GameDataManager.Instance.DataSaveGunLv();



                // The pop sets the sizes and colours at once, then tweens them back to scale 1 and
                // the normal colour over 0.3 s after a 0.1 s delay.
                rtGunImg.GetComponent<RectTransform>().localScale = Vector2.one * 1.2f;
                rtBulletImg.localScale = Vector2.one * 1.15f;

                rtBulletImg.GetComponent<Image>().color = StoreUI.Instance.equippedColor;
                text_atkValue.DOColor(StoreUI.Instance.equippedColor, 0);

                text_lv.GetComponent<RectTransform>().localScale = Vector2.one * 1.15f;

                text_lv.DOColor(StoreUI.Instance.equippedColor, 0);

  

                rtGunImg.GetComponent<RectTransform>().DOScale(1f, 0.3f).SetDelay(0.1f);
                rtBulletImg.DOScale(1f, 0.3f).SetDelay(0.1f);

                rtBulletImg.GetComponent<Image>().DOColor(GameDataManager.Instance.color_normalText, 0.3f).SetDelay(0.1f);
                text_atkValue.DOColor(GameDataManager.Instance.color_normalText, 0.3f).SetDelay(0.1f);

                text_lv.GetComponent<RectTransform>().DOScale(1f, 0.3f).SetDelay(0.1f);
                text_lv.DOColor(GameDataManager.Instance.color_normalText, 0.3f).SetDelay(0.1f);
            }
        }


        //버튼이랑 가격UI 갱신
        ButtonUpdate();
        // ButtonUpdate first runs with the old price and damage. AssistCannonDmgPriceSetting then
        // recomputes both for the new level and calls ButtonUpdate again, so the panel ends with
        // the new values.
        AssistCannonDmgPriceSetting();
    }

    // Update is called once per frame
    void Update()
    {

        if (GameDataManager.Instance.i_assistCannonLevel > 0)
        {

            total += Time.deltaTime;

            // Time past duration is dropped when total resets, so shots never come closer than
            // duration apart; nothing fires while the level is 0.
            if (total >= duration)
            {
                ShootAction();
                total = 0.0f;
            }
        }

    }

    /// <summary>
    /// Each shot tweens the bullet away, so it is moved back to the muzzle and the effects are
    /// reactivated before the next one.
    /// </summary>
    private void InitPtcl()
    {
        ptcl_bullet.transform.position = ptcl_fire.transform.position;

        ptcl_fire.gameObject.SetActive(true);
        ptcl_bullet.gameObject.SetActive(true);
        ptcl_explosion.gameObject.SetActive(true);
    }

    /// <summary>
    /// Plays the muzzle and bullet effects, then moves the bullet to the explosion point over 1.3
    /// s; damage is dealt only when that tween completes.
    /// </summary>
    private void ShootAction()
    {
        SoundManager.Instance.PlayEffect("cannon");

        InitPtcl();

        //캐논 총구효과 재생
        ptcl_fire.Play();

        //캐논 발사체 효과 재생
        ptcl_bullet.gameObject.SetActive(true);
        ptcl_bullet.Play();

        //발사체 이동 시작
        ptcl_bullet.transform.DOMove(ptcl_explosion.transform.position, 1.3f, false).OnComplete(ExplosionPatriclePlay);
    }

    /// <summary>
    /// Runs when the bullet tween ends. It hides the bullet, plays the explosion and hits the enemy
    /// with f_CannonDmg as it stands at that moment, so a level-up during the flight already
    /// counts.
    /// </summary>
    private void ExplosionPatriclePlay()
    {
        SoundManager.Instance.PlayEffect("cannon_hit");

        //캐논 발사체 효과 비활성화
        ptcl_bullet.gameObject.SetActive(false);

        //캐논 폭발 효과 재생
        ptcl_explosion.Play();

        EnemyManager.Instance.EnemyHit(f_CannonDmg);
    }


}
