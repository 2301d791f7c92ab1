using UnityEngine;

/// <summary>
/// One round of a field: the monster ids by position (StageMListInfo.xml).
/// </summary>
public class StageData
{
    public int round;
    public string field;
    public string posInfo;

    public StageData(int round, string field, string posInfo)
    {
        this.round = round;
        this.field = field;
        this.posInfo = posInfo;
    }

    public string toString()
    {
        return "round : " + round + " field : " + field + " posInfo : " + posInfo;
    }
}
