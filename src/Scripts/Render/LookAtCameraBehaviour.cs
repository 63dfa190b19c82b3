using UnityEngine;

/// <summary>
/// Orients the object horizontally towards the currently rendering camera.
/// </summary>
public class LookAtCameraBehaviour : MonoBehaviour
{
	/// <summary>
	/// Start this instance.
	/// </summary>
	void Start ()
	{
	}
	
	/// <summary>
	/// Update this instance.
	/// </summary>
	void Update ()
	{
	    if (Camera.current == null)
	    {
	        return;
	    }

		// Looking at a point at its own height keeps the object upright, turning only about the
		// vertical axis.
		transform.LookAt(new Vector3(Camera.current.transform.position.x, transform.position.y, Camera.current.transform.position.z));
	}
}
