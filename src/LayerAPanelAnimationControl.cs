/*
 * Has empty Start and Update hooks, so this component adds no behaviour.
 */
using UnityEngine;

public class LayerAPanelAnimationControl : MonoBehaviour {
    // Use this for initialization
    void Start() {

    }
    // Update is called once per frame
    void Update() {

    }
}
