using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The other side of the match: one fighter per monster MDao placed for the current round
/// (StageDao.makeNextStage / makeBeforeStage), monster position p in slot p-1.
/// </summary>
public class MatchSlotController : MSlotController
{
    // The fighters of the last round go, those of the current round are spawned.
    public void initialize()
    {
        if (this.aCList == null)
        {
            this.aCList = new Dictionary<int, CActionController>();
            this.pos2DObjs = new Dictionary<int, GameObject>();
            this.pos3DObjs = new Dictionary<int, GameObject>();
        }
        if (this.obj3D == null)
        {
            this.obj3D = Resources.Load("Prefabs/Agent");
        }
        destroyChildGameObject();
        aCList.Clear();
        pos2DObjs.Clear();
        pos3DObjs.Clear();

        foreach (KeyValuePair<int, CData> item in MDao.Instance.MList)
        {
            int i = item.Key - 1;
            Object obj = Resources.Load(Constants.FILE_PATH_2D_C_PREFAB + item.Value.cActionPrefab);
            GameObject c2DObj = Instantiate(obj, spawn2DPoint[i].transform.position, Quaternion.identity) as GameObject;
            c2DObj.name = "M_Pos_" + i;
            c2DObj.transform.parent = spawn2DPoint[i].transform;
            c2DObj.transform.eulerAngles = new Vector3(90, 0, 0);
            CActionController cac = c2DObj.GetComponent<CActionController>();
            cac.cKind = "M";
            cac.cData = item.Value;
            cac.isHero = item.Value.cIsHero != 0;
            pos2DObjs.Add(item.Key, c2DObj);

            GameObject c3DAgentObj = Instantiate(obj3D, spawn3DPoint[i].transform.position, Quaternion.identity) as GameObject;
            c3DAgentObj.name = "M3D_Pos_" + i;
            c3DAgentObj.transform.parent = spawn3DPoint[i].transform;
            pos3DObjs.Add(item.Key, c3DAgentObj);

            aCList.Add(item.Key, cac);
            connectToAgent(c2DObj, c3DAgentObj);
        }
    }
}
