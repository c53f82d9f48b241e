/*
 * Drives the gun upgrade panel from shared singleton managers. ButtonUpdate reads the equipped
 * gun, coins, level, upgrade price and damage, then redraws the icons, labels and button state; it
 * runs on every enable and after every upgrade attempt. GetButtonUpgrade spends coins when the
 * player can afford it, raises and saves the gun level, and notifies GunManager and the coin
 * display. It then plays a short scale-and-color pop on the icon, bullet image and labels.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class PlayerGunUpgradeUI : MonoBehaviour
{
    public Button btn_upgrade;
    public Text text_gunLv;
    public Text text_gunAtkValue;
    public Text text_lvUpPrice;
    public Image img_coin;
    public Text text_skillDMG;
    public GameObject[] goIcon;
    public RectTransform rtBulletImg;

    private void OnEnable()
    {
        ButtonUpdate();
    }

    public void ButtonUpdate()
    {
        // Only the icon whose position matches the equipped index stays active; an index outside
        // the array leaves every icon hidden.
        for (int i = 0; i < goIcon.Length; i++)
        {
            if (GameDataManager.Instance.i_gun_equiped_index == i)
            {
                goIcon[i].SetActive(true);
            }
            else
            {
                goIcon[i].SetActive(false);
            }
        }


        // The coin check gates the button; when coins fall short, the price text and coin image
        // dim to half alpha rather than hiding.
        if (GameDataManager.Instance.big_coin >= GunManager.Instance.i_gunUpgradePrice)
        {
            btn_upgrade.interactable = true;
            text_lvUpPrice.color = Color.white;
            img_coin.color = Color.white;
        }
        else
        {
            btn_upgrade.interactable = false;
            text_lvUpPrice.color = new Color(1f, 1f, 1f, 0.5f);
            img_coin.color = new Color(1f, 1f, 1f, 0.5f);
        }

        string gunName = "";
        // Indices 0 to 8 map to fixed gun names; any other index leaves the name empty, so the
        // label shows only " Lv." and the level.
        if (GameDataManager.Instance.i_gun_equiped_index == 0)
        {
            gunName = "N-17";
        }
        if (GameDataManager.Instance.i_gun_equiped_index == 1)
        {
            gunName = "KA-46";
        }
        if (GameDataManager.Instance.i_gun_equiped_index == 2)
        {
            gunName = "STR-7";
        }
        if (GameDataManager.Instance.i_gun_equiped_index == 3)
        {
            gunName = "TANG";
        }
        if (GameDataManager.Instance.i_gun_equiped_index == 4)
        {
            gunName = "Loo2";
        }
        if (GameDataManager.Instance.i_gun_equiped_index == 5)
        {
            gunName = "BTS2";
        }
        if (GameDataManager.Instance.i_gun_equiped_index == 6)
        {
            gunName = "10GRAM";
        }
        if (GameDataManager.Instance.i_gun_equiped_index == 7)
        {
            gunName = "Rich’s";
        }
        if (GameDataManager.Instance.i_gun_equiped_index == 8)
        {
            gunName = "Master’s";
        }

        text_gunLv.text = gunName + " Lv." + GameDataManager.Instance.i_playerGunLevel.ToString();

        long gunPrice = GunManager.Instance.i_gunUpgradePrice;
        text_lvUpPrice.text = BigInt.Tostringbig(gunPrice);

        // 레더쉽 스킬 글씨
        if (GameDataManager.Instance.i_skillLeadershipLv >= 1) // 레더쉽 스킬 1렙 이상 이면
        {
            // 글씨 보여주기
            text_skillDMG.gameObject.SetActive(true);
            // 글씨 변경
            var boost = (int)SkillManager.Instance.SkillLeaderShip(GunManager.Instance.f_gunDmg);
            // The leadership bonus is computed from the base gun damage and truncated to int
            // before formatting.
            text_skillDMG.text = "+" + BigInt.Tostringbig(boost);
        }
        else // 레더쉽 스킬 1렙 이하 면
        {
            // 글씨 숨기기
            text_skillDMG.gameObject.SetActive(false);
        }

        // Shown damage starts from the base gun damage, and each out-store damage level adds 5
        // percent; for example, level 3 gives a factor of 1.15, so 100 shows as 115.
        float f_dmg = GunManager.Instance.f_gunDmg;
        if (GameDataManager.Instance.i_OutStoreDMGLevel >= 1)
        {
            float plusDmg = GameDataManager.Instance.i_OutStoreDMGLevel * 0.05f + 1;
            f_dmg *= plusDmg;
        }

        // Five-hit mode shows five times the damage in the booster color; the int cast applies
        // before the multiply, so 12.7 becomes 12 and displays as 60.
        if (SkillManager.Instance.isSkillFiveHitMode == true)
        {
            // Stops running tweens on the label so a pending upgrade color tween cannot overwrite
            // the booster color set below.
            text_gunAtkValue.DOKill(false);
            text_gunAtkValue.text = BigInt.Tostringbig((int)f_dmg * 5);
            text_gunAtkValue.color = GameDataManager.Instance.color_DMGBoosterText;
            return;
        }
        else
        {
            text_gunAtkValue.text = BigInt.Tostringbig((int)f_dmg);
            text_gunAtkValue.color = GameDataManager.Instance.color_normalText;
        }
    }

    /// <summary>
    /// Prints whole values without decimals and other values with one decimal via the N1 format;
    /// for example, 3.0 gives "3" and 2.5 gives "2.5".
    /// </summary>
    string GetN1(float value)
    {
        string num = string.Empty;

        if (value == (int)value)
        {
            num = value.ToString();
        }
        else
        {
            num = value.ToString("N1");
        }
        return num;
    }

    public void GetButtonUpgrade()
    {
        SoundManager.Instance.PlayEffect("upgrade_button");

        // The price is read before the level rises, so the coins deducted match the price shown on
        // the button.
        long gunPrice = GunManager.Instance.i_gunUpgradePrice;
        if (GameDataManager.Instance.big_coin >= gunPrice)
        {
            GameDataManager.Instance.big_coin -= gunPrice;
            GameDataManager.Instance.i_playerGunLevel++;
            GameDataManager.Instance.DataSaveGunLv();
            GunManager.Instance.PlayerGunLevelUp();
            InGameUIManager.Instance.CoinUpdatedCuzUsed();
            // For upgrade feedback, elements scale up and recolor at once, using zero-length color
            // tweens; after 0.1 seconds they tween back to normal size and color over 0.3 seconds.
            goIcon[GameDataManager.Instance.i_gun_equiped_index].GetComponent<RectTransform>().localScale = Vector2.one * 1.2f;
            rtBulletImg.localScale = Vector2.one * 1.15f;
            rtBulletImg.GetComponent<Image>().color = StoreUI.Instance.equippedColor;
            text_gunAtkValue.DOColor(StoreUI.Instance.equippedColor, 0f);
            text_gunLv.GetComponent<RectTransform>().localScale = Vector2.one * 1.15f;
            text_gunLv.DOColor(StoreUI.Instance.equippedColor, 0f);
            goIcon[GameDataManager.Instance.i_gun_equiped_index].GetComponent<RectTransform>().DOScale(1, 0.3f).SetDelay(0.1f);
            rtBulletImg.DOScale(1, 0.3f).SetDelay(0.1f);
            rtBulletImg.GetComponent<Image>().DOColor(GameDataManager.Instance.color_normalText, 0.3f).SetDelay(0.1f);
            text_gunAtkValue.DOColor(GameDataManager.Instance.color_normalText, 0.3f).SetDelay(0.1f);
            text_gunLv.GetComponent<RectTransform>().DOScale(1, 0.3f).SetDelay(0.1f);
            text_gunLv.DOColor(GameDataManager.Instance.color_normalText, 0.3f).SetDelay(0.1f);
        }
        else
        {
            Debug.Log("Need Coin");
        }

        // Runs in both branches, re-reading price, level and damage so the labels and button state
        // match the current coin total.
        ButtonUpdate();
    }
}
