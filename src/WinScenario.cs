/*
 * On a win, pauses the game through Timer and locks the squares, then fades the sprite in from
 * transparent while playing the particles and the win sound.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class WinScenario : MonoBehaviour
{
    public AudioSource winSound;
    public SpriteRenderer spriteRenderer;
    public ParticleSystem particle;

    Coroutine waitCoroutine;
    Coroutine fadeInCoroutine;

    Color startColor = new Color(1f, 1f, 1f, 0f);
    Color endColor = new Color(1f, 1f, 1f, 1f);

    // Start is called before the first frame update
    void Start()
    {
        spriteRenderer.color = startColor;
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void win(){
        FindObjectOfType<Timer>().PauseGame();
        waitCoroutine = StartCoroutine(waitAction());
    }

    public IEnumerator waitAction(){

        BoxCollection boxCollection = FindObjectOfType<BoxCollection>();
        boxCollection.lockSquares();
        // WaitForSeconds uses scaled time, so with timeScale at 0 this wait lasts until Timer
        // restores it, about timeToWait later.
        yield return new WaitForSeconds(.01f);

        fadeInCoroutine = StartCoroutine(fadeInAction());

        winSound.Play();
    }

    public IEnumerator fadeInAction(){
        float t = 0;
        particle.Play();
        while(t<2.0f){
            t += Time.deltaTime;
            // Color.Lerp clamps t to 1, so the sprite is fully opaque after one second although
            // the loop runs for two.
            spriteRenderer.color = Color.Lerp(startColor, endColor, t);
            yield return null;
        }

        spriteRenderer.color = endColor;
    }
}
