using UnityEngine;

/// <summary>
/// A slot group of monsters (the other side); MatchSlotController is the one in the match.
/// </summary>
public class MSlotController : SlotController
{
}
