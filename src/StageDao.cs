using System.Collections.Generic;
using UnityEngine;

/// <summary> 
/// 스테이지 별 게임설정을 가지고 있는 Dao.
/// </summary> 
public class StageDao
{

    /// <summary>
    /// 필드에 대한 정보가 담긴 리스트.
    /// 카운트, 몬스터의 종류에 대한 정보가 담겨져 있음.
    /// </summary>
    public Dictionary<string, StageData> stageMList;

    /// <summary>
    /// 각 필드의 현재(마지막) 라운드를 나타내는 리스트.
    /// </summary>
    public Dictionary<string, int> fieldCurrentRoundList;

    //단일객체 역할 인스턴스 선언 
    private static StageDao instance;

    /// <summary>
    /// 생성자입니다.
    /// </summary>
    private StageDao()
    {
        // nowRound starts at 0 so the first makeNextStage lands on round 1.
        nowRound = 0;
        nowField = "grass";
        getCharacterStageCount = 0;
        initRoundState();
        initStageMList();
    }

    /// <summary>
    /// 지금까지 클리어한 라운드 중 가장 마지막 라운드를 반환합니다.
    /// </summary>
    public int maxRound { get; private set; }

    /// <summary>
    /// 지금 주인공이 진행중인 라운드를 반환합니다.
    /// </summary>
    public int nowRound { get; private set; }

    /// <summary>
    /// 지금 주인공이 있는 필드를 반환합니다.
    /// </summary>
    public string nowField { get; private set; }

    /// <summary>
    /// 캐릭터 획득 스테이지인지 확인하기 위한 카운트.
    /// 캐릭터 획득 스테이지 갯수에 도달하면 true를 반환. 
    /// </summary>
    public int getCharacterStageCount;

    /// <summary>
    /// 스테이지 State를 초기화.
    /// </summary>
    private void initRoundState()
    {
        fieldCurrentRoundList = new Dictionary<string, int>();

        fieldCurrentRoundList.Add("grass", 1);
        fieldCurrentRoundList.Add("autumn", 1);
        fieldCurrentRoundList.Add("factorynight", 1);
    }

    /// <summary>
    /// StageDao의 인스턴스를 반환.
    /// </summary>
    public static StageDao Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new StageDao();
            }
            return instance;
        }
    }

    /// <summary>
    /// 스테이지별 몬스터 타입 리스트를 초기화.
    /// </summary>
    private void initStageMList()
    {
        // This empty dictionary is replaced by the one returned from the XML read.
        stageMList = new Dictionary<string, StageData>();

        XMLUtils xmlUtils = new XMLUtils("StageMListInfo");
        stageMList = xmlUtils.readStageMListXml();
    }

    /// <summary>
    /// 다음라운드로 넘어갈 때 사용하는 함수.
    /// 라운드를 올린 뒤 MDao.makeStageMList() 함수를 실행하여 주어진 stageMList에 맞는 monsterList를 초기화.
    /// </summary>
    public bool makeNextStage()
    {
        bool isGetCharacter = false;

        // The round goes up before the key is built. Going from 2 to 3 in grass looks up
        // "grass-3".
        nowRound++;

        // Only a round never reached before raises maxRound. Replaying lower rounds never advances
        // the character counter.
        if (maxRound < nowRound)
        {
            maxRound = nowRound;

            //도전 첫 시기가 캐릭터를 획득할 당시에만 체크
            if(nowRound != 1)
            {
                // Round 1 is skipped, so counting starts at round 2.
                isGetCharacter = isCharacterGetStage(maxRound);
            }
        }

        // The stage table must contain the new field-round key, or the lookup throws.
        MDao.Instance.makeStageMList(getNowFieldRound());

        return isGetCharacter;
    }

    /// <summary>
    /// 전라운드(저장되어있는 라운드)로 돌아갈 때 사용하는 함수.
    /// 라운드를 내린 뒤 MDao.makeStageMList() 함수를 실행하여 주어진 stageMList에 맞는 monsterList를
    /// 초기화.
    /// </summary>
    public void makeBeforeStage()
    {
        // There is no lower bound here. The resulting field-round key must exist in stageMList.
        nowRound--;

        MDao.Instance.makeStageMList(getNowFieldRound());
    }

    /// <summary>
    /// 게임을 새로 시작(저장&이어하기가 아님).
    /// </summary>
    public void startNew()
    {
        // nowField and fieldCurrentRoundList keep their values across a new game.
        nowRound = 0;
        maxRound = nowRound;
        getCharacterStageCount = 0;
    }

    /// <summary>
    /// 캐릭터를 획득할 스테이지가 되었는지 확인하여 true, false 반환
    /// </summary>
    /// <param name="maxStage"></param>
    /// <returns></returns>
    public bool isCharacterGetStage(int maxStage)
    {
        // This is counted once per new highest round and reset when it hits the constant. With a
        // constant of 3, rounds 4, 7 and 10 return true.
        getCharacterStageCount++;
        if (getCharacterStageCount == Constants.GET_CHARACTER_STAGE_COUNT)
        {
            getCharacterStageCount = 0;
            return true;
        }
        return false;
    }

    /// <summary>
    /// 현재 필드 이름 반환하는 처리.
    /// </summary>
    /// <returns></returns>
    public string getNowField()
    {
        // The field name is read from the stage table, not from nowField.
        return stageMList[getNowFieldRound()].field;
    }

    /// <summary>
    /// 현재 필드를 설정하는 처리.
    /// </summary>
    /// <param name="fieldName"></param>
    /// <returns></returns>
    public void setNowField(string fieldName)
    {
        nowField = fieldName;
    }

    /// <summary>
    /// 사전에서 스테이지 정보를 얻어오기 위해 필드명과 라운드명 연결.
    /// </summary>
    /// <returns></returns>
    public string getNowFieldRound()
    {
        // This builds the stage table key, for example nowField "autumn" with nowRound 3 gives
        // "autumn-3".
        return nowField + "-" + nowRound;
    }
}
