/*
 * Contract for something that can be moved to a world position.
 */
using UnityEngine;

public interface ISlottable
{
    void slot(Vector3 position);
}
