using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;

/// <summary>
/// A fighter in a slot: its data, its stats and HP bar, the hits it takes, and the link to its 3D
/// agent, which it follows.
/// </summary>
public class ActionController : MonoBehaviour
{
    public enum Status
    {
        Idle,
        Capture,
        Dead
    }

    public enum Mode
    {
        Normal,
        DisAble
    }

    public enum DiedType
    {
        NORMAL,
        USE_CAPTURE
    }

    public CData cData;
    // "C" for the player's side, "M" for the other side.
    public string cKind;
    public Mode cMode;
    public Status cStatus;

    public NavMeshAgent agent;
    public GameObject agentObj;
    public Animator cAnimator;
    public bool clicked;

    // Arrow for ranged skills and where it leaves from.
    public GameObject mArrowPrefab;
    public Transform mAttackSpot;

    public float moveSpeed = 1f;

    protected int maxHp;
    protected int nowHp;
    protected int attack;
    protected Vector3 moveDirection;
    private Vector3 agentOffset;
    private bool isAgentOffsetSet;
    private List<string> applyedSustainedSkillList;

    // The HP bar is the prefab's "HPBar" child; its HpControl is added on first use.
    public HpControl mHpControl
    {
        get
        {
            GameObject hpBar = transform.Find("HPBar").gameObject;
            HpControl hpControl = hpBar.GetComponent<HpControl>();
            return hpControl != null ? hpControl : hpBar.AddComponent<HpControl>();
        }
    }

    private void Start()
    {
        // A preview copy of a character prefab (PopNewCharacterController) is no fighter.
        if (cData == null)
        {
            return;
        }
        if (cAnimator == null)
        {
            cAnimator = GetComponent<Animator>();
        }
        refreshStat();
        nowHp = maxHp;
        mHpControl.setHp(nowHp, maxHp);
    }

    private void Update()
    {
        if (agentObj == null)
        {
            return;
        }
        if (!isAgentOffsetSet)
        {
            agentOffset = transform.position - agentObj.transform.position;
            isAgentOffsetSet = true;
        }
        if (moveDirection != Vector3.zero && cStatus != Status.Dead)
        {
            agentObj.transform.position += moveDirection * (moveSpeed * getChangePercent(false) / 100f * Time.deltaTime);
        }
        // The 2D fighter follows its agent.
        transform.position = agentObj.transform.position + agentOffset;
    }

    /// <summary>
    /// Stats from cData (level growth and passive skills are already in it) plus the equipped
    /// items; the HP left is kept within the new maximum.
    /// </summary>
    public void refreshStat()
    {
        maxHp = cData.cMaxHP;
        attack = cData.cAttack;
        if (cData.cItems != null)
        {
            foreach (int iSeq in cData.cItems)
            {
                if (iSeq != 0)
                {
                    IData item = IDao.Instance.IList[iSeq];
                    maxHp += item.iHp;
                    attack += item.iDamage;
                }
            }
        }
        nowHp = System.Math.Min(nowHp, maxHp);
        mHpControl.setHp(nowHp, maxHp);
    }

    /// <summary>
    /// Takes percent of the attacker's attack (raised by its damage buffs) off the HP; at 0 the
    /// fighter dies.
    /// </summary>
    public void Hit(GameObject attackFrom, int percent)
    {
        if (cStatus == Status.Dead)
        {
            return;
        }
        ActionController from = attackFrom.GetComponent<ActionController>();
        int damage = Mathf.CeilToInt(from.attack * from.getChangePercent(true) / 100f * percent / 100f);
        nowHp = System.Math.Max(nowHp - damage, 0);
        Debug.Log(name + " hit by " + attackFrom.name + " : -" + damage + " hp " + nowHp + "/" + maxHp);
        mHpControl.setHp(nowHp, maxHp);
        if (nowHp == 0)
        {
            died((int)DiedType.NORMAL);
        }
    }

    public void died(int diedType)
    {
        cStatus = Status.Dead;
        moveDirection = Vector3.zero;
        mHpControl.Invisible();
        Debug.Log(name + " died : " + (DiedType)diedType);
    }

    // A sustained skill is applied once, however often it is cast.
    public void addApplyedSustainedSkill(string sId)
    {
        if (applyedSustainedSkillList == null)
        {
            applyedSustainedSkillList = new List<string>();
        }
        if (!applyedSustainedSkillList.Contains(sId))
        {
            applyedSustainedSkillList.Add(sId);
        }
    }

    // 100 plus the damage (or move speed) change of the sustained skills applied.
    private float getChangePercent(bool isDamage)
    {
        float percent = 100f;
        if (applyedSustainedSkillList != null)
        {
            foreach (string sId in applyedSustainedSkillList)
            {
                SData sData = SDao.Instance.sList[sId];
                percent += isDamage ? sData.sDamageChange : sData.sMoveSpeedChange;
            }
        }
        return percent;
    }

    /// <summary>
    /// Back to the slot: the fighter and its agent stand on their slot points again.
    /// </summary>
    public void reposition()
    {
        moveDirection = Vector3.zero;
        transform.position = transform.parent.position;
        agentObj.transform.position = agentObj.transform.parent.position;
        agentOffset = transform.position - agentObj.transform.position;
        isAgentOffsetSet = true;
    }

    // Touches are handed on for slot fighters only; the hero (position -1) stands in no slot.
    private void OnMouseDown()
    {
        if (cData.cPosition >= 0) UserTouchController.GetInstance.onTouchDownCharacter(this);
    }

    private void OnMouseDrag()
    {
        if (cData.cPosition >= 0) UserTouchController.GetInstance.onTouchDragCharacter(this);
    }

    private void OnMouseUp()
    {
        if (cData.cPosition >= 0) UserTouchController.GetInstance.onTouchUpCharacter(this);
    }
}
