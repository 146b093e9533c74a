using UnityEngine;

[AddComponentMenu("NGUI/Interaction/Hover Controlled Object")]
public class UIHoverControlledObject : MonoBehaviour {

	/// <summary>
	/// The target object to activate when this object is selected.
	/// </summary>
	public GameObject target;

	/// <summary>
	/// Hack to contol whether the object checks the current target on update.
	/// </summary>
	public bool checkOnUpdate;
	
	private GameObject mGO;
	
	void Start () {
		// The target starts shown only if this object is already the selected one.
		NGUITools.SetActive(target, UICamera.selectedObject == gameObject);
		mGO = gameObject;
	}
	
	void OnEnable () {
		// OnEnable runs before Start, so the target is hidden first and Start can re-show it.
		if (target != null) {
			NGUITools.SetActive(target, false);
		}
	}
	
	/// <summary>
	/// Losing hover hides the target even while this object stays selected.
	/// </summary>
	void OnHover (bool to) { if (target != null) NGUITools.SetActive(target, to); }
	void OnSelect (bool to) { if (target != null) NGUITools.SetActive(target, to); }
	
	void Update () {
		if (target != null && checkOnUpdate) {
			// When checkOnUpdate is set, the current hover and selection state are polled every
			// frame instead of relying only on the messages.
			if (target != null && (UICamera.hoveredObject == mGO || UICamera.selectedObject == mGO)) {
				NGUITools.SetActive(target, true);
			} else if (target != null && (UICamera.hoveredObject != mGO && UICamera.selectedObject != mGO)) {
				NGUITools.SetActive(target, false);
			}
		}
	}
}
