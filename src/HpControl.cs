using UnityEngine;

/// <summary>
/// A fighter's HP bar ("HPBar" with the "bg_inner" fill): shown or hidden, the fill scaled to the
/// HP left.
/// </summary>
public class HpControl : MonoBehaviour
{
    private float fullScaleX;
    private bool isFullScaleSet;

    public void Invisible()
    {
        gameObject.SetActive(false);
    }

    public void visible()
    {
        gameObject.SetActive(true);
    }

    public void setHp(int nowHp, int maxHp)
    {
        Transform inner = transform.Find("bg_inner");
        if (!isFullScaleSet)
        {
            fullScaleX = inner.localScale.x;
            isFullScaleSet = true;
        }
        float ratio = maxHp > 0 ? (float)nowHp / maxHp : 0f;
        inner.localScale = new Vector3(fullScaleX * ratio, inner.localScale.y, inner.localScale.z);
    }
}
