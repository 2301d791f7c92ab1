using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The character status list of the mix screen: one object per character of CDao's list, in its
/// order, whose "Mix_Add_Button" adds that character to the mix.
/// </summary>
public class CStatusController : MonoBehaviour
{
    public UIGrid cStatus_grid;
    // Children ICON_CHARACTER (UISprite), TXT_LEVEL (UILabel), Mix_Add_Button (UIButton).
    public GameObject statusItem;
    public CMixController cMixController;

    public List<GameObject> statusObjList;

    public void initCStatus()
    {
        for (int i = cStatus_grid.transform.childCount - 1; i >= 0; i--)
        {
            NGUITools.Destroy(cStatus_grid.transform.GetChild(i).gameObject);
        }
        cStatus_grid.transform.DetachChildren();

        statusObjList = new List<GameObject>();
        foreach (KeyValuePair<int, CData> item in CDao.Instance.CList)
        {
            GameObject obj = NGUITools.AddChild(cStatus_grid.gameObject, statusItem);
            obj.SetActive(true);
            obj.transform.Find("ICON_CHARACTER").GetComponent<UISprite>().spriteName = item.Value.cStatusPrefab;
            obj.transform.Find("TXT_LEVEL").GetComponent<UILabel>().text = item.Value.cLevel.ToString();
            InvocationUtils.AddOnClickEvent(cMixController, obj.transform.Find("Mix_Add_Button").GetComponent<UIButton>(), "addOneMixCharacterList", statusObjList.Count);
            statusObjList.Add(obj);
        }
        cStatus_grid.Reposition();
    }
}
