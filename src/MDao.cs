using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 몬스터에 관련된 DAO.
/// </summary>
public class MDao
{
    /// <summary>
    /// 초기 몬스터 리스트.
    /// 몬스터 타입을 나타내는 ID를 키로, 초기 데이터를 값으로 쓰는 딕셔너리.
    /// </summary>
    private Dictionary<string, CData> mInitInfoList;

    /// <summary>
    /// 실제 Field에 배치된 몬스터 리스트.
    /// 몬스터 위치를 나타내는 pos를 키로, 초기 데이터를 값으로 쓰는 딕셔너리.
    /// </summary>
    private Dictionary<int, CData> mList; //위치, 몬스터 타입의 데이러를 가지고있는 몬스터 객체

    /// <summary>
    /// MDao의 인스턴스.
    /// </summary>
    private static MDao instance;

    /// <summary>
    /// 랜덤함수.
    /// 랜덤으로 몬스터를 만들 때 사용합니다.
    /// </summary>
    private System.Random rnd = new System.Random();

    /// <summary>
    /// 생성자.
    /// </summary>
    private MDao()
    {
        mList = new Dictionary<int, CData>();
        initMInfoList();  
    }

    /// <summary>
    /// MDao의 인스턴스를 반환.
    /// </summary>
    public static MDao Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new MDao();
            }
            return instance; 
        }
    }

    /// <summary>
    /// 실제 필드에서 쓰는 몬스터 리스트를 반환.
    /// </summary>
    public Dictionary<int, CData> MList
    {
        get { return mList; }
    }

    /// <summary>
    /// 초기 몬스터 리스트를 초기화.
    /// </summary>
    private void initMInfoList()
    {
        XMLUtils xmlUtils = new XMLUtils("MonsterInitInfo");
        mInitInfoList = xmlUtils.readMInitInfoXml();
    }

    /// <summary>
    /// 몬스터 타입 id(랜덤)을 반환.
    /// </summary>
    /// <returns> </returns>
    public string getRandomCId()
    {
        if (mInitInfoList != null)
        {
            int count = mInitInfoList.Count;

            // This is the same scheme as item ids with an "M" prefix. Ten monster types give M001
            // to M010.
            return "M" + string.Format("{0:000}", rnd.Next(1, count + 1));
        } else
        {
            return "C000";
        }

    }

    /// <summary>
    /// 필드에 몬스터를 한마리 추가.
    /// </summary>
    /// <param name="pos"> 몬스터를 놓을 위치. </param>
    /// <param name="cdata"> 몬스터의 타입. </param>
    public void addNewMonster(int pos,CData cdata)
    {
        // The position is the key. Dictionary.Add throws ArgumentException on a duplicate
        // position.
        mList.Add(pos, new CData(cdata, pos));
    }

    /// <summary>
    /// 스테이지 별 필드 리스트를 생성.
    /// </summary>
    public void makeStageMList(string fieldRound)
    {
        // This must be cleared first because addNewMonster uses Add and would throw on positions
        // left from the last stage.
        mList.Clear();
        
        // posInfo is comma-separated, and slot i goes to position i+1. "M001,,M002" places M001 at
        // 1 and M002 at 3, leaving 2 empty.
        string[] stageMInfoList = StageDao.Instance.stageMList[fieldRound].posInfo.Split(',');

        for (int i=0; i< stageMInfoList.Length; i++)
        {
            if (stageMInfoList[i] == null || stageMInfoList[i].Equals(" ") || stageMInfoList[i].Equals(string.Empty))
            {
                continue;
            }
            else
            {
                // Each token must be a key in the monster table, or the lookup throws.
                addNewMonster(i + 1, mInitInfoList[stageMInfoList[i]]);
            }
        }
    }

    /// <summary>
    /// 몬스터들에 타입별 갯수를 반환.
    /// </summary>
    /// <returns></returns>
    public Dictionary<string,int> getCountOfMonsters()
    {
        Dictionary<string,int> countOfMonsters = new Dictionary<string, int>();

        // Counts come from the stage table for the current field-round, not from mList. They do
        // not change as monsters are removed.
        string[] stageMInfoList = StageDao.Instance.stageMList[StageDao.Instance.getNowFieldRound()].posInfo.Split(',');

        //gameobj에 mType이 없으므로.. 그냥 필드에 깔린 몬스터타입으로 쳤음
        for(int i = 0; i < stageMInfoList.Length; i++)
        {
            if (stageMInfoList[i] == null || stageMInfoList[i].Equals(" ") || stageMInfoList[i].Equals(string.Empty))
            {
                continue;
            }
            else
            {
                if (countOfMonsters.ContainsKey(stageMInfoList[i]))
                {
                    countOfMonsters[stageMInfoList[i]]++;
                }
                else
                {
                    countOfMonsters.Add(stageMInfoList[i], 1);
                }
            }
        }
        return countOfMonsters;
    }

    /// <summary>
    /// 생성 가능한 몬스터들.
    /// </summary>
    public Dictionary<string, CData> MInitInfoList
    {
        get { return mInitInfoList; }
    }

}
