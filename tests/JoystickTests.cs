using System;
using System.IO;
using GartaLio.ObmeLio;
using UnityEngine;
using Xunit;
using XInputDotNetPure;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class JoystickTests : IDisposable
{
    /// <summary>
    /// GetTempFileName creates an empty file at once; Dispose deletes it after each test.
    /// </summary>
    private readonly string _path = Path.GetTempFileName();

    public JoystickTests()
    {
        Engine.Clear();
        GamePad.SetState(PlayerIndex.One, new GamePadState());
        // The XInput tests set this static flag to true, so it is put back here.
        CInputControl.useXInput = false;
        // Two frames with the pad released, so no press is left from another test.
        CXInput.Update();
        CXInput.Update();
    }

    public void Dispose()
    {
        File.Delete(_path);
    }

    private static CJoystickMap CreateMap()
    {
        CJoystickMap map = ScriptableObject.CreateInstance<CJoystickMap>();
        map.mapName = "Pad";
        map.buttonList = new[] { new CJoystickMap.AxisAssign { axis = CJoystick.Axis.A, button = 0 }, new CJoystickMap.AxisAssign { axis = CJoystick.Axis.B, button = 1 } };
        map.axisList = new[] { new CJoystickMap.AxisAssign { axis = CJoystick.Axis.LeftStickX, button = 2 } };
        map.axisMultiplierList = new[] { new CJoystickMap.AxisMultiplier { axis = CJoystick.Axis.LeftStickX, multiplier = -0.5f } };
        map.namesList = new[] { new CJoystickMap.AxisName { axis = CJoystick.Axis.A, name = "Jump" } };
        return map;
    }

    private static CXBox360 CreatePad(CJoystickMap aMap)
    {
        new GameObject("Input").AddComponent<CInputControl>();
        CXBox360 pad = new CXBox360();
        pad.SetMap(aMap);
        pad.SetJoystickNumber(1);
        pad.SetPlayerIndex(0);
        return pad;
    }

    [Fact]
    public void CachedMapAnswersItsBindingsAndPrintsThem()
    {
        CJoystickMap map = CreateMap();
        map.CacheData();

        Assert.True(map.cached);
        Assert.Equal(1, map.GetButton(CJoystick.Axis.B));
        // Unbound, a button reads -1, a multiplier 1 and a name the empty string.
        Assert.Equal(-1, map.GetButton(CJoystick.Axis.Y));
        Assert.Equal(2, map.GetAxis(CJoystick.Axis.LeftStickX));
        Assert.Equal(-0.5f, map.GetAxisMultiplier(CJoystick.Axis.LeftStickX));
        Assert.Equal(1, map.GetAxisMultiplier(CJoystick.Axis.RightStickX));
        Assert.Equal("Jump", map.GetName(CJoystick.Axis.A));
        Assert.Equal(string.Empty, map.GetName(CJoystick.Axis.Y));
        Assert.Equal(new[] { CJoystick.Axis.A, CJoystick.Axis.B }, map.GetButtonList());
        Assert.Equal(new[] { CJoystick.Axis.LeftStickX }, map.GetAxisList());
        map.SetChanged();
        Assert.False(map.cached);

        // Console.Out is restored in finally, so a throwing PrintMap does not leave later output
        // going into the StringWriter.
        TextWriter console = Console.Out;
        StringWriter log = new StringWriter();
        Console.SetOut(log);
        try
        {
            map.PrintMap();
        }
        finally
        {
            Console.SetOut(console);
        }
        Assert.StartsWith("Pad" + Environment.NewLine, log.ToString());
        Assert.Contains("    B: 1", log.ToString());
    }

    [Fact]
    public void MapSavedAndLoadedIntoAFreshMapKeepsItsData()
    {
        CreateMap().SaveAsJSON(_path);
        CJoystickMap loaded = ScriptableObject.CreateInstance<CJoystickMap>();
        loaded.LoadJSON(_path);

        // The saved file is indented JSON with the name key two spaces in on its own line.
        Assert.Contains(Environment.NewLine + "  \"name\": \"Pad\"", File.ReadAllText(_path));
        Assert.Equal("Pad", loaded.mapName);
        Assert.True(loaded.cached);
        Assert.Equal(new[] { CJoystick.Axis.A, CJoystick.Axis.B }, loaded.GetButtonList());
        Assert.Equal(1, loaded.GetButton(CJoystick.Axis.B));
        Assert.Equal(2, loaded.GetAxis(CJoystick.Axis.LeftStickX));
        Assert.Equal(-0.5f, loaded.GetAxisMultiplier(CJoystick.Axis.LeftStickX));
        Assert.Equal("Jump", loaded.GetName(CJoystick.Axis.A));
    }

    [Fact]
    public void MissingOrUnreadableFileLeavesTheMapAsItWas()
    {
        CJoystickMap map = CreateMap();
        // Neither a missing path nor broken JSON may throw, and neither may change the map.
        map.LoadJSON(_path + ".missing");
        File.WriteAllText(_path, "{ not json");
        map.LoadJSON(_path);

        Assert.Equal("Pad", map.mapName);
        Assert.Equal(2, map.buttonList.Length);
    }

    [Fact]
    public void EntryWithAnUnknownInputNameIsSkipped()
    {
        // "Jump" is A's display name, not an input name, so that entry is dropped and only B with
        // button 4 remains; the file's lists replace the map's whole, so A's binding goes and,
        // with no axes key in the file, the axis list ends empty.
        File.WriteAllText(_path, "{\"name\": \"File\", \"buttons\": [{\"input\": \"Jump\", \"button\": 3}, {\"input\": \"B\", \"button\": 4}]}");
        CJoystickMap map = CreateMap();
        map.LoadJSON(_path);

        Assert.Equal("File", map.mapName);
        Assert.Equal(new[] { CJoystick.Axis.B }, map.GetButtonList());
        Assert.Equal(4, map.GetButton(CJoystick.Axis.B));
        Assert.Empty(map.GetAxisList());
    }

    [Fact]
    public void JoystickReadsAButtonAndAScaledAxisFromTheEngine()
    {
        CJoystick joystick = new CJoystick();
        joystick.SetMap(CreateMap());
        joystick.SetJoystickNumber(1);
        // Joystick1Button0 + 1 is joystick 1's button 1, which the map binds to B; axis 2 of
        // joystick 1 reads 0.8, and the -0.5 multiplier makes LeftStickX -0.4.
        Input.SetKey(KeyCode.Joystick1Button0 + 1, true);
        Input.SetAxis("Joystick1Axis2", 0.8f);
        Engine.RunFrame(0.1f);

        Assert.True(joystick.GetButton(CJoystick.Axis.B));
        Assert.True(joystick.GetButtonDown(CJoystick.Axis.B));
        Assert.False(joystick.GetButton(CJoystick.Axis.A));
        Assert.Equal(-0.4f, joystick.GetAxis(CJoystick.Axis.LeftStickX), 5);
        Assert.False(joystick.GetTrigger(CJoystick.Axis.LeftStickX));

        Input.SetKey(KeyCode.Joystick1Button0 + 1, false);
        Engine.RunFrame(0.1f);
        Assert.True(joystick.GetButtonUp(CJoystick.Axis.B));
    }

    [Fact]
    public void UnboundInputsReadAsReleasedAndZero()
    {
        CJoystick joystick = new CJoystick();
        joystick.SetMap(CreateMap());
        // No joystick number is set and only joystick 0's axis 0 and the any-joystick button 0 are
        // driven; RightStickX and Y are unbound, so they must read zero and released.
        Input.SetAxis("Joystick0Axis0", 1);
        Input.SetKey(KeyCode.JoystickButton0, true);
        Engine.RunFrame(0.1f);

        Assert.Equal(0, joystick.GetAxis(CJoystick.Axis.RightStickX));
        Assert.False(joystick.GetButton(CJoystick.Axis.Y));
    }

    [Fact]
    public void PadOverXInputReadsPressReleaseAndTriggers()
    {
        CInputControl.useXInput = true;
        CXBox360 pad = CreatePad(CreateMap());
        GamePadState state = new GamePadState();
        state.Buttons.A = ButtonState.Pressed;
        state.Triggers.Right = 0.6f;
        state.ThumbSticks.Left.X = -0.3f;
        GamePad.SetState(PlayerIndex.One, state);

        Engine.RunFrame(0.1f);
        Assert.True(pad.GetButtonDown(CJoystick.Axis.A));
        // A right trigger at 0.6 passes a 0.5 threshold but not the default one, so the default
        // lies above 0.6.
        Assert.True(pad.GetTrigger(CJoystick.Axis.RightTrigger, 0.5f));
        Assert.False(pad.GetTrigger(CJoystick.Axis.RightTrigger));
        // The stick comes back as set, without the map's -0.5 multiplier.
        Assert.Equal(-0.3f, pad.GetAxis(CJoystick.Axis.LeftStickX));

        Engine.RunFrame(0.1f);
        Assert.True(pad.GetButton(CJoystick.Axis.A));
        Assert.False(pad.GetButtonDown(CJoystick.Axis.A));

        GamePad.SetState(PlayerIndex.One, new GamePadState());
        Engine.RunFrame(0.1f);
        Assert.True(pad.GetButtonUp(CJoystick.Axis.A));
        Assert.False(pad.GetButton(CJoystick.Axis.A));
    }

    [Fact]
    public void MotorVibrationStartsAfterItsDelayAndFades()
    {
        CInputControl.useXInput = true;
        CXBox360 pad = CreatePad(CreateMap());
        pad.Vibrate(0.3f, 0.7f);
        // Vibrate reaches the GamePad at once, before any frame runs.
        Assert.Equal(0.7f, GamePad.GetVibration(PlayerIndex.One, 1));

        // Frames of 0.25 s end at 0.25, 0.5, 0.75, 1.0 and 1.25 s: the right motor, its earlier
        // 0.7 replaced, reads 0 through the 0.5 s delay, jumps to intensity 1 on the next frame,
        // then loses decay times frame length, 2 × 0.25 = 0.5, per frame down to 0.
        pad.VibrateMotor(1, new CVibration { intensity = 1, decay = 2, delay = 0.5f });
        float[] right = new float[5];
        for (int i = 0; i < right.Length; i++)
        {
            Engine.RunFrame(0.25f);
            right[i] = GamePad.GetVibration(PlayerIndex.One, 1);
        }

        Assert.Equal(new[] { 0, 0, 1, 0.5f, 0 }, right);
    }

    [Fact]
    public void WithoutXInputThePadReadsTheEngineJoystickAndDoesNotVibrate()
    {
        CXBox360 pad = CreatePad(CreateMap());
        GamePadState state = new GamePadState();
        state.Buttons.A = ButtonState.Pressed;
        GamePad.SetState(PlayerIndex.One, state);
        Input.SetKey(KeyCode.Joystick1Button0 + 1, true);
        pad.Vibrate(1, 1);
        pad.VibrateMotor(0, 1, 0, 0);
        Engine.RunFrame(0.1f);

        // The A press on the GamePad is ignored, B comes from the engine key, and both vibration
        // calls leave the left motor at 0.
        Assert.False(pad.GetButton(CJoystick.Axis.A));
        Assert.True(pad.GetButton(CJoystick.Axis.B));
        Assert.Equal(0, GamePad.GetVibration(PlayerIndex.One, 0));
    }
}
