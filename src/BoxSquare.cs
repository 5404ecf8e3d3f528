/*
 * A square's ID, which must equal its socket's ID to win.
 */
using UnityEngine;

public class BoxSquare : MonoBehaviour, ISquare
{
    public int ID;

    int ISquare.getID(){
        return ID;
    }
}
