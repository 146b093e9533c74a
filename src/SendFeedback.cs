/*
 * Holds references to a feedback form's category list, reply address and message inputs.
 */
using UnityEngine;

public class SendFeedback : MonoBehaviour {
	public UIPopupList categoryList;
	public UIInput replyToEmail;
	public UIInput messageText;
	
	public void Submit()
	{
		
	}
	
}
