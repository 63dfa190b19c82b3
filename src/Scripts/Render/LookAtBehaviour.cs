using UnityEngine;

/// <summary>
/// Rotates to look at the target object on update.
/// </summary>
public class LookAtBehaviour : MonoBehaviour
{
    /// <summary>
    /// The target to look at.
    /// </summary>
    public Transform Target;

    /// <summary>
    /// Use this for initialization.
    /// </summary>
    void Start()
    {

    }

    /// <summary>
    /// Update is called once per frame.
    /// </summary>
    void Update()
    {
        // With no target the object keeps its last rotation.
        if (Target != null)
        {
            transform.LookAt(Target);
        }
    }
}
