/*
 * Holds the player's saved progress as public fields, shared through the static Instance, and
 * moves it to and from ObscuredPrefs. OnEnable sets Instance and loads every field. Other code
 * changes the fields and then calls a matching DataSave method, which writes that group of keys.
 * Coins are kept as a BigInteger and stored as a decimal string. The two reset methods write
 * defaults to the stored keys, and only the out-store reset reloads them into the fields
 * afterwards.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;
using ScottGarland;

public class GameDataManager : MonoBehaviour
{

    /// <summary>
    /// Set in OnEnable, so it stays null until this component has been enabled.
    /// </summary>
    public static GameDataManager Instance;
    // savedata ===========================>

    #region ==== init ====

    public int i_login_count;

    /// <summary>
    /// Coin balance, saved by DataSaveCoinJam as a decimal string under Str_savedata_coin.
    /// </summary>
    public BigInteger big_coin;
    /// <summary>
    /// Raw coin string from the last load; it does not follow later changes to big_coin.
    /// </summary>
    public string str_savedata_coin;


    public int i_jam;


    public int i_playerGunLevel;
    public int i_gun_equiped_index;
    /// <summary>
    /// One flag per gun. The array is not created here, so its length as set on the component
    /// decides how many Is_opened_gun_ keys are read and written.
    /// </summary>
    public bool[] is_opened_gun;

    //노가다스토어 강화 단계
    public int i_OutStoreDMGLevel;
    public int i_OutStoreCoinLevel;
    public int i_OutStoreCriticalLevel;
    //노가다스토어 선택 여부
    public bool isOutStoreNow;

    //보조무기 레벨단계
    public int i_assistFireLevel;
    public int i_assistElectronicLevel;
    /// <summary>
    /// 0 means the cannon is not bought, and AssistCannon then hides it and shows a buy button.
    /// </summary>
    public int i_assistCannonLevel;
    public int i_assistMagicianLevel;

    //스킬 사용단계
    public bool isCoinDropSkillUsed;
    public int i_skillFiveHitCout;
    /// <summary>
    /// At 1 or more, AssistCannon adds the leadership bonus to its damage.
    /// </summary>
    public int i_skillLeadershipLv;
    /// <summary>
    /// AssistCannon shortens its firing interval by 0.1 s per level.
    /// </summary>
    public int i_skillAssistantSpeedLv;

    //던전 층수 진행도 데이터
    public int i_DungeonFloor;

    //적 데이터
    public int i_EnemyLevel;
    public int i_EnemySpawnIndex;

    //층수 데이터(보상용)
    public int i_maxFloor;

    //보스데이터
    public int i_bossIndex;

    //색상
    public Color color_normalText;
    /// <summary>
    /// Colour for attack values in five-hit mode; color_normalText is the default.
    /// </summary>
    public Color color_DMGBoosterText;

    public bool isGDPRAgreed;

    public bool isRateOnce;

    public bool isTutorialOnce;

    public bool isAskedNewGun;

    #endregion


    /// <summary>
    /// Runs on every enable, so re-enabling the object reloads all fields from storage and replaces
    /// any unsaved changes.
    /// </summary>
    private void OnEnable()
    {
        Instance = this;

        DataLoad();
    }

    /// <summary>
    /// Builds the number from decimal digits left to right, e.g. "305" gives ((0×10+3)×10+0)×10+5 =
    /// 305. An empty string gives 0. It expects digits only, with no sign or spaces.
    /// </summary>
    private BigInteger ConvertBigInteger(string value)
    {
        BigInteger temp = 0;

        for (int i = 0; i < value.Length; i++)
        {
            temp = temp * 10 + (value[i] - '0');
        }

        return temp;
    }

    /// <summary>
    /// Missing keys fall back to defaults. Most counters start at 0 or 1, while the assist levels
    /// and skill fields fall back to whatever the field already holds, such as a value set on the
    /// component.
    /// </summary>
    private void DataLoad()
    {
        i_login_count = ObscuredPrefs.GetInt("I_login_count", 0);

        i_jam = ObscuredPrefs.GetInt("I_jam", 0);

        str_savedata_coin = ObscuredPrefs.GetString("Str_savedata_coin", "0");
        big_coin = ConvertBigInteger(str_savedata_coin);



        // Marks the first gun as opened before the loop below reads it, so gun 0 always loads as
        // opened, even after a reset cleared it.
        ObscuredPrefs.SetBool("Is_opened_gun_0", true);
        i_playerGunLevel = ObscuredPrefs.GetInt("I_playerGunLevel", 1);

        i_assistFireLevel = ObscuredPrefs.GetInt("I_assistFireLevel", i_assistFireLevel);
        i_assistElectronicLevel = ObscuredPrefs.GetInt("I_assistElectronicLevel", i_assistElectronicLevel);
        i_assistCannonLevel = ObscuredPrefs.GetInt("I_assistCannonLevel", i_assistCannonLevel);
        i_assistMagicianLevel = ObscuredPrefs.GetInt("I_assistMagicianLevel", i_assistMagicianLevel);

        //던전 데이터 불러오기=========>
        i_DungeonFloor = ObscuredPrefs.GetInt("I_DungeonFloor", 1);

        //적 데이터 불러오기
        i_EnemyLevel = ObscuredPrefs.GetInt("I_EnemyLevel", 1);
        i_EnemySpawnIndex = ObscuredPrefs.GetInt("I_EnemySpawnIndex", 1);
        //층수 데이터(보상용) 불러오기
        i_maxFloor = ObscuredPrefs.GetInt("I_maxFloor", 1);

        //보스인덱스 불러오기
        i_bossIndex = ObscuredPrefs.GetInt("I_bossIndex", 0);

        //스킬데이터 불러오기
        isCoinDropSkillUsed = ObscuredPrefs.GetBool("IsCoinDropSkillUsed", isCoinDropSkillUsed);
        i_skillLeadershipLv = ObscuredPrefs.GetInt("I_skillLeadershipLv", i_skillLeadershipLv);
        i_skillFiveHitCout = ObscuredPrefs.GetInt("I_skillFiveHitCout", i_skillFiveHitCout);
        i_skillAssistantSpeedLv = ObscuredPrefs.GetInt("I_skillAssistantSpeedLv", i_skillAssistantSpeedLv);


        //노가다스토어 강화정보 불러오기
        i_OutStoreDMGLevel = ObscuredPrefs.GetInt("I_OutStoreDMGLevel",0);
        i_OutStoreCoinLevel = ObscuredPrefs.GetInt("I_OutStoreCoinLevel", 0);
        i_OutStoreCriticalLevel = ObscuredPrefs.GetInt("I_OutStoreCriticalLevel", 0);
        isOutStoreNow = ObscuredPrefs.GetBool("IsOutStoreNow", false);

        //장비목록 불러오기
        i_gun_equiped_index = ObscuredPrefs.GetInt("I_gun_equiped_index", 0);
        for (int i = 0; i < is_opened_gun.Length; i++)
        {
            string str_gun_data = "Is_opened_gun_" + i;
            is_opened_gun[i] = ObscuredPrefs.GetBool(str_gun_data, false);
        }


        //==========그외 데이터 Once 형들

        isGDPRAgreed = ObscuredPrefs.GetBool("IsGDPRAgreed", false);

        isRateOnce = ObscuredPrefs.GetBool("IsRateOnce", false);

        isTutorialOnce = ObscuredPrefs.GetBool("IsTutorialOnce", false);

        isAskedNewGun = ObscuredPrefs.GetBool("IsAskedNewGun", false);
    }

    public void DataSaveLoginCount()
    {
        // The log is skipped when no Firebase service instance exists, but the count is saved
        // either way.
        if (FirebaseService.Instance != null)
        {
            FirebaseService.Instance.SendFirebaseLog("DataSaveLoginCount");
        }

        ObscuredPrefs.SetInt("I_login_count", i_login_count);
    }

    public void DataSaveCoinJam()
    {
        ObscuredPrefs.SetInt("I_jam", i_jam);


        //코인
        ObscuredPrefs.SetString("Str_savedata_coin", big_coin.ToString());
    }

    /// <summary>
    /// Only the current field values are written, so set the flags first.
    /// </summary>
    public void DataSaveOnce() // GDPR 체크 , 평점 리뷰 안내 체크 , 튜토리얼 체크
    {
        ObscuredPrefs.SetBool("IsGDPRAgreed", isGDPRAgreed);

        ObscuredPrefs.SetBool("IsRateOnce", isRateOnce);

        ObscuredPrefs.SetBool("IsTutorialOnce", isTutorialOnce);

        ObscuredPrefs.SetBool("IsAskedNewGun", isAskedNewGun);
    }

    /// <summary>
    /// Saves the player gun level and all four assist levels; AssistCannon calls it right after
    /// raising the cannon level.
    /// </summary>
    public void DataSaveGunLv()
    {
        ObscuredPrefs.SetInt("I_playerGunLevel", i_playerGunLevel);

        ObscuredPrefs.SetInt("I_assistFireLevel", i_assistFireLevel);
        ObscuredPrefs.SetInt("I_assistElectronicLevel", i_assistElectronicLevel);
        ObscuredPrefs.SetInt("I_assistCannonLevel", i_assistCannonLevel);
        ObscuredPrefs.SetInt("I_assistMagicianLevel", i_assistMagicianLevel);
    }

    public void DataSaveEnemy()
    {
        ObscuredPrefs.SetInt("I_DungeonFloor", i_DungeonFloor);

        //적 레벨
        ObscuredPrefs.SetInt("I_EnemyLevel", i_EnemyLevel);
        ObscuredPrefs.SetInt("I_EnemySpawnIndex", i_EnemySpawnIndex);
        //보스 인덱스
        ObscuredPrefs.SetInt("I_bossIndex", i_bossIndex);

    }

    /// <summary>
    /// Overwrites the stored maximum with the current floor without comparing the two. It then logs
    /// the floor and sends it to the leaderboard when a Google Play instance exists.
    /// </summary>
    public void DataSaveUploadMaxFloor()
    {
        //층수 데이터(보상용)
        i_maxFloor = i_DungeonFloor;
        ObscuredPrefs.SetInt("I_maxFloor", i_maxFloor);

        //최대층수
        FirebaseService.Instance.SendFirebaseLog("Max_floor_" + i_maxFloor.ToString());

        if (GooglePlay.Instance != null)
        {
            GooglePlay.Instance.UploadLeaderBoardScore(i_maxFloor);
        }
    }

    public void DataSaveSkill()
    {
        ObscuredPrefs.SetBool("IsCoinDropSkillUsed", isCoinDropSkillUsed);

        ObscuredPrefs.SetInt("I_skillLeadershipLv", i_skillLeadershipLv);

        ObscuredPrefs.SetInt("I_skillFiveHitCout", i_skillFiveHitCout);

        ObscuredPrefs.SetInt("I_skillAssistantSpeedLv", i_skillAssistantSpeedLv);

    }

    public void DataSaveInapp()
    {
    }

    /// <summary>
    /// Saves the out-store upgrade levels, every opened-gun flag, the equipped gun and the
    /// out-store mode flag.
    /// </summary>
    public void DataSaveOutstore()
    {
        ObscuredPrefs.SetInt("I_OutStoreDMGLevel", i_OutStoreDMGLevel);
        ObscuredPrefs.SetInt("I_OutStoreCoinLevel", i_OutStoreCoinLevel);
        ObscuredPrefs.SetInt("I_OutStoreCriticalLevel", i_OutStoreCriticalLevel);

        for (int i = 0; i < is_opened_gun.Length; i++)
        {
            string str_gun_key = "Is_opened_gun_" + i;
            ObscuredPrefs.SetBool(str_gun_key, is_opened_gun[i]);
        }

        ObscuredPrefs.SetInt("I_gun_equiped_index", i_gun_equiped_index);

        ObscuredPrefs.SetBool("IsOutStoreNow", isOutStoreNow);

    }

    /// <summary>
    /// Writes defaults for nearly every key, including opened guns and the one-time flags, plus a
    /// few mode keys that DataLoad does not read. Only big_coin is also cleared in memory; the
    /// other fields keep their values until the next DataLoad. The login count and max floor keys
    /// are left as they are.
    /// </summary>
    public void DataRESET()
    {
        ObscuredPrefs.SetInt("I_jam", 0);

        //코인

        big_coin = 0;
        ObscuredPrefs.SetString("Str_savedata_coin", big_coin.ToString());

        ObscuredPrefs.SetInt("I_playerGunLevel", 1);

        ObscuredPrefs.SetInt("I_assistFireLevel", 0);
        ObscuredPrefs.SetInt("I_assistElectronicLevel", 0);
        ObscuredPrefs.SetInt("I_assistCannonLevel", 0);
        ObscuredPrefs.SetInt("I_assistMagicianLevel", 0);

        ObscuredPrefs.SetInt("I_DungeonFloor", 1);

        ObscuredPrefs.SetInt("I_EnemyLevel", 1);
        ObscuredPrefs.SetInt("I_EnemySpawnIndex", 1);
        ObscuredPrefs.SetInt("I_bossIndex", 0);

        ObscuredPrefs.SetBool("IsCoinDropSkillUsed", false);
        ObscuredPrefs.SetInt("I_skillLeadershipLv", 0);
        ObscuredPrefs.SetInt("I_skillFiveHitCout", 0);
        ObscuredPrefs.SetInt("I_skillAssistantSpeedLv", 0);
        ObscuredPrefs.SetBool("IsNoadsMode", false);

        //노가다스토어 강화 RESET
        ObscuredPrefs.SetInt("I_OutStoreDMGLevel", 0);
        ObscuredPrefs.SetInt("I_OutStoreCoinLevel", 0);
        ObscuredPrefs.SetInt("I_OutStoreCriticalLevel", 0);

        for (int i = 0; i < is_opened_gun.Length; i++)
        {
            string str_gun_key = "Is_opened_gun_" + i;
            ObscuredPrefs.SetBool(str_gun_key, false);
        }

        //노가다스토어 RESET
        ObscuredPrefs.SetBool("IsOutStoreNow", false);


        ObscuredPrefs.SetInt("I_gun_equiped_index", 0);

        ObscuredPrefs.SetBool("IsGDPRAgreed", false);

        ObscuredPrefs.SetBool("IsRateOnce", false);

        ObscuredPrefs.SetBool("IsTutorialOnce", false);

        ObscuredPrefs.SetBool("IsAskedNewGun", false);

        ObscuredPrefs.SetBool("IsTimeDoubleMode", false);
        ObscuredPrefs.SetBool("IsAutoShootMode", false);

    }

    /// <summary>
    /// A narrower reset: coins, gun and assist levels, dungeon and enemy progress and skills go
    /// back to defaults. i_jam, out-store levels, opened guns, the out-store flag, the boss index
    /// and the max floor are kept, and the equipped gun is written back unchanged. DataLoad then
    /// copies the stored values into the fields before GunManager.GunRefresh is called.
    /// </summary>
    public void DataRESETByOutStore()
    {
        //코인
        big_coin = 0;
        ObscuredPrefs.SetString("Str_savedata_coin", big_coin.ToString());
        ObscuredPrefs.SetInt("I_playerGunLevel", 1);

        ObscuredPrefs.SetInt("I_assistFireLevel", 0);
        ObscuredPrefs.SetInt("I_assistElectronicLevel", 0);
        ObscuredPrefs.SetInt("I_assistCannonLevel", 0);
        ObscuredPrefs.SetInt("I_assistMagicianLevel", 0);

        ObscuredPrefs.SetInt("I_DungeonFloor", 1);

        ObscuredPrefs.SetInt("I_EnemyLevel", 1);
        ObscuredPrefs.SetInt("I_EnemySpawnIndex", 1);

        ObscuredPrefs.SetBool("IsCoinDropSkillUsed", false);
        ObscuredPrefs.SetInt("I_skillLeadershipLv", 0);
        ObscuredPrefs.SetInt("I_skillFiveHitCout", 0);
        ObscuredPrefs.SetInt("I_skillAssistantSpeedLv", 0);

        ObscuredPrefs.SetInt("I_gun_equiped_index", i_gun_equiped_index);


        DataLoad();

        GunManager.Instance.GunRefresh();
    }



}
