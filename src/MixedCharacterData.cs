using UnityEngine;

/// <summary>
/// Which character a mix of fromCId gives (CMixedInfo.xml).
/// </summary>
public class MixedCharacterData
{
    public string fromCId;
    public string toCId;

    public MixedCharacterData(string fromCId, string toCId)
    {
        this.fromCId = fromCId;
        this.toCId = toCId;
    }

    public string toString()
    {
        return "fromCId : " + fromCId + " toCId : " + toCId;
    }
}
