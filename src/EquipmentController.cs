/*
 * Drives the equipment popup opened for one character slot. initEquipmentGrid shows what the
 * character currently wears in that slot, fills a grid with every unused item of the matching
 * type, and pads it with empty cells. Clicking an item switches the popup from its list view to a
 * detail view, and that view's buttons are rebound to equip or reinforce the item. Equipping
 * writes the item to the character through CData.setItem, closes the popup and refreshes
 * CStatusDetailController. setStatus keeps popStatus and the list and detail panels in step.
 */
using System.Collections.Generic;
using UnityEngine;

public class EquipmentController : Singleton<EquipmentController> {

    public enum STATUS {
        LIST, DETAIL
    }

    public GameObject equipmentPopObj;
    /// <summary>
    /// Tracks equipmentPopObj's active state as changed through setActive. The hero detail screen
    /// reads it to refuse opening while the popup is up.
    /// </summary>
    public bool isEquipmentOpened;

    public GameObject equipmentListObj;
    public GameObject gridItem;
    public GameObject gridItem_none;

    public UIScrollView equipment_scrollView;
    public UIGrid equipment_grid;

    public GameObject equipmentDetailObj;
    public UISprite icon_item;
    public UIButton btn_equip;
    public UIButton btn_reinforce;
    public UILabel label_item_info;

    public GameObject equipmentDetailUsingObj;
    public UISprite icon_item_using;            //클릭 장비
    public UIButton btn_reinforce_using;        //강화
    public UILabel label_item_info_using;       //장비 설명

    public CData targetCData;
    public Animator animator;                       //UI 애니메이터

    /// <summary>
    /// Starts at LIST, the enum's first value.
    /// </summary>
    private STATUS popStatus = 0;

    public void setStatus(STATUS status) {
        switch (status) {
            case STATUS.LIST:
                popStatus = STATUS.LIST;
                setActiveObj(equipmentDetailObj, false);
                setActiveObj(equipmentListObj, true);
                break;
            case STATUS.DETAIL:
                popStatus = STATUS.DETAIL;
                setActiveObj(equipmentListObj, false);
                setActiveObj(equipmentDetailObj, true);
                break;
        }
    }

    public void setActive(bool value) {
        // The popup opens only when it is currently hidden, so a repeated setActive(true) does not
        // replay the pop animation or reset the view. Every fresh open starts on the list view.
        if (equipmentPopObj.activeSelf == false && value == true) {
            equipmentPopObj.SetActive(true);
            setStatus(STATUS.LIST);
            animator.SetTrigger("pop");
            isEquipmentOpened = true;
        } else if (equipmentPopObj.activeSelf == true && value == false) {
            equipmentPopObj.SetActive(false);
            isEquipmentOpened = false;
        }
    }

    public void closeWindow() {
        setActive(false);
    }

    /// <summary>
    /// Calls SetActive only when the requested state differs from the current one.
    /// </summary>
    public void setActiveObj(GameObject obj, bool value) {
        if (obj.activeSelf == false && value == true) {
            obj.SetActive(true);
        } else if (obj.activeSelf == true && value == false) {
            obj.SetActive(false);
        }
    }

