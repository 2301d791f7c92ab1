using UnityEngine;

/// <summary>
/// One entry of StatController's buff tables.
/// </summary>
public class StatData
{
}
