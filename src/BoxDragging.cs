/*
 * Lets a square be dragged with the mouse. On release, it frees any socket it was parented to,
 * finds the nearest socket and, if close enough, asks that socket's BoxSlotting to snap a square
 * in.
 */
using UnityEngine;

public class BoxDragging : MonoBehaviour, ISlottable
{
    Vector3 offset;
    Vector3 clickPos;
    Vector3 screenPoint;
    Vector3 targetPos;
    Vector3 scanPos;
    BoxCollection boxCollection;

    BoxSocket closestSocket;
    
    public bool isSlotted = false;


    void OnMouseUp(){
        // Reset on every release, so a square dropped away from any socket reads as unslotted, and
        // the socket that held it (its parent) as empty.
        closestSocket = null;
        isSlotted = false;
        if(transform.parent != null){
            BoxSlotting heldIn = transform.parent.GetComponent<BoxSlotting>();
            heldIn.closestSquare = null;
            heldIn.hasBoxSlotted = false;
            transform.parent = null;
        }

        if(boxCollection == null){
            boxCollection = FindObjectOfType<BoxCollection>();
        }

        float minDistance = float.MaxValue;
        foreach(BoxSocket boxSocket in boxCollection.sockets.Values){
            float distance = getDistance(boxSocket.gameObject);
            if(distance < minDistance){
                minDistance = distance;
                closestSocket = boxSocket;
            }
        }

        float radius = 0;
        if(closestSocket != null){
            // The radius is the half-diagonal of the socket's collider bounds: a 1 by 1 box has
            // extents (0.5, 0.5), about 0.71 units.
            radius = closestSocket.GetComponent<Collider2D>().bounds.extents.magnitude;
            if(minDistance < radius){
                // The socket then snaps whichever square lies nearest to it, which need not be
                // this one.
                closestSocket.GetComponent<BoxSlotting>().slotClosestSquare();
                isSlotted = true;
            }
        }
    }


    void OnMouseDown(){
        clickPos = new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0f);

        targetPos = Camera.main.WorldToScreenPoint(transform.position);

        // The offset is taken in screen space, and its z is the object's depth from the camera
        // because clickPos.z is 0. For example, an object at (300, 200, 10) clicked at (310, 205)
        // gives (-10, -5, 10), keeping both the grab point and the depth while dragging.
        offset = targetPos - clickPos;
    }

    void OnMouseDrag(){
        Vector3 curPos = new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0f);

        transform.position = Camera.main.ScreenToWorldPoint(curPos + offset);
    }
    
    void ISlottable.slot(Vector3 position){
        transform.position = position;
    }

    private float getDistance(GameObject obj){
        return (obj.transform.position - transform.position).magnitude;
    }

}
