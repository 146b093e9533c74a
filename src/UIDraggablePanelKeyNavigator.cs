using UnityEngine;

[RequireComponent(typeof(UIDraggablePanel))]
[AddComponentMenu("NGUI/Extensions/DraggablePanelKeyNavigator")]
public class UIDraggablePanelKeyNavigator : MonoBehaviour
{
	/// <summary>
	/// Main draggable panel component
	/// Main gameobject
	/// </summary>
	private UIDraggablePanel draggablePanel;
	private Transform mTrans;
	private GameObject mGO;
	private GameObject lastFollowed;
	
	/// <summary>
	/// send a message that the panel has stopped moving so we can move on.
	/// </summary>
	public GameObject eventReceiver;
	
	/// <summary>
	/// lets me know if I'm using the mouse or touch
	/// </summary>
	private bool usingMouse;
	
	// Use this for initialization
	void Awake ()
	{
		mGO = gameObject;
		mTrans = transform;
		draggablePanel = GetComponent<UIDraggablePanel>();
	}
	
	//Scroll the panel to the selected button when the selection changes through key navigation
	void Update ()
	{
		// Mouse clicks select objects too, so following is paused while the button is held down.
		if (Input.GetMouseButtonDown(0))
		{
			usingMouse = true;
		}
		else if (Input.GetMouseButtonUp(0))
		{
			// On release the clicked object counts as already followed, so the panel does not
			// scroll to it.
			lastFollowed = UICamera.selectedObject;
			usingMouse = false;
		}
		if (!usingMouse && mGO.active)
		{
			if (UICamera.selectedObject != null && UICamera.selectedObject != lastFollowed)
			{
			    // Only selections inside this panel move it.
			    if (!UICamera.selectedObject.transform.IsChildOf(draggablePanel.transform)) return;
			    // Negating the child's x brings it to the panel's centre, while y is left
			    // unchanged, so this works only for horizontal lists.
			    Vector3 panelPos = new Vector3(-UICamera.selectedObject.transform.localPosition.x, mTrans.localPosition.y, 0);
				// The value 13 sets the spring strength of the scroll.
				SpringPanel.Begin(GetComponent<UIPanel>().gameObject, panelPos, 13f);
				lastFollowed = UICamera.selectedObject;
				if (eventReceiver != null)
				{
					eventReceiver.SendMessage("OnButtonKeyNavigation", SendMessageOptions.DontRequireReceiver);
				}
			}
		}
	}
}
