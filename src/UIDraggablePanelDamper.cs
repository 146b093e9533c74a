using UnityEngine;

/// <summary>
/// Extension of the draggable panel.   This scales the draggable content, and dampens momentum when not within the clipping panel.
/// This allows you to have a draggable panel where the contents are larger and you only the show a portion of the content based
/// off of a scale dampener.
/// </summary>

public class UIDraggablePanelDamper : MonoBehaviour
{
	/// <summary>
	/// main draggale panel component reference
	/// </summary>
	UIDraggablePanel draggablePanel;
	
	/// <summary>
	/// Amount to dampen the scale of the contents by.
	/// </summary>
	public float scrollDampeningFactor = 0.5f;
	
	/// <summary>
	/// Amount to dampen the momentum of the the content if it's beyond the clipping area.
	/// </summary>
	public float momentumDampingFactor = 0.5f;
	
	/// <summary>
	/// keep track if we've dampened moumentum or not.
	/// </summary>
	private bool momentumSet;
	
	/// <summary>
	/// Scale of the draggable panel when this component started.
	/// </summary>
	private Vector3 originalScale;

    private UIPanel mPanel;

    /// <summary>
    /// Both UIDraggablePanel and UIPanel must be on this object; either missing throws in Update.
    /// </summary>
    void Start()
	{
		draggablePanel = GetComponent<UIDraggablePanel>();
        mPanel = GetComponent<UIPanel>();
		// Kept so the damped scale is always derived from the starting value and never compounds
		// frame after frame.
		originalScale = draggablePanel.scale;
	}
	
	void Update ()
	{   
        Vector3 offset = mPanel.CalculateConstrainOffset(draggablePanel.bounds.min, draggablePanel.bounds.max);
        
	    // Any constrain offset above 0.001 counts as out of bounds, ignoring rounding noise.
	    bool outsideBounds = offset.magnitude > .001f; 
       
        // With the default factor 0.5, a scale of (1,1,0) becomes (0.5,0.5,0) while out of bounds.
        draggablePanel.scale = outsideBounds ? originalScale*scrollDampeningFactor  : originalScale;

		//Not moving, stop applying dampening
		if( draggablePanel.currentMomentum == Vector3.zero )
		    momentumSet = false;

		//If moving outside the bounds and haven't damped yet, then damp.
		else if (outsideBounds && !momentumSet)
		{
			// Momentum is cut once per movement, for example from 10 to 5 with the default factor;
			// it is cut again only after the panel has fully stopped.
			draggablePanel.currentMomentum *= momentumDampingFactor;
			momentumSet = true;
		}	
	}
}
