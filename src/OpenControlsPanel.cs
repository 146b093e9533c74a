using UnityEngine;

/// <summary>
/// Stores a reference to a GUISkin object and, when clicked, hands it to cInput and opens the controls menu.
/// </summary>
[AddComponentMenu("Minolio/Input/Open Controls Panel")]
public class OpenControlsPanel : MonoBehaviour
{
    public GUISkin configSkin;
    
    /// <summary>
    /// Does nothing when this component is disabled or its object is inactive.
    /// </summary>
    public void OnClick()
    {
        if (enabled && gameObject.activeInHierarchy)
        {
            cInput.cSkin = configSkin;
            cInput.ShowMenu(true);
        }
    }
}
