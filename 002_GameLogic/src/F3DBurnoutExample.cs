using UnityEngine;

public class F3DBurnoutExample : MonoBehaviour
{
    private MeshRenderer[] turretParts;
    private int BurnoutID;

	// Use this for initialization
	void Start ()
    {
        BurnoutID = Shader.PropertyToID("_BurnOut");
        turretParts = GetComponentsInChildren<MeshRenderer>();
    }

	// Update is called once per frame
	void Update ()
    {
        for (int a = 0; a < turretParts.Length;a++)
        {
            // Lerp clamps t, so the value swings from 0 to 1 and stays at 0 while Sin is negative.
            turretParts[a].material.SetFloat(BurnoutID, Mathf.Lerp(0, 2, Mathf.Sin(Time.time)/2));
        }
	}
}
