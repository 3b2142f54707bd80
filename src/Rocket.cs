using System.Collections;
using UnityEngine;

public class Rocket : MonoBehaviour
{
    public float launchHeight = 100f;
    public float launchSpeed = 1f;

    // Flies the object straight up, a step a frame, until it reaches launchHeight.
    public IEnumerator ManualLaunch()
    {
        while (transform.position.y < launchHeight)
        {
            Vector3 p = transform.position;
            transform.position = new Vector3(p.x, System.Math.Min(p.y + launchSpeed, launchHeight), p.z);
            yield return null;
        }
    }
}
