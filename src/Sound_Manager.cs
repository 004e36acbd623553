/*
 * Static front end for game audio, backed by the last Sound_Manager to run Awake. Effects are
 * looked up by SoundClipType and played as one-shots on a shared source. The main BGM source is
 * swapped by clip, and a second BGM source carries the fever track alongside it. Every static call
 * returns quietly when no instance exists. The saved "Sound" preference sets all three volumes at
 * Start and is toggled between 0 and 1.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[System.Serializable]
public class SoundClipInfo {
    public SoundClipType clipType;
    public AudioClip clip;
}

public class Sound_Manager : MonoBehaviour {

    public AudioSource source_BGM;
    public AudioSource source_Effect;
    public AudioSource source_BGM2;

    public AudioClip bgm_Lobby;
    public AudioClip bgm_InGame;
    public AudioClip bgm_InGame2;
    public AudioClip bgm_InGame3;
    public AudioClip bgm_Win;
    public AudioClip bgm_Lose;
    public AudioClip bgm_Fever;

    public List<SoundClipInfo> soundInfoList = new List<SoundClipInfo>();
    /// <summary>
    /// Assigned in Awake with no duplicate check, so a later instance replaces an earlier one.
    /// </summary>
    static Sound_Manager instance;

    void Awake() {
        instance = this;
    }


    void Start() {
        float volume = PlayerPrefs.GetFloat("Sound", 1f);
        SetVolume_All(volume);
    }


    public static void PlaySound_Effect(SoundClipType clipType) {
        if(instance == null) { return; }
        instance._PlaySound_Effect(clipType);
    }

    public static void DelayPlaySound_Effect(SoundClipType clipType, float delayTime) {
        if(instance == null) { return; }
        // The delay coroutine runs on the instance, so the sound is lost if that object is
        // disabled or destroyed before it fires.
        instance.StartCoroutine(instance.Co_DelayPlaySound_Effect(clipType, delayTime));
    }

    void _PlaySound_Effect(SoundClipType clipType) {

        // The first entry with a matching type wins; a missing entry or clip is logged and nothing
        // plays. PlayOneShot lets effects overlap on one source.
        SoundClipInfo clip = soundInfoList.Find(x => x.clipType == clipType);
        if(clip == null || clip.clip == null) { Debug.Log(clipType.ToString() + " NULL!!!"); return; }
        source_Effect.PlayOneShot(clip.clip);
    }


    IEnumerator Co_DelayPlaySound_Effect(SoundClipType clipType, float delayTime) {
        yield return new WaitForSeconds(delayTime);
        _PlaySound_Effect(clipType);
    }


    public static void Stop_BGM() {
        if(instance == null) { return; }
        instance._Stop_BGM();
    }

    public static void Stop_BGM2() {
        if(instance == null) { return; }
        instance.source_BGM2.Stop();
        instance.source_BGM2.clip = null;
    }

    public static void PlaySound_LobbyBGM() {
        if(instance == null) { return; }
        instance._PlaySound_BGM(instance.bgm_Lobby);
    }

    public static void PlaySound_InGameBGM() {
        if(instance == null) { return; }
        instance._PlaySound_BGM(instance.bgm_InGame);
    }
    public static void PlaySound_InGameBGM2() {
        if(instance == null) { return; }
        instance._PlaySound_BGM(instance.bgm_InGame2);
    }

    public static void PlaySound_InGameBGM3() {
        if(instance == null) { return; }
        instance._PlaySound_BGM(instance.bgm_InGame3);
    }

    public static void PlaySound_InGameBGMWin() {
        if(instance == null) { return; }
        instance._PlaySound_BGM(instance.bgm_Win);
    }

    public static void PlaySound_InGameBGMLose() {
        if(instance == null) { return; }
        instance._PlaySound_BGM(instance.bgm_Lose);
    }

    public static void PlaySound_InGameBGMFever() {
        if(instance == null) { return; }
        // Stops any previous fever clip and plays the new one on the second source, leaving the
        // main BGM running.
        Stop_BGM2();

        instance.source_BGM2.clip = instance.bgm_Fever;
        instance.source_BGM2.Play();
    }

    void _PlaySound_BGM(AudioClip clip) {
        // Stopping before playing restarts the track from its beginning, even when the same clip
        // is requested again.
        _Stop_BGM();
        source_BGM.clip = clip;
        source_BGM.Play();
    }

    void _Stop_BGM() {
        source_BGM.Stop();
        source_BGM.clip = null;
    }

    public static void SetVolume_BGM(float vol) {
        if(instance == null) { return; }
        instance.source_BGM.volume = vol;
    }

    public static void SetVolume_Effect(float vol) {
        if(instance == null) { return; }
        instance.source_Effect.volume = vol;
    }

    public static void SetVolume_All(float vol) {
        SetVolume_BGM(vol);
        SetVolume_Effect(vol);

        if(instance != null) {
            instance.source_BGM2.volume = vol;
        }
    }

    public static float GetVolume() {
        if(instance == null) { return 0f; }
        // Reports only the main BGM volume, which SetVolume_All keeps equal to the other two.
        return instance.source_BGM.volume;
    }

    public static void SwitchVolume_All() {
        if(instance == null) { return; }

        float curVolume = PlayerPrefs.GetFloat("Sound", 1f);
        // Toggles on the saved preference rather than the live volume. Any positive saved value
        // mutes, 0 restores full volume, and the result is saved back.
        if(curVolume > 0f) { curVolume = 0f; }
        else { curVolume = 1f; }

        SetVolume_All(curVolume);
        PlayerPrefs.SetFloat("Sound", curVolume);
    }
}
