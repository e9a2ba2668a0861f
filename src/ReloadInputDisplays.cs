/*
 * Copies the values held in InputStorage back into the settings widgets. Each InputMapper gets the
 * binding stored under its Name. The music, ambient and resolution bars, the vSync field and the
 * joypad checkbox are set too. Reload runs on mouse release or when called, and does nothing if no
 * tagged InputStorage was found.
 */
using UnityEngine;

public class ReloadInputDisplays : MonoBehaviour
{
	public GameObject[] MappersToReload;
	public GameObject MusicBar;
	public GameObject AmbientBar;
	public GameObject ResBar;
	public GameObject vSyncContext;
	public GameObject UseJoypad;
	/// <summary>
	/// Private and set only here, so the per-widget logs stay off.
	/// </summary>
	bool debug = false;
	
	InputMapper[] toReload;
	
	InputStorage InputManager;
	
	void Start ()
	{
		if(GameObject.FindGameObjectWithTag("InputManager"))
		{
			InputManager = GameObject.FindGameObjectWithTag("InputManager").GetComponent<InputStorage>();
		}
	}
	
	void OnMouseUp()
	{
		Reload();
	}
	
	public void Reload ()
	{
		if(InputManager)
		{
			for(int i = 0;i < MappersToReload.Length;i++)
			{
				// Every entry of MappersToReload must carry an InputMapper; these entries are not
				// null-checked.
				InputMapper id = MappersToReload[i].GetComponent<InputMapper>();
				id.OverrideSet(InputManager.GetInput(id.Name));
				if(debug)
				{
					Debug.Log("Reloaded mapper "+id.Name+" to "+id.GetCurrent());
				}
				
			}
			// Each single widget is optional and skipped when unassigned.
			if(MusicBar)
			{
				MusicBar.GetComponent<ValueBar>().SetPrec(InputManager.MusicVol);
			}
			if(debug)
			{
				Debug.Log("Reloaded Music slider to "+InputManager.MusicVol+"%");
			}
			if(AmbientBar)
			{
				AmbientBar.GetComponent<ValueBar>().SetPrec(InputManager.AmbVol);
			}
			if(debug)
			{
				Debug.Log("Reloaded Ambient slider to "+InputManager.AmbVol+"%");
			}
			if(ResBar)
			{
				ResBar.GetComponent<ValueBar>().SetPrec(InputManager.ResScale);
			}
			if(debug)
			{
				Debug.Log("Reloaded Res Scale slider to "+InputManager.ResScale+"%");
			}
			if(vSyncContext)
			{
				vSyncContext.GetComponent<ContextField>().SetContext(InputManager.vSync);
			}
			if(debug)
			{
				Debug.Log("Reloaded vSync context field to "+InputManager.vSync);
			}
			if(UseJoypad)
			{
				UseJoypad.GetComponent<CheckBox>().SetValue(InputManager.UseingJoypad);
			}
			if(debug)
			{
				Debug.Log("Reloaded UseJoypad Checkbox to be "+InputManager.UseingJoypad);
			}
		}
	}//Reload
}//ReloadInputDisplays
