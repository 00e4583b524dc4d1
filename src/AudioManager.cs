/*
 * Plays sounds by name: _SetData registers or reconfigures one AudioSource per name on this kept
 * object and loads its clip. _Play, isPlaySound, _ALLSoundStop and _StopEffect then look the
 * source up by that name. _SetData must come first, since _Play and _StopEffect throw
 * KeyNotFoundException for an unregistered name, while isPlaySound just gives false.
 */
using UnityEngine;
using MyLib.MyDT;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// 名前で登録した音を鳴らす
/// </summary>
public class AudioManager : MonoBehaviour
{
    public static AudioManager instance;

    private readonly Dictionary<string, AudioSource> dicSource = new Dictionary<string, AudioSource>();

    /// <summary>
    /// 起動時に一度だけ
    /// </summary>
    private void Awake()
    {
        instance = this;
        DontDestroyOnLoad(this.gameObject);
    }

    /// <summary>
    /// 音の再生元を名前で登録し、Resources/Sound からクリップを読み込む
    /// </summary>
    public void _SetData(string strName, enumSoundType eType, bool bPlayOnAwake, float fVolume, bool bLoop)
    {
        AudioSource asSource;
        if (!this.dicSource.TryGetValue(strName, out asSource))
        {
            asSource = this.gameObject.AddComponent<AudioSource>();
            this.dicSource[strName] = asSource;
        }
        // A name without a sound file gives a null clip, and Play then does nothing.
        asSource.clip = Resources.Load<AudioClip>("Sound/" + strName);
        asSource.playOnAwake = bPlayOnAwake;
        asSource.volume = fVolume;
        asSource.loop = bLoop;
    }

    /// <summary>
    /// 再生する
    /// </summary>
    public void _Play(string strName)
    {
        this.dicSource[strName].Play();
    }

    /// <summary>
    /// 再生中かどうか
    /// </summary>
    public bool isPlaySound(string strName)
    {
        AudioSource asSource;
        return this.dicSource.TryGetValue(strName, out asSource) && asSource.isPlaying;
    }

    /// <summary>
    /// 全ての音を止める
    /// </summary>
    public void _ALLSoundStop()
    {
        foreach (AudioSource asSource in this.dicSource.Values)
        {
            asSource.Stop();
        }
    }

    /// <summary>
    /// 指定の秒数でフェードアウトして止める
    /// </summary>
    public void _StopEffect(string strName, float fSeconds)
    {
        StartCoroutine(this.scFadeOut(this.dicSource[strName], fSeconds));
    }

    /// <summary>
    /// 音量を10段階で下げて止め、音量を元に戻す
    /// </summary>
    private IEnumerator scFadeOut(AudioSource asSource, float fSeconds)
    {
        float fVolume = asSource.volume;
        // The fade takes ten steps of fSeconds/10 each. With volume 0.8 over 1 second, the volume
        // becomes 0.72, 0.64 … 0 at 0.1-second steps; then the source stops and 0.8 is restored
        // for the next Play.
        for (int i = 9; i >= 0; i--)
        {
            yield return new WaitForSeconds(fSeconds / 10);
            asSource.volume = fVolume * i / 10;
        }
        asSource.Stop();
        asSource.volume = fVolume;
    }
}
