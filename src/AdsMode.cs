/*
 * Runs two timed boosts: a double mode lasting 20 minutes and an auto-shoot mode lasting 15
 * minutes. AdmobService starts each one after a rewarded ad, or directly in no-ads mode. The end
 * time and an active flag are stored in ObscuredPrefs, so Initialize can resume a running boost
 * when the component is enabled again. Each boost has a coroutine that swaps the ad icon for a
 * countdown text, disables the button and polls the clock every frame. Once the end time passes,
 * it restores the button and clears the flag.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;


public class AdsMode : MonoBehaviour
{
	public static AdsMode Instance;

	public bool isNoadsMode = false;

	public Button btn_doubleMode;
	public Text textDoubleModeTimmer;
	public GameObject goIconDoubleModeAd;

	public Button btn_AutoMode;
	public Text textAutoModeTimmer;
	public GameObject goIconAutoModeAd;

	DateTime timeNow;
	DateTime timeDoubleMode;
	DateTime timeAutoMode;

	public bool isTimeDoubleMode = false;
	public bool isAutoShootMode = false;

	void OnEnable()
	{
		Instance = this;

		Initialize();
	}

	/// <summary>
	/// This must run before any timer coroutine, because the coroutines read timeDoubleMode and
	/// timeAutoMode, which are set only here or in the GetBtn methods.
	/// </summary>
	public void Initialize()
	{
		isNoadsMode = ObscuredPrefs.GetBool("IsNoadsMode",false);
		isTimeDoubleMode = ObscuredPrefs.GetBool("IsTimeDoubleMode", false);
		isAutoShootMode = ObscuredPrefs.GetBool("IsAutoShootMode", false);

		if (isTimeDoubleMode == false)
		{
			goIconDoubleModeAd.SetActive(true);
			textDoubleModeTimmer.gameObject.SetActive(false);
			btn_doubleMode.interactable = true;
		}
        else
        {
			goIconDoubleModeAd.SetActive(false);
			textDoubleModeTimmer.gameObject.SetActive(true);

			var timeDoubleMode_String = ObscuredPrefs.GetString("StrTimeDoubleMode");
			// The end time is written with DateTime.ToString and read back with DateTime.Parse,
			// both using the current culture, so the stored text must be in that culture's format.
			timeDoubleMode = DateTime.Parse(timeDoubleMode_String);


			StopCoroutine(TimmerDoubleMode());
			StartCoroutine(TimmerDoubleMode());
        }

		if (isAutoShootMode == false)
		{
			goIconAutoModeAd.SetActive(true);
			textAutoModeTimmer.gameObject.SetActive(false);
			btn_AutoMode.interactable = true;
		}
		else
		{
			goIconAutoModeAd.SetActive(false);
			textAutoModeTimmer.gameObject.SetActive(true);

			var timeAutoMode_String = ObscuredPrefs.GetString("StrTimeAutoMode");
			timeAutoMode = DateTime.Parse(timeAutoMode_String);

			StopCoroutine(TimmerAutoMode());
			StartCoroutine(TimmerAutoMode());
		}
	}

	public void GetBtnDoubleMode()
	{
		// Example: if pressed at 14:00:00, the boost ends at 14:20:00 and the first frame after
		// the 0.2 second wait shows "19 : 59".
		timeNow = System.DateTime.Now;
		timeDoubleMode = timeNow.AddMinutes(20);
		ObscuredPrefs.SetString("StrTimeDoubleMode", timeDoubleMode.ToString());

		isTimeDoubleMode = true;
		DataSaveAdsMode();

		StartCoroutine(TimmerDoubleMode());
	}
	IEnumerator TimmerDoubleMode()
	{
        yield return new WaitForSeconds(0.2f);

		goIconDoubleModeAd.SetActive(false);
		textDoubleModeTimmer.gameObject.SetActive(true);

		// DoubleModeOnOff is called once here when the boost starts and once more at expiry, so
		// the two calls bracket the boost.
		GunManager.Instance.DoubleModeOnOff();
		btn_doubleMode.interactable = false;

		while (true)
        {
			TimeSpan leftTime = timeDoubleMode - DateTime.Now;
			// Minutes and Seconds are TimeSpan components with no zero padding, so 5 minutes 3
			// seconds shows as "5 : 3".
			String text = String.Format("{0} : {1}", leftTime.Minutes, leftTime.Seconds);
			textDoubleModeTimmer.text = text;

			// Once the end time has passed, both components of the negative span are zero or
			// below. An end time that was already past when restored therefore ends the boost on
			// the first pass.
			if (leftTime.Minutes <= 0 && leftTime.Seconds <= 0)
			{
				isTimeDoubleMode = false;
				DataSaveAdsMode();

				GunManager.Instance.DoubleModeOnOff();
				goIconDoubleModeAd.SetActive(true);
				textDoubleModeTimmer.gameObject.SetActive(false);
				btn_doubleMode.interactable = true;

				yield break;
			}
			yield return null;
		}
	}
	public void GetBtnAutoMode()
	{
		timeNow = System.DateTime.Now;
		// Same flow as double mode, with a 15 minute span; at 14:00:00 the boost ends at 14:15:00.
		timeAutoMode = timeNow.AddMinutes(15);
		ObscuredPrefs.SetString("StrTimeAutoMode", timeAutoMode.ToString());

		isAutoShootMode = true;
		DataSaveAdsMode();

		StartCoroutine(TimmerAutoMode());
	}
	IEnumerator TimmerAutoMode()
	{
		yield return new WaitForSeconds(0.2f);

		goIconAutoModeAd.SetActive(false);
		textAutoModeTimmer.gameObject.SetActive(true);

		GunManager.Instance.AutoModeOn();
		btn_AutoMode.interactable = false;

		while (true)
		{
			TimeSpan leftTime = timeAutoMode - DateTime.Now;
			String text = String.Format("{0} : {1}", leftTime.Minutes, leftTime.Seconds);
			textAutoModeTimmer.text = text;

			if (leftTime.Minutes <= 0 && leftTime.Seconds <= 0)
			{
				goIconAutoModeAd.SetActive(true);
				isAutoShootMode = false;
				DataSaveAdsMode();
				textAutoModeTimmer.gameObject.SetActive(false);
				btn_AutoMode.interactable = true;

				yield break;
			}
			yield return null;
		}
	}
	/// <summary>
	/// Called after every flag change so that a restart restores the same state; it also rewrites
	/// isNoadsMode with its current value.
	/// </summary>
	public void DataSaveAdsMode()
	{
		ObscuredPrefs.SetBool("IsTimeDoubleMode", isTimeDoubleMode);
		ObscuredPrefs.SetBool("IsAutoShootMode", isAutoShootMode);
		ObscuredPrefs.SetBool("IsNoadsMode", isNoadsMode);
	}
}
