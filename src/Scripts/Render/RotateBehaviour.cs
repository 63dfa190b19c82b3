using UnityEngine;

/// <summary>
/// Rotates at all times.
/// </summary>
public class RotateBehaviour : MonoBehaviour
{
    /// <summary>
    /// The amount to rotate in each axis (in eulers).
    /// </summary>
    public Vector3 RotationAmount;

    /// <summary>
    /// Use this for initialization.
    /// </summary>
	void Start ()
	{
	}
	
    /// <summary>
    /// Update is called once per frame.
    /// </summary>
	void Update ()
	{
	    // Scaled by deltaTime, so RotationAmount is degrees per second: (0, 90, 0) turns a quarter
	    // turn each second.
	    transform.Rotate(RotationAmount * Time.deltaTime);
	}
}
