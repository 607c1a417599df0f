using InControl;


// ReSharper disable once CheckNamespace
[AutoDiscover]
public class SfcUsbProfile : UnityInputDeviceProfile
{
    /// <summary>
    /// AutoDiscover lets InControl find and register this profile without manual setup. The profile
    /// is matched only on Windows and only when the reported joystick name equals an entry in
    /// JoystickNames.
    /// </summary>
    public SfcUsbProfile()
    {
        Name = "Super Nintendo USB Adapter";
        Meta = "Super Nintendo USB Adapter on Windows";

        SupportedPlatforms = new[]
        {
            "Windows"
        };

        JoystickNames = new[]
        {
            "SFC/USB Pad"
        };

        Sensitivity = 1.0f;
        // Analog readings below 0.2 are treated as zero, so a resting pad does not drift.
        LowerDeadZone = 0.2f;

        // Each Handle is the name shown for the control. Target is the InControl control that the
        // raw Source button drives.
        ButtonMappings = new[]
        {
            // SFC Pad Button 0 -> Xbox Pad B
            new InputControlMapping
            {
                Handle = "B",
                Target = InputControlType.Action1,
                Source = Button0
            },
            
            // SFC Pad Button 1 -> Xbox Pad A
            new InputControlMapping
            {
                Handle = "A",
                Target = InputControlType.Action2,
                Source = Button1
            },
            
            // SFC Pad Button 2 -> Xbox Pad Y
            new InputControlMapping
            {
                Handle = "Y",
                Target = InputControlType.Action3,
                Source = Button2
            },
            
            // SFC Pad Button 3 -> Xbox Pad X
            new InputControlMapping
            {
                Handle = "X",
                Target = InputControlType.Action4,
                Source = Button3
            },
            
            // SFC Pad Button 4 -> Xbox Pad Left Bumper
            new InputControlMapping
            {
                Handle = "L",
                Target = InputControlType.LeftBumper,
                Source = Button4
            },
            
            // SFC Pad Button 5 -> Xbox Pad Right Bumper
            new InputControlMapping
            {
                Handle = "R",
                Target = InputControlType.RightBumper,
                Source = Button5
            },
            
            // SFC Pad Button 6 -> Xbox Pad Select
            new InputControlMapping
            {
                Handle = "Select",
                Target = InputControlType.Select,
                Source = Button6
            },
            
            // SFC Pad Button 7 -> Xbox Pad Start
            new InputControlMapping
            {
                Handle = "Start",
                Target = InputControlType.Start,
                Source = Button7
            }
        };

        // The pad's directions arrive on Analog0 and Analog1 rather than as buttons.
        AnalogMappings = new[]
        {
            // SFC Pad X -> Xbox Pad X
            new InputControlMapping
            {
                Handle = "Left/Right",
                Target = InputControlType.LeftStickX,
                Source = Analog0
            },
            
            // SFC Pad Y -> Xbox Pad -Y
            new InputControlMapping
            {
                Handle = "Up/Down",
                Target = InputControlType.LeftStickY,
                Source = Analog1,
                Invert = true,
            }
        };
    }
}
