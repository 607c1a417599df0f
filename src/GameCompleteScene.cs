using System.Collections;
using System.Collections.Generic;
using Holoville.HOTween;
using Holoville.HOTween.Core;
using UnityEngine;


// ReSharper disable once CheckNamespace
/// <summary>
/// Represents the game complete scene.
/// </summary>
public class GameCompleteScene : MonoBehaviour
{
    private const string AUDIO_MANAGER_NAME = "GameComplete";

    /// <summary>
    /// The game's music.
    /// </summary>
    private IMusic _music;

    /// <summary>
    /// The message labels.
    /// </summary>
    public UILabel[] Labels;

    /// <summary>
    /// The copyright label.
    /// </summary>
    public UIWidget[] CopyrightWidgets;

    /// <summary>
    /// The thanks label.
    /// </summary>
    public UILabel ThanksLabel;
    
    /// <summary>
    /// The levels completed label.
    /// </summary>
    public UILabel LevelsCompletedLabel;

    /// <summary>
    /// The label shown when every level has been completed.
    /// </summary>
    public UILabel WayToGoLabel;

    /// <summary>
    /// The supernova widget.
    /// </summary>
    public UIWidget SupernovaSprite;

    /// <summary>
    /// The noise square effect.
    /// </summary>
    public NoiseSquareEffect NoiseSquareEffect;

    private void Awake()
    {
        // WaitForSeconds and the tweens here run on scaled time, so a time scale left at zero by
        // an earlier scene would stall the whole sequence.
        Time.timeScale = 1.0f;
    }

    private IEnumerator Start()
    {
        // Must finish first, because it rebuilds Labels and hides the widgets that ShowMessages
        // fades in.
        yield return StartCoroutine(Load());

        // Fade from the transition and start playing music.
        ScreenFade screenFade = ScreenFade.Instance;
        screenFade.FadeFrom(Color.white, 1.0f);
        MusicPlayer.Instance.Play(_music);
        yield return new WaitForSeconds(0.5f);

        yield return StartCoroutine(ShowMessages());

        yield return StartCoroutine(End());
        Application.LoadLevel("MainMenu");
    }

    private IEnumerator Load()
    {
        while (!ResourceManager.Ready)
        {
            yield return null;
        }

        yield return StartCoroutine(ResourceManager.Instance.StartScene());
        
        // Load the game's music.
        AudioManager audioManager = AudioManager.Get(AUDIO_MANAGER_NAME);
        _music = new EightBitL3Music();
        _music.Load(audioManager);
        audioManager.LoadAndUnload();

        LevelSelectData levelSelectData = LevelSelectScene.LevelSelectData
                                          ?? LevelSelectData.MainLevelSelect;

        int levelsCompleted = GetLevelsCompleted(levelSelectData);
        int levelCount = levelSelectData.LevelCount;
        // The perfect ending needs every level in the selected set done, e.g. 30 of 30; 29 of 30
        // takes the else branch.
        bool perfectEnding = levelsCompleted >= levelCount;
        if (perfectEnding)
        {
            // The new array is one longer, and WayToGoLabel is placed at index 2. With 5 labels
            // the result has 6, and old entries 2 to 4 move to 3 to 5. Labels must hold at least
            // two entries.
            UILabel[] newLabels = new UILabel[Labels.Length + 1];
            newLabels[0] = Labels[0];
            newLabels[1] = Labels[1];
            newLabels[2] = WayToGoLabel;
            System.Array.Copy(Labels, 2, newLabels, 3, Labels.Length - 2);
            Labels = newLabels;
        }
        else
        {
            // The plain ending hides the extra label, greys the frame, whitens the noise corners
            // and enlarges the supernova.
            WayToGoLabel.gameObject.active = false;
            NoiseSquareEffect.FrameSprite.color = ColorUtil.FromRGB256(175.0f, 175.0f, 175.0f);
            NoiseSquareEffect.NoiseSprite.topLeftColor = Color.white;
            NoiseSquareEffect.NoiseSprite.topRightColor = Color.white;
            NoiseSquareEffect.NoiseSprite.bottomLeftColor = Color.white;
            NoiseSquareEffect.NoiseSprite.bottomRightColor = Color.white;
            SupernovaSprite.transform.localScale = new Vector3(720.0f, 720.0f, 1.0f);
        }

        // Loops(-1) with Restart and linear easing turns the supernova once every 60 seconds
        // without end.
        HOTween.To(
            SupernovaSprite.transform,
            60.0f,
            new TweenParms()
                .Prop("localEulerAngles", new Vector3(0.0f, 0.0f, -360.0f))
                .Loops(-1, LoopType.Restart)
                .Ease(EaseType.Linear)
        );

        // Alpha is zeroed here so ShowMessages can fade each widget in to the same color at alpha
        // 1.
        for (int i = 0; i < Labels.Length; ++i)
        {
            Labels[i].color = UnityUtil.ApplyColorAlpha(Labels[i].color, 0.0f);
        }

        for (int i = 0; i < CopyrightWidgets.Length; ++i)
        {
            CopyrightWidgets[i].color = UnityUtil.ApplyColorAlpha(CopyrightWidgets[i].color, 0.0f);
        }
        ThanksLabel.color = UnityUtil.ApplyColorAlpha(ThanksLabel.color, 0.0f);
        // The label's existing text is the format, so its {0} and {1} take completed and total,
        // e.g. 12 and 30.
        LevelsCompletedLabel.text = string.Format(LevelsCompletedLabel.text, levelsCompleted, levelCount);
    }

