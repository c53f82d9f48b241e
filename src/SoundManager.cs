/*
 * Keeps one persistent audio manager that loads every clip under Resources Sounds/BGM and
 * Sounds/Effects into name-keyed dictionaries at startup. Music runs through a single channel
 * whose volume DOTween fades. Effects go to the first idle source in a pool, or to a dedicated
 * source for effects that must be heard. The on/off flags are read from and written to
 * ObscuredPrefs, and PauseSound and ResumeSound pair up to freeze and restore Time.timeScale along
 * with the music.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class SoundManager : MonoBehaviour
{
    public static SoundManager Instance;
    public AudioSource bgmChannel;
    public List<AudioSource> effectChannel;
    public AudioSource mustPLAY;
    public AudioSource playToFin;
    public Dictionary<string, AudioClip> bgmDic;
    public Dictionary<string, AudioClip> effectDic;
    public bool isEffectOn;
    public bool isBGMOn;
    private void Awake()
    {
        // Only the first instance is kept; a later copy (the scene loaded again) destroys itself.
        if (Instance == null)
        {
            Instance = this;
        }
        else
        {
            Destroy(gameObject);
            return;
        }
        bgmDic = new Dictionary<string, AudioClip>();
        effectDic = new Dictionary<string, AudioClip>();

        AudioClip[] audioBGMArr = Resources.LoadAll<AudioClip>("Sounds/BGM/");
        AudioClip[] audioEffectArr = Resources.LoadAll<AudioClip>("Sounds/Effects/");

        for (int i = 0; i < audioBGMArr.Length; i++)
        {
            // Add throws if two clips share a name, so clip names within each folder must be
            // unique.
            bgmDic.Add(audioBGMArr[i].name, audioBGMArr[i]);
        }
        for (int i = 0; i < audioEffectArr.Length; i++)
        {
            effectDic.Add(audioEffectArr[i].name, audioEffectArr[i]);
        }
        // Both settings default to on when nothing has been saved yet.
        isEffectOn = CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetBool("EffectOn", true);
        isBGMOn = CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetBool("BGMOn", true);
        DontDestroyOnLoad(this.gameObject);
    }
    public void DataSave()
    {
        CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetBool("EffectOn", isEffectOn);
        CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetBool("BGMOn", isBGMOn);
    }
    public bool SetBGM(string _keyName) 
    {
        if (!isBGMOn) //bgm이 off였다면 
        {
            return false;
        }
        // Throws if no clip has that name; the clip is only assigned and stopped here, so PlayBGM
        // must be called to hear it.
        bgmChannel.clip = bgmDic[_keyName];
        bgmChannel.Stop();
        return true;
    }
    public void PauseSound()
    {
        Time.timeScale = 0f;
        DataSave();
        // Settings are saved before the music is cut so ResumeSound can read them back.
        StopBGM(false, 1f);
    }
    //Time.timescale을 pause했을 때, 0으로 해놔서 다시 풀어주는 거임
    public void ResumeSound()
    {
        Time.timeScale = 1f;
        isEffectOn = CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetBool("EffectOn", true);
        isBGMOn = CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetBool("BGMOn", true);
        // Music fades back in over 5 seconds, and PlayBGM stops it again if music is switched off.
        PlayBGM(true, 5f);
    }
    public void PlayBGM(bool _isFade = true, float _sec = 5f)
    {
        if (_isFade) 
        {
            bgmChannel.Play();
            bgmChannel.volume = 0;
            bgmChannel.DOFade(1, _sec);
        } else 
        {
            bgmChannel.volume = 1;
            bgmChannel.Play();
        }
        // With music on it keeps playing at the volume set above; with it off the music is stopped
        // again straight away.
        if (isBGMOn) 
        {
            return;
        }
        StopBGM(false, 1f);
    }

    public void StopBGM(bool _isFade = false, float _sec = 1f) 
    {
        if (_isFade)
        {
            bgmChannel.volume = 1;
            bgmChannel.DOFade(0, _sec).OnComplete(() => 
            {
                bgmChannel.Stop();
            });
        }
        else 
        {
            bgmChannel.Stop();
        }
    }

    public bool PlayEffect(string _keyName)
    {
        if (!isEffectOn)
        {
            return false;
        }
        if (!effectDic.ContainsKey(_keyName))
        {
            return false;
        }
        // Uses the first idle source; if every source is busy the effect is skipped but true is
        // still returned.
        for (int i = 0; i < effectChannel.Count; i++)
        {
            if (effectChannel[i] != null && !effectChannel[i].isPlaying)
            {
                effectChannel[i].clip = effectDic[_keyName];
                effectChannel[i].Play();
                break;
            }
        }
        return true;
    }
    public bool PlayEffectMUST(string _keyName)
    {
        if (!isEffectOn)
        {
            return false;
        }
        if (!effectDic.ContainsKey(_keyName))
        {
            return false;
        }
        Debug.Log(effectDic[_keyName]);
        // The dedicated source drops whatever it was playing to start this clip.
        mustPLAY.clip = effectDic[_keyName];
        mustPLAY.Play();

        return true;
    }
    public bool StopEffectMUST(string _keyName)
    {
        if (!isEffectOn)
        {
            return false;
        }
        if (!effectDic.ContainsKey(_keyName))
        {
            return false;
        }
        mustPLAY.clip = effectDic[_keyName];
        mustPLAY.Stop();
        return true;
    }
    public void SetVolume(float _volume)
    {
        // With music off only the music volume is zeroed, and effect volumes are left as they
        // were.
        if (!isBGMOn)
        {
            bgmChannel.volume = 0f;
        }
        else
        {
            bgmChannel.volume = _volume;
            for (int i = 0; i < effectChannel.Count; i++)
            {
                effectChannel[i].volume = _volume;
            }
        }
    }

    /// <summary>
    /// Only playback and volume change here; isBGMOn is not updated, so DataSave keeps the old
    /// value unless the caller sets it.
    /// </summary>
    public void OnIsBGMChange(bool _value)
    {
        if (_value)
        {
            bgmChannel.Play();
            bgmChannel.volume = 1f;
        }
        else
        {
            bgmChannel.Pause();
            bgmChannel.volume = 0f;
        }
    }
    public void OnIsEffectChange(bool _value)
    {
        // Switching on does nothing here; switching off stops and clears every pooled source but
        // not the dedicated one.
        if (!_value)
        {
            for (int i = 0; i < effectChannel.Count; i++)
            {
                effectChannel[i].Stop();
                effectChannel[i].clip = null;
            }
        }
    }
}
