/*
 * Loads saved player settings from an XML file under the data folder into InputStorage as soon as
 * the object wakes. Each element's text is handled according to the element's name. Volumes and
 * the joypad flag go straight to InputStorage. Resolution scale and vSync are gathered and applied
 * together at the end, and any other name is stored as an input binding.
 */
using UnityEngine;
using System.Xml;
using System.IO;

public class SettingsLoader : MonoBehaviour
{
	
	public string FileName = "PR.stgs";
	public string FileLoc = "playerData";
	
	InputStorage InputManager;
	
	bool checkingInputs;
	
	void Awake ()
	{
		// Needs an object tagged InputManager. Loading in Awake applies the settings before any
		// Start method runs.
		InputManager = GameObject.FindGameObjectWithTag("InputManager").GetComponent<InputStorage>();
		Load();
	}
	
	/// <summary>
	/// Reads the settings XML and applies the values to InputStorage. A missing file changes
	/// nothing, and a bad number or bool throws during parsing; the file is closed either way.
	/// </summary>
	public void Load ()
	{
		// With the default fields this is the data folder plus /playerData/PR.stgs.
		string filePath = Application.dataPath+"/"+FileLoc+"/"+FileName;
		if(File.Exists(filePath))
		{
			// Values used when the file lacks ResScale or vSync: a scale of 1.0 and vSync 0.
			float Res = 1.0f;
			int vsync = 0;
			Debug.Log("Reading settings file...");
			using StreamReader streamReader = new StreamReader(filePath);
			XmlTextReader xmlReader = null;
			
			xmlReader = new XmlTextReader(streamReader);
			// No external resources such as a DTD are fetched while reading.
			xmlReader.XmlResolver = null;

			string currentNode = string.Empty;
			string[] parsedString = new string[0];
			
			while(xmlReader.Read())
			{
				switch(xmlReader.NodeType)
				{
				case XmlNodeType.Element:
					// Remembered so the following Text node knows which setting it belongs to.
					currentNode = xmlReader.Name;
					
					if(!checkingInputs)
					{
						Debug.Log("     "+currentNode+":");
					}
					break;
				case XmlNodeType.Text:
					// Splits on commas and uses only the first piece, so a value of 0.5,1 reads as
					// 0.5.
					parsedString = xmlReader.Value.Split(","[0]);
					// Text directly under PlayerSettings is ignored here so it does not fall
					// through to the input-binding branch.
					if(currentNode == "PlayerSettings")
					{
						
					}
					else
					if(currentNode == "MusicVolume")
					{
						InputManager.MusicVol = float.Parse(parsedString[0]);
						Debug.Log("       - Read music volume @"+parsedString[0]);
					}
					else
					if(currentNode == "AmbientVolume")
					{
						InputManager.AmbVol = float.Parse(parsedString[0]);
						Debug.Log("       - Read ambient volume @"+parsedString[0]);
					}
					else
					if(currentNode == "ResScale")
					{
						Res = float.Parse(parsedString[0]);
						Debug.Log("       - Read resolution scale @"+parsedString[0]);
					}
					else
					if(currentNode == "vSync")
					{
						vsync = int.Parse(parsedString[0]);
						Debug.Log("       - Read vSync @"+parsedString[0]);
					}
					else
					if(currentNode == "UseJoypad")
					{
						InputManager.setBoolValue(currentNode , bool.Parse(parsedString[0]));
						Debug.Log("       - "+parsedString[0]);
					}
					else
					if(currentNode == "Input")
					{
						// checkingInputs is a field that is never cleared here. From this point
						// on, element names are no longer logged, in later Load calls as well.
						checkingInputs = true;
						Debug.Log("       - checking for inputs...");
					}
					else
					{
						// Any unrecognised element is stored as an input binding under its own
						// name.
						InputManager.SetInput(currentNode , parsedString[0]);
						Debug.Log("       - Read Input "+currentNode+" @"+parsedString[0]);
					}
					
					break;
				}
			}
			
			
			xmlReader.Close();
			
			// Resolution and vSync are applied once, after the whole file has been read.
			InputManager.SetResolution(Res , vsync);
			
			Debug.Log("Reading read! Settings applied.");
		}
	}//Load
}//SettingsLoader
