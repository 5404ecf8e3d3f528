/*
 * Loads the scene named in destinationScene when this object is clicked.
 */
using UnityEngine;

public class SceneChanger : MonoBehaviour
{
    public string destinationScene;

    void OnMouseDown(){
        Application.LoadLevel(destinationScene);
    }
}
