/*
 * Draws a fill level between 0 and 1 by sliding the _Mask texture offset of its material. It can
 * fill itself over time and lights BarFullHighlight only when the bar is exactly full.
 */
using UnityEngine;

public class ProgressBar : MonoBehaviour
{
	public bool AutoFill;
	public GameObject BarFullHighlight;
	public Vector2 Direction = Vector2.right;
	public float StartingPercent = 1.0f;
	/// <summary>
	/// Added each frame, scaled by timeScale. At 0.01 and timeScale 1 an empty bar fills in 100
	/// frames; during a pause it nearly stops.
	/// </summary>
	public float AutoFillRate = 0.01f;
	public float OffsetMax = 0.5f;
	float currentPercent = 1.0f;
	
	void Start ()
	{
		currentPercent = StartingPercent;
		if(BarFullHighlight && currentPercent != 1.0f)
		{
			BarFullHighlight.renderer.enabled = false;
		}
	}

	void Update ()
	{
		if(AutoFill && currentPercent <= 1.0f && currentPercent >= 0.0f)
		{
			currentPercent += AutoFillRate * Time.timeScale;
		}
		
		// Clamping after the add lets an overshoot land exactly on 1.0, which is the value that
		// turns the highlight on.
		currentPercent = Mathf.Clamp01(currentPercent);
		
		if(BarFullHighlight)
		{
			if(currentPercent != 1.0f && BarFullHighlight.renderer.enabled)
			{
				BarFullHighlight.renderer.enabled = false;
			}
			else
			if(currentPercent == 1.0f && !BarFullHighlight.renderer.enabled)
			{
				BarFullHighlight.renderer.enabled = true;
			}
		}
		
		UpdateBar();
	}
	
	public void UpdateBar ()
	{
		float offset = OffsetMax * currentPercent;
		// sharedMaterial is edited, so every renderer using that material shows the same fill.
		// Example: 0.5 full with OffsetMax 0.5 and Direction right gives an offset of (0.25, 0).
		gameObject.renderer.sharedMaterial.SetTextureOffset("_Mask" , offset * Direction);
	}
	
	public void AdjustPercent (float percAdjust)
	{
		currentPercent += percAdjust;
		currentPercent = Mathf.Clamp01(currentPercent);
		UpdateBar();
	}
	
	public void SetPercent (float newPerc)
	{
		currentPercent = newPerc;
		currentPercent = Mathf.Clamp01(currentPercent);
		UpdateBar();
	}
	
	public void SetColor (Color newColor)
	{
		gameObject.renderer.sharedMaterial.SetColor("_MainColor" , newColor);
	}
	
	public float GetPercent ()
	{
		return currentPercent;
	}
}
