/*
 * Refreshes one boss entry each time it is enabled by comparing its index with the current boss
 * index in GameDataManager. The current boss is fully opaque and labeled "Fight". Earlier bosses
 * show "Clear" and later ones "Lock", both at half alpha. While goTapFireEnemy is inactive, the
 * fight button is disabled and labeled "Fighting" whatever the index.
 */
using UnityEngine;
using UnityEngine.UI;
using ScottGarland;

public class BossBtnSetting : MonoBehaviour
{
	public int index = 0; //local_index

	public Button btn_this;
	public Image img_bossImg;
	public Text txt_BossName;
	public Text txt_jamValue;
	public Image img_jamIcon;
	public Button btn_fight;
	public Text txt_fight;

	void OnEnable()
	{
		SettingOn();
	}
	void SettingOn()
	{
		txt_BossName.text = BossManager.Instance.str_bossName[index];
		// index must be valid for both str_bossName and i_rewardJam in BossManager.
		txt_jamValue.text = BigInt.Tostringbig(BossManager.Instance.i_rewardJam[index]);
		if (GameDataManager.Instance.i_bossIndex == index)
		{
			btn_this.interactable = true;
			btn_fight.interactable = true;
			
			img_bossImg.color = Color.white;
			txt_jamValue.color = Color.white;
			img_jamIcon.color = Color.white;
			txt_fight.text = "Fight";
			txt_fight.color = Color.white;
		}
		else
		{
			btn_this.interactable = false;
			btn_fight.interactable = false;
            Color color = new Color(1f,1f,1f,0.5f);
			img_bossImg.color = color;
			txt_jamValue.color = color;
			img_jamIcon.color = color;

			if(GameDataManager.Instance.i_bossIndex < index)
            {
				txt_fight.text = "Lock";
			}
			if (GameDataManager.Instance.i_bossIndex > index)
			{
				txt_fight.text = "Clear";
			}
			txt_fight.color = color;
		}

		// This check comes last so that it overrides the label and interactable state set above.
		if(InGameUIManager.Instance.goTapFireEnemy.activeSelf == false)
        {
			btn_fight.interactable = false;
			txt_fight.text = "Fighting";
		}
	}
}
