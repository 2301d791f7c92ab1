using UnityEngine;

/// <summary>
/// Game-wide settings, resource paths and tables.
/// </summary>
public static class Constants
{
    public enum Grade
    {
        NONE,
        NORMAL,
        RARE,
        EPIC,
        LEGEND
    }

    // Resources.Load prefixes
    public static readonly string FILE_PATH_2D_C_PREFAB = "Prefabs/characters/";
    public static readonly string FILE_PATH_2D_EFFECTS_PREFAB = "Prefabs/effects/";
    public static readonly string FILE_PATH_2D_UI_PREFAB = "Prefabs/ui/";

    // Scene paths of the slot groups; slot i is the child "pos_i".
    public static readonly string PATH_2D_C_SLOT = "Slots2D/";
    public static readonly string PATH_3D_C_SLOT = "Slots3D/";

    public static readonly float GAME_SPEED = 1f;
    public static readonly float SPEED_PROPERTY_CHANGE = 50f;

    // Heroes drawn from the first grade-1 characters of CharacterInitInfo.
    public static readonly int BASE_CHARACTER_CNT = 3;
    public static readonly int GET_CHARACTER_STAGE_COUNT = 3;
    public static readonly int EQUIPMENT_MAX_ITEM_CNT = 8;
    public static readonly int MAX_CAPTURE_MONSTER_SLOT_COUNT = CaptureController.maxCaptureCnt;
    public static readonly int MAX_MONSTER_SLOT_COUNT = 10;
    public static readonly int WATING_SECOND_PER_GRADE = 10;

    public static readonly bool IS_ABLE_TO_RETURN_ITEM = true;
    public static readonly bool IS_JOYSTICK_USE = true;

    // Total experience needed to reach each level; [0] = 0, level L spans [L-1] to [L].
    public static readonly int[] EXP_LEVEL_TABLE = {
        0, 100, 250, 450, 700, 1000, 1400, 1900, 2500, 3200, 4000,
        5000, 6200, 7600, 9200, 11000, 13000, 15500, 18500, 22000, 26000
    };

    /// <summary>
    /// Level reached with the given total experience, never below the current level.
    /// </summary>
    public static int getLevelFromExpTable(int exp, int level)
    {
        while (level < EXP_LEVEL_TABLE.Length - 1 && exp >= EXP_LEVEL_TABLE[level])
        {
            level++;
        }
        return level;
    }

    public static string parseGrade(int grade)
    {
        return ((Grade)grade).ToString();
    }
}
