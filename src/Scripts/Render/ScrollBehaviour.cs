using UnityEngine;

/// <summary>
/// Scroll uv texture over time.
/// Can be used on anything, just re-use a component.
/// </summary>
public class ScrollBehaviour : MonoBehaviour
{
    /// <summary>
    /// The material index, in object.
    /// </summary>
    public int materialIndex;

    /// <summary>
    /// The UV animation rate, plus direction.
    /// </summary>
    public Vector2 uvAnimationRate = new Vector2(1.0f, 0.0f);

    /// <summary>
    /// The name of the UV texture to change.
    /// </summary>
    public string textureName = "_MainTex";

    /// <summary>
    ///  The start UV offset. Is constantly modified.
    /// </summary>
    private Vector2 uvOffset = Vector2.zero;

    /// <summary>
    /// Update this instance.
    /// </summary>
    void LateUpdate()
    {
        // The offset advances even while the renderer is disabled, so scrolling resumes at the
        // time-based position.
        uvOffset += (this.uvAnimationRate * Time.deltaTime);
        if (GetComponent<Renderer>().enabled)
        {
            // materialIndex must be within the renderer's materials array. Using materials gives
            // this renderer its own material instances.
            GetComponent<Renderer>().materials[this.materialIndex].SetTextureOffset(this.textureName, this.uvOffset);
        }
    }
}
