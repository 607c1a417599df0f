using System;
using UnityEngine;


/// <summary>
/// The panel beside the board: a button for each piece slot with its count, and the reset button.
/// </summary>
public class SidePanel : MonoBehaviour
{
    public GameScene GameScene;

    /// <summary>
    /// The piece slot buttons' labels.
    /// </summary>
    public UILabel[] PieceSlots;

    /// <summary>
    /// Gets the panel's width on screen, in pixels.
    /// </summary>
    public float PanelWidth
    {
        get { return 320.0f; }
    }

    public void Hide()
    {
        gameObject.SetActiveRecursively(false);
    }

    /// <summary>
    /// Resets the level, unless the tutorial holds the controls.
    /// </summary>
    public void ResetClicked()
    {
        if (!GameScene.TutorialController.ControlLocked)
        {
            GameScene.LevelPlayer.Reset();
        }
    }

    public void SimulatePiecePress(int index)
    {
        GameScene.LevelPlayer.PiecePressed(index);
    }

    public void SimulatePreviousPiecePress()
    {
        PressNextAvailable(-1);
    }

    public void SimulateNextPiecePress()
    {
        PressNextAvailable(1);
    }

    /// <summary>
    /// Shows each slot's piece and count, the selected one marked; slots without a piece are hidden.
    /// </summary>
    public void Refresh()
    {
        LevelPlayer levelPlayer = GameScene.LevelPlayer;
        for (int i = 0; i < PieceSlots.Length; ++i)
        {
            bool used = i < levelPlayer.PieceCounts.Length;
            PieceSlots[i].gameObject.active = used;
            if (used)
            {
                PieceSlots[i].text = string.Format("{0} x{1}{2}", levelPlayer.Level.Pieces[i].Tile.GetType().Name.Replace("Tile", ""),
                                                   levelPlayer.PieceCounts[i], i == levelPlayer.SelectedPiece ? " (selected)" : "");
            }
        }
    }

    private void PieceClicked(GameObject slot)
    {
        SimulatePiecePress(Array.FindIndex(PieceSlots, s => s.gameObject == slot));
    }

    /// <summary>
    /// Presses the nearest slot in the direction that still has pieces.
    /// </summary>
    private void PressNextAvailable(int direction)
    {
        int[] counts = GameScene.LevelPlayer.PieceCounts;
        int start = Math.Max(GameScene.LevelPlayer.SelectedPiece, direction < 0 ? 0 : -1);
        for (int i = 1; i <= counts.Length; ++i)
        {
            int index = ((start + direction * i) % counts.Length + counts.Length) % counts.Length;
            if (counts[index] > 0)
            {
                SimulatePiecePress(index);
                return;
            }
        }
    }
}
