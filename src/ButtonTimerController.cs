using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// The hire button of a captured monster: shows the time left until nextTryDateTimeString on its
/// label and is enabled once that time has come; a click tries to hire the monster. The row's
/// release button frees the slot.
/// </summary>
public class ButtonTimerController : MonoBehaviour
{
    public CapturedMData capturedMData;
    public string waitStartDateTimeString;
    public string nextTryDateTimeString;

    public UILabel label_time;
    public UIButton btn_release;

    private IEnumerator countDown;

    public void initialize()
    {
        UIButton button = GetComponent<UIButton>();
        EventDelegate.Add(button.onClick, new EventDelegate(this, "tryToEmploy"));
        EventDelegate.Add(btn_release.onClick, new EventDelegate(this, "release"));
        if (countDown != null)
        {
            StopCoroutine(countDown);
        }
        countDown = CountDown(button);
        StartCoroutine(countDown);
    }

    IEnumerator CountDown(UIButton button)
    {
        button.isEnabled = false;
        TimeSpan left = DateUtils.parse(nextTryDateTimeString) - DateUtils.parse(TimerUtils.Instance.getCurrentDateTimeString());
        while (left.TotalSeconds > 0)
        {
            label_time.text = string.Format("{0:00}:{1:00}", (int)left.TotalMinutes, left.Seconds);
            yield return new WaitForSeconds(1f);
            left = DateUtils.parse(nextTryDateTimeString) - DateUtils.parse(TimerUtils.Instance.getCurrentDateTimeString());
        }
        label_time.text = string.Empty;
        button.isEnabled = true;
    }

    // A failed try sets the next try later, and the count-down starts again.
    private void tryToEmploy()
    {
        if (!Singleton<CaptureController>.GetInstance.tryToCaptureMontser(capturedMData.slotNum))
        {
            nextTryDateTimeString = capturedMData.nextTryDateTime;
            initialize();
        }
    }

    private void release()
    {
        Singleton<CaptureController>.GetInstance.removeCaptureMonster(capturedMData.slotNum);
        Singleton<CaptureController>.GetInstance.initCaptureGrid();
    }
}
