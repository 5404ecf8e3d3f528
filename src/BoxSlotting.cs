/*
 * Snaps the square nearest a socket onto it when their distance is under that square's collider
 * half-diagonal, recording the result in closestSquare and hasBoxSlotted for BoxCollection's
 * checks.
 */
using UnityEngine;

public class BoxSlotting : MonoBehaviour
{
    BoxCollection boxCollection;
    public BoxSquare closestSquare;
    public bool hasBoxSlotted = false;

    void OnMouseDown(){

    }

    private float getDistance(GameObject obj){
        return (obj.transform.position - transform.position).magnitude;
    }

    public void slotClosestSquare(){
        // Cleared first so a miss leaves the socket marked empty.
        closestSquare = null;
        hasBoxSlotted = false;

        if(boxCollection == null){
            boxCollection = FindObjectOfType<BoxCollection>();
        }

        float minDistance = float.MaxValue;

        foreach(BoxSquare boxSquare in boxCollection.squares.Values){
            float distance = getDistance(boxSquare.gameObject);
            if(distance < minDistance){
                minDistance = distance;
                closestSquare = boxSquare;
            }
        }

        float radius = 0;
        if(closestSquare != null){
            radius = closestSquare.GetComponent<Collider2D>().bounds.extents.magnitude;
            hasBoxSlotted = minDistance<radius;
            if(hasBoxSlotted){
                closestSquare.transform.position = this.transform.position;
                // BoxDragging reads this parenting on the next release to free this socket.
                closestSquare.transform.parent = this.transform;
            }
        }
    }
}
