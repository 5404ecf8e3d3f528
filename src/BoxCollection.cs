/*
 * Indexes every BoxSquare and BoxSocket in the scene by ID and judges the puzzle. After each
 * left-click release it checks whether every socket's BoxSlotting holds a square. Once all do, it
 * compares each socket's ID with its square's ID and calls the WinScenario or LooseScenario found
 * in the scene.
 */
using System.Collections.Generic;
using UnityEngine;

public class BoxCollection : MonoBehaviour
{
    public Dictionary<int, BoxSquare> squares = new Dictionary<int, BoxSquare>();
    public Dictionary<int, BoxSocket> sockets = new Dictionary<int, BoxSocket>();

    /// <summary>
    /// Set once on a full match; after that the release checks stop, so the win plays only once.
    /// </summary>
    public bool hasWon = false;

    // Start is called before the first frame update
    void Start()
    {
        repopulate();
    }

    // Update is called once per frame
    void Update()
    {
        checkIfAllSocketsAreSlotted();
    }

    public void populateSquares(){
        BoxSquare[] boxSquareArray = FindObjectsOfType<BoxSquare>();

        foreach(BoxSquare boxSquare in boxSquareArray){
            // Dictionary.Add throws on a repeated key, so IDs must be unique within squares and
            // within sockets; repopulate clears first so a second pass does not collide.
            squares.Add(boxSquare.ID, boxSquare);
        }
    }

    public void populateSockets(){
        BoxSocket[] boxSocketArray = FindObjectsOfType<BoxSocket>();

        foreach(BoxSocket boxSocket in boxSocketArray){
            sockets.Add(boxSocket.ID, boxSocket);
        }
    }

    public void populate(){
        populateSquares();
        populateSockets();
    }

    public void clearSquares(){
        squares.Clear();
    }

    public void clearSockets(){
        sockets.Clear();
    }

    public void clear(){
        clearSquares();
        clearSockets();
    }

    public void repopulate(){
        clear();
        populate();
    }

    public void winScenario(){
        FindObjectOfType<WinScenario>().win();
    }

    public void looseScenario(){
        FindObjectOfType<LooseScenario>().loose();
    }

    public void checkIfAllSocketsAreSlotted(){
        
        // Only a button release triggers the check, so the loss sound plays on every release while
        // all sockets are full but mismatched; with no sockets the loop never runs and allSlotted
        // stays true.
        if(!hasWon && Input.GetMouseButtonUp(0)){
            bool allSlotted = true;
            foreach(BoxSocket boxSocket in sockets.Values){
                BoxSlotting boxSlotting = boxSocket.GetComponent<BoxSlotting>();
                
                if(!boxSlotting.hasBoxSlotted){
                    allSlotted = false;
                    break;
                }
            }

            if(allSlotted){
                checkIfAllMatch();
            }
        }
        
    }

    public void checkIfAllMatch(){
        bool allMatch = true;
        foreach(BoxSocket boxSocket in sockets.Values){
            BoxSlotting boxSlotting = boxSocket.GetComponent<BoxSlotting>();
            BoxSquare boxSquare = boxSlotting.closestSquare;

            if(boxSocket.ID != boxSquare.ID){
                allMatch = false;
                break;
            }
        }

        if(allMatch){
            hasWon = true;
            winScenario();
        } else {
            looseScenario();
        }
    }

    public void lockSquares(){
        foreach(BoxSquare square in squares.Values){
            // Layer 2 is Unity's built-in Ignore Raycast layer, so the squares stop getting mouse
            // events and cannot be dragged.
            square.gameObject.layer=2;
        }
    }
}
