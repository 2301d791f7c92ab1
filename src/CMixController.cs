using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// The mix screen: two characters of the team with the same cId are mixed into the character
/// CMixedInfo names for that cId.
/// </summary>
public class CMixController : MonoBehaviour
{
    private const int MIX_CNT = 2;

    public CStatusController cStatusController;
    // One icon per place in the mix.
    public UISprite[] mixSlotIcons;
    public GameObject frontCharacters;

    private List<int> mixList;

    public void initialize()
    {
        mixList = new List<int>();
        refreshAll();
    }

    // Opening the mix screen shows the characters as they are now.
    private void OnEnable()
    {
        if (mixList != null)
        {
            refreshAll();
        }
    }

    // statusObjSeq is the place in the status list, which follows CDao's list.
    public void addOneMixCharacterList(int statusObjSeq)
    {
        int cSeq = CDao.Instance.CList.Keys.ElementAt(statusObjSeq);
        if (mixList.Count >= MIX_CNT || mixList.Contains(cSeq))
        {
            return;
        }
        mixList.Add(cSeq);
        mixSlotIcons[mixList.Count - 1].spriteName = CDao.Instance.CList[cSeq].cStatusPrefab;
    }

    /// <summary>
    /// Both characters must stand in the team; they leave it and the mixed one is added and spawned.
    /// The list is emptied either way.
    /// </summary>
    public void mixCharactersInList()
    {
        if (mixList.Count == MIX_CNT)
        {
            CData first = CDao.Instance.CList[mixList[0]];
            CData second = CDao.Instance.CList[mixList[1]];
            MixedCharacterData mixInfo;
            if (first.cId == second.cId && CDao.Instance.CMixInfoList.TryGetValue(first.cId, out mixInfo)
                && CDao.Instance.getPosFromTeam(first.cSeq) != -1 && CDao.Instance.getPosFromTeam(second.cSeq) != -1)
            {
                CDao.Instance.removeCharacter(CDao.Instance.currentTeam, first.cSeq);
                CDao.Instance.removeCharacter(CDao.Instance.currentTeam, second.cSeq);
                int cSeq = CDao.Instance.addNewMixedCharacter(mixInfo.toCId);
                Debug.Log("mix " + first.cId + " x2 -> " + mixInfo.toCId + " cSeq : " + cSeq);
                Singleton<CSlotController>.GetInstance.respawnCharacter(0);
            }
            else
            {
                Debug.Log("no mix for : " + first.cId + ", " + second.cId);
            }
        }
        mixList.Clear();
        refreshAll();
    }

    public void refreshAll()
    {
        cStatusController.initCStatus();
        for (int i = 0; i < mixSlotIcons.Length; i++)
        {
            mixSlotIcons[i].spriteName = i < mixList.Count ? CDao.Instance.CList[mixList[i]].cStatusPrefab : string.Empty;
        }
    }

    public void showFrontCharacters(bool value)
    {
        frontCharacters.SetActive(value);
    }
}
