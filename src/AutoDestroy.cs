using UnityEngine;

/// <summary>
/// Destroys its object once it has been enabled for LifeTime seconds.
/// </summary>
public class AutoDestroy : MonoBehaviour
{
	public float LifeTime = 1.0f;
	float timer;
	
	void Update ()
	{
		timer += Time.deltaTime;
		if(timer >= LifeTime)
		{
			Destroy(gameObject);
		}
	}//Update
}//AutoDestroy
