/*
 * Groups a menu's button objects so the whole menu can be shown or hidden at once. When MenuName
 * is left empty, the menu takes its GameObject's name.
 */
using UnityEngine;

public class MenuBase : MonoBehaviour {

	public GameObject[] Buttons;
	MenuButton[] buttons;
	public string MenuName = string.Empty;

	void Start () 
	{
		buttons = new MenuButton[Buttons.Length];
		for(int i = 0; i < Buttons.Length; i++)
		{
			buttons[i] = Buttons[i].GetComponent<MenuButton>();
		}
		if(MenuName == string.Empty)
		{
			MenuName = gameObject.name;
		}
	}

	public void Hide()
	{
		foreach(GameObject button in Buttons)
		{
			DisableHeiarchy(button);
		}
		DisableHeiarchy(gameObject);
	}

	public void Show()
	{
		foreach(GameObject button in Buttons)
		{
			EnableHeiarchy(button);
		}
		EnableHeiarchy(gameObject);
	}

	private void DisableHeiarchy(GameObject obj)
	{
		// Children are handled before their parent and each object's own active flag is set, so
		// every descendant's state matches after Show or Hide.
		for(int i = 0; i < obj.transform.childCount; i++)
		{
			DisableHeiarchy(obj.transform.GetChild(i).gameObject);
		}
		obj.gameObject.SetActive(false);
	}

	private void EnableHeiarchy(GameObject obj)
	{
		for(int i = 0; i < obj.transform.childCount; i++)
		{
			EnableHeiarchy(obj.transform.GetChild(i).gameObject);
		}
		obj.gameObject.SetActive(true);
	}
}
