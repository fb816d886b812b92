/*
 * Read accessors over the arrays CacheData builds, each indexed by the axis's integer value, plus
 * a debug dump and a flag reset. They read the cache without checking it, so CacheData must have
 * run first.
 */
using GartaLio.ObmeLio;
using UnityEngine;

public partial class CJoystickMap : ScriptableObject
{
    public CJoystick.Axis[] GetAxisList()
    {
        // Returns the cached array itself, so a caller that writes into it changes the map's
        // cache.
        return _axisList;
    }

    public CJoystick.Axis[] GetButtonList()
    {
        return _buttonList;
    }

    public int GetButton(CJoystick.Axis aButton)
    {
        // Gives -1 when the axis has no button assigned, as filled in by CacheData.
        return _buttonsMap[(int)aButton];
    }

    public int GetAxis(CJoystick.Axis aAxis)
    {
        return _axesMap[(int)aAxis];
    }

    public float GetAxisMultiplier(CJoystick.Axis aAxis)
    {
        return _axesMultipliers[(int)aAxis];
    }

    public string GetName(CJoystick.Axis aAxis)
    {
        return _names[(int)aAxis];
    }

    public Sprite GetSprite(CJoystick.Axis aAxis)
    {
        return _axisSprites[(int)aAxis];
    }

    public void PrintMap()
    {
        Debug.Log(mapName);
        Debug.Log("    Axes:");
        for (int i = 0; i < _axesMap.Length; i++)
        {
            // Unassigned axes print as -1.
            Debug.Log("    " + (CJoystick.Axis)i + ": " + _axesMap[i]);
        }

        Debug.Log("    Buttons:");
        for (int i = 0; i < _buttonsMap.Length; i++)
        {
            Debug.Log("    " + (CJoystick.Axis)i + ": " + _buttonsMap[i]);
        }
    }

    public void SetChanged()
    {
        // Only clears the flag; the arrays keep their old contents until CacheData runs again.
        _cached = false;
    }
}
