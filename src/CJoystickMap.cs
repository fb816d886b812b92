/*
 * Holds a joystick map as editable entry arrays, turns them into per-axis lookup arrays for fast
 * reads, and saves or loads the entries as JSON. CacheData walks every CJoystick.Axis value, finds
 * it in each entry array with the GetValue overloads, and stores the result at the axis's integer
 * index; it also gathers the axes that have a button or an axis assigned. LoadJSON replaces the
 * entry arrays from a file and rebuilds the cache at once. Edits made directly to the entry arrays
 * show up in the lookups only after CacheData runs again.
 */
using System.Collections.Generic;
using GartaLio.ObmeLio;
using GartaLio;
using UnityEngine;

public partial class CJoystickMap : ScriptableObject
{
    /// <summary>
    /// NAME serves both as the map's name key and as each entry's key inside the names array.
    /// </summary>
    private const string NAME       = "name";
    private const string TAG_LIST   = "tag_list";
    private const string BUTTONS    = "buttons";
    private const string AXES       = "axes";
    private const string AXIS_MULTIPLIERS = "axis_multipliers";
    private const string NAMES       = "names";

    /// <summary>
    /// Keys inside each JSON entry object; INPUT holds the axis as its enum name.
    /// </summary>
    private const string INPUT      = "input";
    private const string BUTTON     = "button";
    private const string AXIS       = "axis";
    private const string MULTIPLIER = "multiplier";

    public string mapName;
    /// <summary>
    /// buttonList and axisList share the AxisAssign type: its button field holds a button number in
    /// one list and an axis number in the other.
    /// </summary>
    public AxisAssign[] buttonList;
    public AxisAssign[] axisList;
    public AxisMultiplier[] axisMultiplierList;
    public AxisName[] namesList;
    /// <summary>
    /// Sprites are cached but never written to or read from JSON, so a load leaves spritesList as
    /// it was.
    /// </summary>
    public AxisSprite[] spritesList;
    public Sprite sprite;

    /// <summary>
    /// True after CacheData and cleared only by SetChanged.
    /// </summary>
    private bool    _cached;
    /// <summary>
    /// Each lookup array has one slot per CJoystick.Axis value, indexed by (int)axis.
    /// </summary>
    private int[]   _buttonsMap;
    private int[]   _axesMap;
    private float[] _axesMultipliers;
    private string[] _names;
    private Sprite[] _axisSprites;
    /// <summary>
    /// Axes whose button or axis value is 0 or more, in enum order; GetButtonList and GetAxisList
    /// return these.
    /// </summary>
    private CJoystick.Axis[] _buttonList;
    private CJoystick.Axis[] _axisList;

    public bool cached
    {
        get { return _cached; }
    }

    public void CacheData()
    {
        // The (int)axis indexing below relies on the enum's values running from 0 to Length-1 with
        // no gaps.
        CJoystick.Axis[] allAxes = CEnumUtils.GetValues<CJoystick.Axis>();

        _buttonsMap         = new int[allAxes.Length];
        _axesMap            = new int[allAxes.Length];
        _axesMultipliers    = new float[allAxes.Length];
        _names              = new string[allAxes.Length];
        _axisSprites        = new Sprite[allAxes.Length];

        List<CJoystick.Axis> buttonAxisList     = new List<CJoystick.Axis>();
        List<CJoystick.Axis> axisList           = new List<CJoystick.Axis>();
        for (int i = 0; i < allAxes.Length; i++)
        {
            CJoystick.Axis axis = allAxes[i];
            int axisInt     = (int)axis;
            // An axis with no entry falls back to -1 here and for the axis, 1 for the multiplier,
            // an empty string for the name and null for the sprite.
            int buttonValue = GetValue(buttonList, axis);
            _buttonsMap[axisInt] = buttonValue;
            int axisValue   = GetValue(this.axisList, axis);
            _axesMap[axisInt] = axisValue;
            _axesMultipliers[axisInt] = GetValue(axisMultiplierList, axis);
            _names[axisInt] = GetValue(namesList, axis);
            _axisSprites[axisInt] = GetValue(spritesList, axis);

            // A value of 0 counts; only a negative value, including the -1 default, leaves the
            // axis out. For example, a buttonList entry (A, 0) puts A in _buttonList, while an
            // axis with no entry stays out.
            if (buttonValue >= 0)
            {
                buttonAxisList.Add(axis);
            }
            if (axisValue >= 0)
            {
                axisList.Add(axis);
            }
        }
        _buttonList = buttonAxisList.ToArray();
        _axisList = axisList.ToArray();
        // Set only after every array has been rebuilt.
        _cached = true;
    }

    /// <summary>
    /// Linear search in which the first entry for the axis wins when there are duplicates; returns
    /// -1 when the axis has no entry.
    /// </summary>
    public static int GetValue(AxisAssign[] aList, CJoystick.Axis aKey)
    {
        for (int i = 0; i < aList.Length; i++)
        {
            AxisAssign aa = aList[i];
            if (aa.axis == aKey)
            {
                return aa.button;
            }
        }

        return -1;
    }

    /// <summary>
    /// Uses the same first-match search, but defaults to 1 when the axis has no entry.
    /// </summary>
    public static float GetValue(AxisMultiplier[] aList, CJoystick.Axis aKey)
    {
        for (int i = 0; i < aList.Length; i++)
        {
            AxisMultiplier aa = aList[i];
            if (aa.axis == aKey)
            {
                return aa.multiplier;
            }
        }

        return 1;
    }

    public static string GetValue(AxisName[] aList, CJoystick.Axis aKey)
    {
        for (int i = 0; i < aList.Length; i++)
        {
            AxisName aa = aList[i];
            if (aa.axis == aKey)
            {
                return aa.name;
            }
        }

        return string.Empty;
    }

