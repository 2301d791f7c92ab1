using System.Collections;
using UnityEngine;

/// <summary>
/// A screen cover (a UIWidget on this object) that fades out over duration seconds, so the screen
/// fades in, and then goes inactive.
/// </summary>
public class FadeInOut : MonoBehaviour
{
    public float duration = 1f;

    public void runFadeIn()
    {
        gameObject.SetActive(true);
        StartCoroutine(FadeIn());
    }

    IEnumerator FadeIn()
    {
        UIWidget widget = GetComponent<UIWidget>();
        Color color = widget.color;
        for (float time = 0f; time < duration; time += Time.deltaTime)
        {
            color.a = 1f - time / duration;
            widget.color = color;
            yield return null;
        }
        color.a = 0f;
        widget.color = color;
        gameObject.SetActive(false);
    }
}
