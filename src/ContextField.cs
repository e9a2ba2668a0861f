using UnityEngine;

/// <summary>
/// A menu item that steps through named choices with Left and Right, wrapping at the ends.
/// </summary>
public class ContextField : MonoBehaviour
{
	public GameObject Manager;
	public Transform SelectorLoc;
	public string[] Contexts;
	public TextMesh Display;
	int currentContext;
	MenuManager manager;
	
	void Awake ()
	{
		if(Manager)
		{
			manager = Manager.GetComponent<MenuManager>();
		}
		SetContext(currentContext);
	}//Awake
	
	public void Select ()
	{
		if(manager)
		{
			manager.SetSelected(gameObject);
		}
	}//Select
	
	public void NextContext ()
	{
		SetContext((currentContext + 1) % Contexts.Length);
	}//NextContext
	
	public void PreviousContext ()
	{
		SetContext((currentContext + Contexts.Length - 1) % Contexts.Length);
	}//PreviousContext
	
	public void SetContext (int newContext)
	{
		currentContext = newContext;
		if(Display)
		{
			Display.text = Contexts[currentContext];
		}
	}//SetContext
}//ContextField
