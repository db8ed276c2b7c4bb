// Stand-in for UnityEngine.AudioSource, AudioListener and CharacterController (Unity engine), for running
// without Unity: no sound plays; CharacterController moves its transform.
using UnityEngine.Audio;

namespace UnityEngine
{
    public class AudioSource : Behaviour
    {
        public AudioMixerGroup outputAudioMixerGroup { get; set; }
        /// <summary>Stand-in only: the last clip given to PlayOneShot.</summary>
        public AudioClip lastPlayedClip { get; private set; }
        public void PlayOneShot(AudioClip clip) => lastPlayedClip = clip;
    }

    public sealed class AudioListener : Behaviour { }

    public class CharacterController : Collider
    {
        /// <summary>Moves by speed (per second) times Time.deltaTime, on the ground (y ignored); true as if grounded.</summary>
        public bool SimpleMove(Vector3 speed)
        {
            transform.position += new Vector3(speed.x, 0, speed.z) * Time.deltaTime;
            return true;
        }
    }
}
