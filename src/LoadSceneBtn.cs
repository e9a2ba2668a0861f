/*
 * On click, resets time scale to normal, then loads a scene by name when UseName is set and by
 * build index otherwise.
 */
using UnityEngine;

public class LoadSceneBtn : MonoBehaviour {
	public int LevelToLoad = 0;
	public string SceneName = "SCENE_NAME";
	public bool UseName = false;

	void OnMouseUp()
	{
		LoadScene();
	}

	public void LoadScene()
	{
		Time.timeScale = 1.0f;
		if(UseName)
		{
			Application.LoadLevel(SceneName);
		}
		else
		{
			Application.LoadLevel(LevelToLoad);
		}
	}
}
