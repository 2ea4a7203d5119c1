using UnityEngine;

public class F3DTurnTable : MonoBehaviour
{
    public float speed;

	// Use this for initialization
	void Start ()
    {
	}

	// Update is called once per frame
	void Update () {
        // Spins speed degrees per second about the local Y axis.
        transform.rotation = transform.rotation * Quaternion.Euler(0, speed * Time.deltaTime, 0);
	}
}
