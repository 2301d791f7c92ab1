using UnityEngine;

/// <summary>
/// An arrow flown by iTween: the first live enemy of its shooter it reaches takes the hit, and the
/// arrow is gone.
/// </summary>
public class ArrowController : MonoBehaviour
{
    // How close the arrow must come to count as reaching a fighter.
    public float hitRange = 0.1f;

    private ActionController cac;

    public void setCac(ActionController cac)
    {
        this.cac = cac;
    }

    private void Update()
    {
        if (cac == null)
        {
            return;
        }
        ActionController[] targets = CalculateUtils.findTargetsForRangedAttack(
            cac.cKind == "M" ? GameManager.GetInstance.cACList : GameManager.GetInstance.mACList, gameObject, hitRange);
        if (targets.Length > 0)
        {
            targets[0].Hit(cac.gameObject, 100);
            cac = null;
            Destroy(gameObject);
        }
    }
}
