using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MovieSequenceHandler : MonoBehaviour
{
    Coroutine introCoroutine;
    public AudioSource audioSource;


    // Start is called before the first frame update
    void Start()
    {
        introCoroutine = StartCoroutine(introAction());
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    private IEnumerator introAction(){
        // Waits for the intro audio to end or any key press, checking every frame.
        while(audioSource.isPlaying){
            if(Input.anyKeyDown){
                break;
            }
            yield return null;
        }
        // Extra seven seconds after the audio ends or is skipped, and again before the menu loads.
        yield return new WaitForSeconds(7f);

        Application.LoadLevel("MainMenu");
    }
}
