/// <summary>
/// The base of every tile type.
/// </summary>
public abstract class TileBase : ITile
{
	protected TileBase(TileData tileData)
	{
		TileData = tileData;
	}

	public TileData TileData { get; private set; }

	public Displayer Displayer { get; set; }

	public virtual int Priority
	{
		get
		{
			return 0;
		}
	}

	public virtual bool IsClear
	{
		get
		{
			return false;
		}
	}

	public virtual DisplayerType DisplayerType
	{
		get
		{
			// default(DisplayerType) is Plain, the enum's first member, so a tile type that does
			// not override this is drawn plain.
			return default(DisplayerType);
		}
	}

	public abstract DisplayerType[] EffectLayers { get; }

	public abstract void Initialize();

	public abstract void HandleParticleCollision(IParticle particle, bool playSounds);

	/// <summary>
	/// Empty here, so only tile types with state to set or undo around a simulation override this
	/// or EndSimulation.
	/// </summary>
	public virtual void StartSimulation()
	{
	}

	public virtual void EndSimulation()
	{
	}

	public abstract ITile Clone();
}
