/*
 * Keeps captured monsters in a dictionary keyed by slot number and shows them in an NGUI grid.
 * Capturing hides a live character and stores its initial data under the lowest free slot. The
 * grid is rebuilt when the menu opens or after a successful employ. tryToCaptureMontser turns a
 * stored entry into a spawned character through CapturedMData.tryEmploy. initialize must run
 * first, since the other members read capturedMList.
 */
using System.Collections.Generic;
using UnityEngine;

public class CaptureController : Singleton<CaptureController> {
  public static int maxCaptureCnt = 4;

  public PopInfoController capturedMonsterPopInfo;

  public Dictionary<int, CapturedMData> capturedMList;

  public GameObject captureObj;

  public GameObject gridItem;
  public GameObject gridItem_none;
  public UIScrollView capture_scrollView;
  public UIGrid capture_grid;

  public void initialize() {
    capturedMList = new Dictionary<int, CapturedMData>();
    initCaptureGrid();
  }

  public void initCaptureGrid() {
    cleanGrid();

    // Dictionary order decides item order, and the timer fields are set before initialize so the
    // timer starts from this entry's times.
    foreach (KeyValuePair<int, CapturedMData> item in capturedMList) {
      GameObject grid = NGUITools.AddChild(capture_grid.gameObject, gridItem);
      grid.SetActive(true);

      grid.transform.Find("ICON_CHARACTER").GetComponent<UISprite>().spriteName = item.Value.capturedCData.cStatusPrefab;
      grid.transform.Find("TXT_TIME").GetComponent<UILabel>().text = string.Empty;
      grid.transform.Find("btn_release").gameObject.SetActive(true);
      grid.transform.Find("btn_capture").GetComponent<ButtonTimerController>().waitStartDateTimeString = item.Value.updatedDateTime;
      grid.transform.Find("btn_capture").GetComponent<ButtonTimerController>().nextTryDateTimeString = item.Value.nextTryDateTime;
      grid.transform.Find("btn_capture").GetComponent<ButtonTimerController>().capturedMData = item.Value;
      grid.transform.Find("btn_capture").GetComponent<ButtonTimerController>().initialize();
    }


    // Pads the grid with empty placeholders: with a slot constant of 4 and one capture, i takes 4,
    // 3 and 2, adding three.
    for(int i = Constants.MAX_CAPTURE_MONSTER_SLOT_COUNT; i > capturedMList.Count; i--) {
      GameObject grid = NGUITools.AddChild(capture_grid.gameObject, gridItem_none);
      grid.SetActive(true);
    }

    rePosition();

  }

  public void rePosition() {
    capture_grid.Reposition();
    capture_scrollView.ResetPosition();
  }

  public void cleanGrid() {
    for(int i = capture_grid.transform.childCount - 1; i >= 0; i--) {
      NGUITools.Destroy(capture_grid.transform.GetChild(i).gameObject);
    }

    // Destroyed objects can stay until the frame ends, so detaching drops them now and the
    // following Reposition ignores them.
    capture_grid.transform.DetachChildren();
  }
  
  /// <summary>
  /// Returns the lowest unused slot below maxCaptureCnt, or -1 when all are taken; with keys 0 and
  /// 2 used it returns 1.
  /// </summary>
  public int getSlotNumToCapture() {
    int result = -1;

    for(int i = 0; i < maxCaptureCnt; i++) {
      if (capturedMList.ContainsKey(i)) continue;
      result = i;
      break;
    }

    return result;
  }

  /// <summary>
  /// Returns the slot that was used, or -1 when all slots are full; the grid is not refreshed here.
  /// </summary>
  public int addCaptureMonster(CData cData) {
    int slotNumToCapture = getSlotNumToCapture();
    if(slotNumToCapture != -1) {
      CapturedMData savedData = new CapturedMData(slotNumToCapture, cData, TimerUtils.Instance.getCurrentDateTimeString(), 0);
      capturedMList.Add(slotNumToCapture, savedData);
      
    }
    else
      slotNumToCapture = -1;

    return slotNumToCapture;
  }

  public bool removeCaptureMonster(int slotNum) {
    bool isSuccess = false;
    try{
      // Remove on an absent slot does not throw, so that case also returns true.
      capturedMList.Remove(slotNum);
      isSuccess = true;
    }catch(System.Exception err) {
      isSuccess = false;
      Debug.LogError(err.Message);
    }
    return isSuccess;
  }

  /// <summary>
  /// slotNum must be a stored key, or the indexer throws. On failure tryEmploy has already moved
  /// nextTryDateTime forward, and the grid is left as it is.
  /// </summary>
  public bool tryToCaptureMontser(int slotNum) {
    bool isSuccess = false;

    CapturedMData capturedData = capturedMList[slotNum];
    int cSeq = capturedData.tryEmploy(TimerUtils.Instance.getCurrentDateTimeString());
    if (cSeq != -1) {
      removeCaptureMonster(slotNum);
      Singleton<CSlotController>.GetInstance.spawnForNewCharacter(CDao.Instance.CList[cSeq].cPosition, cSeq);
      initCaptureGrid();
      isSuccess = true;
    }

    return isSuccess;

  }

  /// <summary>
  /// Acts only when the state changes, so the grid is rebuilt once each time the menu opens.
  /// </summary>
  public void showMenu(bool value) {
    if (captureObj.activeSelf == false && value != false) {
      captureObj.SetActive(true);
      initCaptureGrid();
    } else if (captureObj.activeSelf && value == false) {
      captureObj.SetActive(false);
    }
  }

  public void captureMonster() {
    // 슬롯개수 체크. (상수)
    int slotNumToCapture = getSlotNumToCapture();
    Debug.LogError("slotNum : " + slotNumToCapture + " 에 포획가능");
    if (slotNumToCapture == -1) return;

    // 프로퍼티 체크
    CActionController ac = UserCharacterController.GetInstance.selectedCInfoPopup.currentCac;
    
    // The stored data comes from MDao's initial info for the character's id, not from the live
    // character.
    if (ac != null && ac.cMode != ActionController.Mode.DisAble && ac.cStatus != ActionController.Status.Dead &&
      CDao.Instance.getMonsterCnt() < CDao.Instance.currentTeam.maxCnt) {
      
      CData cData = MDao.Instance.MInitInfoList[ac.cData.cId];

      ac.died((int)ActionController.DiedType.USE_CAPTURE);
      ac.gameObject.SetActive(false);

      addCaptureMonster(cData);

      UserCharacterController.GetInstance.selectedCInfoPopup.setActiveFalse();
      capturedMonsterPopInfo.popupMessage("capture success!", cData);
    }
  }

  public void captureMonsterClick(ActionController ac) {
    int slotNumToCapture = getSlotNumToCapture();
    Debug.LogError("slotNum : " + slotNumToCapture + " 에 포획가능");
    if (slotNumToCapture == -1) return;

    // Unlike captureMonster, this takes a character in Capture status and limits by the monster
    // slot constant instead of the team maximum. It also hides the character without calling died.
    if(ac != null && ac.cStatus == ActionController.Status.Capture && CDao.Instance.getMonsterCnt() < Constants.MAX_MONSTER_SLOT_COUNT) {
      CData cData = MDao.Instance.MInitInfoList[ac.cData.cId];

      ac.gameObject.SetActive(false);

      addCaptureMonster(cData);

      UserCharacterController.GetInstance.selectedCInfoPopup.setActiveFalse();
      capturedMonsterPopInfo.popupMessage("capture success!", cData);
    }
  }
}
