using UnityEngine;

/// <summary>
/// A tile type that will open and close (changing its collision) when a SwitchTile of the same color is hit, depending on its settings.
/// </summary>
public class SwitchGateTile : TileBase
{
	private bool _isSimulating;

	private bool _isOpen;
	/// <summary>
	/// How many times this gate tile has been activated, used to determine whether an AllPressed gate should open/close.
	/// </summary>
	private int _activateCounter;

	private bool _savedIsOpen;
	private int _savedActivateCounter;
	
	public SwitchGateTile(TileData tileData) : base(tileData)
	{
		// StartsOpen is the only gate type that begins open; every other value starts closed.
		_isOpen = (TileData.GateType == TileGateType.StartsOpen);
	}

	/// <summary>
	/// This is never set here, so it stays at 0 unless the caller assigns it, and then the first
	/// activation already meets the threshold.
	/// </summary>
	public int RequiredActivations { get; set; }
	
	/// <summary>
	/// (For AllPressed gates) Reset this gate's activation counter to 0. Used when a new piece is teleported onto a switch.
	/// </summary>
	public void ResetActivations()
	{
		_activateCounter = 0;
	}
	
	private static readonly DisplayerType[] EFFECT_LAYERS = new DisplayerType[]
	{
		DisplayerType.Coloured,
		DisplayerType.Transparent
	};

	public override void Initialize()
	{
		Displayer.PlayEffectAnimation(0, _isOpen ? "staticopen" : "default");
	}

	public override void HandleParticleCollision(IParticle particle, bool playSounds)
	{
		// closed, collide
		if (!_isOpen)
		{
			particle.Fizzle();
			
			if (!_isSimulating)
				Displayer.PlayEffectAnimation(1, new string[]{"hit", null});

			if (playSounds)
				Displayer.PlayCollisionSound(particle);
		}
		// open, uncollider
		else
			particle.StartMove(particle.Direction);
	}

	/// <summary>
	/// Called when this gate is activated by a switch (regardless of whether this gate opens or closes).
	/// </summary>
	public void Activate(SwitchTile switchTile)
	{
		// For AllPressed gates the gate's own switch type decides what happens and the switch
		// passed in is ignored. Otherwise the switch's type decides.
		if (TileData.SwitchType == TileSwitchType.AllPressed)
		{
			_activateCounter++;
			
			// Once the threshold is met, further activations do nothing, because the state checks
			// only ever move the gate away from its starting state.
			if (_activateCounter >= RequiredActivations)
			{
				if (TileData.GateType == TileGateType.StartsOpen && _isOpen)	
					Close();
				else if (TileData.GateType == TileGateType.StartsClosed && !_isOpen)
					Open();
			}
		}
		else
		{
			switch (switchTile.TileData.SwitchType)
			{
				case TileSwitchType.Regular:
					if (TileData.GateType == TileGateType.StartsOpen && _isOpen)
						Close();
					else if (TileData.GateType == TileGateType.StartsClosed && !_isOpen)
						Open();
				break;

				// ReverseRegular is the mirror of Regular: it puts the gate back into its starting
				// state.
				case TileSwitchType.ReverseRegular:
					if (TileData.GateType == TileGateType.StartsClosed && _isOpen)
						Close();
					else if (TileData.GateType == TileGateType.StartsOpen && !_isOpen)
						Open();
					break;

				// Toggles ignores the gate type and flips the current state every time.
				case TileSwitchType.Toggles:
					if (_isOpen)
						Close();
					else
						Open();
				break;
			}
		}
	}

	/// <summary>
	/// Opens this gate (setting it to non-collidable).
	/// </summary>
	private void Open()
	{
		_isOpen = true;

		if (!_isSimulating)
		{
			Displayer.PlayEffectAnimation(0, new string[]{"open", "staticopen"});
			// Clearing layer 1 stops any "hit" highlight that is still playing on the gate that
			// just opened.
			Displayer.PlayEffectAnimation(1, (string)null);
		}
	}

	/// <summary>
	/// Closes this gate (setting it to collidable).
	/// </summary>
	private void Close()
	{
		_isOpen = false;

		if (!_isSimulating)
			Displayer.PlayEffectAnimation(0, new string[]{"close", "default"});
	}
	
	public override void StartSimulation()
	{
		if (!_isSimulating)
		{
			_isSimulating = true;	
			
			_savedIsOpen = _isOpen;
			// The counter is saved along with the open state, so AllPressed progress made during a
			// simulation is undone afterwards.
			_savedActivateCounter = _activateCounter;
		}
	}
	
	public override void EndSimulation()
	{
		if (_isSimulating)
		{
			_isSimulating = false;

			_isOpen = _savedIsOpen;
			_activateCounter = _savedActivateCounter;
		}
	}
	
	public override bool IsClear
	{
		get
		{
			return false;
		}
	}
	
	public override DisplayerType[] EffectLayers
	{
		get
		{
			return EFFECT_LAYERS;
		}
	}

	public override ITile Clone()
	{
		return new SwitchGateTile(TileData);
	}
}
