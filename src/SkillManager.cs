using UnityEngine;

/// <summary>
/// Holds the skill objects and the shared five hit mode flag that SkillDmgFive reads and writes.
/// </summary>
public class SkillManager : MonoBehaviour
{
    public static SkillManager Instance;

    #region 변수들
    //skill은 4가지, 3가지 형태
    //스킬들이 각자 발동될 때 기능을 실차 하는 스크립트
    public GameObject[] goSkillScript;
    public bool isSkillFiveHitMode;
    #endregion

    private void OnEnable()
    {
        Instance = this;
    }

    void SettingOn()
    {

    }

    //스킬 새로고침: 스킬이 OFF일 때 패시브는 적용되지 않는 부분 개선시도
    public void SkillRefresh()
    {
        // Stops at the first empty slot, so later entries are not refreshed.
        for (int i = 0; i < goSkillScript.Length; i++)
        {
            if (goSkillScript[i] == null)
            {
                Debug.Log("skill 배열 다시 조절!");
                return;
            }
            // Toggling off and on fires each skill object's OnDisable and OnEnable again.
            goSkillScript[i].SetActive(false);
            goSkillScript[i].SetActive(true);
        }
    }

    //코인 획득량 계산
    int CoinCalculation(int enemyLv)
    {
        // Level squared times 1000; level 4 gives 16000. Results are discarded by the callers
        // here.
        return enemyLv * enemyLv * 1000;
    }

    //보상 버튼 OFF가되면 발동될 기능
    void WatchReward()
    {
        CoinCalculation(GameDataManager.Instance.i_EnemyLevel);
    }

    //JAM 코인 획득 스킬 발동
    void SkillCoinDrop()
    {
        if (GameDataManager.Instance.i_jam >= 100)
        {
            CoinCalculation(GameDataManager.Instance.i_EnemyLevel * 2);
        }
    }

    //기교 스킬
    public float SkillLeaderShip(float f_DMG)
    {
        // Returns only the bonus part: level 3 on 100 damage returns 30, not 130.
        return GameDataManager.Instance.i_skillLeadershipLv * 0.1f * f_DMG;
    }

    //수류탄 스킬
    void SkillGrenade()
    {

    }

    //초기화 버튼 기능
    void RestartGame()
    {

    }
}
