using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 캐릭터의 스킬에 대한 정보를 담는 DAO입니다.
/// </summary>
public class SDao {

    /// <summary>
    /// 스킬의 리스트입니다.
    /// 스킬에 대한 정보를 나타냅니다.
    /// </summary>
    public Dictionary<string, SData> sList;

    /// <summary>
    /// SDao 인스턴스
    /// </summary>
    private static SDao instance;

    /// <summary>
    /// 생성자
    /// </summary>
    private SDao()
    {
        // This is overwritten by the XML result. Because sList is a public field, callers can also
        // replace it.
        sList = new Dictionary<string, SData>();
        initSInfoList();
    }

    /// <summary>
    /// SDao 인스턴스를 반환합니다.
    /// </summary>
    public static SDao Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new SDao();
            }
            return instance;
        }
    }

    /// <summary>
    /// SkillInitInfo.xml을 읽어와 리스트를 초기화합니다.
    /// </summary>
    private void initSInfoList()
    {
        XMLUtils xmlUtils = new XMLUtils("SkillInitInfo");
        sList = xmlUtils.readSInitInfoXml();
    }
}
