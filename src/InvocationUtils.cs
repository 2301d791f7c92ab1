/*
 * Lets callers wire a UIButton's onClick to a method named by string on a target MonoBehaviour,
 * optionally with one or two fixed argument values. Each overload builds an EventDelegate for the
 * target and method, fills its parameter slots with the given values typed by their runtime type,
 * and adds it to the button's onClick list.
 */
using UnityEngine;
using System.Collections.Generic;

public class InvocationUtils : MonoBehaviour {
    public static void AddOnClickEvent(MonoBehaviour target, UIButton btn, string method, object value0, object value1) {
        EventDelegate onclickEvt = new EventDelegate(target, method);
        EventDelegate.Parameter param0 = new EventDelegate.Parameter();
        param0.value = value0;
        // A null value0 or value1 throws here, because GetType is called on it.
        param0.expectedType = value0.GetType();
        EventDelegate.Parameter param1 = new EventDelegate.Parameter();
        param1.value = value1;
        param1.expectedType = value1.GetType();

        // The slot indices assume the named method takes at least two parameters.
        onclickEvt.parameters[0] = param0;
        onclickEvt.parameters[1] = param1;
        // Removing before adding keeps a repeated call from stacking the same handler twice, to
        // the extent EventDelegate treats the two delegates as equal.
        EventDelegate.Remove(btn.onClick, onclickEvt);
        EventDelegate.Add(btn.onClick, onclickEvt);
    }

    public static void AddOnClickEvent(MonoBehaviour target, UIButton btn, string method, object value) {
        EventDelegate onclickEvt = new EventDelegate(target, method);
        EventDelegate.Parameter param = new EventDelegate.Parameter();
        param.value = value;
        param.expectedType = value.GetType();
        onclickEvt.parameters[0] = param;
        EventDelegate.Remove(btn.onClick, onclickEvt);
        EventDelegate.Add(btn.onClick, onclickEvt);
    }

    public static void AddOnClickEvent(MonoBehaviour target, UIButton btn, string method) {
        EventDelegate onclickEvt = new EventDelegate(target, method);
        // Unlike the other overloads, this one does not remove first.
        EventDelegate.Add(btn.onClick, onclickEvt);
    }
}
