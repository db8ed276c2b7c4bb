/*
 * On Awake, routes this object's AudioSource into the AudioManager's map-music mixer group, and
 * only logs when either of them is missing.
 */
using UnityEngine;
using UnityEngine.Audio;

public class MapMusic : MonoBehaviour {

    public void Awake(){
        Logger.Log("MapMusic Awake");
        var audioSource = GetComponent<AudioSource>();
        if(audioSource == null){
            Logger.Log("AS is NULL");
            return;
        }
        if(AudioManager.Instance != null){
            audioSource.outputAudioMixerGroup = AudioManager.Instance.MapMusic;    
        }else{
            Logger.Log("AudioManager is NULL");
        }
        Logger.Log("MapMusic End Awake");
    }
}
