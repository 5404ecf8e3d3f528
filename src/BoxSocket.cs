/*
 * A socket's ID, compared by BoxCollection with its slotted square's ID.
 */
using UnityEngine;

public class BoxSocket : MonoBehaviour
{
    public int ID;
}
