using UnityEngine;

/// <summary>
/// The scene camera's controller, referenced from the inspector.
/// </summary>
public class CameraController : MonoBehaviour
{
}
