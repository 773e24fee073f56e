/*
 * Requests a video ad from the scene's AdMob component when this object starts.
 */
using UnityEngine;

public class AdStart : MonoBehaviour {
    private void Start() {
        AdMob mainGame = FindObjectOfType<AdMob>();
        mainGame.DoVideoAd();
    }
}
