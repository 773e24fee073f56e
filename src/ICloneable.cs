/*
 * Declares a contract with a single Clone method that returns an object.
 */
using UnityEngine;

public interface ICloneable
{
    object Clone();
}
