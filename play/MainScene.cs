/*
 * Builds the two scenes that Host registers. BuildServices makes four bare service roots for the
 * first scene, and Build makes scene main's tree. Each manager is made through Script, whose Fill
 * gives every empty plain UI field a child object; Build then adds arrays with Many, moves popup
 * parts under their popups with Move, hides popups with Hide and wires listeners with OnClick or
 * Button. Most managers are created inactive, and SuperManager, created last, is handed them.
 */
using System.Linq;
using EZObjectPools;
using UnityEngine;
using UnityEngine.UI;
using static SceneParts;

/// <summary>
/// Scene "main" as the Unity editor would hold it: the object tree, the references between the
/// scripts, the inspector's data and every button's listener. Objects that SuperManager switches on
/// start inactive; SuperManager itself is the last root, so its OnEnable starts the game.
/// </summary>
public static class MainScene
{
    /// <summary>
    /// The three boss tables and the five colors given to BossManager below share one index, boss 0
    /// to 4, so each needs five entries; the boss objects and the boss slots are both counted from
    /// BossNames. For example, index 1 is Orc Chief with 2000 HP and a 300 gem reward.
    /// </summary>
    public static readonly string[] BossNames = { "Slime King", "Orc Chief", "Bone Dragon", "Lich", "Demon Lord" };
    public static readonly int[] BossHP = { 30, 2000, 100000, 5000000, 200000000 };
    public static readonly int[] BossRewardJam = { 100, 300, 1000, 3000, 10000 };
    /// <summary>
    /// Nine entries per gun, one for each of the store's nine buttons and texts made with Many: gun
    /// i's texts show GunNames[i] and GunDamage[i], so index 2 shows STR-7 and 1000. Only
    /// GunPriceJam is handed to a script; the names and damages are just written into texts.
    /// </summary>
    public static readonly int[] GunPriceJam = { 0, 500, 2000, 5000, 10000, 20000, 50000, 0, 0 };
    static readonly string[] GunNames = { "N-17", "KA-46", "STR-7", "TANG", "Loo2", "BTS2", "10GRAM", "Rich's", "Master's" };
    static readonly int[] GunDamage = { 20, 400, 1000, 1500, 3000, 5000, 10000, 10000, 100000 };

    /// <summary>The first scene, before "main": the services that keep themselves across loads.</summary>
    public static void BuildServices()
    {
        // One active root per service component, with no fields set and no children made, unlike
        // the Script-built managers of main.
        Go("FirebaseService").AddComponent<FirebaseService>();
        Go("Firebase").AddComponent<Firebase>();
        Go("GooglePlay").AddComponent<GooglePlay>();
        Go("BigInt").AddComponent<BigInt>();
    }

