/*
 * Plays menu music that survives scene loads until the scene with build index SceneToDestoryOn
 * loads. Start scales the volume by the stored music setting. Once SetUp has found the named
 * ValueBar, Update drives the volume from that bar each frame instead.
 */
using UnityEngine;

public class MenuMusic : MonoBehaviour
{
	public string VolumeBarName = string.Empty;
	private ValueBar volumeBar;
	
	public int SceneToDestoryOn = 2;
	
	float volScale = 1.0f;
	float originalVol = 1.0f;
	void Start ()
	{
		originalVol = audio.volume;
		if(GameObject.Find("InputManager"))
		{
			volScale = GameObject.Find("InputManager").GetComponent<InputStorage>().MusicVol;
		}
		// Example: an original volume of 0.8 and MusicVol 0.5 give 0.4.
		audio.volume *= volScale;
		DontDestroyOnLoad(gameObject);
	}//Start
	
	void Update ()
	{
		if(volumeBar)
		{
			// Always computed from originalVol, so frames don't compound, and this replaces the
			// scaling done in Start.
			audio.volume = volumeBar.GetValue() * originalVol;
		}
	}//Update
	
	public void OnLevelWasLoaded(int lvl)
	{
		if(lvl == SceneToDestoryOn)
		{
			Destroy(gameObject);
		}
	}//OnLevelWasLoaded
	
	public void SetUp ()
	{
		if(GameObject.Find(VolumeBarName))
		{
			volumeBar = GameObject.Find(VolumeBarName).GetComponent<ValueBar>();
		}
		else
		{
			Debug.LogWarning("No value bar found by name '"+VolumeBarName+"'; No live updateing for this song I guess...");
		}
	}//SetUp
}//MenuMusic
