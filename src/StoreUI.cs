/*
 * Drives a shop screen: each time the object is enabled it redraws a package button, a nine-slot
 * gun list, three upgrade rows (damage, coin, critical) and a dungeon-entry button from the shared
 * GameDataManager state. The button handlers change that state (jam balance, owned guns, equipped
 * index, upgrade levels, isOutStoreNow), call its save methods and then call StoreRefresh so every
 * row is redrawn from the new values. The shop counts as open only while isOutStoreNow is true;
 * while it is false most controls are dimmed to half alpha or disabled, and tapping a gun opens an
 * info popup instead. Buying a jam-priced gun takes two calls: GetBtnGunBuyOrEquip opens a confirm
 * popup and records buyINDEX, then GetBtnPopupBUY spends the jam for that index. Leaving for the
 * dungeon clears isOutStoreNow, saves it and reloads the "main" scene one second later.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine.SceneManagement;


public class StoreUI : MonoBehaviour
{
    /// <summary>
    /// Set in OnEnable, so it points at the most recently enabled StoreUI and is not cleared when
    /// the object is disabled.
    /// </summary>
    public static StoreUI Instance;

    // - 패키지
    public Button btn_PKG;
    // - 총기
    public Color upgradedColor;
    public Color equippedColor;
    /// <summary>
    /// btn_GUN and the parallel arrays below are indexed by gun slot. GUNStoreBTNSetting loops up
    /// to is_opened_gun.Length and the slot-7 and slot-8 methods index them directly, so each array
    /// needs at least that many elements and at least nine.
    /// </summary>
    public Button[] btn_GUN;
    /// <summary>
    /// Jam price per slot. GUNStoreBTNSetting reads an entry for every slot in its loop, even
    /// though slots 7 and 8 are never bought with jam through the popup.
    /// </summary>
    public int[] i_gunPriceJAM;
    /// <summary>
    /// Every slot's border is turned off at the start of its loop pass and turned back on only for
    /// the equipped index.
    /// </summary>
    public Image[] imgBorderSelected; // 착용시 보더

    public Text[] textGunName;
    public Image[] imgGUN;
    public Image[] imgBulletIcon;
    public Text[] textDamage;
    public Text[] textUpgradedDMG;
    public Image[] imgJAMIcon;
    public Text[] textJAMPrice;
    public Text[] textEquip;

    // 로딩 
    public GameObject goLoading;

    /// <summary>
    /// One backdrop is shared by the gun-buy popup and the closed-shop info popup, so opening one
    /// resets its alpha for the other.
    /// </summary>
    public Image imgFade;

    // - 팝업
    public RectTransform rtPopupBuyGun;
    /// <summary>
    /// One object per slot. GetBtnGUNBUYpopup hides all of them and then shows only the chosen
    /// slot.
    /// </summary>
    public GameObject[] go_pu_ImgGUN;
    public Text text_atkValue;
    public Text text_pu_jamPrice;
    public GameObject go_pu_BtnJAM;
    public GameObject go_pu_BTNInapp;
    public GameObject go_pu_BTNFloor;
    public Text text_pu_btnFloor;

    public RectTransform rtOutInfo;
    /// <summary>
    /// Written by GetBtnGUNBUYpopup and read by GetBtnPopupBUY, so the popup must have been opened
    /// before the buy handler runs.
    /// </summary>
    private int buyINDEX;

    // - 위력 강화
    // - 업그레이드
    public Button btn_DMGUpgrade;
    public Button btn_coinUpgrade;
    public Button btn_criticalUpgrade;
    // 아이콘
    public Image img_icon_DMG;
    public Image img_icon_coin;
    public Image img_icon_critical;
    // 레벨 텍스트
    public Text text_DMGLevel;
    public Text text_coinLevel;
    public Text text_criticalLevel;
    // 강화 텍스트
    public Text text_DMGInfo;
    public Text text_coinInfo;
    public Text text_criticalInfo;
    // 가격 제잼
    public Image img_icon_jam_DMG;
    public Image img_icon_jam_coin;
    public Image img_icon_jam_critical;
    //가격 Text
    public Text text_price_DMG;
    public Text text_price_coin;
    public Text text_price_critical;
// - 외부인 아이템
    public Button btn_DungeonIn;

    /// <summary>
    /// Redrawing on every enable makes the screen reflect jam, levels or shop state that changed
    /// while it was hidden.
    /// </summary>
    private void OnEnable()
    {
        Instance = this;
        StoreRefresh();
    }
    
    /// <summary>
    /// Each step only reads GameDataManager and sets UI state, so the order does not matter. Every
    /// handler below ends by calling this, apart from the early-return paths.
    /// </summary>
    public void StoreRefresh()
    {
        PKGBtnSoldOutCheck();
        GUNStoreBTNSetting();
        DMGUpgradeSetting();
        CoinUpgradeSetting();
        CriticalUpgradeSetting();
        OutsideCheck();
    }


    // 패키지

    public void GetBtnPackage()
    {
        // Sets the no-ads flag and saves it, adds 200000 jam, then saves the jam. The refresh at
        // the end disables this button through PKGBtnSoldOutCheck and re-enables any gun or
        // upgrade that has become affordable.
        AdsMode.Instance.isNoadsMode = true;
        AdsMode.Instance.DataSaveAdsMode();

        GameDataManager.Instance.i_jam += 200000;

        // 보상 제잼 인 연출
        InGameUIManager.Instance.JamAnimation();

        GameDataManager.Instance.DataSaveCoinJam();

        StoreRefresh();
    }

    private void PKGBtnSoldOutCheck()
    {
        // Once the no-ads flag is set, this button stays disabled on every later refresh, so it
        // can be used a single time per saved flag.
        if (AdsMode.Instance.isNoadsMode)
        {
            btn_PKG.interactable = false;
        }
        else
        {
            btn_PKG.interactable = true;
        }
    }

    // 제잼 구매
    public void GetBtnJAM1()
    {
        // GetBtnJAM1, 2 and 3 follow the same steps and differ only in the amount added: 200000,
        // 4000000 or 10000000. Each one saves the balance and refreshes so that price checks use
        // the new total.
        GameDataManager.Instance.i_jam += 200000;

        InGameUIManager.Instance.JamAnimation();

        GameDataManager.Instance.DataSaveCoinJam();

        StoreRefresh();
    }
    public void GetBtnJAM2()
    {
        GameDataManager.Instance.i_jam += 4000000;

        InGameUIManager.Instance.JamAnimation();

        GameDataManager.Instance.DataSaveCoinJam();

        StoreRefresh();
    }
    public void GetBtnJAM3()
    {
        GameDataManager.Instance.i_jam += 10000000;

        InGameUIManager.Instance.JamAnimation();

        GameDataManager.Instance.DataSaveCoinJam();

        StoreRefresh();
    }

    // 기존 총기들
    private void GUNStoreBTNSetting()
    {
        // Half-alpha white, used for every dimmed element in this method.
        Color color1 = new Color(1, 1, 1, 0.5f); // 투명도 반

        for (int i = 0; i < GameDataManager.Instance.is_opened_gun.Length; i++)
        {
            // 데미지 강화 - ON
            if (GameDataManager.Instance.i_OutStoreDMGLevel >= 1)
            {
                textUpgradedDMG[i].gameObject.SetActive(true);

                // Per-slot base for the bonus shown next to each gun. Slots past 8 keep 0 and show
                // "+0.0".
                float upgradeDMG = 0;
                if (i == 0) { upgradeDMG = 2f; }
                if (i == 1) { upgradeDMG = 40f; }
                if (i == 2) { upgradeDMG = 100f; }
                if (i == 3) { upgradeDMG = 200f; }
                if (i == 4) { upgradeDMG = 500f; }
                if (i == 5) { upgradeDMG = 1000f; }
                if (i == 6) { upgradeDMG = 2000f; }
                if (i == 7) { upgradeDMG = 2000f; }   // 인앱 총기
                if (i == 8) { upgradeDMG = 10000f; }   // 지하 층계
                // 강화후 증가량 계산
                float upgradeValue = (GameDataManager.Instance.i_OutStoreDMGLevel + 1) * 0.05f;
                // The factor is (level+1)×0.05. For example, at level 1 slot 2 shows 100×0.1 =
                // "+10.0", and at level 3 slot 6 shows 2000×0.2 = "+400.0". The "N1" format gives
                // one decimal place plus culture-dependent group separators.
                upgradeDMG *= upgradeValue;

                textUpgradedDMG[i].text = "+" + upgradeDMG.ToString("N1");
            }
            // 데미지 강화 - OFF
            else
            {
                textUpgradedDMG[i].gameObject.SetActive(false);
            }

            // These two values are reset for every slot on each pass, and the branches below
            // switch them back where needed.
            imgBorderSelected[i].gameObject.SetActive(false);
            btn_GUN[i].interactable = true;

            #region 가게 : OFF
            // 가게 오픈 아닐때 셋팅
            if (!GameDataManager.Instance.isOutStoreNow)
            {
                // In a closed shop every slot's button is disabled here. InappGunSetting and
                // FloorGunSetting run after the loop and override this for slots 7 and 8.
                btn_GUN[i].interactable = false;

                textGunName[i].color = color1;
                imgGUN[i].color = color1;
                imgBulletIcon[i].color = color1;
                textDamage[i].color = color1;
                Color color = upgradedColor;
                color.a = 0.5f;
                textUpgradedDMG[i].color = color;

                // 구매 했을때
                if (GameDataManager.Instance.is_opened_gun[i])
                {
                    // An owned gun in a closed shop shows "Equip" at half alpha, with no price.
                    textEquip[i].gameObject.SetActive(true);
                    textEquip[i].text = "Equip";
                    textEquip[i].color = color1;// 투명도 반

                    imgJAMIcon[i].gameObject.SetActive(false);
                    textJAMPrice[i].gameObject.SetActive(false);
                }
                // 구매 안했을때
                else
                {
                    textEquip[i].gameObject.SetActive(false);

                    imgJAMIcon[i].gameObject.SetActive(true);
                    imgJAMIcon[i].color = color1;// 투명도 반

                    textJAMPrice[i].gameObject.SetActive(true);
                    textJAMPrice[i].text = BigInt.Tostringbig(i_gunPriceJAM[i]);//ex)1234-> 1.23Q
                    textJAMPrice[i].color = color1;// 투명도 반
                }

                // 착용 했을때
                if (GameDataManager.Instance.i_gun_equiped_index == i)
                {
                    // The equipped gun is drawn at full white even while the shop is closed, but
                    // its upgrade-bonus text stays at half alpha from above.
                    textGunName[i].color = Color.white;
                    imgGUN[i].color = Color.white;
                    imgBulletIcon[i].color = Color.white;
                    textDamage[i].color = Color.white;

                    imgBorderSelected[i].gameObject.SetActive(true);

                    textEquip[i].text = "Equipped";
                    textEquip[i].color = equippedColor;
                }
            }
            #endregion

            #region 가게 : ON
            //  가게 오픈 일때 셋팅
            else
            {
                // 가게 안에서 구매 가능한 상태
                if (GameDataManager.Instance.is_opened_gun[i])//구매 햇으면
                {
                    // Owned gun in an open shop: the whole slot is drawn at full colour and the
                    // label replaces the price.
                    textGunName[i].color = Color.white;
                    imgGUN[i].color = Color.white;
                    imgBulletIcon[i].color = Color.white;
                    textDamage[i].color = Color.white;
                    textUpgradedDMG[i].color = upgradedColor;

                    imgJAMIcon[i].gameObject.SetActive(false);
                    textJAMPrice[i].gameObject.SetActive(false);

                    textEquip[i].gameObject.SetActive(true);
                    textEquip[i].color = Color.white;

                    // 착용 했을때
                    if (GameDataManager.Instance.i_gun_equiped_index == i)
                    {
                        imgBorderSelected[i].gameObject.SetActive(true);

                        textEquip[i].text = "Equipped";
                        textEquip[i].color = equippedColor;

                    }
                    // 구매보유o && 착용X
                    else
                    {
                        textEquip[i].text = "Equip";
                        textEquip[i].color = Color.white;
                    }
                }
                else
                {
                    // 구매 안했을때
                    textGunName[i].color = color1;
                    imgGUN[i].color = color1;
                    imgBulletIcon[i].color = color1;
                    textDamage[i].color = color1;

                    Color color = upgradedColor;
                    color.a = 0.5f; // 반투명
                    textUpgradedDMG[i].color = color;

                    imgJAMIcon[i].gameObject.SetActive(true);
                    imgJAMIcon[i].color = color1;

                    textJAMPrice[i].gameObject.SetActive(true);
                    textJAMPrice[i].text = BigInt.Tostringbig(i_gunPriceJAM[i]);//ex)1234-> 1.23Q
                    textJAMPrice[i].color = color1;

                    textEquip[i].gameObject.SetActive(false);

                    // An unowned gun keeps the interactable state set earlier only when the
                    // balance covers its price. For example, with price 5000 a balance of 4999
                    // disables the button, while 5000 leaves it enabled and turns the price white.
                    if (GameDataManager.Instance.i_jam >= i_gunPriceJAM[i])
                    {
                        // 구매 안했고, 제잼이 충분할때
                        imgJAMIcon[i].color = Color.white;
                        textJAMPrice[i].color = Color.white;
                    }
                    else
                    {
                        btn_GUN[i].interactable = false;
                    }
                }
            }
            #endregion
        }

        // These run after the loop so that their settings for slots 7 and 8 replace whatever the
        // generic loop drew there, including the jam price.
        InappGunSetting();
        FloorGunSetting();
    }

    //인앱 구매 건
    private void InappGunSetting()
    {
        // 外側ストアの販促処理
        imgJAMIcon[7].gameObject.SetActive(false);
        // Slot 7 never shows a jam price. Its label text carries the state instead: "Equipped",
        // "Equip" or the price string.
        textJAMPrice[7].gameObject.SetActive(false);
        textEquip[7].gameObject.SetActive(true);

        // 外側ストアが開いている場合
        if (GameDataManager.Instance.isOutStoreNow)
        {
            //ボタンのみアクティブ
            btn_GUN[7].interactable = true;
            // In an open shop, slot 7 is drawn at full white whether or not it is owned. Only the
            // border and the label differ between equipped, owned and unowned.
            if (GameDataManager.Instance.is_opened_gun[7])
            {
                //装備中の場合
                if (GameDataManager.Instance.i_gun_equiped_index == 7)
                {
                    textGunName[7].color = Color.white;
                    imgGUN[7].color = Color.white;
                    imgBulletIcon[7].color = Color.white;
                    textDamage[7].color = Color.white;

                    imgBorderSelected[7].gameObject.SetActive(true);

                    textEquip[7].text = "Equipped";
                    textEquip[7].color = equippedColor;
                }
                //装備してない場合
                else
                {
                    textGunName[7].color = Color.white;
                    imgGUN[7].color = Color.white;
                    imgBulletIcon[7].color = Color.white;
                    textDamage[7].color = Color.white;

                    imgBorderSelected[7].gameObject.SetActive(false);

                    textEquip[7].text = "Equip";
                    textEquip[7].color = Color.white;
                }
            }
            //未購入の場合
            else
            {
                Debug.Log("아웃스토어 - 구매 안함.");
                textGunName[7].color = Color.white;
                imgGUN[7].color = Color.white;
                imgBulletIcon[7].color = Color.white;
                textDamage[7].color = Color.white;

                imgBorderSelected[7].gameObject.SetActive(false);

                // An unowned slot 7 shows a currency price instead of a jam amount.
                textEquip[7].text = "$2.99";
                textEquip[7].color = Color.white;
            }
        }
        // ここは、ダンジョン進行時の販促ツール(水色の部分)
        else
        {
            // Unlike the jam-priced slots, slot 7 stays interactable in a closed shop. Its art is
            // dimmed, but its price label stays full white.
            btn_GUN[7].interactable = true;
            Color color1 = new Color(1, 1, 1, 0.5f);

            textGunName[7].color = color1;
            imgGUN[7].color = color1;
            imgBulletIcon[7].color = color1;
            textDamage[7].color = color1;

            imgBorderSelected[7].gameObject.SetActive(false);

            textEquip[7].text = "$2.99";
            textEquip[7].color = Color.white;
        }
    }

    /// <summary>
    /// Fades the shared backdrop from alpha 0 to 0.8 and scales the info panel from 0 to 1, both
    /// over 0.3 s.
    /// </summary>
    private void OutStoreInfoPopupOpen()
    {
        imgFade.gameObject.SetActive(true);
        imgFade.color = new Color(0, 0, 0, 0);
        imgFade.DOFade(0.8f, 0.3f);

        rtOutInfo.gameObject.SetActive(true);
        rtOutInfo.localScale = Vector2.zero;
        rtOutInfo.DOScale(1f, 0.3f);
    }
    /// <summary>
    /// The backdrop and panel are deactivated only in the tween completion callbacks, so both stay
    /// active for the 0.3 s of the close animation.
    /// </summary>
    public void OutStorInfoPopupClose()
    {
        imgFade.DOFade(0, 0.3f).OnComplete(() =>
        {
            imgFade.gameObject.SetActive(false);
        });

        rtOutInfo.DOScale(0f, 0.3f).OnComplete(() =>
        {
            rtOutInfo.gameObject.SetActive(false);
        });
    }

    /// <summary>
    /// Slot 8 is unlocked by floor progress, not by jam. In an open shop it is always clickable; in
    /// a closed shop it is disabled and even its label is dimmed.
    /// </summary>
    private void FloorGunSetting()
    {
        imgJAMIcon[8].gameObject.SetActive(false);
        textJAMPrice[8].gameObject.SetActive(false);
        textEquip[8].gameObject.SetActive(true);
        // 外側ストアが開いている場合
        if (GameDataManager.Instance.isOutStoreNow)
        {
            btn_GUN[8].interactable = true;
            if (GameDataManager.Instance.is_opened_gun[8])
            {
                //装備中の場合
                if (GameDataManager.Instance.i_gun_equiped_index == 8)
                {
                    textGunName[8].color = Color.white;
                    imgGUN[8].color = Color.white;
                    imgBulletIcon[8].color = Color.white;
                    textDamage[8].color = Color.white;

                    imgBorderSelected[8].gameObject.SetActive(true);

                    textEquip[8].text = "Equipped";
                    textEquip[8].color = equippedColor;
                }
                //装備してない場合
                else
                {
                    textGunName[8].color = Color.white;
                    imgGUN[8].color = Color.white;
                    imgBulletIcon[8].color = Color.white;
                    textDamage[8].color = Color.white;

                    imgBorderSelected[8].gameObject.SetActive(false);

                    textEquip[8].text = "Equip";
                    textEquip[8].color = Color.white;
                }
            }
            //未購入の場合
            else
            {
                Debug.Log("아웃스토어 - 구매 안함.");
                textGunName[8].color = Color.white;
                imgGUN[8].color = Color.white;
                imgBulletIcon[8].color = Color.white;
                textDamage[8].color = Color.white;

                imgBorderSelected[8].gameObject.SetActive(false);

                // An unowned slot 8 shows its floor requirement as the label. The real check
                // against i_maxFloor happens in the popup.
                textEquip[8].text = "Need 100F";
                textEquip[8].color = Color.white;
            }
        }
        // ここは、ダンジョン進行時の販促ツール(水色の部分)
        else
        {
            btn_GUN[8].interactable = false;
            Color color1 = new Color(1, 1, 1, 0.5f);

            textGunName[8].color = color1;
            imgGUN[8].color = color1;
            imgBulletIcon[8].color = color1;
            textDamage[8].color = color1;

            imgBorderSelected[8].gameObject.SetActive(false);

            textEquip[8].text = "Need 100F";
            textEquip[8].color = color1;
        }
    }

    // Popup CONTROLL
    private void GetBtnGUNBUYpopup(int num)
    {
        // The backdrop gets a zero-duration tween to alpha 0 before it is activated, and then
        // fades to 0.7 over 0.3 s.
        imgFade.DOFade(0, 0);
        imgFade.gameObject.SetActive(true);
        imgFade.DOFade(0.7f, 0.3f);


        rtPopupBuyGun.gameObject.SetActive(true);
        rtPopupBuyGun.localScale = Vector2.zero;
        rtPopupBuyGun.DOScale(1f, 0.5f);

        for (int i = 0; i < go_pu_ImgGUN.Length; i++)
        {
            go_pu_ImgGUN[i].SetActive(false);
        }

        Debug.Log("INT NUM = " + num);
        // num must be a valid index into go_pu_ImgGUN. Otherwise this throws after every image has
        // already been hidden.
        go_pu_ImgGUN[num].SetActive(true);

        // Attack value shown in the popup. It is a separate table from the bonus bases in
        // GUNStoreBTNSetting, and any index above 8 shows 0.
        int intATK = 0;
        if (num == 0) { intATK = 20; }
        if (num == 1) { intATK = 400; }
        if (num == 2) { intATK = 1000; }
        if (num == 3) { intATK = 1500; }
        if (num == 4) { intATK = 3000; }
        if (num == 5) { intATK = 5000; }
        if (num == 6) { intATK = 10000; }
        if (num == 7) { intATK = 10000; }   // 인앱 총기
        if (num == 8) { intATK = 100000; }   // 지하 층계

        text_atkValue.text = intATK.ToString();

        //제잼구매 ON//

        //재잼으로 뽀갈 수 있는곳
        if (num < 7)
        {
            // Slots 0–6 show the jam button with that slot's price. Slot 7 shows the in-app button
            // and slot 8 shows the floor button; exactly one of the three is active.
            go_pu_BtnJAM.SetActive(true);
            go_pu_BTNInapp.SetActive(false);
            go_pu_BTNFloor.SetActive(false);
            text_pu_jamPrice.text = BigInt.Tostringbig(i_gunPriceJAM[num]);
        }
        //인앱해서 획득
        else if (num == 7)
        {
            go_pu_BtnJAM.SetActive(false);
            go_pu_BTNInapp.SetActive(true);
            go_pu_BTNFloor.SetActive(false);
        }
        //지하층계 보상
        else if (num == 8)
        {
            go_pu_BtnJAM.SetActive(false);
            go_pu_BTNInapp.SetActive(false);
            go_pu_BTNFloor.SetActive(true);

            // The floor button is enabled only at i_maxFloor 100 or higher. For example, 99 gives
            // a disabled "Clear 100F", while 100 gives "Unlock!".
            if (GameDataManager.Instance.i_maxFloor < 100)
            {
                go_pu_BTNFloor.GetComponent<Button>().interactable = false;
                text_pu_btnFloor.text = "Clear 100F";
            }
            else
            {
                go_pu_BTNFloor.GetComponent<Button>().interactable = true;
                text_pu_btnFloor.text = "Unlock!";
            }
        }


        // Recorded last; GetBtnPopupBUY charges for and grants this slot.
        buyINDEX = num;
    }

    /// <summary>
    /// Checks the floor condition again before granting. At 100 or above it marks slot 8 owned,
    /// equips it, saves and closes the popup. Below 100 it only refreshes and leaves the popup
    /// open.
    /// </summary>
    public void GetBtnFloorGunUnlcok()
    {
        if (GameDataManager.Instance.i_maxFloor >= 100)
        {
            GameDataManager.Instance.is_opened_gun[8] = true;
            GameDataManager.Instance.i_gun_equiped_index = 8;
            GameDataManager.Instance.DataSaveOutstore();

            GUNStoreBTNSetting();
            PopupClose();
        }
        StoreRefresh();
    }

    public void PopupClose()
    {
        // The backdrop disappears at once with no fade, while the popup shrinks over 0.3 s and is
        // deactivated when that finishes.
        imgFade.gameObject.SetActive(false);

        rtPopupBuyGun.DOScale(0f, 0.3f).OnComplete(() =>
        {
            rtPopupBuyGun.gameObject.SetActive(false);
        });
    }

    /// <summary>
    /// Charges i_gunPriceJAM[buyINDEX] and grants that slot. The balance check is done in
    /// GetBtnGunBuyOrEquip before the popup opens, not here. Jam is saved first with
    /// DataSaveCoinJam, then ownership and the equipped slot are saved with DataSaveOutstore.
    /// </summary>
    public void GetBtnPopupBUY()
    {
        GameDataManager.Instance.i_jam -= i_gunPriceJAM[buyINDEX];

        InGameUIManager.Instance.JamUpdatedCuzUsed();

        GameDataManager.Instance.DataSaveCoinJam();

        GameDataManager.Instance.is_opened_gun[buyINDEX] = true;
        GameDataManager.Instance.i_gun_equiped_index = buyINDEX;

        GameDataManager.Instance.DataSaveOutstore();

        GUNStoreBTNSetting();

        // 파이어베이스 로그 전송
        string logString = "BUY_GUN_Index_" + buyINDEX;
        // The event name includes the slot, for example "BUY_GUN_Index_3" for buyINDEX 3. The log
        // is sent only when a FirebaseService instance exists, so the purchase still completes
        // without one.
        if (FirebaseService.Instance != null)
        {
            FirebaseService.Instance.SendFirebaseLog(logString);
        }

        // Closing the popup before the refresh lets the refresh redraw the upgrade rows against
        // the reduced balance.
        PopupClose();
        StoreRefresh();
    }



    //가게 오픈 001

    public void GetBtnGunBuyOrEquip(int index)
    {
        // 가게 문 닫혀 있으면 안내 팝업
        if (GameDataManager.Instance.isOutStoreNow == false)
        {
            // In a closed shop a tap only opens the info popup; nothing is bought, equipped or
            // refreshed.
            OutStoreInfoPopupOpen();
            return;
        }


        // 구매 한 총기
        if (GameDataManager.Instance.is_opened_gun[index] == true)
        {
            // ガンで既に装備中の場合, return文で遷移終了
            if (GameDataManager.Instance.i_gun_equiped_index == index)
            {
                // Tapping the gun that is already equipped does nothing, not even a refresh.
                return;
            }

            // Switching to an owned gun saves the new equipped index and redraws only the gun
            // list, because the early return skips StoreRefresh.
            GameDataManager.Instance.i_gun_equiped_index = index;
            GameDataManager.Instance.DataSaveOutstore();

            GUNStoreBTNSetting();
            return;
        }
        //구매 안한 총기
        else
        {
            // Slots 7 and 8 skip the jam check because their popups use the in-app or floor
            // buttons. For slots 0–6, a balance below the price opens no popup and only refreshes.
            if (GameDataManager.Instance.i_jam >= i_gunPriceJAM[index] || index >= 7)
            {
                GetBtnGUNBUYpopup(index);
            }
        }
        // Reached only for an unowned gun, whether or not its popup was opened.
        StoreRefresh();
    }

    /// <summary>
    /// Equips slot 7 if it is owned, returning early if it is already equipped. Otherwise it marks
    /// slot 7 owned, equips it, saves and closes the popup, with no jam cost. It does not read
    /// isOutStoreNow.
    /// </summary>
    public void GetBtnInappGun()
    {
        // 구매 한 총기
        if (GameDataManager.Instance.is_opened_gun[7] == true)
        {
            // ガンで既に装備中の場合, return文で遷移終了
            if (GameDataManager.Instance.i_gun_equiped_index == 7)
            {
                return;
            }

            GameDataManager.Instance.i_gun_equiped_index = 7;
            GameDataManager.Instance.DataSaveOutstore();

            GUNStoreBTNSetting();
            return;
        }
        //구매 안한 총기
        else
        {
            GameDataManager.Instance.is_opened_gun[7] = true;
            GameDataManager.Instance.i_gun_equiped_index = 7;
            GameDataManager.Instance.DataSaveOutstore();

            GUNStoreBTNSetting();

            PopupClose();
        }

        StoreRefresh();
    }

    //강화 001
    private void DMGUpgradeSetting()
    {
        // Sets the damage row's price, level, percent text and interactable state from the current
        // level, the jam balance and whether the shop is open.
        Color color1 = new Color(1, 1, 1, 0.5f); // 투명도 반

        // 데미지 강화
        int dmgUpgradePrice = GameDataManager.Instance.i_OutStoreDMGLevel * GameDataManager.Instance.i_OutStoreDMGLevel * 500;
        // The price is level²×500, except that level 0 costs 100. For example: level 0 → 100,
        // level 1 → 500, level 3 → 4500, level 10 → 50000. GetBtnOutStoreDMGUpgrade repeats this
        // formula, so the two must change together.
        if (GameDataManager.Instance.i_OutStoreDMGLevel == 0) // 레벨0 강화 필요량 
        {
            dmgUpgradePrice = 100;
        }

        text_DMGLevel.text = "Lv." + GameDataManager.Instance.i_OutStoreDMGLevel;
        text_price_DMG.text = BigInt.Tostringbig(dmgUpgradePrice);//ex)1234-> 1.23Q
        // Shows the bonus for the current level as (level+1)×5 percent: level 0 shows 5%, level 3
        // shows 20%. This matches the 0.05 factor used for the gun list bonus.
        int damageMultiPer = (GameDataManager.Instance.i_OutStoreDMGLevel + 1) * 5;
        text_DMGInfo.text = "Damage +" + damageMultiPer + "%";


        // 강화 했을때
        if (GameDataManager.Instance.i_OutStoreDMGLevel >= 1)
        {
            // 제잼 충분
            if (GameDataManager.Instance.i_jam >= dmgUpgradePrice)
            {
                // On levels 1 and up, the icon, level and info texts are only ever set to white,
                // never dimmed. A shortage of jam or a closed shop dims just the jam icon and the
                // price.
                btn_DMGUpgrade.interactable = true;

                img_icon_DMG.color = Color.white;
                text_DMGLevel.color = Color.white;
                text_DMGInfo.color = Color.white;
                img_icon_jam_DMG.color = Color.white;
                text_price_DMG.color = Color.white;
            }
            // 제잼 부족
            else
            {
                btn_DMGUpgrade.interactable = false;

                img_icon_jam_DMG.color = color1;
                text_price_DMG.color = color1;
            }


            // 가게 오픈 안 했으면
            if (!GameDataManager.Instance.isOutStoreNow)
            {
                // This check runs after the balance check, so a closed shop disables the button
                // even when the balance is enough. The net result is that the button is enabled
                // only when the shop is open and the price is covered.
                btn_DMGUpgrade.interactable = false;

                img_icon_jam_DMG.color = color1;
                text_price_DMG.color = color1;
            }
            //가게 오픈 했으면
            else
            {
                // 제잼 충분
                if (GameDataManager.Instance.i_jam >= dmgUpgradePrice)
                {
                    btn_DMGUpgrade.interactable = true;

                    img_icon_DMG.color = Color.white;
                    text_DMGLevel.color = Color.white;
                    text_DMGInfo.color = Color.white;
                    img_icon_jam_DMG.color = Color.white;
                    text_price_DMG.color = Color.white;
                }
                // 제잼 부족
                else
                {
                    btn_DMGUpgrade.interactable = false;

                    img_icon_jam_DMG.color = color1;
                    text_price_DMG.color = color1;
                }
            }
        }
        // 강화 미실시
        else
        {
            // 제잼 충분
            if (GameDataManager.Instance.i_jam >= dmgUpgradePrice)
            {
                // At level 0 the whole row is white and enabled only when the price is covered and
                // the shop is open. In any other case every element of the row is dimmed.
                btn_DMGUpgrade.interactable = true;

                img_icon_DMG.color = Color.white;
                text_DMGLevel.color = Color.white;
                text_DMGInfo.color = Color.white;
                img_icon_jam_DMG.color = Color.white;
                text_price_DMG.color = Color.white;


                // 가게 오픈 안 했으면
                if (!GameDataManager.Instance.isOutStoreNow)
                {
                    btn_DMGUpgrade.interactable = false;

                    img_icon_DMG.color = color1;
                    text_DMGLevel.color = color1;
                    text_DMGInfo.color = color1;
                    img_icon_jam_DMG.color = color1;
                    text_price_DMG.color = color1;
                }

            }
            // 제잼 부족
            else
            {
                btn_DMGUpgrade.interactable = false;

                img_icon_DMG.color = color1;
                text_DMGLevel.color = color1;
                text_DMGInfo.color = color1;
                img_icon_jam_DMG.color = color1;
                text_price_DMG.color = color1;
            }
        }
    }

    private void CoinUpgradeSetting()
    {
        // 코인 강화
        int coinUpgradePrice = GameDataManager.Instance.i_OutStoreCoinLevel * GameDataManager.Instance.i_OutStoreCoinLevel * 500;
        // Same price rule as the damage row: level²×500, with 100 at level 0.
        // GetBtnOutStoreCoinUpgrade repeats it.
        if (GameDataManager.Instance.i_OutStoreCoinLevel == 0) //  레벨 0 강화 필요량
        {
            coinUpgradePrice = 100;
        }

        text_coinLevel.text = "Lv." + GameDataManager.Instance.i_OutStoreCoinLevel;
        text_price_coin.text = BigInt.Tostringbig(coinUpgradePrice);//ex)1234-> 1.23Q
        Color color1 = new Color(1, 1, 1, 0.5f); // 투명도 반
        // Coin bonus text uses the same (level+1)×5 percent as damage, so level 2 shows "Get Coin
        // +15%".
        int coinMultiPer = (GameDataManager.Instance.i_OutStoreCoinLevel + 1) * 5;
        text_coinInfo.text = "Get Coin +" + coinMultiPer + "%";


        // 강화 실시
        if (GameDataManager.Instance.i_OutStoreCoinLevel >= 1)
        {
            // 제잼 충분
            if (GameDataManager.Instance.i_jam >= coinUpgradePrice)
            {
                // Here the closed-shop check is nested inside the affordable branch, so only an
                // affordable row needs overriding. The button again ends up enabled only when the
                // shop is open and the balance covers the price.
                btn_coinUpgrade.interactable = true;

                img_icon_coin.color = Color.white;
                text_coinLevel.color = Color.white;
                text_coinInfo.color = Color.white;
                img_icon_jam_coin.color = Color.white;
                text_price_coin.color = Color.white;

                // 가게 오픈 안 했으면
                if (!GameDataManager.Instance.isOutStoreNow)
                {
                    btn_coinUpgrade.interactable = false;

                    img_icon_jam_coin.color = color1;
                    text_price_coin.color = color1;
                }
            }
            // 제잼 부족
            else
            {
                btn_coinUpgrade.interactable = false;

                img_icon_jam_coin.color = color1;
                text_price_coin.color = color1;
            }
        }
        // 강화 미실시
        else
        {
            // 제잼 충분
            if (GameDataManager.Instance.i_jam >= coinUpgradePrice)
            {
                btn_coinUpgrade.interactable = true;

                img_icon_coin.color = Color.white;
                text_coinLevel.color = Color.white;
                text_coinInfo.color = Color.white;
                img_icon_jam_coin.color = Color.white;
                text_price_coin.color = Color.white;

                // 가게 오픈 안 했으면
                if (!GameDataManager.Instance.isOutStoreNow)
                {
                    btn_coinUpgrade.interactable = false;

                    img_icon_coin.color = color1;
                    text_coinLevel.color = color1;
                    text_coinInfo.color = color1;
                    img_icon_jam_coin.color = color1;
                    text_price_coin.color = color1;
                }

            }
            // 제잼 부족
            else
            {
                btn_coinUpgrade.interactable = false;

                img_icon_coin.color = color1;
                text_coinLevel.color = color1;
                text_coinInfo.color = color1;
                img_icon_jam_coin.color = color1;
                text_price_coin.color = color1;
            }
        }
    }

    private void CriticalUpgradeSetting()
    {
        // 크리티컬 강화
        int criticalUpgradePrice = GameDataManager.Instance.i_OutStoreCriticalLevel * GameDataManager.Instance.i_OutStoreCriticalLevel * 500;
        // Same price rule again: level²×500, with 100 at level 0. GetBtnOutStoreCriticalUpgrade
        // repeats it.
        if (GameDataManager.Instance.i_OutStoreCriticalLevel == 0) //  레벨 0 강화 필요량
        {
            criticalUpgradePrice = 100;
        }

        text_criticalLevel.text = "Lv." + GameDataManager.Instance.i_OutStoreCriticalLevel;
        text_price_critical.text = BigInt.Tostringbig(criticalUpgradePrice);//ex)1234-> 1.23Q
        Color color1 = new Color(1, 1, 1, 0.5f); // 투명도 반
        // The critical bonus grows by 100 percent per level: level 0 shows +100%, level 2 shows
        // +300%.
        int criticalMultiPer = (GameDataManager.Instance.i_OutStoreCriticalLevel + 1) * 100;
        text_criticalInfo.text = "Critical DMG +" + criticalMultiPer + "%";

        // 강화 실시
        if (GameDataManager.Instance.i_OutStoreCriticalLevel >= 1)
        {
            // 제잼 충분
            if (GameDataManager.Instance.i_jam >= criticalUpgradePrice)
            {
                btn_criticalUpgrade.interactable = true;

                img_icon_critical.color = Color.white;
                text_criticalLevel.color = Color.white;
                text_criticalInfo.color = Color.white;
                img_icon_jam_critical.color = Color.white;
                text_price_critical.color = Color.white;

                // 가게 오픈 안 했으면
                if (!GameDataManager.Instance.isOutStoreNow)
                {
                    btn_criticalUpgrade.interactable = false;

                    img_icon_jam_critical.color = color1;
                    text_price_critical.color = color1;
                }
            }
            // 제잼 부족
            else
            {
                btn_criticalUpgrade.interactable = false;

                img_icon_jam_critical.color = color1;
                text_price_critical.color = color1;
            }
        }
        // 강화 미실시
        else
        {
            // 제잼 충분
            if (GameDataManager.Instance.i_jam >= criticalUpgradePrice)
            {
                btn_criticalUpgrade.interactable = true;

                img_icon_critical.color = Color.white;
                text_criticalLevel.color = Color.white;
                text_criticalInfo.color = Color.white;
                img_icon_jam_critical.color = Color.white;
                text_price_critical.color = Color.white;

                // 가게 오픈 안 했으면
                if (!GameDataManager.Instance.isOutStoreNow)
                {
                    btn_criticalUpgrade.interactable = false;

                    img_icon_critical.color = color1;
                    text_criticalLevel.color = color1;
                    text_criticalInfo.color = color1;
                    img_icon_jam_critical.color = color1;
                    text_price_critical.color = color1;
                }
            }
            // 제잼 부족
            else
            {
                btn_criticalUpgrade.interactable = false;

                img_icon_critical.color = color1;
                text_criticalLevel.color = color1;
                text_criticalInfo.color = color1;
                img_icon_jam_critical.color = color1;
                text_price_critical.color = color1;
            }
        }
    }



    public void GetBtnOutStoreDMGUpgrade()
    {
        // Recomputes the same price as DMGUpgradeSetting and checks the balance itself. The
        // shop-open rule is applied only through the button's interactable flag.
        int dmgUpgradePrice = GameDataManager.Instance.i_OutStoreDMGLevel * GameDataManager.Instance.i_OutStoreDMGLevel * 500;
        if (GameDataManager.Instance.i_OutStoreDMGLevel == 0)
        {
            dmgUpgradePrice = 100;
        }

        // 제잼 구입 가능
        if (GameDataManager.Instance.i_jam >= dmgUpgradePrice)
        {
            // The price is taken before the level is raised, so the next price uses the new level.
            // For example, at level 2 with 5000 jam: pay 2000, leaving 3000 at level 3, and the
            // next price is 4500. Jam and level are saved by separate calls.
            GameDataManager.Instance.i_jam -= dmgUpgradePrice;

            GameDataManager.Instance.DataSaveCoinJam();

            InGameUIManager.Instance.JamUpdatedCuzUsed();

            GameDataManager.Instance.i_OutStoreDMGLevel++;

            GameDataManager.Instance.DataSaveOutstore();
        }

        StoreRefresh();
    }
    /// <summary>
    /// Same steps as the damage upgrade, applied to the coin level and its price.
    /// </summary>
    public void GetBtnOutStoreCoinUpgrade()
    {
        int coinUpgradePrice = GameDataManager.Instance.i_OutStoreCoinLevel * GameDataManager.Instance.i_OutStoreCoinLevel * 500;
        if (GameDataManager.Instance.i_OutStoreCoinLevel == 0)
        {
            coinUpgradePrice = 100;
        }

        // 제잼 구입 가능
        if (GameDataManager.Instance.i_jam >= coinUpgradePrice)
        {
            GameDataManager.Instance.i_jam -= coinUpgradePrice;

            GameDataManager.Instance.DataSaveCoinJam();

            InGameUIManager.Instance.JamUpdatedCuzUsed();

            GameDataManager.Instance.i_OutStoreCoinLevel++;

            GameDataManager.Instance.DataSaveOutstore();
        }

        StoreRefresh();
    }
    /// <summary>
    /// Same steps as the damage upgrade, applied to the critical level and its price.
    /// </summary>
    public void GetBtnOutStoreCriticalUpgrade()
    {
        int criticalUpgradePrice = GameDataManager.Instance.i_OutStoreCriticalLevel * GameDataManager.Instance.i_OutStoreCriticalLevel * 500;
        if (GameDataManager.Instance.i_OutStoreCriticalLevel == 0)
        {
            criticalUpgradePrice = 100;
        }

        // 제잼 구입 가능
        if (GameDataManager.Instance.i_jam >= criticalUpgradePrice)
        {
            GameDataManager.Instance.i_jam -= criticalUpgradePrice;

            GameDataManager.Instance.DataSaveCoinJam();

            InGameUIManager.Instance.JamUpdatedCuzUsed();

            GameDataManager.Instance.i_OutStoreCriticalLevel++;

            GameDataManager.Instance.DataSaveOutstore();
        }

        StoreRefresh();
    }


    /// <summary>
    /// The dungeon-entry button exists only while the shop is open.
    /// </summary>
    private void OutsideCheck()
    {
        if (GameDataManager.Instance.isOutStoreNow)
        {
            btn_DungeonIn.gameObject.SetActive(true);
        }
        else
        {
            btn_DungeonIn.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Shows the loading overlay, closes the shop and saves that state, then reloads after one
    /// second. Invoke finds SceneReload by its string name, so renaming that method would stop the
    /// reload without a compile error.
    /// </summary>
    public void GetBtnDungeonIn()
    {
        goLoading.SetActive(true);

        GameDataManager.Instance.isOutStoreNow = false;
        GameDataManager.Instance.DataSaveOutstore();

        Invoke("SceneReload", 1f);
    }
    /// <summary>
    /// Loads the scene by the name "main", which must be present in the build for the reload to
    /// work.
    /// </summary>
    public void SceneReload()
    {
        SceneManager.LoadScene("main");
    }
}
