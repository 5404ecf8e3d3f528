/*
 * Keeps one mute flag alive across scene loads; any later copy destroys its own GameObject,
 * leaving the first in Instance.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class AmbientAudioState : MonoBehaviour
{
    public static AmbientAudioState Instance;
    public bool isMuted = false;

    void Awake(){
        if(Instance != null){
            Destroy(this.gameObject);
        } else{
            Instance = this;
            DontDestroyOnLoad(this);
        }
    }
}
