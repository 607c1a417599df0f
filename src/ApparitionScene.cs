using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Random = UnityEngine.Random;


// ReSharper disable once CheckNamespace
/// <summary>
/// Represents the studio logo splash scene.
/// </summary>
public class ApparitionScene : MonoBehaviour
{
    /// <summary>
    /// The amount of time to display the logo.
    /// </summary>
    private const float APPARITION_DISPLAY_TIME = 1.5f;

    /// <summary>
    /// The panel displayed on top of the logo.
    /// </summary>
    public UIPanel ApparitionLogoPanel;
    
    /// <summary>
    /// The loading panel.
    /// </summary>
    public UIPanel LoadingPanel;

    /// <summary>
    /// The main game camera.
    /// </summary>
    public Camera MainCamera;

    /// <summary>
    /// The noise square effect.
    /// </summary>
    public NoiseSquareEffect NoiseSquareEffect;

    private IEnumerator Start()
    {
        float startTime = Time.realtimeSinceStartup;

        // Display logo prior to loading.
        ApparitionLogoPanel.enabled = true;
        LoadingPanel.enabled = false;
        MainCamera.clearFlags = CameraClearFlags.SolidColor;
        MainCamera.backgroundColor = Color.white;
        // Loading starts in parallel with the logo. If loading finishes first, the next level can
        // load before the loading panel is ever shown.
        StartCoroutine(Load());
        // Waits out the rest of the 1.5 s minimum. For example, if 0.2 s has already passed, it
        // waits 1.3 s, and never less than 0.
        yield return new WaitForSeconds(Mathf.Max(APPARITION_DISPLAY_TIME - (Time.realtimeSinceStartup - startTime), 0.0f));

        // Show loading panel with initial noise square effect.
        ApparitionLogoPanel.enabled = false;
        LoadingPanel.enabled = true;
        // Depth-only clearing lets the noise effect draw over what is already on screen.
        MainCamera.clearFlags = CameraClearFlags.Depth;
        RandomizeEffect();
    }

    private IEnumerator Load()
    {
        while (!ResourceManager.Ready)
        {
            yield return null;
        }

        yield return Application.LoadLevelAsync("MainMenu");
    }

    private void Update()
    {
        if (VirtualMouse.GetButtonDown(0))
        {
            RandomizeEffect();
        }
    }

    private void RandomizeEffect()
    {
        Color bgColor = Color.black;
        Color effectBgColor = UnityUtil.ApplyColorAlpha(Color.black, 0.5f);
        // Four hues spaced a quarter turn apart, wrapped back into [0, 1]. A start of 0.9 gives
        // 0.9, 0.15, 0.4 and 0.65.
        HSBColor c = new HSBColor(Random.Range(0.0f, 1.0f), 1.0f, 1.0f);
        Color[] colors = new Color[4];
        for (int i = 0; i < 4; ++i)
        {
            colors[i] = c.ToColor();
            c.h += 0.25f;
            if (c.h > 1.0f)
            {
                --c.h;
            }
        }
        NoiseSquareEffect.Initialize(bgColor, effectBgColor, colors[0], colors[1], colors[2], colors[3]);
    }
}
