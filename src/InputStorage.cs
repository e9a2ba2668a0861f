/*
 * Holds the game's settings: named input bindings kept as key-name strings, music and ambient
 * volume, resolution scale, vSync and a joypad flag. Its accessors read and write these by string
 * name. InputMapper reads bindings with GetInput and writes them with SetInput. SetResolution
 * scales BaseRes, applies it in windowed mode, then resizes the game window and moves it to the
 * top-left through the Win32 window functions. Update also quits the application on Alt+F4.
 */
using UnityEngine;

[System.Serializable]
public class InputContainer
{
	public string Name = "[NEW INPUT]";
	public string key = "[NEW KEYCODE]";
}

public class InputStorage : MonoBehaviour {

	[System.Runtime.InteropServices.DllImport("user32.dll")]
	private static extern bool SetWindowPos(System.IntPtr hwnd, int hWndInsertAfter, int x, int Y, int cx, int cy, int wFlags);
	
	[System.Runtime.InteropServices.DllImport("user32.dll")]
	public static extern System.IntPtr FindWindow(string className, string windowName);

	public InputContainer[] Inputs;
	public float MusicVol = 1.0f;
	public float AmbVol = 1.0f;
	public Vector2 BaseRes;
	public float ResScale = 1.0f;
	public int vSync = 0;
	public bool UseingJoypad = false;
	Vector2 currentRes;
	
	public static void SetPosition(int x, int y, int resX = 0, int resY = 0)
	{
		// The final flag is 1 when either size is zero and 0 otherwise, so SetPosition(0, 0)
		// passes 1 with a 0 by 0 size.
		SetWindowPos(FindWindow(null, "TimeFire"), 0, x, y,resX,resY, ((resX*resY) == 0 ? 1: 0)); 
	}

	public void SetInputs(InputContainer[] newInputs)
	{
		// Entries are replaced one by one only when the counts match; otherwise the array is left
		// unchanged.
		if(newInputs.Length == Inputs.Length)
		{
			for(int i = 0; i < Inputs.Length; i++)
			{
				Inputs[i] = newInputs[i];
			}
		}
		else
		{
			Debug.LogWarning("Improper quantity of inputs attempting to be set. Asked for "+Inputs.Length+" got "+newInputs.Length);
		}
	}

	public void SetInput(string Name, string newKey)
	{
		bool Set = false;
		// Only the first entry with a matching name is updated, and an unknown name changes
		// nothing and logs nothing.
		for(int i = 0; i < Inputs.Length && !Set; i++)
		{
			if(Inputs[i].Name == Name)
			{
				Set = true;
				Inputs[i].Name = Name;
				Inputs[i].key = newKey;
			}
		}
	}

	void Update()
	{
		if(Input.GetKey(KeyCode.LeftAlt) || Input.GetKey(KeyCode.RightAlt))
		{
			if(Input.GetKey(KeyCode.F4))
			{
				Application.Quit();
			}
		}
	}

	public KeyCode GetInput(string inputName)
	{
		bool Found = false;
		int targetedInput = 0;
		for(int i = 0; i < Inputs.Length && !Found; i++)
		{
			if(Inputs[i].Name == inputName)
			{
				Found = true;
				targetedInput = i;
			}
		}
		// When no name matches, targetedInput stays 0, so the first entry's key is parsed and
		// returned.
		if(!Found)
		{
			Debug.LogWarning("No input by name "+inputName+" found. Supplying a blank input.");
		}
		return (KeyCode)System.Enum.Parse(typeof(KeyCode),Inputs[targetedInput].key);
	}

	public float GetSavedValue(string type)
	{
		float retVal = 0;
		if(type == "Music")
		{
			retVal = MusicVol;
		}
		else if(type == "Ambient")
		{
			retVal = AmbVol;
		}
		else if(type == "Resolution")
		{
			retVal = ResScale;
		}
		else
		{
			Debug.LogWarning("No value of type "+type+" found... defaulting to 0.");
		}
		return retVal;
	}

	public bool getBoolValue(string type)
	{
		bool retVal = false;
		if(type == "UseJoypad")
		{
			retVal = UseingJoypad;
		}
		return retVal;
	}

	public void setBoolValue(string type, bool newVal)
	{
		bool found = false;
		if(type == "UseJoypad")
		{
			UseingJoypad = newVal;
			found = true;
		}
		if(!found)
		{
			Debug.LogWarning("No value of type '"+type+"' found.");
		}
	}

	public void SetResolution(float scale, int newvSync)
	{
		ResScale = scale;
		// For a BaseRes of 1280 by 720 and a scale of 0.5, currentRes is 640 by 360, rounded to
		// whole pixels below.
		currentRes = BaseRes * ResScale;
		vSync = newvSync;
		Debug.Log("Setting resolution to "+currentRes);
		Screen.SetResolution(Mathf.RoundToInt(currentRes.x), Mathf.RoundToInt(currentRes.y), false);
		SetPosition(0, 0, Mathf.RoundToInt(currentRes.x), Mathf.RoundToInt(currentRes.y));
		QualitySettings.vSyncCount = vSync;
	}
}
