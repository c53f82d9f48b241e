using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Four tabs by index: 1 gun, 2 skill, 3 boss, 4 store. Each index shows one panel and the selected
/// image for its own button. Any other index changes nothing.
/// </summary>
public class UIBottom : MonoBehaviour
{
    //버튼 하이라이트 활성화부분
    public Button btn_gunUpgrade;      //총 강화 버튼
    public Image img_gunUpgrade;
    public Image img_gunUpgradeDeselected;

    public Button btn_skillUpgrade;        //스킬 강화 버튼
    public Image img_skillUpgrade;
    public Image img_skillUpgradeDeselected;

    public Button btn_bossUpgrade;             //보스 강화 버튼
    public Image img_boss;
    public Image img_bossDeselected;

    public Button btn_inappStore;             //인앱스토어버튼
    public Image img_inappStore;
    public Image img_inappStoreDeselected;

    //하단 버튼의 종류를 판단하는 변수 UI조작에 필요하다.
    int i_bottomIndex;


    public GameObject goGunUpgrade;
    public GameObject goSkillUpgrade;
    public GameObject goBoss;

    public GameObject goInappStore;

    private void OnEnable()
    {
        //앱 시작시에 
        Setting(1);
        i_bottomIndex = 1;
        // Reapplies the same layout 0.1 s later, after other objects enabled this frame have run
        // their own OnEnable.
        Invoke("ButtonUpdate", 0.1f);
    }

    /// <summary>
    /// Entry point used by SuperManager to pick the starting tab.
    /// </summary>
    public void Setting(int index) //외부 구동 코드
    {
        i_bottomIndex = index;
        ButtonUpdate();
    }

    //버튼 선택 여부에 따른 UI맞춤
    void ButtonUpdate()
    {
        //총 강화
        if (i_bottomIndex == 1)
        {
            //버튼 전환 및 각 버튼에 해당하는 UiPanel 만 활성화
            goGunUpgrade.SetActive(true);
            goSkillUpgrade.SetActive(false);
            goBoss.SetActive(false);
            goInappStore.SetActive(false);

            //총 강화 버튼 출력
            btn_gunUpgrade.targetGraphic = img_gunUpgrade;

            img_gunUpgrade.gameObject.SetActive(true);
            img_gunUpgradeDeselected.gameObject.SetActive(false);

            //스킬 강화 버튼
            btn_skillUpgrade.targetGraphic = img_skillUpgradeDeselected;
            img_skillUpgrade.gameObject.SetActive(false);
            img_skillUpgradeDeselected.gameObject.SetActive(true);

            //보스 강화 버튼
            btn_bossUpgrade.targetGraphic = img_bossDeselected;
            img_boss.gameObject.SetActive(false);
            img_bossDeselected.gameObject.SetActive(true);


            //인앱 스토어 버튼
            btn_inappStore.targetGraphic = img_inappStoreDeselected;
            img_inappStore.gameObject.SetActive(false);
            img_inappStoreDeselected.gameObject.SetActive(true);


            // InGameUIManager.ButtonsUpdate runs for the gun and skill tabs only, not for boss or
            // store.
            InGameUIManager.Instance.ButtonsUpdate();
        }

        //스킬 강화
        if (i_bottomIndex == 2)
        {
            //버튼 전환 및 각 버튼에 해당하는 UiPanel 만 활성화
            goGunUpgrade.SetActive(false);
            goSkillUpgrade.SetActive(true);
            goBoss.SetActive(false);
            goInappStore.SetActive(false);

            //총 강화 버튼
            btn_gunUpgrade.targetGraphic = img_gunUpgradeDeselected;
            img_gunUpgrade.gameObject.SetActive(false);
            img_gunUpgradeDeselected.gameObject.SetActive(true);


            //스킬 강화 버튼
            btn_skillUpgrade.targetGraphic = img_skillUpgrade;
            img_skillUpgrade.gameObject.SetActive(true);
            img_skillUpgradeDeselected.gameObject.SetActive(false);

            //보스 강화 버튼
            btn_bossUpgrade.targetGraphic = img_bossDeselected;
            img_boss.gameObject.SetActive(false);
            img_bossDeselected.gameObject.SetActive(true);


            //인앱 스토어 버튼
            btn_inappStore.targetGraphic = img_inappStoreDeselected;
            img_inappStore.gameObject.SetActive(false);
            img_inappStoreDeselected.gameObject.SetActive(true);

            InGameUIManager.Instance.ButtonsUpdate();
        }



        //보스 강화
        if (i_bottomIndex == 3)
        {
            //버튼 전환 및 각 버튼에 해당하는 UiPanel 만 활성화
            goGunUpgrade.SetActive(false);
            goSkillUpgrade.SetActive(false);
            goBoss.SetActive(true);
            goInappStore.SetActive(false);

            //총 강화 버튼
            btn_gunUpgrade.targetGraphic = img_gunUpgradeDeselected;
            img_gunUpgrade.gameObject.SetActive(false);
            img_gunUpgradeDeselected.gameObject.SetActive(true);


            //스킬 강화 버튼
            btn_skillUpgrade.targetGraphic = img_skillUpgradeDeselected;
            img_skillUpgrade.gameObject.SetActive(false);
            img_skillUpgradeDeselected.gameObject.SetActive(true);

            //보스 강화 버튼
            btn_bossUpgrade.targetGraphic = img_boss;
            img_boss.gameObject.SetActive(true);
            img_bossDeselected.gameObject.SetActive(false);


            //인앱 스토어 버튼
            btn_inappStore.targetGraphic = img_inappStoreDeselected;
            img_inappStore.gameObject.SetActive(false);
            img_inappStoreDeselected.gameObject.SetActive(true);
        }

        //인앱 스토어
        if (i_bottomIndex == 4)
        {
            //버튼 전환 및 각 버튼에 해당하는 UiPanel 만 활성화
            goGunUpgrade.SetActive(false);
            goSkillUpgrade.SetActive(false);
            goBoss.SetActive(false);
            goInappStore.SetActive(true);

            //총 강화 버튼
            btn_gunUpgrade.targetGraphic = img_gunUpgradeDeselected;
            img_gunUpgrade.gameObject.SetActive(false);
            img_gunUpgradeDeselected.gameObject.SetActive(true);


            //스킬 강화 버튼
            btn_skillUpgrade.targetGraphic = img_skillUpgradeDeselected;
            img_skillUpgrade.gameObject.SetActive(false);
            img_skillUpgradeDeselected.gameObject.SetActive(true);

            //보스 강화 버튼
            btn_bossUpgrade.targetGraphic = img_bossDeselected;
            img_boss.gameObject.SetActive(false);
            img_bossDeselected.gameObject.SetActive(true);


            //인앱 스토어 버튼
            btn_inappStore.targetGraphic = img_inappStore;
            img_inappStore.gameObject.SetActive(true);
            img_inappStoreDeselected.gameObject.SetActive(false);

        }
    }

    public void GetButtonGunUpgrade()
    {
        i_bottomIndex = 1;
        ButtonUpdate();
    }

    public void GetButtonSkillUpgrade()
    {
        // Skill data is refreshed before the panel is shown, so it opens with current values.
        SkillManager.Instance.SkillRefresh();
        i_bottomIndex = 2;
        ButtonUpdate();
    }

    public void GetButtonBossUpgrade()
    {
        i_bottomIndex = 3;
        ButtonUpdate();
    }

    public void GetButtonInappstore()
    {
        // Store contents are refreshed before the store panel becomes active.
        StoreUI.Instance.StoreRefresh();
        i_bottomIndex = 4;
        ButtonUpdate();
    }


}
