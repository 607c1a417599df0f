using Holoville.HOTween;
using UnityEngine;

/// <summary>
/// A component that temporarily allows gamepad inputs to be sent through the same interface as mouse inputs.
/// </summary>
public class VirtualMouse : MonoBehaviour
{
	/// <summary>
	/// The state is static, so it is shared by all instances and still holds even when no
	/// VirtualMouse component exists.
	/// </summary>
	private static Vector2 _position;
	private static Vector2 _lastRealMousePosition;
	private static bool _useCustomPosition;

	public static Vector2 Position
	{
		get
		{
			if (_useCustomPosition)
				return _position;
			else
				return Input.mousePosition;
		}
		set
		{
			// Setting the position switches reads to the custom value until the real mouse moves.
			_position = value;
			_useCustomPosition = true;
		}
	}

	public static bool GetButtonDown(int button)
	{
		// The gamepad accept button stands in for button 0 (left click) only.
		return Input.GetMouseButtonDown(button) || (button == 0 && ControllerManager.GetAcceptButtonPressed());
	}
	
	public static bool GetButtonUp(int button)
	{
		return Input.GetMouseButtonUp(button) || (button == 0 && ControllerManager.GetAcceptButtonReleased());
	}
	
	public static bool GetButton(int button)
	{
		return Input.GetMouseButton(button) || (button == 0 && ControllerManager.GetAcceptButtonHeld());
	}

	private void Update()
	{
		UpdatePosition();
	}
	
	private void FixedUpdate()
	{
		// Running in FixedUpdate as well means the check still happens when Update is not called,
		// such as with a time scale of 0 where FixedUpdate stops too.
		UpdatePosition();
	}
	
	/// <summary>
	/// See if the real controller has taken over control of the mouse (moved), and should cause the custom position to be deactivated.
	/// </summary>
	private void UpdatePosition()
	{
		Vector3 realMousePosition = Input.mousePosition;
		if (_useCustomPosition)
		{
			// Mouse move = stop using custom position
			if (realMousePosition.x != _lastRealMousePosition.x || realMousePosition.y != _lastRealMousePosition.y)
				_useCustomPosition = false;
		}

		// The last position is updated every call, so only a movement after the custom position
		// was set counts.
		_lastRealMousePosition = realMousePosition;
	}
}
