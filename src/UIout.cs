using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

/// <summary>
/// Exit popup for the store reset: it fades in, asks, then resets progress and opens the reset
/// store.
/// </summary>
public class UIout : MonoBehaviour
{
    public Image imgFade;
    public RectTransform rtPopup;

    public GameObject goBottomGroup;

    public GameObject goPopupResetStore;
    public GameObject goLoadingPopup;
   

    private void OnEnable()
    {
        Init();    
    }

    void Init()
    {
        if(imgFade.gameObject.activeSelf)
        {
            imgFade.gameObject.SetActive(false);
        }
        // A zero-length fade leaves the image transparent, so the next open fades in from alpha 0.
        imgFade.DOFade(0.0f, 0.0f);

        if(rtPopup.gameObject.activeSelf)
        {
            rtPopup.gameObject.SetActive(false);
        }

        // Starting from zero scale lets DOScale grow the popup from nothing.
        rtPopup.localScale = Vector2.zero;

        goLoadingPopup.SetActive(false);
        goPopupResetStore.SetActive(false);
    }

    public void GetBtnGoOutPopupOpen()
    {
        imgFade.gameObject.SetActive(true);
        imgFade.DOFade(0.75f, 0.5f);

        rtPopup.gameObject.SetActive(true);
        rtPopup.localScale = Vector2.zero;

        rtPopup.DOScale(Vector2.one, 0.5f);
    }


    //Close 버튼을 누르면 팝업창 사라지기
    public void GetBtnClose()
    {
        imgFade.DOFade(0.0f, 0.5f);
        // Init runs only after the shrink completes, so the popup and fade are hidden once they
        // have animated out.
        rtPopup.DOScale(0.0f, 0.5f).OnComplete(Init);
    }

    //나가기 버튼 누르면 수행할 코드
    public void GetBtnOutEXIT()
    {
        //인게임 타격 코코팡 마스코트들 비활성화      
        InGameUIManager.Instance.goTapFireEnemy.SetActive(false);
        InGameUIManager.Instance.goTapFireBoss.SetActive(false);



        //스킬 시스템 초기화할 변수 true로
        GameDataManager.Instance.isOutStoreNow = true;

        //초기화 할 변수들 데이터 매니저에서 저장하기
        GameDataManager.Instance.DataSaveOutstore();

        //4 3 2 1 시스템 재사용을 위해 초기화 코코넛들을 하나의 메서드에서 수행
        GameDataManager.Instance.DataRESETByOutStore();

        //하단 버튼 전체 비활성화 시키기
        goBottomGroup.SetActive(false);

        //나갈것인지 물어보는 팝업창 비활성화
        imgFade.gameObject.SetActive(false);
        rtPopup.gameObject.SetActive(false);

        //인게임 UI의 자원 갯수 관련된 것들 새로고침
        InGameUIManager.Instance.CoinUpdatedCuzUsed();
        InGameUIManager.Instance.JamUpdatedCuzUsed();

        //로딩창을 하나 보여주기
        goLoadingPopup.SetActive(true);



        // The loading popup stays up for 0.5 s. StoreOpen is called by name.
        Invoke("StoreOpen", 0.5f);
    }

    void  StoreOpen()
    {
        goPopupResetStore.SetActive(true);
        StoreUI.Instance.StoreRefresh();
        goLoadingPopup.SetActive(false);
    }

}
