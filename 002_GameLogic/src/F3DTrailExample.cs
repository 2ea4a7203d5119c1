using UnityEngine;

public class F3DTrailExample : MonoBehaviour
{
    public float Mult;
    public float TimeMult;
    private Vector3 defaultPos;

    // Use this for initialization
    void Start ()
    {
        defaultPos = transform.position;
    }

    // Update is called once per frame
    void Update ()
    {
        // Circles the start point on the XZ plane, radius Mult, at TimeMult radians per second.
        transform.position = defaultPos + new Vector3(Mathf.Sin(Time.time * TimeMult) * Mult, 0, Mathf.Cos(Time.time * TimeMult) * Mult);
    }
}
