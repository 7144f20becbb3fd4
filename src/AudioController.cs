/*
 * Keeps one persistent audio controller that owns a music source and a rocket source. On Start it
 * applies the saved mute setting to both sources and starts the music. SetVolume reads the setting
 * again on each call, so a mute value saved to PlayerPrefs takes effect only when SetVolume runs
 * again.
 */
using UnityEngine;

public class AudioController : MonoBehaviour 
{
	
	#region Instance
	public static AudioController Instance;
	#endregion
	
	#region Public Vars
	public AudioSource musicSource;
	public AudioSource rocketSource;
	#endregion
	
	#region Awake & Start
	//------------------------------------------------------------------
	void Awake()
	{
		if(Instance)
			DestroyImmediate(gameObject);
		else
		{
			DontDestroyOnLoad(gameObject);
			Instance = this;
		}
	}
	
	//------------------------------------------------------------------
	void Start()
	{
		SetVolume();
		PlayMusic();
	}
	#endregion
	
	#region Sound
	//------------------------------------------------------------------
	public void PlayMusic()
	{
		musicSource.Play();
	}
	
	//------------------------------------------------------------------
	public void StopMusic()
	{
		musicSource.Stop();
	}
	
	//------------------------------------------------------------------
	public void SoundRocket(bool on)
	{
		if(on)
			rocketSource.Play();
		else
			rocketSource.Stop();
	}
	
	//------------------------------------------------------------------
	public void SetVolume()
	{
		//1 is muted, as MenuConfig saves it
		bool mute = PlayerPrefs.GetInt("mute") == 1;
		
		// A missing key reads as 0, so sound stays on until mute is saved as 1.
		musicSource.mute 	= mute;
		rocketSource.mute 	= mute;
	}
	#endregion
}
