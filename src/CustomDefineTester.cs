/*
 * A MonoBehaviour whose Start and Update do nothing when Unity calls them.
 */
using UnityEngine;

public class CustomDefineTester : MonoBehaviour {

    // Use this for initialization
    void Start() {

    }

    // Update is called once per frame
    void Update() {

    }
}
