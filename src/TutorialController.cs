using System.Collections;
using Holoville.HOTween;
using UnityEngine;

public class TutorialController : MonoBehaviour
{
	/// <summary>
	/// This field is just here so that it can be conveniently linked up in the prefab instead of finding with Component.FindObjectOfType.
	/// </summary>
	public GameScene GameScene;

	public GameObject ArrowContainer;
	public UIWidget ArrowSprite;
	public Camera TutorialCamera;
	public UIRoot TutorialRoot;
	public UIPanel TutorialPanel;
	
	public GameObject Step0;
	public GameObject Step1;
	public GameObject Step2;
	public GameObject Step3;
	public GameObject Step4;
	public GameObject Step5;
	public GameObject Step6;
	public GameObject AltStep4;
	public GameObject AltStep5;

	/// <summary>
	/// The current tile position that the tutorial arrow is pointing towards. Will be null if the arrow is hidden behind the side panel.
	/// </summary>
	private Vector2? _arrowTilePosition = null;

	private bool _proceed;
	private bool _controlLocked = true;
	/// <summary>
	/// True if the current step of the tutorial requires unpausing until the next step is triggered.
	/// </summary>
	public bool ControlLocked
	{
		get
		{
			return _controlLocked;
		}
	}

	/// <summary>
	/// This flag will be true when the tutorial wants the program to select the first tile.
	/// </summary>
	public bool SelectFirstTile { get; private set; }
	/// <summary>
	/// This flag will be true when the tutorial wants the program to drag the first available piece.
	/// </summary>
	public bool PlaceFirstPiece { get; private set; }
	
	/// <summary>
	/// Initializes the tutorial and starts displaying it if this is the first time the player has played this level.
	/// </summary>
	public void Initialize(Level level)
	{
		// The tutorial runs only on level "c01" and only until it has been shown once. In any
		// other case it is torn down at once.
		if (level.LevelDefinition.Id != "c01" || GameState.Instance.TutorialDisplayed)
			Deactivate ();
	}

	/// <summary>
	/// Moves the arrow to point to a tile position.
	/// </summary>
	private IEnumerator MoveArrowToTile(IntVector2 position)
	{
		// Tiles are 64 units apart, and the y axis is negated, so tile (2, 12) lies 128 right and
		// 768 down from TileAreaOffset.
		_arrowTilePosition = GameScene.LevelPlayer.TileAreaOffset + new Vector2(position.x*LevelPlayer.TILE_SIZE, -position.y*LevelPlayer.TILE_SIZE);

		// Waiting one frame lets LateUpdate place the arrow before it is shown, so it does not
		// flash at its old position.
		yield return null;

		ArrowContainer.SetActiveRecursively(true);
	}

	/// <summary>
	/// Moves the arrow to point to a screen position (not a tile position).
	/// </summary>
	private IEnumerator MoveArrowToScreenPosition(Vector2 position)
	{
		// Needed for manual camera controls.
		float virtualScreenHeight = TutorialRoot.manualHeight;
		// This converts real pixels to NGUI virtual units at a fixed height. For example,
		// 1920x1080 with manualHeight 720 gives a virtual width of 1280.
		float virtualScreenWidth = (float)Screen.width/Screen.height*virtualScreenHeight;

		Vector2 arrowPosition = new Vector2(position.x/Screen.width*virtualScreenWidth, (position.y)/Screen.height*virtualScreenHeight);

		ArrowContainer.transform.localPosition = arrowPosition;
		ArrowContainer.transform.localEulerAngles = new Vector3(0, 0, 0);

		yield return null;

		ArrowContainer.SetActiveRecursively(true);
	}

	/// <summary>
	/// Hides the arrow.
	/// </summary>
	private IEnumerator HideArrow()
	{
		_arrowTilePosition = null;

		// The arrow is moved far off-screen first, so it is hidden during the frame before it is
		// deactivated.
		ArrowContainer.transform.localPosition = new Vector3(-100000, -100000, 0);

		yield return null;

		ArrowContainer.SetActiveRecursively(false);
	}

	/// <summary>
	/// Activates the tutorial, displaying all of the tutorial messages sequentially with appropriate arrows that point to parts of the game.
	/// </summary>
	public void Activate()
	{
		StartCoroutine(DoActivate());
	}

