/*
 * Shows a fixed jam price on a skill button each time the object is enabled. It dims the info
 * text, price and icons to half transparency when the stored jam is below that price, and shows
 * them at full colour otherwise.
 */
using UnityEngine;
using UnityEngine.UI;

public class SkillUIRefresh : MonoBehaviour
{
    public int i_jamPrice;//보석 가격
    public Button btn_this;//스킬 버튼
    public Text text_info;//이름 아래 설명
    public Text text_jamPrice;//보석 가격 텍스트
    public Image img_jam;//가격 옆 보석 이미지
    public Image img_coin;//(있을수도 없을수도)
    private void OnEnable()
    {
        SettingOn();
    }
    void SettingOn()
    {
        text_jamPrice.text = i_jamPrice.ToString();
        if (GameDataManager.Instance.i_jam >= i_jamPrice)
        {
            btn_this.interactable = true;
            text_info.color = Color.white;
            text_jamPrice.color = Color.white;
            img_jam.color = Color.white;
            // The coin image is optional, so it is only tinted when assigned.
            if (img_coin != null)
            {
                img_coin.color = Color.white;
            }
        }
        else
        {
            Color _Color = new Color(1f, 1f, 1f, 0.5f);
            btn_this.interactable = true;
            text_info.color = _Color;
            text_jamPrice.color = _Color;
            img_jam.color = _Color;
            if (img_coin != null)
            {
                img_coin.color = _Color;
            }
        }
    }
}
