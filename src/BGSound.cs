/*
 * Keeps one set of game AudioSources alive across scene loads and wraps their play and stop calls;
 * the menu scripts reach it through the "forSound" object for click sounds.
 */
using UnityEngine;

public class BGSound : MonoBehaviour
{

	public AudioSource BackGroundSound;
	public AudioSource BTSound;
	public AudioSource playarea1;

	public AudioSource Horn;

	public AudioSource PointCollect;
	public AudioSource GirlHit;
	public AudioSource ManHit;
	public AudioSource StarSound;

	// Singleton
	static BGSound instance = null;

	/// <summary>
	/// Returns null until some instance's Awake has run.
	/// </summary>
	public static BGSound Instance
	{
		get { return instance; }
	}
	/// <summary>
	/// The first instance to wake is kept, and any later copy destroys its whole GameObject.
	/// </summary>
	void Awake() {

		// if another instance already exists, drop this one
		if (instance != null && instance != this)
		{
			Destroy(this.gameObject);
			return;
		}

		instance = this;
		DontDestroyOnLoad(this.gameObject);
	}

	public void bgPlay()
	{
		BackGroundSound.Play ();
	}
	public void bgStop()
	{
		BackGroundSound.Stop ();
	}
	public void playAreaPlay()
	{
		playarea1.Play ();
	}
	public void playAreaStop()
	{
		playarea1.Stop ();
	}

	public void BTEffect()
	{
		BTSound.Play ();
	}

	public void HornPlay()
	{
		Horn.Play ();
	}
	public void HornStop()
	{
		Horn.Stop ();
	}
}
