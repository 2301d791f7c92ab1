/*
 * Holds one captured monster's slot, data, timestamps and try count. It rolls whether the monster
 * can be employed and adds it as a new character on success.
 */
using UnityEngine;

public class CapturedMData {
  public int slotNum { get; set; }
  public CData capturedCData { get; set; }
  public string capturedDateTime { get; set; }
  public string updatedDateTime { get; set; }
  public int tryCnt { get; set; }
  public string nextTryDateTime { get; set; }

  public CapturedMData(int slotNum, CData capturedCData, string capturedDateTime, int tryCnt) {
    this.slotNum = slotNum;
    this.capturedCData = capturedCData;
    this.capturedDateTime = capturedDateTime;
    this.updatedDateTime = capturedDateTime;
    this.tryCnt = tryCnt;

    // The first try opens a fixed number of seconds after capture, and updatedDateTime starts
    // equal to capturedDateTime.
    this.nextTryDateTime = DateUtils.addDateTime(capturedDateTime, Constants.WATING_SECOND_PER_GRADE, DateUtils.Time.SEC);
  }

  /// <summary>
  /// 몬스터를 고용하려 시도한다. 성공하면 CData의 pk를 리턴하고 실패하면 -1을 리턴한다.
  /// </summary>
  /// <param name="updateTime">DateUtils.nowStr</param>
  public int tryEmploy(string updateTime){
    updatedDateTime = updateTime;
    tryCnt += 1;
    // A higher grade lowers the chance: grade 3 gives 100 - 30 = 70.
    int successPercent = 100 - capturedCData.cGrade * 10;
    bool isSuccess = CalculateUtils.getResultFromPercent(successPercent);
    int characterSeq = -1;
    if (isSuccess) {
      characterSeq = CDao.Instance.addNewCharacter (capturedCData);
    } else {
      // Only a failure sets a new wait, counted from this try's time; success leaves
      // nextTryDateTime unchanged.
      nextTryDateTime = DateUtils.addDateTime(updateTime, Constants.WATING_SECOND_PER_GRADE, DateUtils.Time.SEC);
    }

    return characterSeq;
  }

  public string toString(){
    return "slotNum : " + slotNum + " capturedDateTime : " + capturedDateTime + " updatedDateTime : " + updatedDateTime + " nextTryDateTime : " + nextTryDateTime + " tryCnt : " + tryCnt;
  }
}
