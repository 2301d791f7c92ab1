using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Random rolls and target searches over the fighters.
/// </summary>
public static class CalculateUtils
{
    private static System.Random rnd = new System.Random();

    // max is exclusive
    public static int getRandomInt(int min, int max)
    {
        return rnd.Next(min, max);
    }

    public static float getRandomFloat(float min, float max)
    {
        return min + (float)rnd.NextDouble() * (max - min);
    }

    /// <summary>
    /// True with the given chance in percent.
    /// </summary>
    public static bool getResultFromPercent(int percent)
    {
        return rnd.Next(0, 100) < percent;
    }

    /// <summary>
    /// A stat text is one number ("5") or an inclusive range ("3~7").
    /// </summary>
    public static int getRandomIntFromString(string str)
    {
        string[] range = str.Split('~');
        if (range.Length == 1)
        {
            return int.Parse(range[0].Trim());
        }
        return rnd.Next(int.Parse(range[0].Trim()), int.Parse(range[1].Trim()) + 1);
    }

    /// <summary>
    /// Highest sortingOrder among the SpriteRenderers in obj's hierarchy.
    /// </summary>
    public static int getMaxOrderInlayer(GameObject obj)
    {
        int max = 0;
        foreach (SpriteRenderer sr in obj.GetComponentsInChildren<SpriteRenderer>())
        {
            if (sr.sortingOrder > max)
            {
                max = sr.sortingOrder;
            }
        }
        return max;
    }

    private static bool isAlive(ActionController ac)
    {
        return ac != null && ac.cStatus != ActionController.Status.Dead;
    }

    /// <summary>
    /// Live fighters within range of the target, nearest first.
    /// </summary>
    public static ActionController[] findTargetsForRangedAttack(List<ActionController> acList, GameObject target, float range)
    {
        List<ActionController> targets = new List<ActionController>();
        foreach (ActionController ac in acList)
        {
            if (isAlive(ac) && Vector3.Distance(ac.transform.position, target.transform.position) <= range)
            {
                targets.Add(ac);
            }
        }
        targets.Sort((a, b) => Vector3.Distance(a.transform.position, target.transform.position)
            .CompareTo(Vector3.Distance(b.transform.position, target.transform.position)));
        return targets.ToArray();
    }

    /// <summary>
    /// The live enemy farthest from the attacker.
    /// </summary>
    public static GameObject getFarEnemyTarget(GameObject from, SlotController enemySlotController)
    {
        GameObject far = null;
        float farDistance = -1f;
        foreach (CActionController ac in enemySlotController.getLiveACArray())
        {
            float distance = Vector3.Distance(from.transform.position, ac.transform.position);
            if (distance > farDistance)
            {
                farDistance = distance;
                far = ac.gameObject;
            }
        }
        return far;
    }

    /// <summary>
    /// A random live fighter of the slot group, null when none lives.
    /// </summary>
    public static ActionController getRandomTargetCac(SlotController slotController)
    {
        CActionController[] live = slotController.getLiveACArray();
        if (live.Length == 0)
        {
            return null;
        }
        return live[rnd.Next(0, live.Length)];
    }

    /// <summary>
    /// Live fighters of the other kind within range of the target, the target itself left out.
    /// </summary>
    public static List<CActionController> targetObjsInRange(string cKind, GameObject target, List<ActionController> acList, float range)
    {
        List<CActionController> targets = new List<CActionController>();
        foreach (ActionController ac in acList)
        {
            CActionController cac = ac as CActionController;
            if (cac != null && isAlive(cac) && cac.cKind != cKind && cac.gameObject != target
                && Vector3.Distance(cac.transform.position, target.transform.position) <= range)
            {
                targets.Add(cac);
            }
        }
        return targets;
    }
}
