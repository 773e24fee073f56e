/*
 * Spawns effect prefabs at a world position and sets each one's lifetime through its FxEffect
 * component: 2 seconds for dust and explosions, 7 for smoke. PlayFx accepts "dust" and "explosion"
 * and ignores any other name. An explosion also adds smoke at the same spot.
 */
using UnityEngine;

public class FxManager : MonoBehaviour {

    [SerializeField]
    public GameObject explosionPref;
    [SerializeField]
    public GameObject dustPref;
    [SerializeField]
    public GameObject smokePref;

    public void PlayFx (string effect, Vector3 pos) {
        switch (effect) {
            case "dust":
                DoDust(pos);
                break;
            case "explosion": 
                DoExplosion(pos);
                break;
        }
    }

    public void DoDust (Vector3 pos) {
        GameObject dust = Instantiate (dustPref);
        dust.transform.position = pos;
        // Each prefab needs an FxEffect component, or GetComponent returns null here.
        dust.GetComponent<FxEffect>().lifeTime = 2f;
    }

    public void DoExplosion (Vector3 pos) {
        GameObject explosion = Instantiate (explosionPref);
        explosion.transform.position = pos;
        explosion.GetComponent<FxEffect>().lifeTime = 2f;

        DoSmoke(pos);
    }

    public void DoSmoke  (Vector3 pos) {
        GameObject smoke = Instantiate (smokePref);
        smoke.transform.position = pos;
        smoke.GetComponent<FxEffect>().lifeTime = 7f;
    }
}
