using UnityEngine;

/// <summary>
/// A clickable sprite button; originalSprite is its normal look.
/// </summary>
public class ClickController : MonoBehaviour
{
    public Sprite originalSprite;
}
