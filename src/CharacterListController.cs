using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The hero list: cLevels holds, by hero cId, the owned hero's level or "0" when not owned. Each
/// hero has a list object (owned in colour, else a dark silhouette) that opens the buy popup.
/// </summary>
public class CharacterListController : MonoBehaviour
{
    public Dictionary<string, string> cLevels;

    public UIGrid characterList_grid;
    // A UISprite with a UIButton.
    public GameObject listItem;
    public PopBuyCharacterController popBuyCharacterController;

    private Dictionary<string, GameObject> listObjs;

    private void Start()
    {
        cLevels = new Dictionary<string, string>();
        listObjs = new Dictionary<string, GameObject>();
        foreach (KeyValuePair<string, CData> item in CDao.Instance.CInitInfoList)
        {
            cLevels.Add(item.Key, "0");
            GameObject obj = NGUITools.AddChild(characterList_grid.gameObject, listItem);
            obj.SetActive(true);
            obj.GetComponent<UISprite>().spriteName = item.Value.cStatusPrefab;
            InvocationUtils.AddOnClickEvent(popBuyCharacterController, obj.GetComponent<UIButton>(), "openPopup", item.Value);
            listObjs.Add(item.Key, obj);
        }
        // Heroes owned.
        foreach (CData cData in CDao.Instance.CList.Values)
        {
            if (cLevels.ContainsKey(cData.cId))
            {
                cLevels[cData.cId] = cData.cLevel.ToString();
            }
        }
        foreach (KeyValuePair<string, string> item in cLevels)
        {
            showObject(item.Key, item.Value);
        }
        characterList_grid.Reposition();
    }

    public void updateOneObject(CData cData, string value)
    {
        cLevels[cData.cId] = value;
        showObject(cData.cId, value);
    }

    private void showObject(string cId, string value)
    {
        listObjs[cId].GetComponent<UISprite>().color = int.Parse(value) > 0 ? new Color32(255, 255, 255, 255) : new Color32(0, 0, 0, 150);
    }
}
