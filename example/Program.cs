// The example start: it plays the host's part (the Unity engine's stand-in runs the frames) for
// one small scene built in code, sets some input, runs a few frames and prints what the scripts did.
using System;
using System.IO;
using GartaLio.ObmeLio;
using GartaLio.UI;
using UnityEngine;
using UnityEngine.UI;
using XInputDotNetPure;

public static class Program
{
    /// <summary>
    /// Each frame advances time by 0.1 s, so the first frame plus the nine in the loop run one
    /// simulated second.
    /// </summary>
    private const float FRAME_TIME = 0.1f;

    public static void Main()
    {
        // Objects are built inactive where the scene would set their fields before they wake.
        GameObject camera = new GameObject("Camera");
        camera.SetActive(false);
        CameraEffect effect = camera.AddComponent<CameraEffect>();
        // SetField finds the private field by name through reflection. A misspelt name makes
        // GetField return null, and the call then throws NullReferenceException.
        Engine.SetField(camera.AddComponent<SanityController>(), "m_CameraEffect", effect);
        camera.SetActive(true);

        GameObject character = new GameObject("Character");
        character.AddComponent<CharacterController>();
        character.AddComponent<ThirdPersonCharacterController>().rotationSpeed = 90;

        GameObject canvas = new GameObject("Canvas");
        canvas.AddComponent<CanvasScaler>();
        ((RectTransform)canvas.transform).sizeDelta = new Vector2(800, 600);
        GameObject buttonObject = new GameObject("Play");
        buttonObject.SetActive(false);
        buttonObject.transform.SetParent(canvas.transform);
        CUIAnimation kick = ScriptableObject.CreateInstance<CUIAnimation>();
        kick.translate.enabled = true;
        kick.translate.length = 0.5f;
        kick.translate.position = new Vector3(0, 20, 0);
        Engine.SetField(buttonObject.AddComponent<CUIButton>(), "_onClickAnimationKick", kick);
        buttonObject.SetActive(true);
        RectTransform buttonTransform = (RectTransform)buttonObject.transform;

        CObjectNode firstNode = new GameObject("Node 1").AddComponent<CObjectNode>();
        CObjectNode secondNode = new GameObject("Node 2").AddComponent<CObjectNode>();
        secondNode.transform.position = new Vector3(0, 0, 2);
        firstNode.SetNext(secondNode);

        // Its Update calls CXInput.Update each frame, so pad state set before a frame is read
        // during that frame.
        new GameObject("Input").AddComponent<CInputControl>();
        CInputControl.useXInput = true;
        CJoystickMap map = ScriptableObject.CreateInstance<CJoystickMap>();
        map.mapName = "Xbox 360";
        // Button 0 drives A, axis 5 drives the right trigger, and A gets the name Jump, which the
        // first printout reads.
        map.buttonList = new[] { new CJoystickMap.AxisAssign { axis = CJoystick.Axis.A, button = 0 } };
        map.axisList = new[] { new CJoystickMap.AxisAssign { axis = CJoystick.Axis.RightTrigger, button = 5 } };
        map.namesList = new[] { new CJoystickMap.AxisName { axis = CJoystick.Axis.A, name = "Jump" } };
        string mapPath = Path.Combine(Path.GetTempPath(), "xbox360-map.json");
        // The map is saved to a JSON file in the temp folder and read back into a fresh instance,
        // and that instance is the one the pad uses.
        map.SaveAsJSON(mapPath);
        CJoystickMap loadedMap = ScriptableObject.CreateInstance<CJoystickMap>();
        loadedMap.LoadJSON(mapPath);
        CXBox360 pad = new CXBox360();
        pad.SetMap(loadedMap);
        pad.SetPlayerIndex(0);

        // The input for the frames.
        SanityController.SetIntensity(1);
        // Axes keep the last value set, so both stay at 1 through every frame.
        Input.SetAxis("Horizontal", 1);
        Input.SetAxis("Vertical", 1);
        GamePadState state = new GamePadState();
        // The first CXInput.Update compares this state with an empty previous one, so A reads as
        // just pressed in that first frame only.
        state.Buttons.A = ButtonState.Pressed;
        state.Triggers.Right = 0.8f;
        GamePad.SetState(PlayerIndex.One, state);
        // The arguments are motor, intensity, decay per second and delay, as in
        // CJoystick.VibrateMotor. At 0.1 s frames, a decay of 2 takes 0.2 off each frame.
        pad.VibrateMotor(0, 1, 2, 0.1f);

        Engine.RunFrame(FRAME_TIME);
        Console.WriteLine("Pad: " + loadedMap.GetName(CJoystick.Axis.A) + " pressed " + pad.GetButtonDown(CJoystick.Axis.A)
            + ", right trigger past 0.5 " + pad.GetTrigger(CJoystick.Axis.RightTrigger, 0.5f));
        // The click runs between frames, so whatever the kick does at once is printed before any
        // further frame runs.
        buttonObject.GetComponent<Button>().onClick.Invoke();
        Console.WriteLine("Button kicked to " + buttonTransform.anchoredPosition);
        // Nine more frames add 0.9 s, which is longer than the 0.5 s given to the kick
        // translation.
        for (int i = 0; i < 9; i++)
        {
            Engine.RunFrame(FRAME_TIME);
        }

        Console.WriteLine("Map loaded back from " + mapPath + ": " + loadedMap.mapName);
        Console.WriteLine("Pad left motor after it faded: " + GamePad.GetVibration(PlayerIndex.One, 0));
        Console.WriteLine("Sanity effect: intensity " + effect.intensity + ", period " + effect.period + ", rotation speed " + effect.rotationSpeed);
        Console.WriteLine("Character at " + character.transform.position + ", turned " + character.transform.rotation.eulerAngles.y + " degrees");
        Console.WriteLine("Button back at " + buttonTransform.anchoredPosition);
        Console.WriteLine("Nodes: " + secondNode.GetFirstNode().name + " to " + firstNode.GetLastNode().name);
    }
}
