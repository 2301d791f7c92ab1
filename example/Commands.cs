using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using UnityEngine;

/// <summary>
/// The input lines: what a player's fingers and the clock do to the scene Scene.Build made. Each
/// line prints one result line ("> ..."). Input commands run one frame after their message, as the
/// engine handles input at the start of a frame; a held mouse drags its object every frame.
///   wait S               run S game seconds
///   click PATH           OnClick (NGUI buttons and toggles)
///   press PATH           mouse down on the object (OnMouseDown), the mouse over it
///   drag PATH X Y        mouse moved to screen (X, Y) while held (OnMouseDrag)
///   release PATH         mouse up (OnMouseUp)
///   touch X Y PHASE      one finger at screen (X, Y) for a frame (PHASE: Began, Moved, Stationary, Ended, Canceled)
///   joystick H V         the "UserCharacter" joystick held at (H, V); joystick off lets go
///   show PATH            the object's state
/// PATH is a scene path such as UI/Economy/label_nowCoin (inactive objects too); "#N" stands for
/// the N-th child, e.g. UI/CharacterList/Grid/#2.
/// </summary>
public static class Commands
{
    public const float FRAME_TIME = 1f / 30f;

    // Pace the frames to the wall clock (the program); off, frames run as fast as they can (tests).
    public static bool RealTime;

    static GameObject held;

