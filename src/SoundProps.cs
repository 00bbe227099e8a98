/*
 * Serializable sets of audio clips for playing, game over and each rotation direction.
 */
using UnityEngine;

[System.Serializable]
public class SoundProps
{

    public AudioClip[] playing;
    public         AudioClip[] gameOver;
    public         AudioClip[] rotateLeftSounds;
    public         AudioClip[] rotateRightSounds;
}
