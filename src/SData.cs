/*
 * Holds one active skill's fixed fields as read from its master table, all passed to the
 * constructor in the order they are declared; toString joins every field into a single debug line.
 */
using UnityEngine;

/// <summary>
/// Active skill master data (SkillInitInfo.xml).
/// </summary>
public class SData
{
    public string sId;
    public string sName;
    public int sCondition;
    public int sKind;
    public int sTarget;
    public int sRangeType;
    public string sIconPrefab;
    public float sPercent;
    public float sCooltime;
    public float sDamageChange;
    public float sAttackSpeedChange;
    public float sMoveSpeedChange;

    /// <summary>
    /// Arguments are stored unchanged with no checks, so callers must keep this exact order, since
    /// neighbouring parameters share a type and a swap still compiles.
    /// </summary>
    public SData(string sId, string sName, int sCondition, int sKind, int sTarget, int sRangeType, string sIconPrefab, float sPercent, float sCooltime, float sDamageChange, float sAttackSpeedChange, float sMoveSpeedChange)
    {
        this.sId = sId;
        this.sName = sName;
        this.sCondition = sCondition;
        this.sKind = sKind;
        this.sTarget = sTarget;
        this.sRangeType = sRangeType;
        this.sIconPrefab = sIconPrefab;
        this.sPercent = sPercent;
        this.sCooltime = sCooltime;
        this.sDamageChange = sDamageChange;
        this.sAttackSpeedChange = sAttackSpeedChange;
        this.sMoveSpeedChange = sMoveSpeedChange;
    }

    public string toString()
    {
        return "sId : " + sId + " sName : " + sName + " sCondition : " + sCondition + " sKind : " + sKind + " sTarget : " + sTarget + " sRangeType : " + sRangeType + " sIconPrefab : " + sIconPrefab + " sPercent : " + sPercent + " sCooltime : " + sCooltime + " sDamageChange : " + sDamageChange + " sAttackSpeedChange : " + sAttackSpeedChange + " sMoveSpeedChange : " + sMoveSpeedChange;
    }
}
