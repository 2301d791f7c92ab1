using UnityEngine;

/// <summary>
/// The slot add buttons' controller, referenced from the inspector.
/// </summary>
public class CharacterAddController : MonoBehaviour
{
}
