using UnityEngine;

public class TouchScreenScript : MonoBehaviour
{
    public AudioClip sound;
    public AudioSource audioSource;
    
    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        // Plays on any left press anywhere. PlayOneShot lets presses overlap at 0.7 volume.
        if(Input.GetMouseButtonDown(0)){
            audioSource.PlayOneShot(sound, 0.7f);
        }
    }
}
