/*
 * Exits the application when the mouse is released over this object or when Quit is called.
 */
using UnityEngine;

public class QuitBtn : MonoBehaviour
{
	void OnMouseUp()
	{
		Quit();
	}//OnMouseUp
	
	public void Quit()
	{
		Application.Quit();
	}//Quit
}//QuitBtn
