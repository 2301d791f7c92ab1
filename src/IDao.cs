using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// 아이템 오브젝트의 시퀀스와 아이템 데이터를  관리합니다.
/// </summary>
public class IDao
{

    /// <summary>
    /// 아이템 오브젝트의 시퀀스입니다.
    /// </summary>
    private int seq;

    /// <summary>
    /// 초기 아이템 리스트입니다.
    /// 아이템의 이름, 등급, 종류 등을 나타내는 값입니다.
    /// Key : 아이템의 아이디, Value : ItemBaseInfoData
    /// </summary>
    private Dictionary<string, ItemBaseInfoData> iInitInfoList;

    /// <summary>
    /// 런타임에 사용하는 아이템 리스트입니다.
    /// Key : 시퀀스, Value : IData
    /// </summary>
    private Dictionary<int, IData> iList;

    /// <summary>
    /// 스택가능한 아이템의 idx를 나타내는 데이터입니다.
    /// Key : 아이템의 아이디, Value : 아이템의 시퀀스
    /// </summary>
    private Dictionary<string, int> iList_Stackable;

    /// <summary>
    /// 보유 아이템 목록입니다.
    /// </summary>
    private List<string> iList_History;

    /// <summary>
    /// 싱글톤 인스턴스입니다.
    /// </summary>
    private static IDao instance;

    /// <summary>
    /// 아이템 초기화 시 랜덤으로 아이템을 나타내기 위해 사용되는 랜덤값입니다.
    /// </summary>
    private System.Random rnd = new System.Random();

    /// <summary>
    /// 생성자입니다.
    /// </summary>
    private IDao()
    {
        // Both runtime dictionaries are created before the table load. seq starts at 0, so the
        // first item added gets sequence 1.
        iList = new Dictionary<int, IData>();
        iList_Stackable = new Dictionary<string, int>();
        initIInfoList();
    }

