/*
 * Keeps a resolution scale, starting at 1.0, and a resolution vector as private state.
 */
using UnityEngine;

public class ResScaler : MonoBehaviour
{
	float currentResScale = 1.0f;
	Vector2 res;
	
	void Awake ()
	{
	}//Awake
}//ResScaler
