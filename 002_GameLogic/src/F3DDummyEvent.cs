using UnityEngine;

public class F3DDummyEvent : MonoBehaviour {

	// Use this for initialization
	void Start () {
        // DontRequireReceiver avoids an error when no child handles OnSpawned.
        BroadcastMessage("OnSpawned", SendMessageOptions.DontRequireReceiver);
	}
}