    /// <summary>
    /// IDao의 싱글톤 인스턴스를 반환합니다.
    /// </summary>
    public static IDao Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new IDao();
            }
            return instance; 
        }
    }

    /// <summary> 
    /// 아이템을 추가합니다.
    /// </summary> 
    public void addItem(string iId, int count)
    {
        //스택가능한 아이템인지 검사
        if(IInitInfoList[iId].isStackable == 1)
        {
            //기존에 보유하고 있는 아이템인지 검사
            if (iList_Stackable.ContainsKey(iId))
            {
                //기존에 보유하고 있는 아이템인 경우 count만 증가
                iList[iList_Stackable[iId]].setICount(iList[iList_Stackable[iId]].iCount + count);
            }
            else
            {
                //처음 획득한 아이템인 경우
                IData iData = new IData(++seq, IInitInfoList[iId].getIData());
                iData.setICount(count);
                // seq was already pre-incremented above, so iList and iList_Stackable share the
                // same key. A stackable id therefore always points at exactly one entry.
                iList.Add(seq, iData);
                iList_Stackable.Add(iId, seq);
            }
        }
        else
        {
            //스택이 불가능한 아이템인 경우
            IData iData = new IData(++seq, IInitInfoList[iId].getIData());
            // Non-stackable items get a new sequence on every add, so the same id can appear many
            // times in iList.
            iList.Add(seq, iData);
        }
    }

    /// <summary> 
    /// 파밍으로 얻어온 아이템을 추가합니다.
    /// </summary> 
    public void addItem(IData iData)
    {
        //스택가능한 아이템인지 검사
        if(iData.isStackable == 1)
        {
            //기존에 보유하고 있는 아이템인지 검사
            if (iList_Stackable.ContainsKey(iData.iId))
            {
                //기존에 보유하고 있는 아이템인 경우 count만 증가
                iList[iList_Stackable[iData.iId]].setICount(iList[iList_Stackable[iData.iId]].iCount + iData.iCount);
            }
            else
            {
                //처음 획득한 아이템인 경우
                IData newData = new IData(++seq, iData);
                // The farmed IData gets a new sequence here; only its id and count feed the
                // stacking check.
                iList.Add(seq, newData);
                iList_Stackable.Add(iData.iId, seq);
            }
        }
        else
        {
            //스택이 불가능한 아이템인 경우
            IData newData = new IData(++seq, iData);
            iList.Add(seq, newData);
        }
    }

    /// <summary>
    /// 아이템을 하나 삭제합니다.
    /// </summary>
    /// <param name="seq"></param>
    public void removeItem(int seq)
    {
        // This removes one unit. A missing seq throws KeyNotFoundException.
        if (iList[seq].isStackable == 1)
        {
            switch (iList[seq].iCount)
            {
                // A stack with count 0 is left in both dictionaries unchanged.
                case 0:
                    //do nothing
                    break;
                case 1:
                    // This runs before iList.Remove because the id is read from iList[seq].
                    // Dropping the stack index lets the next add of this id start a new entry.
                    iList_Stackable.Remove(iList[seq].iId);
                    iList.Remove(seq);
                    break;
                default:
                    iList[seq].setICount(iList[seq].iCount - 1);
                    break;
            }
        } else
        {
            iList.Remove(seq);
        }
    }
    
    /// <summary> 
    /// ItemInitInfo.xml을 읽어와 초기 리스트를 init을 합니다.
    /// </summary> 
    private void initIInfoList()
    {
        XMLUtils xmlUtils = new XMLUtils("ItemInitInfo");
        iInitInfoList = xmlUtils.readIInitInfoXml();
    }

    /// <summary>
    /// 보유하고 있는 아이템 리스트를 반환합니다.
    /// </summary>
    public Dictionary<int, IData> IList
    {
        get { return iList; }
    }

    public Dictionary<string, int> IList_Stackable
    {
        get { return iList_Stackable; }
    }

    public Dictionary<string, ItemBaseInfoData> IInitInfoList
    {
        get { return iInitInfoList; }
    }

    /// <summary>
    /// 랜덤한 아이템의 아이템 아이디를 반환합니다.
    /// </summary>
    /// <returns></returns>
    public string getRandomIId()
    {
        if (iInitInfoList != null)
        {
            int count = iInitInfoList.Count;
            // One of the table's own ids; rnd.Next's upper bound is exclusive.
            return iInitInfoList.Keys.ElementAt(rnd.Next(0, count));
        }
        // This is returned when the item table has not loaded.
        return "C000";
    }

    /// <summary>
    /// 보급상자로 획득이 가능한 아이템중 하나를 랜덤으로 반환합니다.
    /// </summary>
    /// <param name="iId">보급상자 타입</param>
    /// <returns></returns>
    public string getRandomFromBox(string iId)
    {
        // Box types other than I001 fall through and return this initial value.
        string iItemId = string.Empty;
        switch (iId)
        {
            case "I001":
                //보급상자 50% 확률로 하이체 획득
                int iHighType = UnityEngine.Random.Range(1, 101);
                // Range(int, int) excludes its upper bound and gives 1 to 100. Values 51 to 100
                // are exactly 50 of them.
                if(iHighType > 50)
                {
                    iItemId = "I013";
                }
                else
                {
                    iItemId = "I014";
                }
                break;
            case "I002":
                break;
            case "I003":
                break;
            case "I004":
                break;
            case "I005":
                break;
            case "I006":
                break;
            default:
                break;
        }
        return iItemId;
    }

    /// <summary>
    /// 최대 등급별 보상 아이템을 반환합니다.
    /// </summary>
    /// <param name="iTC">최대 등급</param>
    /// <returns></returns>
    public IData getRewardItem(int iTC)
    {
        // Keyed 0..rCount-1 so a random index can pick an entry.
        Dictionary<int, ItemBaseInfoData> rewardList = new Dictionary<int, ItemBaseInfoData>();
        int rCount = 0;

        foreach (KeyValuePair<string, ItemBaseInfoData> iItem in iInitInfoList)
        {
            // Only types below 4 qualify, with a grade strictly below iTC. For example, iTC 3
            // accepts grades 0 to 2.
            if(iItem.Value.iType < 4 && iItem.Value.iTC < iTC)
            {
                rewardList.Add(rCount++, iItem.Value);
            }
        }

        // When nothing qualifies, the dictionary is empty and the lookup throws
        // KeyNotFoundException.
        return rewardList[CalculateUtils.getRandomInt(0, rCount)].getIData();
    }
}
