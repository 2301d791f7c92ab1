using UnityEngine;

public class UtilController
{
    // Kinds of fighters: C = the player's characters, M = monsters.
    public enum KIND
    {
        C,
        M
    }
}
