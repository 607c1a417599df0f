using UnityEngine;


/// <summary>
/// Provides Unity utility methods.
/// </summary>
public static class UnityUtil
{
    /// <summary>
    /// Gets the colour with another alpha.
    /// </summary>
    public static Color ApplyColorAlpha(Color color, float alpha)
    {
        return new Color(color.r, color.g, color.b, alpha);
    }

    /// <summary>
    /// Gets a manager component, creating it on an object of its own that outlives scene loads.
    /// </summary>
    /// <param name="instance">The field that holds the manager.</param>
    public static T GetManager<T>(ref T instance) where T : MonoBehaviour, new()
    {
        if (instance == null)
        {
            GameObject gameObject = new GameObject(typeof(T).Name);
            Object.DontDestroyOnLoad(gameObject);
            instance = gameObject.AddComponent<T>();
        }
        return instance;
    }
}
