/*
 * Forwards open and close requests to every Garage whose side matches, searching the scene on each
 * call; a side with no garage does nothing.
 */
using UnityEngine;

public class GarageManager : MonoBehaviour {

    public void DoOpen (char side) {
        Garage[] gars = FindObjectsOfType<Garage>();
        foreach (Garage gar in gars) {
            if (gar.side == side) {
               gar.DoOpen();
            }
        }
    }

    public void DoClose (char side) {
        Garage[] gars = FindObjectsOfType<Garage>();
        foreach (Garage gar in gars) {
            if (gar.side == side) {
               gar.DoClose();
            }
        }
    }
}
