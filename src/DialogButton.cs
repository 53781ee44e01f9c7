/*
 * Forwards a dialog button press once: Init stores the dialog, target and message name and re-arms
 * the button, and the first touch press sends the message and hides the dialog.
 */
using UnityEngine;
using dalreno;

public class DialogButton : MonoBehaviour  
{
	private Dialog dialog;
	private GameObject targetObject;
	private string sendAction;
	private bool clicked;

	public void Init(Dialog d, GameObject go, string action)
	{
		clicked = false; //reset possible dmultiple click
		dialog = d;   
		targetObject = go;
		sendAction = action;
	}

	
	public void OnMouseDown(dfControl control, dfMouseEventArgs mouseEvent)
	{
		if(!clicked)
		{
			if(Singleton<TouchManager>.Instance.Touch)
			{
				clicked = true;
				if (targetObject)
				{
					targetObject.SendMessage(sendAction,SendMessageOptions.DontRequireReceiver);
				}
				MasterAudio.PlaySound ("click");
				dialog.Hide ();
			}
		}
	}
}
