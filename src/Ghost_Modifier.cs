/*
 * While enabled on an object in the CONSTRUCTIONS_RAFTS layer, turns off physics collisions
 * between that layer and itself for the whole scene, and turns them back on when disabled.
 */
using UnityEngine;
using static Layers;

public class Ghost_Modifier : MonoBehaviour {

    private void OnEnable() {

        if (gameObject.layer == CONSTRUCTIONS_RAFTS) {

            Physics.IgnoreLayerCollision(CONSTRUCTIONS_RAFTS, CONSTRUCTIONS_RAFTS, true);
        }
    }

    private void OnDisable() {

        if (gameObject.layer == CONSTRUCTIONS_RAFTS) {

            Physics.IgnoreLayerCollision(CONSTRUCTIONS_RAFTS, CONSTRUCTIONS_RAFTS, false);
        }
    }
}
