/*
 * Turns the object about Z to an angle mapped linearly from value, which drags change.
 */
using UnityEngine;

[RequireComponent(typeof(Collider))]

public class UIFader : MonoBehaviour 
{
    public float            value; // 0 - 1

    public float angleAt0;
    public float angleAt1;

    private const float     DRAG_SCALE = 0.005f;

    void Start()
    {
        Update();
    }

    void Update()
    {
		Quaternion q = Quaternion.Euler(0, 0, angleAt0 + value * ( angleAt1 - angleAt0 ) );
		transform.localRotation = q; 

    }

    void OnDrag(Vector2 delta)
    {
        // Adds drag length times 0.005, signed by horizontal direction, so a (30, 40) drag adds
        // 0.25; the result is then clamped to 0..1.
        value += delta.magnitude * DRAG_SCALE * Mathf.Sign(delta.x);

        value = value > 1.0f ? 1.0f : value;
        value = value < 0.0f ? 0.0f : value;
    }
}
