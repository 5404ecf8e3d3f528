using UnityEngine;

public class LooseScenario : MonoBehaviour
{
    public AudioSource looseSound;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// Called by BoxCollection when every socket is filled but some ID differs.
    /// </summary>
    public void loose(){
        looseSound.Play();
    }
}
