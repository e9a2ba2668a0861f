using UnityEngine;

/// <summary>
/// Shows a true or false value by showing or hiding its Check mark.
/// </summary>
public class CheckBox : MonoBehaviour
{
	public GameObject Check;
	bool value;
	
	public void SetValue (bool newValue)
	{
		value = newValue;
		Check.renderer.enabled = value;
	}//SetValue
}//CheckBox
