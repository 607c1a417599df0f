// Stand-in for the NGUI user interface plug-in: widgets keep their colour and text, nothing is drawn.
using UnityEngine;

public class UIPanel : MonoBehaviour
{
}

public class UIWidget : MonoBehaviour
{
    public Color color = Color.white;
}

public class UILabel : UIWidget
{
    public string text;
}

public class UIRoot : MonoBehaviour
{
    public int manualHeight = 720;
}

/// <summary>
/// Sends a click on its object to a method of the target object, with its object as the value.
/// </summary>
public class UIButtonMessage : MonoBehaviour
{
    public GameObject target;
    public string functionName;

    private void OnClick()
    {
        target.SendMessage(functionName, gameObject);
    }
}
