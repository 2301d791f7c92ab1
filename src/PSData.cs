/*
 * Holds one passive skill's fixed fields; PSkillFactory caps that skill's level at psMaxLv and
 * shows psName alone for skills outside its three stat ids.
 */
using UnityEngine;

/// <summary>
/// Passive skill master data (PassiveSkillInitInfo.xml).
/// </summary>
public class PSData
{
    public string psId;
    public string psName;
    public string psSpriteName;
    public int psMaxLv;

    public PSData(string psId, string psName, string psSpriteName, int psMaxLv)
    {
        this.psId = psId;
        this.psName = psName;
        this.psSpriteName = psSpriteName;
        this.psMaxLv = psMaxLv;
    }

    /// <summary>
    /// Debug text joining all four fields.
    /// </summary>
    public string toString()
    {
        return "psId : " + psId + " psName : " + psName + " psSpriteName : " + psSpriteName + " psMaxLv : " + psMaxLv;
    }
}
