/*
 * Drives the upgrade button for the assistant speed skill, whose level is kept in GameDataManager
 * and paid for with jam. GetButtonSkillSpeeder charges, raises the level and saves. Both it and
 * OnEnable end in ButtonUpdate, which recomputes the price and redraws the level text, the dimmed
 * or full colours and the button state from the current level and jam.
 */
using ScottGarland;
using System.Numerics;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class SkillSpeeder : MonoBehaviour
{

    public Button btn_upgrade;
    public Text text_skillLv;
    public Text text_skillInfo;
    public Image img_clockIcon;
    public Text text_jamPrice;
    public Image img_jamIcon;
    private void OnEnable()
    {
        ButtonUpdate();
    }
    public void ButtonUpdate()
    {
        // Price grows with the square of the level, so level 3 costs 3*3*100 = 900 jam. Level 0
        // would give 0, so it is set to 50 below.
        int _jamPrice = GameDataManager.Instance.i_skillAssistantSpeedLv * GameDataManager.Instance.i_skillAssistantSpeedLv * 100;
        if (GameDataManager.Instance.i_skillAssistantSpeedLv == 0)
        {
            _jamPrice = 50;
        }
        text_jamPrice.text = BigInt.Tostringbig(_jamPrice);
        //배속 스킬 레벨에 따른 문구 변경
        if (GameDataManager.Instance.i_skillAssistantSpeedLv < 1)
        {
            // Below level 1 the level label is hidden, and the colours set in this block are
            // overwritten by the affordability block further down.
            text_skillLv.gameObject.SetActive(false);
            text_skillInfo.color = new Color(1f, 1f, 1f, 0.5f);
            img_clockIcon.color = new Color(1f, 1f, 1f, 0.5f);
            if (_jamPrice > GameDataManager.Instance.i_jam)
            {
                text_skillInfo.color = new Color(1f, 1f, 1f, 0.5f);
                img_clockIcon.color = new Color(1f, 1f, 1f, 0.5f);

            }else
            {
                text_skillInfo.color = Color.white;
                img_clockIcon.color = Color.white;
            }
        }
        if (GameDataManager.Instance.i_skillAssistantSpeedLv >= 1 && GameDataManager.Instance.i_skillAssistantSpeedLv < 10)
        {
            // Each level takes 0.1 sec off, so level 4 shows "Lv.4(-0.4sec)".
            float _value = GameDataManager.Instance.i_skillAssistantSpeedLv * 0.1f;
            text_skillLv.gameObject.SetActive(true);
            text_skillLv.text = "Lv." + GameDataManager.Instance.i_skillAssistantSpeedLv + "(-" + _value + "sec)";
        }
        // Runs at every level, so it decides the final colours and whether the button can be
        // pressed, except at the maximum level handled next.
        if (_jamPrice > GameDataManager.Instance.i_jam)
        {
            btn_upgrade.interactable = false;
            Color _color = new Color(1f, 1f, 1f, 0.5f);
            img_jamIcon.color = _color;
            text_jamPrice.color = _color;
            text_skillInfo.color = _color;
            img_clockIcon.color = _color;
        }
        else
        {
            btn_upgrade.interactable = true;
            img_jamIcon.color = Color.white;
            text_jamPrice.color = Color.white;
            text_skillInfo.color = Color.white;
            img_clockIcon.color = Color.white;
        }
        // Checked last so that at level 10 or above the button is hidden and the info text and
        // clock return to full colour, whatever the jam count.
        if (GameDataManager.Instance.i_skillAssistantSpeedLv >= 10)
        {
            btn_upgrade.gameObject.SetActive(false);
            text_skillLv.gameObject.SetActive(true);
            float _value = GameDataManager.Instance.i_skillAssistantSpeedLv * 0.1f;
            text_skillLv.text = "Lv.MAX" + GameDataManager.Instance.i_skillAssistantSpeedLv + "(-" + _value + "sec)";
            text_skillInfo.color = Color.white;
            img_clockIcon.color = Color.white;
        }
    }
    public void GetButtonSkillSpeeder() 
    {
        if (FirebaseService.Instance != null) 
        {
            FirebaseService.Instance.SendFirebaseLog("GetButtonSkillSpeeder");
        }
        SoundManager.Instance.PlayEffect("normal_button");
        // Same price formula as ButtonUpdate, so the price shown and the amount charged stay equal
        // only while the two match.
        int _jamPrice = GameDataManager.Instance.i_skillAssistantSpeedLv * GameDataManager.Instance.i_skillAssistantSpeedLv * 100;
        if (GameDataManager.Instance.i_skillAssistantSpeedLv == 0) 
        {
            _jamPrice = 50;
        }
        // Nothing is charged when jam is short or the level has reached 10, but ButtonUpdate still
        // runs to redraw.
        if (GameDataManager.Instance.i_jam >= _jamPrice && GameDataManager.Instance.i_skillAssistantSpeedLv < 10)
        {
            GameDataManager.Instance.i_jam -= _jamPrice;
            InGameUIManager.Instance.JamUpdatedCuzUsed();
            GameDataManager.Instance.i_skillAssistantSpeedLv++;
            GameDataManager.Instance.DataSaveSkill();
        }
        ButtonUpdate();

    }
}
