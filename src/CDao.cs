/*
 * Keeps one shared store of characters and teams: character templates and mix data are loaded from
 * XML when the store is first built, and live characters sit in cList under increasing sequence
 * numbers. New characters are built from a template and then placed into currentTeam's posList.
 * Moves and removals update both the team's slot array and each character's cPosition, so the two
 * always describe the same layout. A slot value of 0 means empty, and a cPosition of -1 means not
 * placed. Adding a regular character needs currentTeam to be set first, either through setTeam or
 * through the first hero created.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// All about Character [CRUD]. Change data with other object,
/// All Data will be initialized by XML except 'seq', It changed by self.
/// 
/// OK - in Character Info XML >> cInitInfoList, file name has character-id : "C001" ~ etc
/// 
/// Could change by game system >> cList, key is seq that automatically updated when create a new one
/// - when player try to change team, change cList first.
/// </summary>

[Serializable]
public class CDao
{
    /// <summary>
    /// Shared by getRandomCId and getBaseRandomCId.
    /// </summary>
    System.Random rnd = new System.Random();

    /// <summary>
    /// Counter for the last key handed out. It starts at 0 and is pre-incremented, so the first
    /// character gets 1, and no key can match the 0 used for an empty slot.
    /// </summary>
    public int seq;
    private SortedDictionary<int, CData> cList;
    private SortedDictionary<int, TData> tList;
    public TData currentTeam;

    private Dictionary<string, CData> cInitInfoList;
    private Dictionary<string, MixedCharacterData> cMixInfoList;

    private static CDao instance;

    List<string> grade_1_CList;
    List<string> grade_2_CList;
    List<string> grade_3_CList;

    /// <summary>
    /// The order matters: the grade lists are built from cInitInfoList, so the XML must be read
    /// first.
    /// </summary>
    private CDao()
    {
        seq = 0;
        cList = new SortedDictionary<int, CData>();
        tList = new SortedDictionary<int, TData>();

        grade_1_CList = new List<string>();
        grade_2_CList = new List<string>();
        grade_3_CList = new List<string>();

        initCInfoList();
        initCGradeInfoList();
        initMixInfoList();
    }
    public static CDao Instance
    {
        get
        {
            // Built lazily on first access, so the XML loading happens at that moment.
            if (instance == null)
            {
                instance = new CDao();
            }
            return instance;
        }
    }

    public SortedDictionary<int, CData> CList
    {
        get { return cList; }
    }

    public Dictionary<string, CData> CInitInfoList
    {
        get { return cInitInfoList; }
    }
    public Dictionary<string, MixedCharacterData> CMixInfoList
    {
        get { return cMixInfoList; }
    }

    #region initCList
    private void initCInfoList()
    {
        XMLUtils xmlUtils = new XMLUtils("CharacterInitInfo");
        cInitInfoList = xmlUtils.readCInitInfoXml();
    }

    private void initCGradeInfoList()
    {
        foreach (var item in cInitInfoList)
        {
            // Templates with a grade other than 1, 2 or 3 go into no grade list.
            switch (item.Value.cGrade)
            {
                case 1:
                    grade_1_CList.Add(item.Key);
                    break;
                case 2:
                    grade_2_CList.Add(item.Key);
                    break;
                case 3:
                    grade_3_CList.Add(item.Key);
                    break;
            }
        }
    }

    private void initMixInfoList()
    {
        XMLUtils xmlUtils = new XMLUtils("CMixedInfo");
        cMixInfoList = xmlUtils.readCMixInfoXml();
    }
    #endregion



    #region initiate
    public int addNewCharacter()
    {
        // The template is picked from MDao's monster list, not from cInitInfoList.
        return addNewCharacter(MDao.Instance.MInitInfoList[getRandomMId()]);
    }
    public int addNewCharacter(int pos,int group)
    {
        int cSeq = -1; ////If it return -1, mean that could not create more character

        // The capacity is checked against currentTeam. When the team is full, nothing is created
        // and seq stays unchanged.
        if (currentTeam.nowCnt < currentTeam.maxCnt)
        {
            cSeq = ++seq;
            cList.Add(cSeq, new CData(MDao.Instance.MInitInfoList[getRandomMId()], cSeq,-1));

            // The new character has cPosition -1, so setPosition places it at pos and sends any
            // character already there to cPosition -1.
            setPosition(currentTeam, cSeq, pos);
        }
        return cSeq;
    }

    public int addNewCharacter(string cId)
    {
        // cId is looked up in MDao's list, not in this class's character templates.
        return addNewCharacter(MDao.Instance.MInitInfoList[cId]);
    }

    public int addNewCharacter(CData cData)
    {
        int cSeq = -1; ////If it return -1, mean that could not create more character

        if (currentTeam.nowCnt < currentTeam.maxCnt)
        {
            cSeq = ++seq;
            // The stored CData is built from the given template with the new key and a position of
            // -1, so setAutoPosCharacter accepts it.
            cList.Add(cSeq, new CData(cData, cSeq, -1));

            setAutoPosCharacter(currentTeam, cSeq);
        }
        return cSeq;
    }
    


    /// <summary>
    /// Unlike the regular adds, this does not check team capacity and does not place the hero into
    /// a slot.
    /// </summary>
    public int addNewHeroCharacter(string cId)
    {
        int cSeq = ++seq;
        cList.Add(cSeq, new CData(cInitInfoList[cId], cSeq, -1));
        cList[cSeq].isUserCharacter = true;

        // A team is created only when none exists or the existing one has no hero, and its heroSeq
        // is this new key.
        if (currentTeam == null || currentTeam.heroSeq == 0)
        {
            currentTeam = new TData(cSeq, Constants.MAX_MONSTER_SLOT_COUNT);
        }

        return cSeq;
    }

    public int addNewBaseHeroCharacter()
    {
        return addNewHeroCharacter(getBaseRandomCId());
    }
    public int addNewMixedCharacter(string cId)
    {
        // Any exception thrown while adding is turned into the same -1 result that a full team
        // returns.
        try
        {
            return addNewCharacter(cId);
        }
        catch (Exception)
        {
            return -1;
        }

    }

    #endregion

    #region update

    public bool removeCharacter(TData tData, int cSeq)
    {
        int cPosition = -1;

        // All slots are scanned and the last match wins. A character found in no slot leaves cList
        // untouched and returns false.
        for (int i = 0; i < currentTeam.maxCnt; i++)
        {
            if (tData.posList[i] == cSeq)
                cPosition = i;
        }

        if (cPosition != -1)
        {
            tData.posList[cPosition] = 0;
            tData.setGetNowCnt();
        } else
        {
            return false;
        }

        cList.Remove(cSeq);

        return true;
    }

    /// <summary>
    /// Add character to currentTeam, position is null
    /// </summary>
    /// <param name="tData"></param>
    /// <param name="cSeq"></param>
    /// <returns></returns>
    public bool setAutoPosCharacter(TData tData, int cSeq)
    {
        // A character that is already placed is rejected rather than placed twice.
        if (cList[cSeq].cPosition != -1) // that character[cSeq] has position in current team = already added
            return false;

        // The first empty slot wins. For example, with posList {5, 0, 0} the character goes to
        // index 1.
        for (int i =0; i < currentTeam.maxCnt; i++)
        {
            if (tData.posList[i] == 0)
            {
                tData.posList[i] = cSeq;
                cList[cSeq].cPosition = i; // apply changes to cList
                tData.setGetNowCnt();
                return true;
            }
        }
        
        return false;
    }
    /// <summary>
    /// Move a character to a team position, swapping with the one already there
    /// </summary>
    /// <param name="tData"></param>
    /// <param name="fromSeq"></param>
    /// <param name="toPosition"></param>
    public void setPosition(TData tData, int fromSeq, int toPosition)
    {
        // Four cases follow, based on whether the mover is placed and whether the target slot is
        // occupied. For example, with 4 at slot 0 and 7 at slot 2, setPosition(t, 4, 2) leaves 7
        // at slot 0 and 4 at slot 2.
        int fromPos = cList[fromSeq].cPosition;
        int toCSeq = tData.posList[toPosition] == 0 ? -1:tData.posList[toPosition];
        
        if (fromPos != -1 && toCSeq != -1)
        {
            // Both slots are cleared before setPos writes them.
            tData.posList[fromPos] = 0;
            tData.posList[toPosition] = 0;
            tData.setPos(fromPos, toCSeq);
            tData.setPos(toPosition, fromSeq);

            cList[toCSeq].cPosition = fromPos;
            cList[fromSeq].cPosition = toPosition;
        } else if (fromPos != -1 && toCSeq == -1)
        {
            tData.posList[fromPos] = 0;
            tData.setPos(toPosition, fromSeq);

            cList[fromSeq].cPosition = toPosition;
        } else if (fromPos == -1  && toCSeq != -1)
        {
            // The displaced occupant stays in cList but becomes unplaced with cPosition -1.
            tData.posList[toPosition] = 0;
            tData.setPos(toPosition, fromSeq);

            cList[toCSeq].cPosition = -1;
            cList[fromSeq].cPosition = toPosition;
        } else if (fromPos == -1 && toCSeq == -1)
        {
            tData.setPos(toPosition, fromSeq);
            cList[fromSeq].cPosition = toPosition;
        }

        tData.setGetNowCnt();
    }

    #endregion



    public string getRandomCId()
    {
        if (cInitInfoList != null)
        {
            int total = cInitInfoList.Count;
            // The id is built from the template count and assumes ids run C001 up to the count.
            // For example, with 12 templates rnd.Next(1, 13) yields 1 to 12, so 7 becomes "C007".
            return "C" + string.Format("{0:000}", rnd.Next(1, total+1));
        }
        else {
            return "C000";
        }
    }

    /// <summary>
    /// Random monster id
    /// </summary>
    /// <returns></returns>
    public string getRandomMId()
    {
        string [] md = { "M001", "M003", "M013", "M014", "M015", "M017", "M018", "M019" };
        // The id is drawn from this fixed list only.
        return md[CalculateUtils.getRandomInt(0, md.Length - 1)];
    }

    /// <summary>
    /// Character of base game, max grade 1
    /// </summary>
    /// <returns></returns>
    public string getBaseRandomCId()
    {
        if (grade_1_CList != null)
        {
            // Only the first BASE_CHARACTER_CNT entries of the grade 1 list can be chosen, since
            // rnd.Next's upper bound is exclusive.
            return grade_1_CList[rnd.Next(0, Constants.BASE_CHARACTER_CNT)];
        }
        else
        {
            return "C000";
        }
    }



    public void updateInitCInfo(string cId, int updatedLevel)
    {
        // This changes the shared template, which later addNewHeroCharacter calls for this cId
        // build from.
        cInitInfoList[cId].levelUp(updatedLevel);
    }

    public string testLoading()
    {
        return "sucess Loading";
    }

    public void setTeam(TData currentTeam)
    {
        this.currentTeam = currentTeam;
    }
    
    public int getPosFromTeam(int cSeq)
    {
        int pos = -1;
        // As in removeCharacter, the last matching slot is returned, or -1 when there is none.
        for(int i=0; i < currentTeam.maxCnt; i++)
        {
            if (currentTeam.posList[i] == cSeq)
                pos = i;
        }
        return pos;
    }

    /// <summary>
    /// For GenarationManager, count of monsters (non-user characters)
    /// </summary>
    /// <returns></returns>
    public int getMonsterCnt()
    {
        int cnt = 0;
        foreach(KeyValuePair<int, CData> pair in cList)
        {
            // Characters flagged as user characters, which addNewHeroCharacter sets, are skipped.
            // All others count, whether placed in a team or not.
            if (pair.Value.isUserCharacter)
                continue;

            cnt++;
        }
        return cnt;
     
    }


}
