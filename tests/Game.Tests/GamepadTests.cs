/*
 * Exercises the SFC/USB pad profile and the game's input helpers by setting the stub Input fields
 * and stepping Engine.Frame. The constructor sets GAME_PLATFORM to WindowsPlayer and attaches one
 * pad named SFC/USB Pad. The tests rely on that variable choosing the reported platform. Dispose
 * clears the platform, pads, buttons, axes and keys, then runs one more frame, so InputManager
 * re-polls and the next test does not inherit pressed controls.
 */
using System;
using InControl;
using UnityEngine;
using Xunit;


public class GamepadTests : IDisposable
{
    public GamepadTests()
    {
        Environment.SetEnvironmentVariable("GAME_PLATFORM", "WindowsPlayer");
        Input.joystickNames = new[] { "SFC/USB Pad" };
    }

    public void Dispose()
    {
        Environment.SetEnvironmentVariable("GAME_PLATFORM", null);
        Input.joystickNames = new string[0];
        Input.joystickButtons.Clear();
        Array.Clear(Input.joystickAxes);
        Input.keysDown.Clear();
        Engine.Frame();
    }

    private static InputControl Control(InputControlType type)
    {
        return InputManager.ActiveDevice.GetControl(type);
    }

    [Fact]
    public void SfcProfileAttachesOnlyOnWindowsAndOnlyForItsPad()
    {
        // ActiveDevice re-polls only on a new Time.frameCount, so each change to the pads needs an
        // Engine.Frame before it is read.
        Engine.Frame();
        Assert.IsType<SfcUsbProfile>(InputManager.ActiveDevice.profile);

        Input.joystickNames = new[] { "Other Pad" };
        Engine.Frame();
        Assert.Same(InputDevice.Null, InputManager.ActiveDevice);

        Input.joystickNames = new[] { "SFC/USB Pad" };
        // The right pad on LinuxPlayer must still give the Null device.
        Environment.SetEnvironmentVariable("GAME_PLATFORM", "LinuxPlayer");
        Engine.Frame();
        Assert.Same(InputDevice.Null, InputManager.ActiveDevice);
    }

    [Fact]
    public void SfcButtonsReachTheControllerManager()
    {
        // A frame with the button up comes first so that pressing it is seen as a change between
        // two frames.
        Engine.Frame();
        Input.joystickButtons.Add(7);
        Engine.Frame();
        Assert.True(ControllerManager.GetPauseButtonPressed());
        Assert.False(ControllerManager.GetAcceptButtonPressed());

        Input.joystickButtons.Clear();
        Input.joystickButtons.Add(0);
        Engine.Frame();
        // GetButtonDown holds only on the frame the value rises from 0 to 1, and GetButtonUp only
        // on the frame it falls back after the buttons are cleared.
        Assert.True(VirtualMouse.GetButtonDown(0));
        Assert.True(VirtualMouse.GetButton(0));
        Assert.False(VirtualMouse.GetButtonDown(1));

        Input.joystickButtons.Clear();
        Engine.Frame();
        Assert.True(VirtualMouse.GetButtonUp(0));
    }

    [Fact]
    public void UpDownIsInvertedAndLeftRightDrivesTheXAxisPastTheDeadZone()
    {
        // Axis 0 feeds LeftStickX unchanged and axis 1 feeds LeftStickY inverted, so 1.0 reads as
        // -1.0. An axis value of 0.1 must lie inside the profile's lower dead zone and read 0.
        Input.joystickAxes[0] = 1.0f;
        Input.joystickAxes[1] = 1.0f;
        Engine.Frame();
        Assert.Equal(1.0f, Control(InputControlType.LeftStickX).Value);
        Assert.Equal(-1.0f, Control(InputControlType.LeftStickY).Value);

        Input.joystickAxes[0] = 0.1f;
        Engine.Frame();
        Assert.Equal(0.0f, Control(InputControlType.LeftStickX).Value);
    }

    [Fact]
    public void VirtualMouseKeepsASetPositionUntilTheRealMouseMoves()
    {
        GameObject gameObject = new GameObject("VirtualMouse");
        gameObject.AddComponent<VirtualMouse>();
        Input.mousePosition = new Vector3(10.0f, 10.0f, 0.0f);
        Engine.Frame();
        // A position set in code must survive the next frame while the real mouse stays at
        // (10,10). Moving the mouse to (20,30) hands control back, so y becomes 30.
        VirtualMouse.Position = new Vector2(500.0f, 400.0f);
        Engine.Frame();
        Assert.Equal(500.0f, VirtualMouse.Position.x);

        Input.mousePosition = new Vector3(20.0f, 30.0f, 0.0f);
        Engine.Frame();
        Assert.Equal(30.0f, VirtualMouse.Position.y);
        // Destroy takes the object out of GameObject.All, so its VirtualMouse does not linger into
        // later tests.
        UnityEngine.Object.Destroy(gameObject);
    }

    [Fact]
    public void RumbleStopsAfterItsDuration()
    {
        Engine.Frame();
        // With a duration of 0.2, 6 frames must still fall within the rumble and 16 past it, at
        // the frame time Engine uses.
        RumbleManager.Instance.Rumble(0.5f, 0.7f, 0.2f);
        for (int i = 0; i < 6; ++i)
        {
            Engine.Frame();
        }
        Assert.Equal(0.7f, InputManager.ActiveDevice.rightMotor);
        for (int i = 0; i < 10; ++i)
        {
            Engine.Frame();
        }
        Assert.Equal(0.0f, InputManager.ActiveDevice.rightMotor);
    }

    [Fact]
    public void AndroidButtonsAnswerOnlyOnAndroid()
    {
        // Escape and Menu are held while the platform is WindowsPlayer, so both Android properties
        // stay false. Switching GAME_PLATFORM to Android alone then turns both true without a new
        // frame.
        Input.keysDown.Add(KeyCode.Escape);
        Input.keysDown.Add(KeyCode.Menu);
        Assert.False(AndroidUtil.BackButtonPressed || AndroidUtil.MenuButtonPressed);

        Environment.SetEnvironmentVariable("GAME_PLATFORM", "Android");
        Assert.True(AndroidUtil.BackButtonPressed && AndroidUtil.MenuButtonPressed);
    }
}
