using UnityEngine;

public class CapturedMData {
  public int? slotNum { get; set; }
  public CData capturedCData { get; set; }
  public string updatedDateTime { get; set; }
  public int tryCnt { get; set; }
  public string nextTryDateTime { get; set; }

  public CapturedMData(int? slotNum, CData capturedCData, string updatedDateTime, int tryCnt) {
    this.slotNum = slotNum;
    this.capturedCData = capturedCData;
    this.updatedDateTime = updatedDateTime;
    this.tryCnt = tryCnt;

    // The next retry time is the update time plus tryCnt milliseconds, so a new capture with
    // tryCnt 0 can retry immediately.
    this.nextTryDateTime = TimerUtils.Instance.addMillisecondsToDateTimeString(updatedDateTime, tryCnt);
  }
}
