/*
 * A clickable toggle that flips the shared mute flag in AmbientAudioState, then mutes MusicSource
 * and greys the sprite to match.
 */
using UnityEngine;

public class PlayStopMusic : MonoBehaviour
{
    public AudioSource MusicSource;
    public SpriteRenderer SpriteRenderer;
    public Color activeColor = Color.white;
    public Color inactiveColor = new Color(0.5f, 0.5f, 0.5f, 1f);

    // Start is called before the first frame update
    void Start()
    {
        // Reading the flag at Start carries the mute choice into each newly loaded scene;
        // AmbientAudioState.Instance must already exist.
        getMusicSourceBool();
    }

    public void getMusicSourceBool(){
        MusicSource.mute = AmbientAudioState.Instance.isMuted;
        SpriteRenderer.color = MusicSource.mute ? inactiveColor : activeColor;
    }

    public void setMusicSourceBool(){
        AmbientAudioState.Instance.isMuted = !AmbientAudioState.Instance.isMuted;
        getMusicSourceBool();
    }

    private void OnMouseDown(){
        setMusicSourceBool();
    }
}
