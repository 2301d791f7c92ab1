/*
 * Runs character skills as Unity coroutines chosen by name. play hands a skill id and a parameter
 * map to StartCoroutine, which runs the S-numbered method with that name on this singleton. Each
 * skill reads its inputs from the map by key and casts them with `as`: "fromAc" is the caster's
 * ActionController, "toObj" the target GameObject, and "allySlotController" or
 * "enemySlotController" the slot groups. A skill hits targets directly, flies an arrow prefab with
 * iTween before hitting, adds a sustained skill id to allies, or spawns particle prefabs from
 * Resources through the private effect coroutines at the end of the class.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SkillFactory : Singleton<SkillFactory>
{
    /// <summary>
    /// The name must match a skill method exactly, e.g. "S002", because Unity finds the coroutine
    /// by its string name and passes the map as its single argument.
    /// </summary>
    public void play(String name, Dictionary<String, UnityEngine.Object> map)
    {
        StartCoroutine(name, map);
    }

    /// <summary>
    /// Converts a '|' separated id list into SData records from SDao's table, keeping their order
    /// and any duplicates.
    /// </summary>
    public List<SData> getSListFromString(String str)
    {
        Debug.Log("skill str : " + str);
        Dictionary<String, SData> sList = SDao.Instance.sList;
        List<SData> outlist = new List<SData>();
        // For "S001|S004" this gives ["S001","S004"]. Empty segments, such as those from a
        // trailing '|', stay in the array and are looked up like any other id.
        String[] strSplit = str.Split('|');
        foreach (String s in strSplit)
        {
            // The dictionary indexer throws KeyNotFoundException for any id missing from sList, so
            // one unknown id makes the whole call fail.
            outlist.Add(sList[s]);
        }
        return outlist;
    }

    /////////////////////////////////////////////////////////////////////
    ///Melee
    /////////////////////////////////////////////////////////////////////
    public IEnumerator S001(Dictionary<String, UnityEngine.Object> map)
    {
        // 전사 - 월드크러쉬
        (map["toObj"] as GameObject).GetComponent<ActionController>().Hit((map["fromAc"] as ActionController).gameObject, 100);
        // The hit is applied before the first yield, so it lands on the frame the skill starts.
        // The coroutine then ends one frame later.
        yield return null;
    }

    public IEnumerator S002(Dictionary<String, UnityEngine.Object> map)
    {
        // 아처 - 스파이크샷
        GameObject arrow = Instantiate((map["fromAc"] as ActionController).mArrowPrefab, (map["fromAc"] as ActionController).mAttackSpot.position, Quaternion.identity) as GameObject;
        // Tilts the arrow 90 degrees about X, as S008 and S009 also do.
        arrow.transform.eulerAngles = new Vector3(90.0f, 0f, 0f);
        // Gives the arrow its caster's ActionController.
        arrow.GetComponent<ArrowController>().setCac(map["fromAc"] as ActionController);
        // The arrow's sorting order comes from getMaxOrderInlayer of the target.
        arrow.GetComponent<SpriteRenderer>().sortingOrder = CalculateUtils.getMaxOrderInlayer(map["toObj"] as GameObject);

        // The destination is the target's position when the tween starts. The 0.5 s linear tween
        // does not follow a target that moves afterward.
        iTween.MoveTo(
            arrow, iTween.Hash(
            "position", (map["toObj"] as GameObject).transform.position,
            "easetype", iTween.EaseType.linear,
            "time", 0.5f));
        // The 1.0 s wait outlasts the 0.5 s flight. S002 itself never calls Hit.
        yield return new WaitForSeconds(1.0f);
        // Unity's overloaded null check is true for an arrow already destroyed elsewhere, which
        // skips the delayed Destroy.
        if (arrow != null)
        {
            Destroy(arrow, 0.2f);
        }

        yield return null;
    }

    public IEnumerator S004(Dictionary<String, UnityEngine.Object> map)
    {
        // 워리어 - 추격화살 
        GameObject arrow = Instantiate((map["fromAc"] as ActionController).mArrowPrefab, (map["fromAc"] as ActionController).mAttackSpot.position, Quaternion.identity) as GameObject;
        // ProjectileAttack drives this projectile. run receives the caster, the target and the
        // list to search.
        ProjectileAttack projectile = arrow.GetComponent<ProjectileAttack>();
        // 스킬 시전 유닛이 몬스터일 경우
        if ((map["fromAc"] as ActionController).cKind.Equals("M"))
        {
            // A caster of kind "M" passes cACList. Every other kind passes mACList, the same split
            // that S005 and S014 use.
            projectile.run((map["fromAc"] as ActionController).gameObject, map["toObj"] as GameObject, GameManager.GetInstance.cACList);
        }
        else
        {
            projectile.run((map["fromAc"] as ActionController).gameObject, map["toObj"] as GameObject, GameManager.GetInstance.mACList);
        }
        // The coroutine ends after this wait and does not check the projectile's outcome.
        yield return new WaitForSeconds(0.2f);
    }

    public IEnumerator S005(Dictionary<String, UnityEngine.Object> map)
    {
        // 워리어 - 멀티 라이트닝 
        Debug.Log("공격대상이다수");
        ChainLightning effect = (map["fromAc"] as ActionController).GetComponent<ChainLightning>();
        // A missing or destroyed target skips the lightning entirely. The coroutine still finishes
        // after one frame.
        if ((map["toObj"] as GameObject) != null)
        {
            ActionController[] targets = null;
            // Targets are picked from the side opposite the caster, cACList when the caster is of
            // kind "M", within 2 units of toObj.
            if ((map["fromAc"] as ActionController).cKind.Equals("M"))
            {
                targets = CalculateUtils.findTargetsForRangedAttack(GameManager.GetInstance.cACList, (map["toObj"] as GameObject), 2f);
            }
            else
            {
                targets = CalculateUtils.findTargetsForRangedAttack(GameManager.GetInstance.mACList, (map["toObj"] as GameObject), 2f);
            }

            // The caster's ChainLightning component receives the whole target array at once.
            effect.CreateLightning((map["fromAc"] as ActionController).gameObject, targets);
        }
        yield return null;
    }

    public IEnumerator S006(Dictionary<String, UnityEngine.Object> map)
    {
        // 워리어 - 스파크 라이트닝
        Debug.Log("공격대상이하나");
        ChainLightning effect = (map["fromAc"] as ActionController).GetComponent<ChainLightning>();
        if ((map["toObj"] as GameObject) != null)
        {
            // Wraps the single target in a one-element array so it can take the same
            // CreateLightning path as S005.
            ActionController[] targets = new ActionController[] { (map["toObj"] as GameObject).GetComponent<ActionController>() };
            effect.CreateLightning((map["fromAc"] as ActionController).gameObject, targets);
        }
        yield return null;
    }

    public IEnumerator S007(Dictionary<String, UnityEngine.Object> map)
    {
        // 아처 - 연사
        (map["toObj"] as GameObject).GetComponent<ActionController>().Hit((map["fromAc"] as ActionController).gameObject, 200);
        yield return null;
    }

    public IEnumerator S008(Dictionary<String, UnityEngine.Object> map)
    {
        // 아처 - 멀티샷
        GameObject arrow = Instantiate((map["fromAc"] as ActionController).mArrowPrefab, (map["fromAc"] as ActionController).mAttackSpot.position, Quaternion.identity) as GameObject;
        arrow.transform.eulerAngles = new Vector3(90.0f, 0f, 0f);
        // Offsets the landing point by a random point within radius 0.2, so arrows from repeated
        // casts spread around the target.
        Vector2 randomPos = UnityEngine.Random.insideUnitCircle * 0.2f;

        arrow.GetComponent<SpriteRenderer>().sortingOrder = CalculateUtils.getMaxOrderInlayer(map["toObj"] as GameObject);

        iTween.MoveTo(
            arrow, iTween.Hash(
            "position", ((map["toObj"] as GameObject).transform.position + new Vector3(randomPos.x, randomPos.y, 0f)),
            "easetype", iTween.EaseType.linear,
            "time", 0.2f));
        // The wait equals the 0.2 s tween time, so the hit lands as the arrow arrives.
        yield return new WaitForSeconds(0.2f);
        // If the target is destroyed during the flight, accessing it throws. The catch then
        // schedules the arrow's removal and logs the stack trace.
        try
        {
            Destroy(arrow, 0.2f);
            (map["toObj"] as GameObject).GetComponent<ActionController>().Hit((map["fromAc"] as ActionController).gameObject, 200);
        }
        catch (Exception e)
        {
            Destroy(arrow, 0.2f);
            Debug.LogError("ActionController - shootToMonster()] : 화살 객체 날라가던중 오류 발생 오류처리함 : " + e.StackTrace);
        }
    }

    public IEnumerator S009(Dictionary<String, UnityEngine.Object> map)
    {
        // 아처 - 먼 타겟
        GameObject arrow = Instantiate((map["fromAc"] as ActionController).mArrowPrefab, (map["fromAc"] as ActionController).mAttackSpot.position, Quaternion.identity) as GameObject;
        arrow.transform.eulerAngles = new Vector3(90.0f, 0f, 0f);
        Vector2 randomPos = UnityEngine.Random.insideUnitCircle * 0.2f;
        // This skill ignores "toObj" as its hit target and uses getFarEnemyTarget, which picks
        // from the enemy slot controller.
        GameObject targetMonster = CalculateUtils.getFarEnemyTarget((map["fromAc"] as ActionController).gameObject, (map["enemySlotController"] as SlotController));

        // The sorting order is still taken from "toObj", not from targetMonster.
        arrow.GetComponent<SpriteRenderer>().sortingOrder = CalculateUtils.getMaxOrderInlayer(map["toObj"] as GameObject);

        iTween.MoveTo(
            arrow, iTween.Hash(
            "position", targetMonster.transform.position + new Vector3(randomPos.x, randomPos.y, 0.0f) ,
            "easetype", iTween.EaseType.linear,
            "time", 0.2f));
        yield return new WaitForSeconds(0.2f);
        try
        {
            Destroy(arrow, 0.2f);
            // Hit gets 250 here, compared with 200 in S007 and S008.
            targetMonster.GetComponent<ActionController>().Hit((map["fromAc"] as ActionController).gameObject, 250);
        }
        catch (Exception e)
        {
            Destroy(arrow, 0.2f);
            Debug.LogError("ActionController - shootToMonster()] : 화살 객체 날라가던중 오류 발생 오류처리함 : " + e.StackTrace);
        }
    }


    public IEnumerator S010(Dictionary<String, UnityEngine.Object> map)
    {
        // 성직자 - 축복
        try{
            Debug.Log("스킬시전 S010");
            // Picks one ally at random from the slot controller. The blessing is recorded only as
            // the id "S010" on that ally.
            ActionController actionController = CalculateUtils.getRandomTargetCac(map["allySlotController"] as SlotController);
            actionController.addApplyedSustainedSkill("S010");
        }
        catch (Exception e)
        {
            Debug.LogError("S010 스킬 시전중 에러발생 : " + e.StackTrace);
        }
        yield break;
    }

    public IEnumerator S011(Dictionary<String, UnityEngine.Object> map)
    {
        // 도적 - 돌격
        try
        {
            // Casts the enemy slot controller to MSlotController.
            ActionController actionController = CalculateUtils.getRandomTargetCac(map["enemySlotController"] as MSlotController);
            // 대상이 죽어있으면 당첨자를 바꿔준다
            if (actionController.cStatus == ActionController.Status.Dead)
            {
                actionController =
                    CalculateUtils.getRandomTargetCac(map["enemySlotController"] as MSlotController);
            }

            // Reads agentObj's position, not the ActionController's own transform.
            Vector3 monsterPos = actionController.agentObj.transform.position;

            UnityEngine.AI.NavMeshAgent playerAgent = (map["fromAc"] as ActionController).agent;

            // 텔레포트 전에 잠시 비활성화 해줘야함
            playerAgent.enabled = false;
            // 순간이동 : 대상 몬스터의 0.5 뒤로 
            playerAgent.gameObject.transform.position =
                new Vector3(monsterPos.x - 0.5f, monsterPos.y, monsterPos.z + CalculateUtils.getRandomFloat(-0.5f, 1.0f));
            // 다시 재활성화
            playerAgent.enabled = true;

            // The teleport effect runs as its own coroutine on the caster. This skill ends without
            // waiting for it.
            StartCoroutine(runKandolEffect((map["fromAc"] as ActionController).gameObject, "theif_teleport", 1.0f));
        }
        catch (Exception e)
        {
            Debug.LogError("S011 스킬 시전중 에러발생 : " + e.StackTrace);
        }
        yield break;
    }

    public IEnumerator S012(Dictionary<String, UnityEngine.Object> map)
    {
        // 성직자 - 음악
        try{
            Debug.Log("스킬시전 S012");
            // Every live ally from getLiveACArray receives "S012". An empty array adds nothing.
            ActionController[] actionControllers = (map["allySlotController"] as SlotController).getLiveACArray();
            foreach (ActionController actionController in actionControllers)
            {
                actionController.addApplyedSustainedSkill("S012");
            }
        }
        catch (Exception e)
        {
            Debug.LogError("S012 스킬 시전중 에러발생 : " + e.StackTrace);
        }
        yield break;
    }

    public IEnumerator S013(Dictionary<String, UnityEngine.Object> map)
    {
        // The meteor effect is placed on the target and runs for 2.0 s. The hit lands 0.4 s after
        // the effect starts, while it is still playing.
        StartCoroutine(runKandolEffect(map["toObj"] as GameObject, "meteo", 2.0f));
        yield return new WaitForSeconds(0.4f);
        try
        {
            (map["toObj"] as GameObject).GetComponent<ActionController>().Hit((map["fromAc"] as ActionController).gameObject, 200);
        }
        catch (Exception e)
        {
            // This catch handles a target that is destroyed during the 0.4 s wait.
            Debug.LogError("ActionController - shootToMonster()] : 화살 객체 날라가던중 오류 발생 오류처리함 : " + e.StackTrace);
        }
    }

    //전사 - 스핀베쉬
    public IEnumerator S014(Dictionary<String, UnityEngine.Object> map)
    {
        // The smoke effect starts before and outside the try, so it plays even when the hit logic
        // throws.
        StartCoroutine(JMOEffect(map["toObj"] as GameObject, "ShFX_Smoke Puff Ground M"));
        try
        {
            List<CActionController> targets = null;
            if ((map["fromAc"] as ActionController).cKind.Equals("M"))
            {
                // Collects targets within 0.5 units of "toObj" from the list chosen by the
                // caster's kind.
                targets = CalculateUtils.targetObjsInRange((map["fromAc"] as ActionController).cKind, map["toObj"] as GameObject, GameManager.GetInstance.cACList, 0.5f);
            }
            else
            {
                targets = CalculateUtils.targetObjsInRange((map["fromAc"] as ActionController).cKind, map["toObj"] as GameObject, GameManager.GetInstance.mACList, 0.5f);
            }
            if (targets != null)
            {
                foreach (CActionController target in targets)
                {
                    // Each collected target is hit for 100.
                    target.Hit((map["fromAc"] as ActionController).gameObject, 100);
                }
                (map["toObj"] as GameObject).GetComponent<ActionController>().Hit((map["fromAc"] as ActionController).gameObject, 100);
            }
        }
        catch (Exception e)
        {
            // A target missing its ActionController also ends up here.
            Debug.LogError("ActionController - shootToMonster()] : 화살 객체 날라가던중 오류 발생 오류처리함 : " + e.StackTrace);
        }
        yield break;
    }

    /// <summary>
    /// Loads the named prefab from the 2D effects path and places it at the target's x, at height
    /// 2.0, and at the target's z plus 0.3. It is parented to the target so it follows that target.
    /// </summary>
    IEnumerator runKandolEffect(GameObject targetObj, string prefabName, float runTime)
    {
        UnityEngine.Object prefab = Resources.Load(Constants.FILE_PATH_2D_EFFECTS_PREFAB + prefabName);
        GameObject effectObj = Instantiate(prefab, new Vector3(targetObj.transform.position.x, 2.0f, targetObj.transform.position.z + 0.3f), Quaternion.identity) as GameObject;

        Transform effectRoot = effectObj.transform;
        // One above the target's highest order, e.g. 5 becomes 6, so the particles draw over the
        // target.
        int maxOrderInGameObj = CalculateUtils.getMaxOrderInlayer(targetObj) + 1;
        effectRoot.GetComponent<ParticleSystem>().GetComponent<Renderer>().sortingOrder = maxOrderInGameObj;
        effectObj.transform.parent = targetObj.transform;

        if (effectObj != null)
        {
            // 강제로 이펙트를 가장 앞으로 위치
            effectObj.SetActive(false);
            effectObj.SetActive(true);
        }

        // Waits runTime without destroying the effect. The effect object is left under its parent
        // when the coroutine ends.
        yield return new WaitForSeconds(runTime);
    }

    IEnumerator JMOEffect(GameObject targetObj, string effectName)
    {
        UnityEngine.Object prefab = Resources.Load(Constants.FILE_PATH_2D_EFFECTS_PREFAB + effectName);
        // Placed at the target's z minus 0.1 and tilted 30 degrees about X. No sorting order is
        // set here, unlike runKandolEffect.
        GameObject effectObj = Instantiate(prefab, new Vector3(targetObj.transform.position.x, 2.0f, targetObj.transform.position.z - 0.1f), Quaternion.identity) as GameObject;

        effectObj.transform.parent = targetObj.transform;
        effectObj.transform.eulerAngles = new Vector3(30, 0, 0);
        if (effectObj != null)
        {
            // 강제로 이펙트를 가장 앞으로 위치
            effectObj.SetActive(false);
            effectObj.SetActive(true);
        }

        yield return new WaitForSeconds(2.0f);
        // Unlike runKandolEffect, this coroutine removes the effect after its fixed 2.0 s.
        Destroy(effectObj);
    }

    /// <summary>
    /// Works like runKandolEffect, but shifts the spawn point by x and z from the target. For
    /// example, x = 1 and z = -0.5 on a target at (3, 0, 2) gives (4, 2, 1.5).
    /// </summary>
    IEnumerator runEffectXZ(GameObject targetObj, string prefabName, float runTime, float x, float z)
    {
        UnityEngine.Object prefab = Resources.Load(Constants.FILE_PATH_2D_EFFECTS_PREFAB + prefabName);
        // 2.0f 기준 y좌표를 올려 다른 몬스터들이 가리지 않도록 함
        GameObject effectObj = Instantiate(prefab, new Vector3(targetObj.transform.position.x + x, 2.0f, targetObj.transform.position.z + z), Quaternion.identity) as GameObject;

        Transform effectRoot = effectObj.transform;

        int maxOrderInGameObj = CalculateUtils.getMaxOrderInlayer(targetObj) + 1;
        // Sets the particle renderer one sorting step above the target's highest order.
        effectRoot.GetComponent<ParticleSystem>().GetComponent<Renderer>().sortingOrder = maxOrderInGameObj;
        effectObj.transform.parent = targetObj.transform;

        if (effectObj != null)
        {
            // 강제로 이펙트를 가장 앞으로 위치
            effectObj.SetActive(false);
            effectObj.SetActive(true);
        }

        // The effect object remains parented to the target after this wait.
        yield return new WaitForSeconds(runTime);
    }
}
