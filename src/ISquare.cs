/*
 * Contract for a square that reports an integer ID.
 */
using UnityEngine;

public interface ISquare
{

    int getID();
}
