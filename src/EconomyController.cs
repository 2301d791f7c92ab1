/*
 * Mirrors the logged-in user's coin and crystal totals from LoginManager and shows them on two
 * labels. initialize copies both totals into nowCoin and nowCristal and writes them straight to
 * the labels. addProperty earns or spends through the user object, then re-reads both totals on
 * success and starts SetUIProperty. SetUIProperty steps each label toward its new total through
 * addUIValue. It pauses while checkConditionAddProperty reports the economy panel hidden or the
 * menu animator in MatchStart or MatchFinish.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class EconomyController : Singleton<EconomyController> {


    public GameObject economy_UI;


    public UILabel label_nowCoin;
    public UILabel label_toSetCoin;

    public UILabel label_nowCristal;
    public UILabel label_toSetCristal;

    /// <summary>
    /// These are cached copies of the user's uCoin and uRuby. Only initialize and a successful
    /// addProperty refresh them, and SetUIProperty animates the labels toward these values.
    /// </summary>
    public int nowCoin { get; private set; }
    public int nowCristal { get; private set; }

    //초기화작업
    public void initialize() {
        //UI구성값 가져오기
        nowCoin = Singleton<LoginManager>.GetInstance.nowUser.uCoin;
        nowCristal = Singleton<LoginManager>.GetInstance.nowUser.uRuby;
        setUIValue(label_nowCoin, nowCoin);
        setUIValue(label_nowCristal, nowCristal);
    }

    /// <summary>
    /// Returns true only when the economy panel is active and layer 0 of the menu animator is in
    /// neither the MatchStart nor the MatchFinish state. Otherwise it logs and returns false, which
    /// makes SetUIProperty wait and retry.
    /// </summary>
    public bool checkConditionAddProperty() {
        if (economy_UI.activeSelf && !(
            (Singleton<MenuController>.GetInstance.animator.GetCurrentAnimatorStateInfo(0).IsName("MatchStart")) ||
            (Singleton<MenuController>.GetInstance.animator.GetCurrentAnimatorStateInfo(0).IsName("MatchFinish")))) {
            return true;
        } else {
            Debug.LogError("!economy_UI.activeSelf : " + !economy_UI.activeSelf);
            return false;
        }
    }

    //재물 획득
    public bool addProperty(string kind, int amount) {
        // The sign of amount picks the operation. Zero or more is earned, and a negative amount is
        // spent as its absolute value, e.g. -300 spends 300. A refused earn or spend leaves the
        // cached totals and labels unchanged and returns false.
        if (amount >= 0) {
            if (Singleton<LoginManager>.GetInstance.nowUser.earnProperty(kind, amount)) {
                nowCoin = Singleton<LoginManager>.GetInstance.nowUser.uCoin;
                nowCristal = Singleton<LoginManager>.GetInstance.nowUser.uRuby;
                // Each successful call starts another animation coroutine.
                StartCoroutine(SetUIProperty());
                return true;
            }
        }else {
            if (Singleton<LoginManager>.GetInstance.nowUser.spendProperty(kind, -amount)) {
                nowCoin = Singleton<LoginManager>.GetInstance.nowUser.uCoin;
                nowCristal = Singleton<LoginManager>.GetInstance.nowUser.uRuby;
                StartCoroutine(SetUIProperty());
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Writes the value with comma thousands grouping and no decimals, e.g. 1234567 becomes
    /// "1,234,567". addUIValue strips the commas again to read the number back.
    /// </summary>
    private bool setUIValue(UILabel label, int value) {
        label.text = string.Format("{0:#,##0}", value);
        return true;
    }

    /// <summary>
    /// Moves the label's shown number one step of size speed toward targetValue and returns true
    /// once it reaches the target. The last step is clamped so it never overshoots. E.g. with label
    /// 980, target 1,000 and speed 30, 980+30 is at least 1,000, so the label is set to 1,000 and
    /// true is returned. With speed 15 it shows 995 and returns false. Equal values return true at
    /// once.
    /// </summary>
    private bool addUIValue(UILabel label, int targetValue, int speed) {
        Debug.LogError("targetValue : " + targetValue);
        if (targetValue > int.Parse(label.text.Replace(",", string.Empty))) {
            if (int.Parse(label.text.Replace(",", string.Empty)) + speed >= targetValue) {
                setUIValue(label, targetValue);
                return true;
            } else {
                setUIValue(label, int.Parse(label.text.Replace(",", string.Empty)) + speed);
                return false;
            }
        } else if (targetValue < int.Parse(label.text.Replace(",", string.Empty))) {
            if (int.Parse(label.text.Replace(",", string.Empty)) - speed <= targetValue) {
                setUIValue(label, targetValue);
                return true;
            } else {
                setUIValue(label, int.Parse(label.text.Replace(",", string.Empty)) - speed);
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// Steps both labels every 0.02 seconds until each reports completion. While
    /// checkConditionAddProperty fails, it retries every 0.1 seconds without stepping.
    /// </summary>
    IEnumerator SetUIProperty() {
        bool isCoinCompleted = false;
        bool isCristalCompleted = false;
        // The step is a fixed fraction of the gap between the label and the target, so every
        // change finishes in about SPEED_PROPERTY_CHANGE ticks whatever its size; e.g. a gap of
        // 1,000 with a divisor of 50 moves 20 per tick, and any change at least 1. The label text
        // must parse as a plain number here.
        int speed_coin = Mathf.CeilToInt(Mathf.Abs((nowCoin - float.Parse(label_nowCoin.text)) / Constants.SPEED_PROPERTY_CHANGE));
        int speed_cristal = Mathf.CeilToInt(Mathf.Abs((nowCristal - float.Parse(label_nowCristal.text)) / Constants.SPEED_PROPERTY_CHANGE));
        Debug.LogError("speed_coin : " + speed_coin + " speed_cristal : " + speed_cristal);
        while (!isCoinCompleted || !isCristalCompleted) {
            if (!checkConditionAddProperty()) {
                Debug.LogError("checkConditionAddProperty 업데이트 실패");
                yield return new WaitForSeconds(0.1f);
                continue;
            }
            Debug.LogError("checkConditionAddProperty 업데이트 시도");
            // A label is no longer stepped once it has reached its target, so the loop keeps
            // running only for the slower one.
            if (!isCoinCompleted) isCoinCompleted = addUIValue(label_nowCoin, nowCoin, speed_coin);
            if (!isCristalCompleted) isCristalCompleted = addUIValue(label_nowCristal, nowCristal, speed_cristal);
            yield return new WaitForSeconds(0.02f);
        }
        yield return null;
    }
}
