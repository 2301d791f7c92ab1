using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 패시브스킬의 정보를 담는 DAO입니다.
/// </summary>
public class PSDao{

    //단일객체 역할할 인스턴스 선언
    private static PSDao instance;

    /// <summary>
    /// 초기 패시브스킬 리스트입니다.
    /// 패시브스킬에 대한 정보를 나타냅니다.
    /// </summary>
    private Dictionary<string, PSData> psInitInfoList;

    /// <summary>
    /// 생성자
    /// </summary>
    private PSDao()
    {
        // This placeholder is replaced by the dictionary the XML read returns. The file is read on
        // the first access to Instance.
        psInitInfoList = new Dictionary<string, PSData>();
        InitPSInfoList();
    }

    /// <summary>
    /// PSDao 인스턴스를 반환합니다.
    /// </summary>
    public static PSDao Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new PSDao();
            }
            return instance;
        }
    }

    /// <summary>
    /// PassiveSkillInitInfo.xml을 읽어와 초기 리스트를 초기화합니다.
    /// </summary>
    private void InitPSInfoList()
    {
        XMLUtils xmlUtils = new XMLUtils("PassiveSkillInitInfo");
        psInitInfoList = xmlUtils.readPSInitInfoXml();
    }

    /// <summary>
    /// 초기 패시브스킬 리스트를 반환합니다.
    /// </summary>
    public Dictionary<string, PSData> PSInitInfoList
    {
        get { return psInitInfoList; }
    }
}