    /// <summary>
    /// Rebuilds the grid from scratch for one character and one slot. The menu's enum value also
    /// serves as the index into the character's cItems, where 0 means the slot is empty.
    /// </summary>
    public void initEquipmentGrid(int cSeq, CInventoryController.MENU menu) {
        cleanGrid();
        setActive(true);
        int equipCnt = 0;
        CData targetCData = CDao.Instance.CList[cSeq];
        //장비사용상태 초기화
        if (targetCData.cItems != null) {
            if (targetCData.cItems[(int)menu] != 0) {
                setEquipmentDetailUsing(targetCData.cItems[(int)menu]);
            } else {
                cleanEquipmentDetailUsing();
            }
        } else {
            cleanEquipmentDetailUsing();
        }
        //장비 보유상태 초기화
        foreach (KeyValuePair<int, IData> data in IDao.Instance.IList) {
            //사용중이 아니고
            //SELECT한 속성과 같다면
            if (data.Value.isUsing == 0) {
                // Item types 1, 2 and 3 belong to WEAPON, ARMOR and ACCESSORY. An item of another
                // type, or any other menu value, is skipped before a cell is created.
                switch (menu) {
                    case CInventoryController.MENU.WEAPON:
                        if (data.Value.iType == 1) equipCnt++; else continue;
                        break;
                    case CInventoryController.MENU.ARMOR:
                        if (data.Value.iType == 2) equipCnt++; else continue;
                        break;
                    case CInventoryController.MENU.ACCESSORY:
                        if (data.Value.iType == 3) equipCnt++; else continue;
                        break;
                    default:
                        continue;
                }
                GameObject item = NGUITools.AddChild(equipment_grid.gameObject, gridItem);
                item.SetActive(true);
                item.GetComponent<UISprite>().spriteName = data.Value.iSpriteName;
                item.transform.Find("CNT").gameObject.SetActive(false);
                // Each cell's click is bound to onItemClick with this character and the item's
                // IList key.
                InvocationUtils.AddOnClickEvent(this, item.GetComponent<UIButton>(), "onItemClick", cSeq, data.Key);
            }
        }
        // Empty cells fill the grid up to EQUIPMENT_MAX_ITEM_CNT, e.g. 3 matching items with a
        // maximum of 20 add 17 empty cells. If the items already reach the maximum, none are
        // added.
        for (int i=equipCnt; i<Constants.EQUIPMENT_MAX_ITEM_CNT;i++) {
            GameObject item = NGUITools.AddChild(equipment_grid.gameObject, gridItem_none);
            item.SetActive(true);
        }
        rePosition();
    }

    public void rePosition() {
        equipment_grid.Reposition();
        equipment_scrollView.ResetPosition();
    }

    public void cleanGrid() {
        // Children are destroyed from the last index down. DetachChildren then unparents anything
        // still attached, because Unity completes object destruction only at the end of the frame.
        // This leaves the grid empty for the following Reposition.
        for (int i = equipment_grid.transform.childCount - 1; i >= 0; i--) {
            NGUITools.Destroy(equipment_grid.transform.GetChild(i).gameObject);
        }
        equipment_grid.transform.DetachChildren();
    }

    /// <summary>
    /// The equip and reinforce buttons are rebound on every click, so they act on the most recently
    /// chosen item.
    /// </summary>
    public void onItemClick(int cSeq, int iSeq) {
        IData targetIData = IDao.Instance.IList[iSeq];
        setStatus(STATUS.DETAIL);
        icon_item.spriteName = targetIData.iSpriteName;
        label_item_info.text = targetIData.toStringForEquipment();
        //장착
        InvocationUtils.AddOnClickEvent(this, btn_equip, "equipItem", cSeq, iSeq);
        //강화
        InvocationUtils.AddOnClickEvent(this, btn_reinforce, "reinforceItem", iSeq);
    }

    /// <summary>
    /// The setItem result is only logged. The popup closes and the status screen refreshes whether
    /// or not the equip succeeded.
    /// </summary>
    public void equipItem(int cSeq, int iSeq) {

        Debug.LogError("cSeq : " + cSeq + " 캐릭의 iSeq : " + iSeq + " 아이템 착용여부 : " + CDao.Instance.CList[cSeq].setItem(IDao.Instance.IList[iSeq]));
        closeWindow();
        Singleton<CStatusDetailController>.GetInstance.refresh();
    }

    public void reinforceItem(int iSeq) {
    }

    public void setBefore() {
        setStatus(STATUS.LIST);
    }

    public void setEquipmentDetailUsing(int iSeq) {
        setActiveObj(equipmentDetailUsingObj, true);
        IData targetIData = IDao.Instance.IList[iSeq];
        icon_item_using.spriteName = targetIData.iSpriteName;
        label_item_info_using.text = targetIData.toStringForEquipment();
        InvocationUtils.AddOnClickEvent(this, btn_reinforce_using, "reinforceItem", iSeq);
        Debug.LogError("setEquipmentDetailUsing - " + targetIData.toString());
    }

    /// <summary>
    /// Hides the current-item panel and blanks its icon and text when the slot holds nothing.
    /// </summary>
    public void cleanEquipmentDetailUsing() {
        setActiveObj(equipmentDetailUsingObj, false);
        icon_item_using.spriteName = string.Empty;
        label_item_info_using.text = string.Empty;
    }
}