	/// <summary>
	/// The main routine that handles the logic for the interactive tutorial.
	/// </summary>
	private IEnumerator DoActivate()
	{
		GameScene.IsModalWindowOpen = true;

		// WaitForSeconds is scaled by Time.timeScale, so these waits only work while the time
		// scale is non-zero.
		yield return new WaitForSeconds(2f);

		// Step 0
		Step0.active = true;

		yield return null;

		Step0.SetActiveRecursively(true);

		// Setting the time scale to 0 pauses the game while the message is shown, and pitch 0
		// silences the audio along with it.
		Time.timeScale = 0f;
		AudioPlayer.Instance.Pitch = 0;
		
		_proceed = false;
		// This waits until Proceed, FirstTileSelected or FirstPiecePlaced sets the flag.
		while (!_proceed)
			yield return null;

		// The extra frame keeps the click that proceeded from also being handled by the next step.
		yield return null;
		
		Step0.SetActiveRecursively(false);


		// Step 1
		Step1.active = true;

		yield return null;

		yield return StartCoroutine(MoveArrowToTile(new IntVector2(2, 12)));

		Step1.SetActiveRecursively(true);

		_proceed = false;
		while (!_proceed)
			yield return null;

		yield return null;
		
		yield return StartCoroutine(HideArrow());

		Step1.SetActiveRecursively(false);
		
		// Time is restarted here so the particles move before step 2 appears.
		Time.timeScale = 1f;
		AudioPlayer.Instance.Pitch = 1;

		yield return new WaitForSeconds(1.6f);

		// Step 2
		Step2.active = true;

		yield return null;

		yield return StartCoroutine(MoveArrowToTile(new IntVector2(6, 0)));
	
		Step2.SetActiveRecursively(true);

		Time.timeScale = 0f;
		AudioPlayer.Instance.Pitch = 0;
		_proceed = false;
		while (!_proceed)
			yield return null;

		yield return null;
		
		yield return StartCoroutine(HideArrow());

		Step2.SetActiveRecursively(false);
		Time.timeScale = 1f;
		AudioPlayer.Instance.Pitch = 1;

		yield return new WaitForSeconds(1.6f);

		// Step 3
		Step3.active = true;

		yield return null;

		yield return StartCoroutine(MoveArrowToTile(new IntVector2(7, 7)));

		Step3.SetActiveRecursively(true);

		Time.timeScale = 0f;
		AudioPlayer.Instance.Pitch = 0;
		_proceed = false;
		while (!_proceed)
			yield return null;

		yield return null;
		
		yield return StartCoroutine(HideArrow());

		Step3.SetActiveRecursively(false);
		Time.timeScale = 1f;
		AudioPlayer.Instance.Pitch = 1;


		// Step 4/5: two options, depending on whether or not the player has selected the drag start tile to place tiles or not.
		if (GameState.Instance.AlternateControlScheme)
		{
			yield return new WaitForSeconds(0.8f);

			// Step 4
			Step4.active = true;

			yield return null;

			// @NOTE that this requires knowledge of the layout of tiles; Try to ensure that that doesn't change for the first tutorial level!
			yield return StartCoroutine(MoveArrowToTile(new IntVector2(2, 6)));

			Step4.SetActiveRecursively(true);

			// Steps 4 and 5 leave time running and wait for a game action through these flags
			// rather than for a button press.
			SelectFirstTile = true;
			_proceed = false;
			while (!_proceed)
				yield return null;
			
			yield return null;
			
			yield return StartCoroutine(HideArrow());

			Step4.SetActiveRecursively(false);

			// Step 5
			Step5.active = true;

			yield return null;

			// The y value is 13/16 of the screen height, so at 1080 pixels it is 877.5. The x
			// value is the side panel's edge.
			yield return StartCoroutine(MoveArrowToScreenPosition(new Vector2(GameScene.SidePanel.PanelWidth, Screen.height/16f*13f)));
			
			Step5.SetActiveRecursively(true);

			PlaceFirstPiece = true;
			_proceed = false;
			while (!_proceed)
				yield return null;

			yield return null;

			yield return StartCoroutine(HideArrow());

			Step5.SetActiveRecursively(false);
		}
		else
		{
			yield return new WaitForSeconds(1.6f);

			// Alt. Step 4
			AltStep4.active = true;
			
			yield return null;
			
			yield return StartCoroutine(MoveArrowToScreenPosition(new Vector2(GameScene.SidePanel.PanelWidth, Screen.height/16f*13f)));

			AltStep4.SetActiveRecursively(true);

			Time.timeScale = 0f;
			AudioPlayer.Instance.Pitch = 0;
			_proceed = false;
			while (!_proceed)
				yield return null;
			
			yield return null;
			
			yield return StartCoroutine(HideArrow());

			AltStep4.SetActiveRecursively(false);

			Time.timeScale = 1f;
			AudioPlayer.Instance.Pitch = 1;

			yield return new WaitForSeconds(0.8f);

			// Alt. Step 5
			AltStep5.active = true;

			yield return null;
			
			yield return StartCoroutine(MoveArrowToTile(new IntVector2(2, 6)));

			AltStep5.SetActiveRecursively(true);

			PlaceFirstPiece = true;
			_proceed = false;
			while (!_proceed)
				yield return null;

			yield return null;
			
			yield return StartCoroutine(HideArrow());
			
			AltStep5.SetActiveRecursively(false);
		}


		// Step 6
		Step6.active = true;

		yield return null;

		Step6.SetActiveRecursively(true);

		_proceed = false;
		while (!_proceed)
			yield return null;
		
		yield return null;
		
		Step6.SetActiveRecursively(false);


		// All completed! record completion.
		GameState gameState = GameState.Instance;
		// Completion is saved only after the last step. If play is stopped early, the tutorial
		// shows again next time.
		gameState.TutorialDisplayed = true;
		gameState.Save();

		GameScene.IsModalWindowOpen = false;

		Deactivate();
	}

