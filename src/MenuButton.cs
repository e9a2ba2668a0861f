/*
 * Drives a menu button from mouse events. Hovering selects it with MenuManager, scales it to
 * HoverScale and plays HoverSound; leaving restores its starting scale; pressing applies
 * ClickScale. Releasing while still hovered runs the button: it sends each listed message, plays
 * ClickSound, starts an attached InputMapper listening and asks MenuManager to open LinkedMenu.
 * When ProxyObj is set, all scaling goes to it instead of this transform.
 */
using UnityEngine;

public class MenuButton : MonoBehaviour {

	public GameObject Manager;
	public AudioClip HoverSound;
	public AudioClip ClickSound;
	public Transform SelectorLoc;
	public string LinkedMenu = "[BLANK]";
	public Vector3 HoverScale = Vector3.one;
	public Vector3 ClickScale = Vector3.one;
	public GameObject ProxyObj = null;
	public bool SendMessageOnExecute = false;
	public string MessageCall = "[FUNCTION NAME]";
	MenuManager manager;
	Vector3 initScale;
	bool Over;

	void Awake ()
	{
		if(Manager)
		{
			manager = Manager.GetComponent<MenuManager>();
		}
		if(!ProxyObj)
		{
			initScale = transform.localScale;
		}
		else
		{
			initScale = ProxyObj.transform.localScale;
		}
	}
	
	void OnEnable()
	{
		// Restoring the starting scale on enable keeps a button hidden mid-hover or mid-click from
		// coming back enlarged.
		if(!ProxyObj)
		{
			transform.localScale = initScale;
		}
		else
		{
			ProxyObj.transform.localScale = initScale;
		}
	}

	void OnMouseUp()
	{
		// Over is set only by Select and cleared by UnSelect, so releasing after dragging off the
		// button does nothing.
		if(Over)
		{
			ExecuteFunction();
		}
	}

	public void ExecuteFunction()
	{
		if(SendMessageOnExecute)
		{
			// MessageCall holds method names separated by semicolons, so "Open;Save" sends two
			// messages to this object's components in that order.
			string[] sendMessageTo = MessageCall.Split(new char[]{';'});
			for(int i = 0; i < sendMessageTo.Length; i++)
			{
				gameObject.SendMessage(sendMessageTo[i]);
			}
		}
		else
		{
			Debug.LogWarning("No MenuManager attached to this button. Button will cease to function.");
		}
		if(ClickSound && audio)
		{
			audio.clip = ClickSound;
			audio.Play();
		}
		if(!ProxyObj)
		{
			transform.localScale = HoverScale;
		}
		else
		{
			ProxyObj.transform.localScale = HoverScale;
		}
		if(gameObject.GetComponent<InputMapper>())
		{
			gameObject.GetComponent<InputMapper>().ExFunction();
		}
		if(manager)
		{
			manager.GoToMenu(LinkedMenu);
		}
	}

	void OnMouseEnter()
	{
		Select();
	}

	public void Select()
	{
		if(manager)
		{
			manager.SetSelected(gameObject);
		}
		if(!ProxyObj)
		{
			transform.localScale = HoverScale;
		}
		else
		{
			ProxyObj.transform.localScale = HoverScale;
		}
		if(HoverSound && audio)
		{
			audio.clip = HoverSound;
			audio.Play();
		}
		Over = true;
	}

	void OnMouseExit()
	{
		UnSelect();
	}

	public void UnSelect()
	{
		if(!ProxyObj)
		{
			transform.localScale = initScale;
		}
		else
		{
			ProxyObj.transform.localScale = initScale;
		}
		Over = false;
	}

	void OnMouseDown()
	{
		Click();
	}

	public void Click()
	{
		if(!ProxyObj)
		{
			transform.localScale = ClickScale;
		}
		else
		{
			ProxyObj.transform.localScale = ClickScale;
		}
	}
}
