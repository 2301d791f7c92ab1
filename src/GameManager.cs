using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Game mode and state of the run, and the live fighters of both sides.
/// </summary>
public class GameManager : Singleton<GameManager>
{
    public enum GAMEMODE
    {
        None,
        // The mode of a match, which these scripts do not start.
        Match
    }

    public enum STATUS
    {
        BEFORE,
        BattleEnd
    }

    public GAMEMODE gGameMode;
    public STATUS gStatus;

    // Live fighters of the player's side.
    public List<ActionController> cACList
    {
        get { return liveList(Singleton<CSlotController>.GetInstance.ACList); }
    }

    // Live fighters of the other side.
    public List<ActionController> mACList
    {
        get { return liveList(Singleton<MatchSlotController>.GetInstance.ACList); }
    }

    public void initialize()
    {
        gGameMode = GAMEMODE.None;
        gStatus = STATUS.BEFORE;
    }

    // A new run from the first round.
    public void restartGame()
    {
        StageDao.Instance.startNew();
        initialize();
    }

    private List<ActionController> liveList(Dictionary<int, CActionController> acList)
    {
        List<ActionController> list = new List<ActionController>();
        // The slot maps exist only after their controller is initialized.
        if (acList == null)
        {
            return list;
        }
        foreach (KeyValuePair<int, CActionController> item in acList)
        {
            if (item.Value != null && item.Value.cStatus != ActionController.Status.Dead)
            {
                list.Add(item.Value);
            }
        }
        return list;
    }
}