	/// <summary>
	/// Deactivates the tutorial (after it is complete).
	/// </summary>
	public void Deactivate()
	{
		// The looping arrow tween runs independently of the time scale, so it has to be killed
		// explicitly.
		HOTween.Kill(ArrowSprite.transform);

		StopAllCoroutines();

		Destroy(TutorialPanel.gameObject);
		
		// Control is unlocked here on both paths, whether the tutorial finished or was skipped in
		// Initialize.
		_controlLocked = false;
		enabled = false;
	}

	private void Start()
	{
		// The tween is time-scale independent, so the arrow keeps bouncing while the game is
		// paused at 0.
		HOTween.From(ArrowSprite.transform, 0.5f, new TweenParms().Prop("localPosition", new Vector3(50f, 0f, 0f)).Ease(EaseType.EaseInSine).Loops(-1, LoopType.Yoyo).UpdateType(UpdateType.TimeScaleIndependentUpdate));
	}

	private void LateUpdate()
	{
		if (_arrowTilePosition.HasValue)
		{
			// Needed for manual camera controls.
			float virtualScreenHeight = TutorialRoot.manualHeight;
			float virtualScreenWidth = (float)Screen.width/Screen.height*virtualScreenHeight;

			Vector3 screenPosition = OrthelloManager.Instance.OrthelloCamera.WorldToScreenPoint(_arrowTilePosition.Value);

			Vector2 arrowPosition = new Vector2(screenPosition.x/Screen.width*virtualScreenWidth, screenPosition.y/Screen.height*virtualScreenHeight);

			ArrowContainer.transform.localPosition = arrowPosition;

			// Above 100 pixels from the bottom, the arrow tilts -45 degrees; nearer the bottom it
			// tilts 45 so it stays on screen.
			if (screenPosition.y > 100)
				ArrowContainer.transform.localEulerAngles = new Vector3(0, 0, -45);
			else
				ArrowContainer.transform.localEulerAngles = new Vector3(0, 0, 45);
		}
	}

	public void Proceed()
	{
		_proceed = true;
	}

	/// <summary>
	/// Triggers the "Select the first tile" event, and removes the flag requesting it.
	/// </summary>
	public void FirstTileSelected()
	{
		SelectFirstTile = false;
		_proceed = true;
	}

	/// <summary>
	/// Triggers the "Place the first piece" event, and removes the flag requesting it.
	/// </summary>
	public void FirstPiecePlaced()
	{
		PlaceFirstPiece = false;
		_proceed = true;
	}
}
