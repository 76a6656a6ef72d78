/*
 * Plays one of four clips on a shared AudioSource through SoundManager.PlayOneShotMusic. The
 * SoundType enum picks the clip, and PlaySoundById turns ids 1 to 4 into that enum. Nothing plays
 * if the AudioSource or the chosen clip is not assigned. Other code reaches the component through
 * the lazily cached Instance.
 */
using UnityEngine;
using DigitalRuby.SoundManagerNamespace;

public class SoundMng : MonoBehaviour
{
    public enum SoundType
    {
        PressKey,
        Buy,
        Win,
        Loss,
    }

    public AudioSource audioSource;


    [Header("Sounds")]
    [SerializeField] private AudioClip soundPressKey;
    [SerializeField] private AudioClip soundBuy;
    [SerializeField] private AudioClip soundWin;
    [SerializeField] private AudioClip soundLoss;

    private static SoundMng _instance;
    /// <summary>
    /// Found in the scene on first access. It returns null while no SoundMng exists.
    /// </summary>
    public static SoundMng Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType<SoundMng>();
            }
            return _instance;
        }
    }

    public void PlaySound(SoundType type)
    {
        // Returning early keeps PlayOneShotMusic from being called without a source.
        if (!audioSource)
        {
            return;
        }

        switch (type)
        {
            case SoundType.PressKey:
                if (soundPressKey)
                {
                    SoundManager.PlayOneShotMusic(audioSource, soundPressKey);

                }
                break;
            case SoundType.Buy:
                if (soundBuy)
                {
                    SoundManager.PlayOneShotMusic(audioSource, soundBuy);

                }
                break;
            case SoundType.Win:
                if (soundWin)
                {
                    SoundManager.PlayOneShotMusic(audioSource, soundWin);

                }
                break;
            case SoundType.Loss:
                if (soundLoss)
                {
                    SoundManager.PlayOneShotMusic(audioSource, soundLoss);

                }
                break;
        }
    }

    /// <summary>
    /// Ids map 1 PressKey, 2 Buy, 3 Win, 4 Loss. Any other id plays nothing.
    /// </summary>
    public void PlaySoundById(int id)
    { 
        switch (id)
        {
            case 1:
                PlaySound(SoundType.PressKey);
                break;
            case 2:
                PlaySound(SoundType.Buy);
                break;
            case 3:
                PlaySound(SoundType.Win);
                break;
            case 4:
                PlaySound(SoundType.Loss);
                break;
        }
    }
}
