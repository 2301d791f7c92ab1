using UnityEngine;

/// <summary>
/// A slot fighter with what the player side adds: the hero flag, level up, joystick moves and the
/// automatic target.
/// </summary>
public class CActionController : ActionController
{
    public bool isHero;

    private ActionController target;

    // cData has already grown; the passive bonus follows it, stats are taken again and HP filled.
    public void levelUp()
    {
        Singleton<PSkillFactory>.GetInstance.applyPassiveSkills();
        refreshStat();
        nowHp = maxHp;
        mHpControl.setHp(nowHp, maxHp);
    }

    // The agent (and the fighter following it) moves that way each frame until stopJoystick.
    public void moveByJoystick(Vector3 direction)
    {
        moveDirection = direction;
    }

    public void stopJoystick()
    {
        moveDirection = Vector3.zero;
    }

    /// <summary>
    /// Selects the nearest live fighter of the other side.
    /// </summary>
    public void getAutoTarget()
    {
        ActionController[] targets = CalculateUtils.findTargetsForRangedAttack(
            cKind == "M" ? GameManager.GetInstance.cACList : GameManager.GetInstance.mACList, gameObject, float.MaxValue);
        if (targets.Length > 0)
        {
            target = targets[0];
            UserCharacterController.GetInstance.setSelected(target.gameObject);
        }
    }
}
