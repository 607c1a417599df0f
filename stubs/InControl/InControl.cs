// Stand-in for the InControl gamepad plug-in: profiles found by reflection map the engine's joystick input.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace InControl
{
    /// <summary>
    /// Marks a profile that the input manager finds and uses on its own.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class AutoDiscoverAttribute : Attribute
    {
    }

    public enum InputControlType
    {
        None,
        LeftStickX,
        LeftStickY,
        Action1,
        Action2,
        Action3,
        Action4,
        LeftBumper,
        RightBumper,
        Select,
        Start
    }

    /// <summary>
    /// A raw joystick button or analog axis.
    /// </summary>
    public class InputControlSource
    {
        internal int button = -1;
        internal int analog = -1;

        internal float Value
        {
            get { return analog >= 0 ? Input.joystickAxes[analog] : Input.joystickButtons.Contains(button) ? 1.0f : 0.0f; }
        }
    }

    public class InputControlMapping
    {
        public string Handle;
        public InputControlType Target;
        public InputControlSource Source;
        public bool Invert;
    }

    public class UnityInputDeviceProfile
    {
        protected static readonly InputControlSource Button0 = new InputControlSource { button = 0 };
        protected static readonly InputControlSource Button1 = new InputControlSource { button = 1 };
        protected static readonly InputControlSource Button2 = new InputControlSource { button = 2 };
        protected static readonly InputControlSource Button3 = new InputControlSource { button = 3 };
        protected static readonly InputControlSource Button4 = new InputControlSource { button = 4 };
        protected static readonly InputControlSource Button5 = new InputControlSource { button = 5 };
        protected static readonly InputControlSource Button6 = new InputControlSource { button = 6 };
        protected static readonly InputControlSource Button7 = new InputControlSource { button = 7 };
        protected static readonly InputControlSource Analog0 = new InputControlSource { analog = 0 };
        protected static readonly InputControlSource Analog1 = new InputControlSource { analog = 1 };

        public string Name;
        public string Meta;
        public string[] SupportedPlatforms;
        public string[] JoystickNames;
        public float Sensitivity = 1.0f;
        public float LowerDeadZone;
        public InputControlMapping[] ButtonMappings = new InputControlMapping[0];
        public InputControlMapping[] AnalogMappings = new InputControlMapping[0];
    }

    public class InputControl
    {
        public float Value { get; private set; }

        public bool IsPressed
        {
            get { return Value != 0.0f; }
        }

        public bool WasPressed { get; private set; }

        public bool WasReleased { get; private set; }

        internal void Set(float value)
        {
            bool wasPressed = IsPressed;
            Value = value;
            WasPressed = !wasPressed && IsPressed;
            WasReleased = wasPressed && !IsPressed;
        }
    }

    public class InputDevice
    {
        /// <summary>
        /// The device when no known pad is attached: nothing is ever pressed.
        /// </summary>
        public static readonly InputDevice Null = new InputDevice(null);

        private readonly Dictionary<InputControlType, InputControl> _controls = new Dictionary<InputControlType, InputControl>();
        internal readonly UnityInputDeviceProfile profile;
        internal float leftMotor;
        internal float rightMotor;

        internal InputDevice(UnityInputDeviceProfile profile)
        {
            this.profile = profile;
        }

        public InputControl GetControl(InputControlType type)
        {
            InputControl control;
            if (!_controls.TryGetValue(type, out control))
            {
                control = _controls[type] = new InputControl();
            }
            return control;
        }

        public void Vibrate(float leftMotor, float rightMotor)
        {
            this.leftMotor = leftMotor;
            this.rightMotor = rightMotor;
        }

        internal void Update()
        {
            foreach (InputControlMapping mapping in profile.ButtonMappings.Concat(profile.AnalogMappings))
            {
                float value = mapping.Source.Value * (mapping.Invert ? -1.0f : 1.0f);
                GetControl(mapping.Target).Set(Math.Abs(value) < profile.LowerDeadZone ? 0.0f : value * profile.Sensitivity);
            }
        }
    }

    public static class InputManager
    {
        private static UnityInputDeviceProfile[] _profiles;
        private static InputDevice _activeDevice = InputDevice.Null;
        private static int _updatedFrame = -1;

        /// <summary>
        /// The pad of the first joystick whose name and platform fit a profile, read once a frame.
        /// </summary>
        public static InputDevice ActiveDevice
        {
            // Unlike InControl, whose manager polls devices in its own per-frame update step, this
            // stub finds the profiles and polls the pad only when ActiveDevice is read. It does so
            // at most once per Time.frameCount, and later reads in the same frame return the
            // cached device.
            get
            {
                if (_updatedFrame != Time.frameCount)
                {
                    _updatedFrame = Time.frameCount;
                    Update();
                }
                return _activeDevice;
            }
        }

        private static void Update()
        {
            if (_profiles == null)
            {
                _profiles = typeof(InputManager).Assembly.GetTypes()
                    .Where(t => t.IsDefined(typeof(AutoDiscoverAttribute), false))
                    .Select(t => (UnityInputDeviceProfile)Activator.CreateInstance(t)).ToArray();
            }
            string platform = Application.platform.ToString();
            UnityInputDeviceProfile profile = _profiles.FirstOrDefault(
                p => p.SupportedPlatforms.Any(platform.Contains) && p.JoystickNames.Intersect(Input.GetJoystickNames()).Any());
            if (profile == null)
            {
                _activeDevice = InputDevice.Null;
                return;
            }
            if (_activeDevice.profile != profile)
            {
                _activeDevice = new InputDevice(profile);
            }
            _activeDevice.Update();
        }
    }
}
