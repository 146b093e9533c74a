using UnityEngine;


/*
	This class assumes you have a camera linked to this script that is rendering a UI scene
	with a number of box colliders in it. The UI mesh, when tapped or clicked on will send
	the matching message from buttonMessages, which will allow you to perform actions while acting
	on the player's input.
*/

public class RaycastMenu : MonoBehaviour 
{
	public Transform[] activeButtons;
	/// <summary>
	/// Parallel to activeButtons: buttonMessages[i] is sent for activeButtons[i].
	/// </summary>
	public string[] buttonMessages;
	private Material[] activeButtonMaterials;
	
	public Camera myCamera;
	
	public Color normalColor = Color.gray;
	public Color downColor = new Color(0.6f, 0.6f, 0.6f, 1.0f);
	
	private int activeButtonIndex = -1;
	
	void Start()
	{
		activeButtonMaterials = new Material[activeButtons.Length];
		for (int i = 0; i < activeButtonMaterials.Length; i++)
		{
			// renderer.material returns a per-renderer instance, so tinting one button leaves
			// others that share the material unchanged.
			activeButtonMaterials[i] = activeButtons[i].renderer.material;
			activeButtonMaterials[i].color = normalColor;
		}
	}

	void Update()
	{
		// A press selects the hit button. The release fires its message only if the ray still hits
		// that same button.
		if (Input.GetMouseButtonDown(0))
		{
			Ray ray = myCamera.ScreenPointToRay(Input.mousePosition);
			RaycastHit theHit;
			
			if (Physics.Raycast(ray, out theHit))
			{
				// Test to see if the hit is in the list of things we care about
				for (int i = 0; i < activeButtons.Length; i++)
				{
					if (activeButtons[i] == theHit.transform)
					{
						activeButtonIndex = i; 
						
						activeButtonMaterials[i].color = downColor;
					}
				}
			}
		}
		else if (activeButtonIndex != -1 && Input.GetMouseButtonUp(0))
		{
			Ray ray = myCamera.ScreenPointToRay(Input.mousePosition);
			RaycastHit theHit;
			
			if (Physics.Raycast(ray, out theHit))
			{
				for (int i = 0; i < activeButtons.Length; i++)
				{
					if (activeButtons[i] == theHit.transform && activeButtonIndex == i)
					{
						Debug.Log("OnMouseUpWithin " + i);
						// Goes to components on this GameObject. Having no receiver is not an
						// error.
						SendMessage(buttonMessages[i], SendMessageOptions.DontRequireReceiver);
					}	
				}
			}
			
			// The colour resets and the selection clears on every release, whether or not anything
			// was hit.
			activeButtonMaterials[activeButtonIndex].color = normalColor;
			activeButtonIndex = -1; 
		}
	}

}