    public static void Build()
    {
        Go("Main Camera").AddComponent<Camera>().backgroundColor = new Color(0.1f, 0.1f, 0.15f);
        // Kept in a local because every reward button below calls GetBtnRewardVideoUnity with its
        // own index: 0 and 1 for the two ads modes, 2 for coin drop, 3 for floor clear, 4 for boss
        // clear and 5 for leadership.
        var admob = Go("AdmobService").AddComponent<AdmobService>();

        // The coin template is an inactive root; the pool gets it with a size of 30, and
        // SkillCoinDrop later receives this pool.
        var coin = Go("Coin", null, false);
        coin.AddComponent<Image>().color = new Color(1f, 0.85f, 0.2f);
        coin.AddComponent<TimedDisable>().DisableTime = 2f;
        var pool = Go("CoinPool").AddComponent<EZObjectPool>();
        pool.Template = coin;
        pool.PoolSize = 30;

        // Fill leaves array fields null, so the nine-entry gun array is set by hand, along with
        // the two text colors.
        var data = Script<GameDataManager>("GameDataManager", null, false);
        data.is_opened_gun = new bool[9];
        data.color_normalText = Color.white;
        data.color_DMGBoosterText = new Color(1f, 0.6f, 0f);

        // Fill has already made an AudioSource child for each empty AudioSource field, bgmChannel
        // among them, which is why its clip can be set below; effectChannel is a list, so its five
        // channels come from Many.
        var sound = Script<SoundManager>("SoundManager", null, false);
        sound.effectChannel = Many<AudioSource>("effectChannel", sound, 5).ToList();
        // FirstOrDefault leaves the clip null when that resources folder holds no clip.
        sound.bgmChannel.clip = Resources.LoadAll<AudioClip>("Sounds/BGM/").FirstOrDefault();
        sound.bgmChannel.loop = true;

        var ads = Script<AdsMode>("AdsMode", null, false);
        OnClick(ads.btn_doubleMode, () => admob.GetBtnRewardVideoUnity(0));
        OnClick(ads.btn_AutoMode, () => admob.GetBtnRewardVideoUnity(1));

        // Left unfilled; the store buttons call it with MyObserver's product ids, and btn_restore
        // calls Restore directly.
        var iap = Go("IAPService", null, false).AddComponent<IAPService>();

        var pause = Script<Pause>("Pause", null, false);
        Button("btn_pause", pause, pause.GetBtnOption);
        // btn_pause stays directly under Pause, while the four sound toggles that Fill made under
        // Pause move into the popup, so they show and hide with it.
        Move(pause.rtPausePopup, pause.goBtnBGMON, pause.goBtnBGMOFF, pause.goBtnEffectON, pause.goBtnEffectOFF);
        // Each ON and OFF pair calls the same handler, whichever of the two is tapped.
        OnClick(pause.goBtnBGMON, pause.GetBtnBGM);
        OnClick(pause.goBtnBGMOFF, pause.GetBtnBGM);
        OnClick(pause.goBtnEffectON, pause.GetBtnEffect);
        OnClick(pause.goBtnEffectOFF, pause.GetBtnEffect);
        Button("btn_rate", pause.rtPausePopup, pause.GetBtnRate);
        Button("btn_leaderboard", pause.rtPausePopup, pause.GetBtnLeaderBoard);
        Button("btn_close", pause.rtPausePopup, pause.GetBtnClose);

        var gift = Script<DailyGift>("DailyGift", null, false);
        // The four gem texts are made inside the popup; giftJam only sets what each of them
        // displays, index for index.
        gift.text_jamValue = Many<Text>("text_jamValue", gift.rtPopup, 4);
        string[] giftJam = { "100", "500", "1000", "5000" };
        for (int i = 0; i < 4; i++) gift.text_jamValue[i].text = giftJam[i];
        Button("btn_receive", gift.rtPopup, gift.GetBtnReccive);
        Hide(gift.img_fade, gift.rtPopup);

        var boss = Script<BossManager>("BossManager", null, false);
        boss.str_bossName = BossNames;
        boss.i_bossHP = BossHP;
        boss.i_rewardJam = BossRewardJam;
        boss.colorBossBG = new[] { new Color(0.2f, 0.4f, 0.2f), new Color(0.4f, 0.3f, 0.1f), new Color(0.3f, 0.3f, 0.3f), new Color(0.2f, 0.1f, 0.3f), new Color(0.4f, 0.05f, 0.05f) };
        // One active Boss_i child per name under the inactive BossManager, each with only a
        // SpriteRenderer.
        boss.goBoss = BossNames.Select((n, i) => Go("Boss_" + i, boss)).ToArray();
        foreach (var b in boss.goBoss) b.AddComponent<SpriteRenderer>();
        // Seven parts that Fill made under BossManager move into the clear popup, rtBtnAds among
        // them.
        Move(boss.rtPopupClear, boss.txt_pu_bossName, boss.txt_pu_coinValue, boss.txt_pu_jamValue, boss.txt_pu_coinValueAds, boss.txt_pu_jamValueAds, boss.goTxtClear, boss.rtBtnAds);
        boss.goTxtClear.AddComponent<Text>().text = "Clear!";
        OnClick(boss.rtBtnAds, () => admob.GetBtnRewardVideoUnity(4));
        Button("btn_reward", boss.rtPopupClear, boss.GetBtnReward);
        // goBtnGiveUp stays directly under BossManager and opens the give-up popup, which holds
        // the confirm and cancel buttons and starts hidden.
        OnClick(boss.goBtnGiveUp, boss.GetBtnGiveUpPopupOpen);
        Button("btn_giveUpConfirm", boss.rtPopupGiveup, boss.GetBtnGiveup);
        Button("btn_giveUpCancel", boss.rtPopupGiveup, boss.GetBtnGiveUpCancel);
        Hide(boss.rtPopupGiveup);

        var enemy = Script<EnemyManager>("EnemyManager", null, false);
        // 71 objects, Enemy_0 to Enemy_70, each created inactive, each with a sprite and an active
        // Shadow child.
        enemy.goEnemy = Enumerable.Range(0, 71).Select(i => Go("Enemy_" + i, enemy, false)).ToArray();
        foreach (var e in enemy.goEnemy)
        {
            e.AddComponent<SpriteRenderer>();
            Go("Shadow", e).AddComponent<SpriteRenderer>();
        }
        // Seven floor colors: red goes from 0.1 at index 0 to 0.7 at index 6, while blue goes from
        // 0.3 to 0.12.
        enemy.colorEnemyFloor = Enumerable.Range(0, 7).Select(i => new Color(0.1f + 0.1f * i, 0.2f, 0.3f - 0.03f * i)).ToArray();
        enemy.c_hitColor = new Color(1f, 0.4f, 0.4f);
        enemy.img_ui_enemyDot = Many<Image>("img_ui_enemyDot", enemy, 10);
        // Ten dots in one row, 100 apart: x runs from -450 for dot 0 to 450 for dot 9, all at y
        // 900.
        for (int i = 0; i < 10; i++) enemy.img_ui_enemyDot[i].transform.localPosition = new Vector3(-450 + 100 * i, 900, 0);
        OnClick(enemy.rtBtnChestBox, enemy.GetBtnFloorClearPopupOpen);
        Move(enemy.rtPopupFloorClear, enemy.rt_pu_chestbox, enemy.txt_floorClear, enemy.rt_pu_btnAds, enemy.txt_floorRewardCoin, enemy.txt_floorRewardJam, enemy.txt_floorRewardCoinAds, enemy.txt_floorRewardJamAds);
        OnClick(enemy.rt_pu_btnAds, () => admob.GetBtnRewardVideoUnity(3));
        Button("btn_normalReward", enemy.rtPopupFloorClear, enemy.GetBtnNormalReward);
        // A second btn_rate is under the pause popup, so Host.Tap with the bare name reports
        // several matches unless only one is on screen; a longer path such as rtRatePopup/btn_rate
        // picks this one.
        Button("btn_rate", enemy.rtRatePopup, enemy.GetBtnRate);
        Button("btn_rateClose", enemy.rtRatePopup, enemy.GetBtnRateClose);
        // Only the rate popup is hidden here; the floor-clear popup is left as Fill made it.
        Hide(enemy.rtRatePopup);

        var skills = Script<SkillManager>("SkillManager", null, false);
        // The skill objects are active children of the inactive SkillManager. coinPool is set by
        // the preset before Fill runs, and goSkillScript lists them in this order: coin drop,
        // five-hit, leadership, speeder.
        var coinDrop = Script<SkillCoinDrop>("SkillCoinDrop", skills, true, s => s.coinPool = pool);
        var dmgFive = Script<SkillDmgFive>("SkillDmgFive", skills);
        var leadership = Script<SkillLeadership>("SkillLeadership", skills);
        var speeder = Script<SkillSpeeder>("SkillSpeeder", skills);
        skills.goSkillScript = new[] { coinDrop.gameObject, dmgFive.gameObject, leadership.gameObject, speeder.gameObject };
        OnClick(coinDrop.btn_upgrade, coinDrop.GetBtnSkillCoinDrop);
        OnClick(coinDrop.btn_Reward, () => admob.GetBtnRewardVideoUnity(2));
        OnClick(dmgFive.btn_upgrade, dmgFive.GetBtnSkillFiveHit);
        // Leadership has two upgrade buttons: btn_upgradeByJam goes to its own handler, and
        // btn_upgradeByRV goes to reward video 5.
        OnClick(leadership.btn_upgradeByJam, leadership.GetButtonLvUP);
        OnClick(leadership.btn_upgradeByRV, () => admob.GetBtnRewardVideoUnity(5));
        OnClick(speeder.btn_upgrade, speeder.GetButtonSkillSpeeder);

        // Both fire buttons start as roots, because GunAnim's preset needs tapFireEnemy and the
        // UI's preset needs both before their own Fill runs; they move under UI once it exists.
        var tapFireEnemy = Button("goTapFireEnemy", null);
        var tapFireBoss = Button("goTapFireBoss", null);
        var gun = Script<GunManager>("GunManager", null, false);
        // Four fixed prices for GunManager, rising from 1000 to 2000000 in the same order as
        // goAssist below.
        gun.i_firePrice = 1000;
        gun.i_elecPrice = 20000;
        gun.i_cannonPrice = 300000;
        gun.i_magicPrice = 2000000;
        var anim = Script<GunAnim>("GunAnim", gun, false, a => a.btnTapToFire = tapFireEnemy);
        // Nine gun objects and nine particle systems per side, the same count as the gun tables.
        anim.goGunRight = Many<GameObject>("goGunRight", anim, 9);
        anim.ptclGunRight = Many<ParticleSystem>("ptclGunRight", anim, 9);
        anim.goGunLeft = Many<GameObject>("goGunLeft", anim, 9);
        anim.ptclGunLeft = Many<ParticleSystem>("ptclGunLeft", anim, 9);
        gun.gunAnimScript = anim;
        var fire = Script<AssistGunFire>("AssistGunFire", gun);
        var elec = Script<AssistElectronic>("AssistElectronic", gun);
        var cannon = Script<AssistCannon>("AssistCannon", gun);
        var magic = Script<AssistMagic>("AssistMagic", gun);
        gun.goAssist = new[] { fire.gameObject, elec.gameObject, cannon.gameObject, magic.gameObject };
        // Each assist has two buttons, btn_buy and its own named one, and both call the same
        // level-up handler.
        OnClick(fire.btn_buy, fire.GetButtonAssistFireLevelUp);
        OnClick(fire.btn_assistGunFire, fire.GetButtonAssistFireLevelUp);
        OnClick(elec.btn_buy, elec.GetButtonAssistElectronicLevelUp);
        OnClick(elec.btn_assistElectronic, elec.GetButtonAssistElectronicLevelUp);
        OnClick(cannon.btn_buy, cannon.GetButtonAssistCannonLevelUp);
        OnClick(cannon.btn_assistCannon, cannon.GetButtonAssistCannonLevelUp);
        OnClick(magic.btn_buy, magic.GetButtonAssistMagicLevelUp);
        OnClick(magic.btn_assistMagic, magic.GetButtonAssistMagicLevelUp);

        // The UI root: the HUD, then the four panels (active, so each OnEnable runs before the bottom
        // bar hides them), then the go-out popup, the bottom bar and the tutorial.
        var ui = Script<InGameUIManager>("UI", null, false, u =>
        {
            // The preset sets the seven panel references and the fire objects first, so Fill only
            // makes children for the HUD fields still empty, such as the coin text and the HP
            // bars.
            u.assistGunFire = fire; u.assistElectronic = elec; u.assistCannon = cannon; u.assistMagic = magic;
            u.skillLeadership = leadership; u.skillSpeeder = speeder;
            u.goTapFireEnemy = tapFireEnemy.gameObject; u.goTapFireBoss = tapFireBoss.gameObject;
        });
        Move(ui, tapFireEnemy, tapFireBoss);
        tapFireEnemy.onClick.AddListener(anim.GetTapToPlayerGunFire);
        tapFireBoss.onClick.AddListener(anim.GetTapToPlayerGunFireToBoss);
        ui.txt_critical.text = "Critical!";
        // goAdsFail is a GameObject field, so Fill made a bare child; the Text is added to it
        // here.
        ui.goAdsFail.AddComponent<Text>().text = "Ads not ready";

        var gunPanel = Go("GunUpgrade", ui);
        var upgrade = Script<PlayerGunUpgradeUI>("PlayerGunUpgradeUI", gunPanel.transform);
        upgrade.goIcon = Many<GameObject>("goIcon", upgrade, 9);
        OnClick(upgrade.btn_upgrade, upgrade.GetButtonUpgrade);
        ui.playerGunUpgradeUI = upgrade;
        // Each assist's Fill-made children move into a group named after the assist, so
        // AssistGunFire's btn_buy ends up at UI/GunUpgrade/AssistGunFire/btn_buy; children whose
        // names start with goAssist or ptcl stay on the assist object.
        foreach (var assist in new Component[] { fire, elec, cannon, magic }) MoveChildren(assist, gunPanel, "goAssist", "ptcl");

        var skillPanel = Go("SkillUpgrade", ui);
        // No prefix is kept here, so every child of each skill moves, for example into
        // UI/SkillUpgrade/SkillCoinDrop.
        foreach (var skill in new Component[] { coinDrop, dmgFive, leadership, speeder }) MoveChildren(skill, skillPanel);

        var bossPanel = Go("Boss", ui);
        // One slot per boss, each made a button on its own Image. BossBtnSetting gets its index
        // and that button before Fill, so Fill makes btn_fight, whose listener calls GetBtnBoss
        // with this slot's index. BossManager receives the slot buttons, not the fight buttons.
        var slots = BossNames.Select((n, i) =>
        {
            var slot = Go("BossSlot_" + i, bossPanel.transform);
            var slotButton = slot.AddComponent<Image>().gameObject.AddComponent<Button>();
            var setting = Fill(slot.AddComponent<BossBtnSetting>(), s => { s.index = i; s.btn_this = slotButton; });
            OnClick(setting.btn_fight, () => boss.GetBtnBoss(i));
            return slotButton;
        }).ToArray();
        boss.btn_bossForRefresh = slots;

        var store = Script<StoreUI>("Store", ui);
        store.upgradedColor = new Color(0.4f, 1f, 0.4f);
        store.equippedColor = new Color(1f, 0.8f, 0.2f);
        store.i_gunPriceJAM = GunPriceJam;
        store.btn_GUN = Many<Button>("btn_GUN", store, 9);
        store.textGunName = Many<Text>("textGunName", store, 9);
        store.textDamage = Many<Text>("textDamage", store, 9);
        store.textUpgradedDMG = Many<Text>("textUpgradedDMG", store, 9);
        store.textJAMPrice = Many<Text>("textJAMPrice", store, 9);
        store.textEquip = Many<Text>("textEquip", store, 9);
        store.imgBorderSelected = Many<Image>("imgBorderSelected", store, 9);
        store.imgGUN = Many<Image>("imgGUN", store, 9);
        store.imgBulletIcon = Many<Image>("imgBulletIcon", store, 9);
        store.imgJAMIcon = Many<Image>("imgJAMIcon", store, 9);
        for (int i = 0; i < 9; i++)
        {
            // index copies i so that each listener keeps its own gun number; a for loop has one
            // shared variable, so capturing i itself would make all nine listeners see 9.
            int index = i;
            store.textGunName[i].text = GunNames[i];
            store.textDamage[i].text = GunDamage[i].ToString();
            OnClick(store.btn_GUN[i], () => store.GetBtnGunBuyOrEquip(index));
        }
        store.go_pu_ImgGUN = Many<GameObject>("go_pu_ImgGUN", store.rtPopupBuyGun, 9);
        Move(store.rtPopupBuyGun, store.text_atkValue, store.text_pu_jamPrice, store.go_pu_BtnJAM, store.go_pu_BTNInapp, store.go_pu_BTNFloor);
        // text_pu_btnFloor sits two levels below the popup, inside the floor-unlock button.
        Move(store.go_pu_BTNFloor, store.text_pu_btnFloor);
        OnClick(store.go_pu_BtnJAM, store.GetBtnPopupBUY);
        OnClick(store.go_pu_BTNInapp, () => iap.GetBtnInappProduct(MyObserver.PRODUCT_INAPP_GUN));
        OnClick(store.go_pu_BTNFloor, store.GetBtnFloorGunUnlcok);
        Button("btn_popupClose", store.rtPopupBuyGun, store.PopupClose);
        Button("btn_infoClose", store.rtOutInfo, store.OutStorInfoPopupClose);
        Hide(store.imgFade, store.rtPopupBuyGun, store.rtOutInfo, store.goLoading);
        OnClick(store.btn_PKG, () => iap.GetBtnInappProduct(MyObserver.PRODUCT_PACKAGE));
        // These three gem buttons and btn_restore are made directly under the Store object.
        Button("btn_JAM1", store, () => iap.GetBtnInappProduct(MyObserver.PRODUCT_JAM1));
        Button("btn_JAM2", store, () => iap.GetBtnInappProduct(MyObserver.PRODUCT_JAM2));
        Button("btn_JAM3", store, () => iap.GetBtnInappProduct(MyObserver.PRODUCT_JAM3));
        Button("btn_restore", store, iap.Restore);
        OnClick(store.btn_DMGUpgrade, store.GetBtnOutStoreDMGUpgrade);
        OnClick(store.btn_coinUpgrade, store.GetBtnOutStoreCoinUpgrade);
        OnClick(store.btn_criticalUpgrade, store.GetBtnOutStoreCriticalUpgrade);
        OnClick(store.btn_DungeonIn, store.GetBtnDungeonIn);

        // An active child of UI; the preset gives it the three panels and the store object.
        var bottom = Script<UIBottom>("BottomBar", ui, true, b =>
        {
            b.goGunUpgrade = gunPanel; b.goSkillUpgrade = skillPanel; b.goBoss = bossPanel; b.goInappStore = store.gameObject;
        });
        OnClick(bottom.btn_gunUpgrade, bottom.GetButtonGunUpgrade);
        OnClick(bottom.btn_skillUpgrade, bottom.GetButtonSkillUpgrade);
        OnClick(bottom.btn_bossUpgrade, bottom.GetButtonBossUpgrade);
        OnClick(bottom.btn_inappStore, bottom.GetButtonInappstore);

        var goOut = Script<UIout>("GoOut", ui, true, o => { o.goBottomGroup = bottom.gameObject; o.goPopupResetStore = store.gameObject; });
        // btn_goOut sits on the bottom bar but opens the GoOut popup.
        Button("btn_goOut", bottom, goOut.GetBtnGoOutPopupOpen);
        Button("btn_exit", goOut.rtPopup, goOut.GetBtnOutEXIT);
        Button("btn_close", goOut.rtPopup, goOut.GetBtnClose);
        goOut.goLoadingPopup.AddComponent<Text>().text = "Loading...";

        // The preset takes the panel upgrade button's RectTransform, and the tutorial's own
        // btn_Upgrade calls the same GetButtonUpgrade.
        var tutorial = Script<Tutorial>("Tutorial", ui, true, t => t.btn_UpgradePos = upgrade.btn_upgrade.GetComponent<RectTransform>());
        OnClick(tutorial.btn_Upgrade, upgrade.GetButtonUpgrade);
        Move(tutorial.btn_Upgrade, tutorial.txtUpgeadePrice);
        tutorial.rtTxtTap.AddComponent<Text>().text = "TAP!";
        tutorial.upgrade.text = "Upgrade!";

        // This is the last root, and it is active. Of the objects it is handed, all were created
        // inactive except the bottom bar.
        var super = Go("SuperManager").AddComponent<SuperManager>();
        super.goGameDataManger = data.gameObject;
        super.goUIManager = ui.gameObject;
        super.goGunManager = gun.gameObject;
        super.goEnemyManager = enemy.gameObject;
        super.goSkillManager = skills.gameObject;
        super.goInappManager = iap.gameObject;
        super.goBossManager = boss.gameObject;
        super.goSoundManager = sound.gameObject;
        super.uiBottom = bottom;
        super.goPause = pause.gameObject;
        super.goAdsMode = ads.gameObject;
        super.goDailyGift = gift.gameObject;
    }
}
