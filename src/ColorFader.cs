using UnityEngine;

/// <summary>
/// Sets or fades the _MainColor of its renderer's material between BaseColor and FadedColor.
/// </summary>
public class ColorFader : MonoBehaviour
{
	public Color BaseColor = new Color(1, 1, 1, 1);
	public Color FadedColor = new Color(1, 1, 1, 0);
	public float FadeTime = 1.0f;
	Color fromColor;
	Color toColor;
	float timer;
	bool fading;
	
	public void SetToBase ()
	{
		SetColor(BaseColor);
	}//SetToBase
	
	public void SetToFaded ()
	{
		SetColor(FadedColor);
	}//SetToFaded
	
	public void Fade ()
	{
		StartFade(FadedColor);
	}//Fade
	
	public void FadeToBase ()
	{
		StartFade(BaseColor);
	}//FadeToBase
	
	void StartFade (Color target)
	{
		fromColor = renderer.sharedMaterial.GetColor("_MainColor");
		toColor = target;
		timer = 0;
		fading = true;
	}//StartFade
	
	void SetColor (Color newColor)
	{
		fading = false;
		renderer.sharedMaterial.SetColor("_MainColor", newColor);
	}//SetColor
	
	void Update ()
	{
		if(fading)
		{
			timer += Time.deltaTime;
			if(timer >= FadeTime)
			{
				// The last step lands exactly on the target, which LogoScreen waits for.
				SetColor(toColor);
			}
			else
			{
				renderer.sharedMaterial.SetColor("_MainColor", Color.Lerp(fromColor, toColor, timer / FadeTime));
			}
		}
	}//Update
}//ColorFader
