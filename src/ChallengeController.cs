/*
 * Holds only the challenge list UI object; it has no behavior of its own.
 */
using UnityEngine;

public class ChallengeController : Singleton<ChallengeController>
{
    public GameObject challengeListUI;
}
