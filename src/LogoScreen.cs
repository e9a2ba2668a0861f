/*
 * Plays the opening logo. The logo fades in, holds for LogoSustain seconds and fades back out.
 * Then level 1 loads while the backing, kept across the load, fades and is allowed to destroy
 * itself.
 */
using UnityEngine;

public class LogoScreen : MonoBehaviour {
	
	public GameObject Logo;
	public GameObject Backing;
	float timer;
	float LogoSustain = 2f;
	ColorFader logoFader;
	bool onTheWayDown = false;

	void Start () {
		Application.targetFrameRate = 60;
		DontDestroyOnLoad(Backing);
		Backing.GetComponent<AutoDestroy>().enabled = false;
		Backing.GetComponent<ColorFader>().SetToBase();
		logoFader = Logo.GetComponent<ColorFader>();
		logoFader.SetToBase();
		logoFader.Fade();
	}
	
	void Update () {
		if(logoFader.gameObject.renderer.sharedMaterial.GetColor("_MainColor") == logoFader.FadedColor)
		{
			timer += Time.deltaTime;
			if(timer >= LogoSustain)
			{
				logoFader.FadeToBase();
				onTheWayDown = true;
			}
		}
		// The flag matters because the logo also sits at its base color before the first fade
		// starts.
		if(onTheWayDown && logoFader.gameObject.renderer.sharedMaterial.GetColor("_MainColor") == logoFader.BaseColor)
		{
			Application.LoadLevel(1);
			Backing.GetComponent<AutoDestroy>().enabled = true;
			Backing.GetComponent<ColorFader>().Fade();
			Destroy(Logo);
			Destroy(gameObject);
		}
	}
}
