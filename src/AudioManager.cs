/*
 * Keeps one reachable instance that drives the main camera's AudioSource for looping background
 * music and fires one-shot effects, all gated by a mute flag saved in PlayerPrefs. Awake reads the
 * flag and briefly applies the opposite playing or paused state; Start then passes it through
 * SwitchMuteState, which puts the music into its real state. Effects can be rate-limited per clip:
 * AddClipPlaySpacing registers a clip, PlayEffectSound uses up its ready flag, and Update re-arms
 * the flag once the spacing has passed.
 */
using System.Collections.Generic;
using UnityEngine;

public class AudioManager : MonoBehaviour
{
    private static AudioManager _instance;
    private bool isPlayMusic;
    [HideInInspector]
    public bool isMuteBgm;
    #region 列表
    public AudioSource bgmAudioSource;
    public AudioClip bossBgm;
    public AudioClip mainBgm;
    public AudioClip shopBgm;
    public AudioClip bombClip;
    public AudioClip FuseClip;
    #endregion
    public static AudioManager Instance
    {
        get
        {
            // Set in Awake, so it is null before any instance has woken and points at whichever
            // instance woke last.
            return _instance;
        }
    }
    private void Awake()
    {
        _instance = this;
        // PlayerPrefs stores 0 for sound on and 1 for muted, with 0 as the default. Here isPlayMusic
        // is read as sound on; Start hands it to SwitchMuteState, which inverts it, so from then on
        // it is true when muted.
        isPlayMusic = PlayerPrefs.GetInt("isPlayMusic", 0) != 0 ? false : true;
        bgmAudioSource = Camera.main.GetComponent<AudioSource>();
        bgmAudioSource.loop = true;
        ifPause();
    }

    [HideInInspector]
    public int ifMute;
    public bool IsMute
    {
        get
        {
            // After Start this is true when sound is muted, whatever the property name suggests.
            return isPlayMusic;
        }
    }
    void Start()
    {

        FuseClip = Resources.Load<AudioClip>("AudioClips/Fuse");
        vmList = new List<VoiceLimitation>();
        SwitchMuteState(isPlayMusic);
    }
    #region AudioClip限音
    public class VoiceLimitation
    {
        private AudioClip clip;
        private float spacingTime;
        private float time;
        private bool ifPlay;

        public AudioClip Clip { get { return clip; } set { clip = value; } }
        public float SpacingTime { get { return spacingTime; } set { spacingTime = value; } }
        public float Time { get { return time; } set { time = value; } }
        public bool IfPlay { get { return ifPlay; } set { ifPlay = value; } }
    }
    List<VoiceLimitation> vmList;

    void Update()
    {
        if (vmList == null)
            return;
        for (int i = 0; i < vmList.Count; i++)
        {
            // Re-arms when the time since the previous re-arm, not since the last play, exceeds
            // the spacing. Time starts at 0, so a clip with spacing 0.5 that plays at t=3 is
            // re-armed on the very next frame.
            if (!vmList[i].IfPlay && Time.time - vmList[i].Time > vmList[i].SpacingTime)
            {
                vmList[i].Time = Time.time;
                vmList[i].IfPlay = true;
            }
        }
    }
    #endregion
    #region 播放音效接口
    public void SwitchMuteState(bool state)
    {
        // A state of true means sound on: it clears the mute flag, stores 0 and resumes the music.
        isPlayMusic = !state;
        PlayerPrefs.SetInt("isPlayMusic", state ? 0 : 1);
        ifPause();
    }
    private void ifPause()
    {
        if (isPlayMusic)
        {
            bgmAudioSource.Pause();
        }
        else
        {
            bgmAudioSource.Play();
        }
    }

    /// <summary>
    /// 播放音效
    /// </summary>
    public void PlayEffectSound(AudioClip clip)
    {
        // While muted nothing plays. Registered clips go through the limiter; any other clip plays
        // at (0, 0, -10) on every call.
        if (!isPlayMusic)
        {
            if (vmList != null && vmList.FindIndex(tm => tm.Clip == clip) >= 0)
            {
                PlayLimitedVoice(clip, vmList.FindIndex(tm => tm.Clip == clip));
            }
            else
                AudioSource.PlayClipAtPoint(clip, new Vector3(0, 0, -10));
        }
    }
    /// <summary>
    /// 切换Bgm背景音
    /// </summary>
    public void ChangeBgm(AudioClip clip,bool noBgm = true,float volume=1.0f)
    {
        if (!isPlayMusic)
        {
            // noBgm defaults to true, so a call with only a clip stops the music; pass false to
            // switch clips and play. While muted the whole call is ignored and isMuteBgm keeps its
            // old value.
            isMuteBgm = noBgm;
            if (!isMuteBgm)
            {
                if (bgmAudioSource.clip != clip)
                {
                    bgmAudioSource.clip = clip;
                }
                bgmAudioSource.mute = false;
                bgmAudioSource.loop = true;
                bgmAudioSource.volume = volume;
                bgmAudioSource.Play();
            }
            else
            {
                bgmAudioSource.Stop();
                bgmAudioSource.loop = false;
                bgmAudioSource.volume = 0;
                bgmAudioSource.mute = true;
            }
        }
    }

    void PlayLimitedVoice(AudioClip clip, int index)
    {
        if (vmList[index].IfPlay)
        {
            vmList[index].IfPlay = false;
            AudioSource.PlayClipAtPoint(clip, new Vector3(0, 0, -10));
        }
    }

    public void AddClipPlaySpacing(AudioClip clip, float spacingTime)
    {
        // A clip that is already registered keeps its first spacing and the new value is dropped.
        // New entries start ready, so their first play happens at once.
        if (vmList.FindIndex(tm => tm.Clip == clip) < 0)
        {
            VoiceLimitation tmp = new VoiceLimitation();
            tmp.Clip = clip;
            tmp.SpacingTime = spacingTime;
            tmp.Time = 0;
            tmp.IfPlay = true;
            vmList.Add(tmp);
        }
    }
    #endregion

    private int ifChange;
    bool ifClick = true;
    private void Change()
    {
        // Flips ifChange between 0 and 1; any other value is left as it is.
        if (ifChange == 0)
        {
            ifChange = 1;
        }
        else if (ifChange == 1)
            ifChange = 0;
        ifClick = true;
    }
}
