/*
 * Keeps passive skill levels per hero seq and turns them into percentage stat bonuses on every
 * character in CDao.CList. psList builds the current hero's level map on first use, with every
 * skill in PSDao at level 0, and levelUpHeroPSDataFromPSList raises one skill a level at a time up
 * to its psMaxLv. applyPassiveSkills sums the percents per stat and rewrites each character's HP,
 * attack and defence, storing what it added in passiveBonus so the next call can start again from
 * the base values.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Passive skill levels of each hero and their stat bonus on the player's characters.
/// PS001 raises HP, PS002 attack, PS003 defence, each by PERCENT_PER_LEVEL per level.
/// </summary>
public class PSkillFactory : Singleton<PSkillFactory>
{
    private const int PERCENT_PER_LEVEL = 5;
    private static readonly string[] STAT_NAMES = { "HP", "Attack", "Defence" };

    // Levels by hero seq, then by psId.
    private Dictionary<int, Dictionary<string, int>> heroPSList = new Dictionary<int, Dictionary<string, int>>();
    /// <summary>
    /// 0 means no hero is chosen, so heroSeq falls back to the team's hero; setting 0 restores that
    /// fallback.
    /// </summary>
    private int selectedHeroSeq;

    // The team's hero unless another one is set.
    public int heroSeq
    {
        get { return selectedHeroSeq != 0 ? selectedHeroSeq : CDao.Instance.currentTeam.heroSeq; }
        set { selectedHeroSeq = value; }
    }

    public Dictionary<string, int> psList
    {
        get
        {
            // Built on first access per hero, so the map gets only the skills PSInitInfoList holds
            // at that moment.
            if (!heroPSList.ContainsKey(heroSeq))
            {
                Dictionary<string, int> levels = new Dictionary<string, int>();
                foreach (string psId in PSDao.Instance.PSInitInfoList.Keys)
                {
                    levels.Add(psId, 0);
                }
                heroPSList.Add(heroSeq, levels);
            }
            return heroPSList[heroSeq];
        }
    }

    public int getTotalPoint()
    {
        int total = 0;
        foreach (int level in psList.Values)
        {
            total += level;
        }
        return total;
    }

    public void levelUpHeroPSDataFromPSList(string psId)
    {
        // At the cap the call does nothing; an unknown psId throws KeyNotFoundException from the
        // dictionary lookup.
        if (psList[psId] < PSDao.Instance.PSInitInfoList[psId].psMaxLv)
        {
            psList[psId]++;
        }
    }

    public string passiveSkillStr(string psId)
    {
        // Ids other than PS001 to PS003 give no stat and show only their name.
        int stat = statIndex(psId);
        if (stat < 0)
        {
            return PSDao.Instance.PSInitInfoList[psId].psName;
        }
        return STAT_NAMES[stat] + " +" + (psList[psId] * PERCENT_PER_LEVEL) + "% (+" + PERCENT_PER_LEVEL + "% per level, max Lv " + PSDao.Instance.PSInitInfoList[psId].psMaxLv + ")";
    }

    /// <summary>
    /// Sets every character's bonus from the current levels, replacing the bonus applied before.
    /// </summary>
    public void applyPassiveSkills()
    {
        // Example: levels PS001=2, PS002=0, PS003=1 give percent {10, 0, 5}.
        int[] percent = new int[STAT_NAMES.Length];
        foreach (KeyValuePair<string, int> ps in psList)
        {
            int stat = statIndex(ps.Key);
            if (stat >= 0)
            {
                percent[stat] += ps.Value * PERCENT_PER_LEVEL;
            }
        }

        foreach (CData cData in CDao.Instance.CList.Values)
        {
            // passiveBonus needs at least three entries; subtracting it recovers the base, so
            // cMaxHP 1100 with an old bonus of 100 gives 1000, and 10% adds 100 again.
            int[] old = cData.passiveBonus;
            int baseHp = cData.cMaxHP - old[0];
            int baseAttack = cData.cAttack - old[1];
            int baseDefence = cData.cDefence - old[2];
            // Integer division rounds down, so a base attack of 19 at 10% gains 1, not 1.9.
            int[] bonus = { baseHp * percent[0] / 100, baseAttack * percent[1] / 100, baseDefence * percent[2] / 100 };
            cData.cMaxHP = baseHp + bonus[0];
            cData.cAttack = baseAttack + bonus[1];
            cData.cDefence = baseDefence + bonus[2];
            cData.passiveBonus = bonus;
        }
    }

    private int statIndex(string psId)
    {
        switch (psId)
        {
            case "PS001": return 0;
            case "PS002": return 1;
            case "PS003": return 2;
        }
        return -1;
    }
}
