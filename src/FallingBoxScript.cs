/*
 * Each physics step zeroes the parent rigidbody's velocity once its vertical speed exceeds 2. It
 * then moves the parent to this object's x and z, with y snapped to 0.05 steps plus speed.
 */
using UnityEngine;

public class FallingBoxScript : MonoBehaviour {
    public float speed = 0.5f;

    private void FixedUpdate()
    {
        if (Mathf.Abs(transform.parent.gameObject.GetComponent<Rigidbody>().velocity.y) > 2)
        {
            transform.parent.gameObject.GetComponent<Rigidbody>().velocity = new Vector3(0, 0, 0);
        }
        // Rounding to twentieths: y = 1.234 → 24.68 → 25 → 1.25.
        float tempYPos = Mathf.Round(transform.position.y * 20) / 20;
        transform.parent.position = new Vector3(transform.position.x, tempYPos + speed, transform.position.z);
    }
}
