using UnityEngine;

/// <summary>
/// A menu item whose value is a number of Sections, changed with Left and Right and shown on the
/// ProgressBar of its Bar object.
/// </summary>
public class ValueBar : MonoBehaviour
{
	public GameObject Manager;
	public Transform SelectorLoc;
	public GameObject Bar;
	public string ValueName = "Music";
	public int Sections = 10;
	int currentSection;
	MenuManager manager;
	ProgressBar bar;
	
	void Awake ()
	{
		if(Manager)
		{
			manager = Manager.GetComponent<MenuManager>();
		}
		if(Bar)
		{
			bar = Bar.GetComponent<ProgressBar>();
		}
		if(GameObject.FindGameObjectWithTag("InputManager"))
		{
			SetPrec(GameObject.FindGameObjectWithTag("InputManager").GetComponent<InputStorage>().GetSavedValue(ValueName));
		}
		else
		{
			SetCurrentSection(Sections);
		}
	}//Awake
	
	void Start ()
	{
		// The bar's own Start sets it to its StartingPercent, so the value is shown again.
		SetCurrentSection(currentSection);
	}//Start
	
	public void Select ()
	{
		if(manager)
		{
			manager.SetSelected(gameObject);
		}
	}//Select
	
	public int GetCurrentSection ()
	{
		return currentSection;
	}//GetCurrentSection
	
	public void SetCurrentSection (int newSection)
	{
		currentSection = Mathf.Clamp(newSection, 0, Sections);
		if(bar)
		{
			bar.SetPercent(GetValue());
		}
	}//SetCurrentSection
	
	public float GetValue ()
	{
		return (float)currentSection / Sections;
	}//GetValue
	
	public void SetPrec (float prec)
	{
		SetCurrentSection(Mathf.RoundToInt(prec * Sections));
	}//SetPrec
}//ValueBar
