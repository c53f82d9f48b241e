using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Upgrade button for the leadership skill; at every fourth level the gem button is swapped for an
/// ad button.
/// </summary>
public class SkillLeadership : MonoBehaviour
{
    public static SkillLeadership Instance;
    #region 키치킨 변수
    #region 버튼 & 스킬 이펙트 관련
    public Button btn_upgradeByJam;                      //=스킬업그레이드 버튼.
    public Text text_skillLv;
    public Text text_skillInfo;
    public Text text_jamPrice;
    public Image img_jamIcon;
    #endregion
    #region 리워드로 업그레이드
    public Button btn_upgradeByRV;
    #endregion
    #endregion

    #region 초기화 부분
    private void OnEnable()
    {
        Instance = this;
        ButtonUpdate();
    }
    #endregion

    #region 버튼함수
    //스킬 업그레이드버튼 연결함수
    public void GetButtonLvUP()                            //스킬 바뀌고 UI처리 안해줌.
    {
        if (FirebaseService.Instance != null) FirebaseService.Instance.SendFirebaseLog("SkillLeaderShip");
        SoundManager.Instance.PlayEffect("normal_button");

        // Same price rule as SkillDmgFive: level squared times 100, or 50 at level 0. Level 2
        // costs 400.
        int jamPrice = GameDataManager.Instance.i_skillLeadershipLv * GameDataManager.Instance.i_skillLeadershipLv * 100;
        if (GameDataManager.Instance.i_skillLeadershipLv == 0) jamPrice = 50;

        //버튼 클릭 JAM필요
        if (GameDataManager.Instance.i_jam >= jamPrice)             //예) 현재 스킬레벨이 2이상일 경우 (2^2 * 100)의 값을 가짐.
        {
            //jam이 JamPrice보다 크면.
            GameDataManager.Instance.i_jam -= jamPrice;             //필요 JAM값 차감.
            InGameUIManager.Instance.JamUpdatedCuzUsed();          //실사용 Jam으로 인한 UI갱신
            GameDataManager.Instance.i_skillLeadershipLv += 1;      //기교JAM피해 스킬레벨 1증가.
        }
        //기교JAM피해 스킬레벨 버튼 가격 설정 및 활성화.
        ButtonUpdate();
        // Runs even when the purchase failed, saving unchanged data.
        GameDataManager.Instance.DataSaveSkill();                   //세이브
    }

    //광고 시청으로 스킬 업그레이드 버튼
    public void GetBtuttonLvUPByRewardVideo()
    {
        if (FirebaseService.Instance != null) FirebaseService.Instance.SendFirebaseLog("SkillLeaderShipByRewardVideo");
        // No gem check or cost; reaching this method is the whole price.
        GameDataManager.Instance.i_skillLeadershipLv += 1;          //기교JAM피해 스킬레벨 1증가.
        GameDataManager.Instance.DataSaveSkill();
        //기교JAM피해 스킬레벨 버튼 가격 설정 및 활성화.
        ButtonUpdate();
    }
    #endregion

    #region 스킬 업그레이드
    public void ButtonUpdate()
    {
        //광고로 업그레이드, JAM으로 업그레이드 버튼 갈아끼우기
        if (GameDataManager.Instance.i_skillLeadershipLv % 4 == 0 && GameDataManager.Instance.i_skillLeadershipLv != 0)
        {
            btn_upgradeByJam.gameObject.SetActive(false);       //JAM업그레이드 버튼 감추기
            btn_upgradeByRV.gameObject.SetActive(true);         //광고업그레이드 버튼 보여주기
        }
        else
        {
            btn_upgradeByJam.gameObject.SetActive(true);       //JAM업그레이드 버튼 보여주기
            btn_upgradeByRV.gameObject.SetActive(false);       //광고업그레이드 버튼 감추기
        }

        //JAM업그레이드 버튼 세팅.
        int jamPrice = GameDataManager.Instance.i_skillLeadershipLv * GameDataManager.Instance.i_skillLeadershipLv * 100;
        if (GameDataManager.Instance.i_skillLeadershipLv == 0)
        {
            jamPrice = 50;
        }

        text_jamPrice.text = BigInt.Tostringbig(jamPrice);

        if (GameDataManager.Instance.i_skillLeadershipLv < 1)                       //스킬레벨이 0이면 비활성
        {
            text_skillLv.gameObject.SetActive(false);
            text_skillInfo.color = new Color(1, 1, 1, 0.5f);
            if (jamPrice > GameDataManager.Instance.i_jam)
            {
                text_skillInfo.color = new Color(1, 1, 1, 0.5f);
            }
            else
            {
                text_skillInfo.color = new Color(1, 1, 1, 1);
            }
        }
        else                                                                        //아니면 활성
        {
            // Each level adds 10 percent; level 3 shows "(+30%)".
            int hitPower = GameDataManager.Instance.i_skillLeadershipLv *           //예) 기교 스킬레벨 3면
                                10;                                                 //30%

            text_skillLv.gameObject.SetActive(true);
            text_skillLv.text = "Lv." + GameDataManager.Instance.i_skillLeadershipLv + "(+" + hitPower + "%)";
            text_skillInfo.color = new Color(1, 1, 1, 1);
        }

        //JAM 숫자 세팅
        if (jamPrice > GameDataManager.Instance.i_jam)
        {
            btn_upgradeByJam.interactable = false;
            Color color = new Color(1, 1, 1, 0.5f);
            img_jamIcon.color = color;
            text_jamPrice.color = color;
            text_skillInfo.color = color;
        }
        else
        {
            btn_upgradeByJam.interactable = true;
            img_jamIcon.color = Color.white;
            text_jamPrice.color = Color.white;
            text_skillInfo.color = Color.white;
        }
    }

    #endregion
}
