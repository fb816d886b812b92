using UnityEngine;

/// <summary>
/// The camera's effect settings; the shader pass that draws them belongs to the renderer.
/// </summary>
public class CameraEffect : MonoBehaviour
{
    public float intensity;
    public float period;
    public float rotationSpeed;
}