    private IEnumerator ShowMessages()
    {
        for (int i = 0; i < Labels.Length; ++i)
        {
            // Two Yoyo loops fade the label in over 2 seconds and back out over 2, so each label
            // takes about 5 seconds with the pause below.
            Tweener tweener = HOTween.To(Labels[i],
                                         2.0f,
                                         new TweenParms()
                                             .Prop("color", UnityUtil.ApplyColorAlpha(Labels[i].color, 1.0f))
                                             .Ease(EaseType.EaseOutQuad)
                                             .Loops(2, LoopType.Yoyo));
            yield return StartCoroutine(tweener.WaitForCompletion());

            yield return new WaitForSeconds(1.0f);
        }

        Tweener copyrightTweener = null;
        for (int i = 0; i < CopyrightWidgets.Length; ++i)
        {
            copyrightTweener = HOTween.To(CopyrightWidgets[i],
                                          2.5f,
                                          new TweenParms()
                                              .Prop("color", UnityUtil.ApplyColorAlpha(CopyrightWidgets[i].color, 1.0f))
                                              .Ease(EaseType.EaseOutQuart)
                                              .Loops(2, LoopType.Yoyo));
        }
        yield return StartCoroutine(copyrightTweener.WaitForCompletion());

        yield return new WaitForSeconds(1.0f);

        // Without loops the thanks label stays visible, and the 4-second wait holds it on screen
        // before End.
        HOTween.To(ThanksLabel,
                   2.0f,
                   new TweenParms()
                       .Prop("color", UnityUtil.ApplyColorAlpha(ThanksLabel.color, 1.0f))
                       .Ease(EaseType.EaseOutQuad));

        yield return new WaitForSeconds(4.0f);
    }

    private IEnumerator End()
    {
        // Fade to black.
        ScreenFade screenFade = ScreenFade.Instance;
        // Screen and music both fade over 3 seconds so they finish together.
        screenFade.FadeTo(Color.black, 3.0f);

        // Fade out the music.
        AudioPlayer.Instance.FadeOut(3.0f);

        // Wait for fade transition to complete.
        yield return StartCoroutine(screenFade.WaitForFade());
    }

    private int GetLevelsCompleted(LevelSelectData levelSelectData)
    {
        int levelsCompleted = 0;
        var levelsCompletedDataList = GameState.Instance.LevelsCompleted;
        // A level counts once for each graph node whose level id is in the saved completed list.
        foreach (var tierLevelNodes in levelSelectData.LevelGraphNodesByTier)
        {
            foreach (var node in tierLevelNodes)
            {
                if (levelsCompletedDataList.Contains(node.LevelDefinition.Id))
                {
                    levelsCompleted++;
                }
            }
        }

        return levelsCompleted;
    }
}
