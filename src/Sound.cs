using UnityEngine;

/// <summary>
/// Battle sound effects. The volume is not handled here: LevelControl sets AudioListener.volume
/// from the sound setting, and that applies to every source.
/// </summary>
public class Sound : MonoBehaviour
{
    AudioSource audioSource;
    AudioClip coinSound;
    AudioClip wrongMoveSound;

    void Awake()
    {
        audioSource = GetComponent<AudioSource>();
        coinSound = Resources.Load<AudioClip>("Sounds/Coin");
        wrongMoveSound = Resources.Load<AudioClip>("Sounds/WrongMove");
    }

    public void PlayCoinSound()
    {
        audioSource.PlayOneShot(coinSound);
    }

    public void PlayWrongMoveSound()
    {
        audioSource.PlayOneShot(wrongMoveSound);
    }
}
