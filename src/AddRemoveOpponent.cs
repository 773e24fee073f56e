/*
 * Tracks which table sides are switched off as opponents before a game. A toggle click finds the
 * side whose player matches the toggle, dims or restores that side's image, and updates the shared
 * static list of inactive sides, which the side-rotation and reset code also read.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class AddRemoveOpponent : MonoBehaviour {
	[SerializeField]
	public Toggle toggle;
    public static List<char> inactivePlayers { get; set; }
	private string _nick;

	private void Start() {
        // Each instance starts the shared static list afresh, so with several toggles the list is
        // empty once they have all started.
        inactivePlayers = new List<char>();
		// The player this toggle stands for is the text after the first underscore of the toggle's
		// object name.
		_nick = toggle.name.Split('_')[1];
	}

	public void OnMouseDown() {
		// The scan stops at the first side held by this toggle's player; if no side holds that
		// player, nothing changes.
		foreach (char key in GlobalData.playersSide.Keys) {
			if (GlobalData.playersSide[key] == _nick) {
				GameObject img = GameObject.Find("Image_" + key);
				if (toggle.isOn) {
					AddOpponent(img, key);
				}
				else {
					RemoveOpponent(img, key);
				}
				break;
			}
		}
	}

	public void AddOpponent(GameObject img, char key) {
        img.GetComponent<RotImage>().SetAlpha(true);
        // Removing a side that is not in the list leaves it unchanged.
        inactivePlayers.Remove(key);
    }

	public void RemoveOpponent(GameObject img, char key) {
        img.GetComponent<RotImage>().SetAlpha(false);
        inactivePlayers.Add(key);
	}
}
