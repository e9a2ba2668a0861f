/*
 * Shows the player's remaining time as a ProgressBar and ends the game when it runs out. Each
 * frame it slides the PercPos marker from its start position along MoveDirection by percent times
 * MaxDist. It also recolors the bar and Icon from WarningColors. It calls GameManager.GameOver
 * once, when the percent reaches zero or below.
 */
using UnityEngine;

public class LifeBar : MonoBehaviour {
	public GameObject Bar;
	public Transform PercPos;
	public GameObject TimeGainFX;
	public GameObject TimeLossFX;
	public Color[] WarningColors;
	public GameObject Icon;
	GameManager manager;
	Vector3 basePercPos;
	ProgressBar lifeBar;
	public Vector3 MoveDirection = Vector3.forward;
	public float MaxDist = 1.0f;
	int currentColor = 0;
	bool timedOut = false;

	void Start()
	{
		manager = GameObject.Find("_Manager").GetComponent<GameManager>();
		if(Bar)
		{
			lifeBar = Bar.GetComponent<ProgressBar>();
		}
		basePercPos = PercPos.position;
	}

	void Update()
	{
		PercPos.position = basePercPos + (MoveDirection*(lifeBar.GetPercent()*MaxDist));
		SetColors();
		if(!timedOut && (lifeBar.GetPercent() <= 0))
		{
			TimeOut();
		}
	}

	public void GainTime(float time)
	{
		// A negative amount is passed to LoseTime as a positive one, and LoseTime does the
		// reverse, so the bar always moves the way the sign says.
		if(time < 0)
		{
			LoseTime(Mathf.Abs(time));
		}
		else
		{
			lifeBar.AdjustPercent(time);
			if(TimeGainFX)
			{
				Instantiate(TimeGainFX, PercPos.position, Quaternion.identity);
			}
			SetColors();
		}
	}

	public void LoseTime(float time)
	{
		if(time < 0)
		{
			GainTime(Mathf.Abs(time));
		}
		else
		{
			lifeBar.AdjustPercent(-time);
			if(TimeLossFX)
			{
				Instantiate(TimeLossFX, PercPos.position, Quaternion.identity);
			}
			SetColors();
		}
	}

	public void TimeOut()
	{
		timedOut = true;
		manager.GameOver();
	}

	public void SetColors()
	{
		// The index is percent times the color count, minus one. With three colors, 1.0 gives 2,
		// and 0.2 gives -0.4, which rounds to 0. Indexes above the range use the last color and
		// those below zero use the first.
		int newColorIndex = Mathf.RoundToInt(lifeBar.GetPercent() * WarningColors.Length-1);
		if(newColorIndex < WarningColors.Length && newColorIndex >= 0)
		{
			Color newColor = WarningColors[newColorIndex];
			// Colors go on the shared material, which changes every renderer using it, and are
			// written only when they differ.
			if(newColor != Bar.renderer.sharedMaterial.GetColor("_MainColor"))
			{
				Bar.renderer.sharedMaterial.SetColor("_MainColor", newColor);
				if(Icon)
				{
					Icon.renderer.sharedMaterial.SetColor("_MainColor", newColor);
				}
			}
		}
		else if(newColorIndex >= 0 && Bar.renderer.sharedMaterial.GetColor("_MainColor") != WarningColors[WarningColors.Length-1])
		{
			Bar.renderer.sharedMaterial.SetColor("_MainColor", WarningColors[WarningColors.Length-1]);
			if(Icon)
			{
				Icon.renderer.sharedMaterial.SetColor("_MainColor", WarningColors[WarningColors.Length-1]);
			}
		}
		else if(newColorIndex < 0 && Bar.renderer.sharedMaterial.GetColor("_MainColor") != WarningColors[0])
		{
			Bar.renderer.sharedMaterial.SetColor("_MainColor", WarningColors[0]);
			if(Icon)
			{
				Icon.renderer.sharedMaterial.SetColor("_MainColor", WarningColors[0]);
			}
		}
	}
}
