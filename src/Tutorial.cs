using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

/// <summary>
/// First-play guide: it blinks a hand hint, then highlights the upgrade button until the gun level
/// rises. Once isTutorialOnce is saved, Init destroys the object.
/// </summary>
public class Tutorial : MonoBehaviour
{
    //4단계에서 가이드가 모두 완성된 상태인지 체크하는 bool변수
    private bool isHandleFinished = false;

    //UI버튼들 중에서 TAP! 옆에 가이드를 보여줄 핸들 이미지
    public Image img_Handle0;
    public Image img_Handle1;

    //TAP! 텍스트
    public GameObject rtTxtTap;

    //초반 튜토리얼 어쏘리는 1회성이기 때문에 중복 발동 방지를 위한 변수
    private bool isUpgradeOnce = false;

    //업그레이드 버튼이 있어야 할 위치 가져오기
    public RectTransform btn_UpgradePos;

    //튜토리얼의 배경으로 깔리게 하기 위해 어둡게 처리하는 Image
    public Image imgBlackFade;

    //업그레이드 창의 Upgrade 버튼
    public RectTransform btn_Upgrade;
    public Text upgrade;

    public Text txtUpgeadePrice;

    private void OnEnable()
    {
        Init();
    }

    //튜토리얼에서 필요한 기본 세팅
    private void Init()
    {
        img_Handle0.gameObject.SetActive(false);
        img_Handle1.gameObject.SetActive(false);
        rtTxtTap.gameObject.SetActive(false);
        upgrade.gameObject.SetActive(false);
        isHandleFinished = false;
        isUpgradeOnce = false;
        imgBlackFade.gameObject.SetActive(false);
        btn_Upgrade.gameObject.SetActive(false);

        //만약 튜토리얼 돌 조작법 가르쳐주기를 최초 접속이라서 처음 해야 한다면
        if (!GameDataManager.Instance.isTutorialOnce)
        {
            StartCoroutine(HandleOnOff());
        }
        else //한번이라도 완료한 유저라면 튜토리얼 객체는 삭제한다.
        {
            
            GameObject.Destroy(this.gameObject);
        }
    }

    /// <summary>
    /// Swaps the two hand images every 0.3 s. After the ninth swap (about 2.7 s) it hides both and
    /// sets isHandleFinished, which Update waits for.
    /// </summary>
    IEnumerator HandleOnOff()
    {
        float duration = 0.3f;
        float total = 0.0f;
        int i_count = 0;

        img_Handle0.gameObject.SetActive(true);
        rtTxtTap.gameObject.SetActive(true);

        while (true)
        {
            total += Time.deltaTime;  

            if (total > duration)
            {
                if(img_Handle0.gameObject.activeSelf)
                {
                    img_Handle0.gameObject.SetActive(false);
                    img_Handle1.gameObject.SetActive(true);
                }
                else
                {
                    img_Handle0.gameObject.SetActive(true);
                    img_Handle1.gameObject.SetActive(false);
                }
                // Resetting to zero instead of subtracting duration drops any frame overshoot, so
                // each interval runs a little over 0.3 s.
                total = 0.0f;

                i_count++;

                if (i_count > 8)
                {
                    isHandleFinished = true;

                    rtTxtTap.SetActive(false);

                    img_Handle0.gameObject.SetActive(false);
                    img_Handle1.gameObject.SetActive(false);

                    yield break;
                }
            }


            yield return null;
        }
        
    }

    void Update()
    {
        // Fires only after the blink ends and the player can afford the next gun upgrade.
        // isUpgradeOnce stops it being scheduled again on every frame.
        if (
            GameDataManager.Instance.big_coin >= GunManager.Instance.i_gunUpgradePrice
            && isUpgradeOnce == false
            && isHandleFinished
            )
        {
            isUpgradeOnce = true;

            // Invoke looks the method up by name, so renaming CorCallUpgradeTutor needs this
            // string changed too.
            Invoke("CorCallUpgradeTutor", 0.2f); //0.2초 동안 생각할 시간 주기
        }
    }
    void CorCallUpgradeTutor() //업그레이드 튜토리얼 가이드 켜기
    {
        StartCoroutine(UpgradeTutorial());
    }

    IEnumerator UpgradeTutorial() //마무리 튜토리얼
    {
        imgBlackFade.gameObject.SetActive(true);
        imgBlackFade.color = new Color(0.0f, 0.0f, 0.0f, 0.0f);
        imgBlackFade.DOFade(0.8f, 0.3f);


        btn_Upgrade.gameObject.SetActive(true);
        // Puts the tutorial button over the spot where the real upgrade button sits.
        btn_Upgrade.position = btn_UpgradePos.position;

        upgrade.gameObject.SetActive(true);

        // Captured once; the loop below ends on any level rise past this value, whatever causes
        // it.
        int nowLv = GameDataManager.Instance.i_playerGunLevel;
        txtUpgeadePrice.text = BigInt.Tostringbig(GunManager.Instance.i_gunUpgradePrice);

        // -1 loops repeat the punch until DOKill below stops it.
        btn_Upgrade.DOPunchScale(Vector3.one * 0.05f, 0.7f, 10, 1.0f).SetLoops(-1, LoopType.Restart);

        while (true)
        {
            //총 레벨이 오르면
            if (nowLv < GameDataManager.Instance.i_playerGunLevel)
            {
                //이때 어둡게 했던 화면 없애주기
                imgBlackFade.gameObject.SetActive(false);

                //업그레이드 버튼의 주기적 움직임 종료하기
                btn_Upgrade.DOKill(false);
                btn_Upgrade.gameObject.SetActive(false);
                upgrade.gameObject.SetActive(false);

                //튜토리얼 okay변수 true값대입 및 저장완료
                GameDataManager.Instance.isTutorialOnce = true;
                // Saved so that Init destroys the tutorial on later launches.
                GameDataManager.Instance.DataSaveOnce();

                yield break;
            }

            yield return null;
        }
    }

}
