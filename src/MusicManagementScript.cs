/*
 * Drives one AudioSource through the game's music phases. Loading scene 1 starts looping menu
 * music, and other scripts call the public methods to switch to lobby, match-end or dramatic-stop
 * clips. Dedicated servers skip the scene-load handling.
 */
using UnityEngine;

public class MusicManagementScript : MonoBehaviour 
{
	int levelLoaded;
	
	public AudioClip mainMenuMusic;
	public _globalGameSetup GAMEManagement_Script;
	
	public AudioClip LobbyMusic;
	public AudioClip InGameMusic;
	
	public AudioClip dramaticStopSound;
	
	void Start()
	{
		audio.loop = false;
		
		// Music ignores the listener volume, so it is not scaled by it.
		audio.ignoreListenerVolume = true;
	}
	
	public void startLobbyMusic()
	{
		audio.Stop();
		audio.clip = LobbyMusic;
		audio.Play();
	}
	
	public void startMatchEndMusic()
	{
		audio.Stop();
		audio.clip = InGameMusic;
		audio.Play();
		
		// Seeks 13 seconds into the in-game clip after playback begins.
		audio.time = 13;
	}
	
	public void stopMusicDramatic()
	{
		audio.Stop();
		audio.clip = dramaticStopSound;
		audio.Play();
		audio.loop = false;
	}
	
	void OnLevelWasLoaded(int level)
	{
		if(GAMEManagement_Script.GAME_isDEDICATED)
			return;
		
		levelLoaded = level;
		audio.Stop();
		audio.loop = false;
		
		//MAIN MENU
		if(level == 1)
		{
			audio.clip = mainMenuMusic;
			audio.loop = true;
			audio.Play();
		}
	}
	
	
	void Update () 
	{
		
	}
}
