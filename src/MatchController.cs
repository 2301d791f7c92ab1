/*
 * Holds one flag, isLoadingWindowOpened, reached through Singleton's scene lookup.
 */
using UnityEngine;

public class MatchController : Singleton<MatchController>
{
    public bool isLoadingWindowOpened;
}
