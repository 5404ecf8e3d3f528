/*
 * Contract for an object that reports an integer ID.
 */
using UnityEngine;

public interface ISocket
{

    int getID();
}
