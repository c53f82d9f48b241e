/*
 * On enable, reactivates the game's manager objects in a fixed order. Game data comes first. Then
 * come ads, in-app, boss, sound, pause and daily gift. Last is the skill, gun, enemy and UI chain,
 * ending with the bottom bar set to tab 1. Each Load method turns its object off before on, so its
 * components' OnEnable runs even if it was already active. In the skill-gun-enemy-UI chain, each
 * step calls the next only when its object is assigned, so a null one logs and stops every later
 * step.
 */
using UnityEngine;

//종합적으로 매니저들을 관리하는 클래스
public class SuperManager : MonoBehaviour
{
    public GameObject goGameDataManger;
    public GameObject goUIManager;


    public GameObject goGunManager;
    public GameObject goEnemyManager;

    public GameObject goSkillManager;
    public GameObject goInappManager;
    public GameObject goBossManager;

    public GameObject goSoundManager;

    public UIBottom uiBottom;   //하단 버튼 조작 관련 스크립트

    public GameObject goPause;  //중단 옵션 조작 클래스

    public GameObject goAdsMode;    //광고시청 시스템 클래스

    public GameObject goDailyGift;  //출첵 보상 클래스

    private void OnEnable()
    {
        GameDataManagerLoad();
    }

    /// <summary>
    /// Return values only report whether the object was assigned, and OnEnable discards them.
    /// </summary>
    private bool GameDataManagerLoad()
    {
        if (goGameDataManger != null)
        {
            if(goGameDataManger.activeSelf)
            {
                goGameDataManger.SetActive(false);
            }
            // Every enable of this component adds one to the saved login count, because OnEnable
            // runs this whole sequence.
            goGameDataManger.SetActive(true);

            //게임 시작시에 실행하는 명령어 롤 게임시작 명령어 시행
            //게임 접속 횟수 하나 증가
            GameDataManager.Instance.i_login_count++;
            GameDataManager.Instance.DataSaveLoginCount();

            // These steps are not chained. A null in-app or boss object returns false, and ETCLoad
            // still goes on with the rest.
            ETCLoad();  //부가적인 클래스들 초기화하는 클래스

            SkillManagerLoad();
            
            return true;
        }
        else
        {
            Debug.Log("GameDataManager is NULL!");
            return false;
        }

    }

    private bool SkillManagerLoad()
    {
        if (goSkillManager != null)
        {
            if (goSkillManager.activeSelf)
            {
                goSkillManager.SetActive(false);

            }
            goSkillManager.SetActive(true);

            GunManagerLoad();
            return true;
        }
        else
        {
            Debug.Log("SKillManager is NULL!");
            return false;
        }

    }

    private bool GunManagerLoad()
    {
        if (goGunManager != null)
        {
            if (goGunManager.activeSelf)
            {
                goGunManager.SetActive(false);
            }
            goGunManager.SetActive(true);

            EnemyManagerLoad();
            return true;
        }
        else
        {
            Debug.Log("GunManager is NULL!");
            return false;
        }

    }

    private bool EnemyManagerLoad()
    {
        if (goEnemyManager != null)
        {
            if (goEnemyManager.activeSelf)
            {
                goEnemyManager.SetActive(false);
            }
            goEnemyManager.SetActive(true);

            UIManagerLoad();
            return true;
        }
        else
        {
            Debug.Log("EnemyManger is NULL!");
            return false;
        }
    }

    private bool BossManagerLoad()
    {
        if (goBossManager != null)
        {
            if(goBossManager.activeSelf)
            {
                goBossManager.SetActive(false);
            }
            goBossManager.SetActive(true);
            return true;
        }
        else
        {
            // Unlike the chained steps, a missing boss object logs nothing.
            return false;
        }
        
    }
    private void ETCLoad()
    {
        // goAdsMode, goSoundManager, goPause and goDailyGift are only switched on, not toggled, so
        // an already active one gets no fresh OnEnable.
        goAdsMode.SetActive(true);
        InappManagerLoad();
        BossManagerLoad();

        goSoundManager.SetActive(true); //사운드 매니저 구동 코드
        goPause.SetActive(true);
        goDailyGift.SetActive(true);    //출석 보상 창 활성화
    }

    private bool InappManagerLoad()
    {
        if (goInappManager != null)
        {
            if (goInappManager.activeSelf)
            {
                goInappManager.SetActive(false);
            }
            goInappManager.SetActive(true);
            return true;
        }
        else
        {
            return false;
        }

    }

    private bool UIManagerLoad()
    {
        if (goUIManager != null)
        {
            if(goUIManager.activeSelf) 
            {
                goUIManager.SetActive(false);
            }
            goUIManager.SetActive(true);

            // Setting(1) ends in InGameUIManager.Instance.ButtonsUpdate, so this runs after the UI
            // manager has been re-enabled.
            uiBottom.gameObject.SetActive(true);
            uiBottom.Setting(1);

            return true;
        }
        else
        {
            Debug.Log("UIManager is NULL!");
            return false;
        }

    }
}
