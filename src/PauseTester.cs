using UnityEngine;
using UnityEngine.UI;

public class PauseTester : MonoBehaviour
{
    public Timer timer;
    public Text text;

    private int accumulator;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    void FixedUpdate()
    {
        // At the default 0.02 s fixed step, 100 steps is about two seconds.
        accumulator++;
        text.text = accumulator.ToString();

        // FixedUpdate stops while timeScale is 0, and the count only passes 100 once, so this
        // pauses a single time.
        if(accumulator == 100){
            timer.PauseGame();
        }
    }
}