    public static void Execute(string line, TextWriter output)
    {
        string[] words = line.Trim().Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0 || words[0].StartsWith("#")) return;
        try
        {
            output.WriteLine("> " + Run(words));
        }
        catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException || e is ArgumentException)
        {
            output.WriteLine("> error: bad arguments in '" + line.Trim() + "'");
        }
    }

    static string Run(string[] w)
    {
        GameObject go;
        switch (w[0])
        {
            case "wait":
                float seconds = Number(w[1]);
                Wait(seconds);
                return "waited " + w[1] + " s";
            case "click":
            case "press":
            case "release":
            case "drag":
            case "show":
                go = Find(w[1]);
                if (go == null) return "error: no object " + w[1];
                if (w[0] == "show") return w[1] + " " + Describe(go);
                if (w[0] == "release") held = null;
                if (!go.activeInHierarchy) return "error: " + w[1] + " is inactive";
                break;
            case "touch":
                Vector3 point = new Vector3(Number(w[1]), Number(w[2]), 0f);
                TouchPhase phase = (TouchPhase)Enum.Parse(typeof(TouchPhase), w[3], true);
                Input.mousePosition = point;
                Input.touches = new[] { new Touch { fingerId = 0, position = point, phase = phase } };
                Frame();
                Input.touches = new Touch[0];
                return "touched " + point + " " + phase;
            case "joystick":
                if (w[1] == "off") UltimateJoystick.Release("UserCharacter");
                else UltimateJoystick.SetInput("UserCharacter", Number(w[1]), Number(w[2]));
                Frame();
                return w[1] == "off" ? "joystick off" : "joystick (" + w[1] + ", " + w[2] + ")";
            default:
                return "error: unknown command '" + w[0] + "'";
        }
        switch (w[0])
        {
            case "click":
                go.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
                break;
            case "press":
                held = go;
                Input.mousePosition = ScreenPoint(go);
                go.SendMessage("OnMouseDown", SendMessageOptions.DontRequireReceiver);
                break;
            case "drag":
                held = go;
                Input.mousePosition = new Vector3(Number(w[2]), Number(w[3]), 0f);
                go.SendMessage("OnMouseDrag", SendMessageOptions.DontRequireReceiver);
                break;
            case "release":
                go.SendMessage("OnMouseUp", SendMessageOptions.DontRequireReceiver);
                break;
        }
        Frame();
        return (w[0] == "drag" ? "dragged " : w[0] == "release" ? "released " : w[0] + "ed ") + w[1] + (w[0] == "drag" ? " to " + Input.mousePosition : "");
    }

    // Runs that many seconds of frames, 30 a second (game time moves by Time.timeScale of it).
    public static void Wait(float seconds)
    {
        int frames = (int)Math.Round(seconds / FRAME_TIME);
        for (int i = 0; i < frames; i++) Frame();
    }

    // One frame; the held mouse drags first, as the engine sends OnMouseDrag each frame.
    public static void Frame()
    {
        Stopwatch clock = Stopwatch.StartNew();
        if (held != null && held.activeInHierarchy) held.SendMessage("OnMouseDrag", SendMessageOptions.DontRequireReceiver);
        Engine.Step(FRAME_TIME);
        int left = (int)(FRAME_TIME * 1000f - clock.ElapsedMilliseconds);
        if (RealTime && left > 0) Thread.Sleep(left);
    }

    /// <summary>
    /// The object at a scene path, inactive ones included; "#N" is the N-th child. Objects made
    /// at run time with no parent (arrows, bolts) are found while active, by GameObject.Find.
    /// </summary>
    public static GameObject Find(string path)
    {
        string[] parts = path.Trim('/').Split('/');
        foreach (GameObject root in Scene.Roots)
        {
            if (root == null || root.name != parts[0]) continue;
            Transform t = root.transform;
            for (int i = 1; i < parts.Length && t != null; i++)
            {
                int index;
                if (parts[i].StartsWith("#") && int.TryParse(parts[i].Substring(1), out index))
                    t = index < t.childCount ? t.GetChild(index) : null;
                else
                    t = t.Find(parts[i]);
            }
            if (t != null) return t.gameObject;
        }
        return GameObject.Find(path);
    }

    /// <summary>
    /// One line: active, fighter, label text, sprite, colour (when not white), button and toggle
    /// state, slider value, position and children.
    /// </summary>
    public static string Describe(GameObject go)
    {
        List<string> parts = new List<string> { "active=" + go.activeSelf + (go.activeSelf && !go.activeInHierarchy ? "(parent inactive)" : "") };
        ActionController ac = go.GetComponent<ActionController>();
        if (ac != null && ac.cData != null) parts.Add("character=\"" + ac.cData.cName + "\" Lv" + ac.cData.cLevel + " cSeq=" + ac.cData.cSeq + " " + ac.cStatus);
        UILabel label = go.GetComponent<UILabel>();
        if (label != null) parts.Add("text=\"" + label.text.Replace("\n", "\\n") + "\"");
        UISprite sprite = go.GetComponent<UISprite>();
        if (sprite != null) parts.Add("sprite=\"" + sprite.spriteName + "\"");
        SpriteRenderer renderer = go.GetComponent<SpriteRenderer>();
        if (renderer != null) parts.Add("sprite=\"" + (renderer.sprite != null ? renderer.sprite.name : "") + "\"");
        Color color = label != null || sprite != null ? go.GetComponent<UIWidget>().color : renderer != null ? renderer.color : Color.white;
        if (color.r != 1f || color.g != 1f || color.b != 1f || color.a != 1f) parts.Add("color=" + color);
        UIButton button = go.GetComponent<UIButton>();
        if (button != null) parts.Add(button.isEnabled ? "enabled" : "disabled");
        UIToggle toggle = go.GetComponent<UIToggle>();
        if (toggle != null) parts.Add("value=" + toggle.value);
        UIProgressBar bar = go.GetComponent<UIProgressBar>();
        if (bar != null) parts.Add("value=" + bar.value.ToString("0.00", CultureInfo.InvariantCulture));
        parts.Add("pos=" + go.transform.position);
        parts.Add("children=[" + string.Join(", ", go.transform.Cast<Transform>().Select(c => c.name)) + "]");
        return string.Join(" ", parts);
    }

    // Where the object stands on the screen of the main camera (the inverse of its
    // ScreenToWorldPoint): the press lands on the object.
    static Vector3 ScreenPoint(GameObject go)
    {
        Vector3 p = go.transform.position;
        Camera camera = Camera.main;
        return camera != null && camera.transform.eulerAngles.x == 90f ? new Vector3(p.x, p.z, 0f) : new Vector3(p.x, p.y, 0f);
    }

    static float Number(string s)
    {
        return float.Parse(s, CultureInfo.InvariantCulture);
    }
}
