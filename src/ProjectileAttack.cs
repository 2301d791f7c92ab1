using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A homing projectile: it flies after its target each frame and hits the first fighter of the
/// target list it reaches, then is gone; it is also gone when the target is, or on arrival at a target no longer alive.
/// </summary>
public class ProjectileAttack : MonoBehaviour
{
    public float speed = 5f;
    // How close it must come to count as reaching a fighter.
    public float hitRange = 0.1f;

    private GameObject from;
    private GameObject to;
    private List<ActionController> targetList;

    public void run(GameObject from, GameObject to, List<ActionController> targetList)
    {
        this.from = from;
        this.to = to;
        this.targetList = targetList;
    }

    private void Update()
    {
        if (targetList == null)
        {
            return;
        }
        if (to == null || from == null)
        {
            targetList = null;
            Destroy(gameObject);
            return;
        }
        transform.position = Vector3.MoveTowards(transform.position, to.transform.position, speed * Time.deltaTime);
        ActionController[] reached = CalculateUtils.findTargetsForRangedAttack(targetList, gameObject, hitRange);
        if (reached.Length > 0)
        {
            reached[0].Hit(from, 100);
            targetList = null;
            Destroy(gameObject);
        }
        else if (transform.position == to.transform.position)
        {
            // Arrived, but the target no longer lives.
            targetList = null;
            Destroy(gameObject);
        }
    }
}
