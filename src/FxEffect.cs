/*
 * Destroys its GameObject lifeTime seconds after Start.
 */
using UnityEngine;
using System.Collections;

public class FxEffect : MonoBehaviour {

    public float lifeTime { get; set; }

    /// <summary>
    /// lifeTime is read in Start, so setting it right after Instantiate, as FxManager does, takes
    /// effect.
    /// </summary>
    void Start () {
        StartCoroutine(WaitFx (lifeTime));
    }

    IEnumerator WaitFx (float sec) {
        yield return new WaitForSeconds(sec); 
        Destroy(gameObject);
    }
}