    public static Sprite GetValue(AxisSprite[] aList, CJoystick.Axis aKey)
    {
        for (int i = 0; i < aList.Length; i++)
        {
            AxisSprite aa = aList[i];
            if (aa.axis == aKey)
            {
                return aa.sprite;
            }
        }

        return null;
    }

    /// <summary>
    /// Writes the name, an empty tag list and one array per entry list, with each entry an object
    /// holding the axis's enum name under input. Sprites are not written. The text is formatted by
    /// CPrettyJSON and then written to aDir by CTxtManager.
    /// </summary>
    public void SaveAsJSON(string aDir)
    {
        SimpleJSON.JSONNode node = SimpleJSON.JSON.Parse("{}");
        node[NAME] = mapName;
        node[TAG_LIST] = new SimpleJSON.JSONArray();

        node[BUTTONS] = new SimpleJSON.JSONArray();
        node[AXES] = new SimpleJSON.JSONArray();
        node[AXIS_MULTIPLIERS] = new SimpleJSON.JSONArray();
        node[NAMES] = new SimpleJSON.JSONArray();

        var buttons = node[BUTTONS];
        for (int i = 0; i < buttonList.Length; i++)
        {
            AxisAssign aa = buttonList[i];
            buttons[i][INPUT] = aa.axis.ToString();
            buttons[i][BUTTON].AsInt = aa.button;
        }

        var axes = node[AXES];
        for (int i = 0; i < axisList.Length; i++)
        {
            AxisAssign aa = axisList[i];
            axes[i][INPUT] = aa.axis.ToString();
            // Axis entries store the same AxisAssign.button field, but under the axis key instead
            // of button.
            axes[i][AXIS].AsInt = aa.button;
        }

        var multipliers = node[AXIS_MULTIPLIERS];
        for (int i = 0; i < axisMultiplierList.Length; i++)
        {
            AxisMultiplier axMulti = axisMultiplierList[i];
            multipliers[i][INPUT] = axMulti.axis.ToString();
            multipliers[i][MULTIPLIER].AsFloat = axMulti.multiplier;
        }

        var names = node[NAMES];
        for (int i = 0; i < namesList.Length; i++)
        {
            AxisName name = namesList[i];
            names[i][INPUT] = name.axis.ToString();
            names[i][NAME] = name.name;
        }

        string jsonString = CPrettyJSON.FormatJson(node.ToString());
        CTxtManager.Write(aDir, jsonString);
    }

    /// <summary>
    /// Reads the file at aDir; a null node leaves the map untouched. Each list is rebuilt from its
    /// JSON array, and an entry whose input string does not parse as a CJoystick.Axis is skipped,
    /// so a misspelled axis name drops only that entry.
    /// </summary>
    public void LoadJSON(string aDir)
    {
        SimpleJSON.JSONNode node = CJSonReader.Load(aDir);
        if (node == null)
        {
            return;
        }

        // The local shadows the field, which is why the assignments further down use this.mapName.
        string mapName = node[NAME];
        SimpleJSON.JSONArray buttons = node[BUTTONS].AsArray;
        SimpleJSON.JSONArray axes = node[AXES].AsArray;
        SimpleJSON.JSONArray multipliers = node[AXIS_MULTIPLIERS].AsArray;
        SimpleJSON.JSONArray names = node[NAMES].AsArray;

        List<AxisAssign> buttonData = new List<AxisAssign>();
        for (int i = 0; i < buttons.Count; i++)
        {
            AxisAssign axis = new AxisAssign();
            SimpleJSON.JSONNode entry = buttons[i];
            // TryParse writes straight into the new entry's axis field, and the entry is added
            // only when parsing succeeds.
            if(GartaLio.CEnumUtils.TryParse<CJoystick.Axis>(entry[INPUT], out axis.axis))
            {
                axis.button = entry[BUTTON].AsInt;
                buttonData.Add(axis);
            }
        }

        List<AxisAssign> axisData = new List<AxisAssign>();
        for (int i = 0; i < axes.Count; i++)
        {
            AxisAssign axis = new AxisAssign();
            SimpleJSON.JSONNode entry = axes[i];
            if (GartaLio.CEnumUtils.TryParse<CJoystick.Axis>(entry[INPUT], out axis.axis))
            {
                axis.button = entry[AXIS].AsInt;
                axisData.Add(axis);
            }
        }

        List<AxisMultiplier> multiplierData = new List<AxisMultiplier>();
        for (int i = 0; i < multipliers.Count; i++)
        {
            AxisMultiplier axis = new AxisMultiplier();
            SimpleJSON.JSONNode entry = multipliers[i];
            if (GartaLio.CEnumUtils.TryParse<CJoystick.Axis>(entry[INPUT], out axis.axis))
            {
                axis.multiplier = entry[MULTIPLIER].AsFloat;
                multiplierData.Add(axis);
            }
        }

        List<AxisName> nameData = new List<AxisName>();
        for (int i = 0; i < names.Count; i++)
        {
            AxisName nameObj = new AxisName();
            SimpleJSON.JSONNode entry = names[i];
            if (GartaLio.CEnumUtils.TryParse<CJoystick.Axis>(entry[INPUT], out nameObj.axis))
            {
                nameObj.name = entry[NAME];
                nameData.Add(nameObj);
            }
        }

        // Only a file with a name replaces the name and the lists.
        if (mapName != null)
        {
            this.mapName = mapName;
            this.axisList = axisData.ToArray();
            this.buttonList = buttonData.ToArray();
            axisMultiplierList = multiplierData.ToArray();
            this.namesList = nameData.ToArray();
            // Rebuilds the lookups from the new lists so the loaded map takes effect at once;
            // spritesList carries over from before and is cached along with the rest.
            CacheData();
        }
    }
}
