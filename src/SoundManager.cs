/*
 * Plays sound effects and music through three child AudioSources found by name: one for effects,
 * one for effects with random pitch, and one for music. Outside the MainMenu scene, Update starts
 * the next level track whenever music stops, cycling through levelMusic. Volumes are clamped to
 * 0–1, and sndVol also scales each one-shot effect.
 */
using UnityEngine;

[System.Serializable]
public class SoundManager : MonoBehaviour {
	public AudioClip[] allSounds;
	public AudioClip[] levelMusic;
	public AudioClip menuMusic;
	
	private int lastPlayedLevelMusicIndex = 0;
	
	private float sndVol = 1;
	private float musVol = 1;
	private float volSensitivity = 1;
	
	private AudioClip currentSound;
	
	private bool musicPlaying;
	
	private AudioSource soundSource;
	private AudioSource randomPitchSource;
	public AudioSource musicSource;
	
	public virtual void Start(){
		Init ();
	}
	
	public virtual void Update(){
		CheckInit ();
		SwitchMusic ();
	}
	
	public virtual void SwitchMusic(){
		if (Application.loadedLevelName != "MainMenu")
			if (musicSource.isPlaying == true) {
				if (!musicPlaying)
					musicPlaying = true;
			}
			else {
				PlayLevelMusic();
				if (!musicPlaying)
					musicPlaying = true;
		}
	}
	
	public virtual void Init(){
		Component[] allSources = gameObject.GetComponentsInChildren(typeof(AudioSource), true);

		// Only the first three AudioSources among the children, inactive ones included, are
		// checked, so there must be at least three.
		for (int i = 0; i < 3; i++) {
			if (allSources[i].gameObject.name == "MusicPlayer")
				musicSource = (AudioSource)allSources[i];
			if (allSources[i].gameObject.name == "SoundPlayer")
				soundSource = (AudioSource)allSources[i];
			if (allSources[i].gameObject.name == "RandomPitchPlayer")
				randomPitchSource = (AudioSource)allSources[i];
		}
	}
	
	/// <summary>
	/// When no clip has the name, the clip found last is returned, or null before any match.
	/// </summary>
	public virtual AudioClip GetSound(string soundName){
		for (int i = 0; i < allSounds.Length; i++) {
			if (allSounds[i].name == soundName){
				currentSound = allSounds[i];
				break;
			}
		}
		return currentSound;
	}
	
	public virtual void PlaySound(string soundName){
		CheckInit();
		soundSource.PlayOneShot(GetSound(soundName), sndVol);
	}
	
	public virtual void PlaySound(string soundName, bool randomPitch){
		CheckInit();
		// A separate source is used so the random pitch of 0.8 to 1.2 never changes plain effects.
		randomPitchSource.pitch = randomPitch ? Random.Range (0.8f, 1.2f) : 1;
		randomPitchSource.PlayOneShot(GetSound (soundName), sndVol);
	}
	
	public virtual void PlayMusic(AudioClip clip){
		CheckInit();
		musicSource.Stop();
		musicSource.clip = clip;
		musicSource.Play();
	}
	
	public virtual void PlayMenuMusic(){
		PlayMusic(menuMusic);
	}
	
	public virtual void StopAllSounds(){
		soundSource.Stop();
	}
	
	public virtual void PlayLevelMusic(){
		CheckInit();
		// Advances before playing, so with three tracks the order is 1, 2, 0, 1; levelMusic needs
		// at least one clip. This also replaces menu music that is still playing.
		if (musicSource.isPlaying == false || musicSource.clip == menuMusic) {
			lastPlayedLevelMusicIndex++;
			if (lastPlayedLevelMusicIndex > levelMusic.Length - 1)
				lastPlayedLevelMusicIndex = 0;
			PlayMusic(levelMusic[lastPlayedLevelMusicIndex]);
		}
	}
	
	public virtual void CheckInit(){
		if(musicSource == null || soundSource == null){
			Init();
			return;
		}
	}
		
	public virtual float GetSoundVolume(){
		CheckInit();
		return soundSource.volume;
	}
	
	public virtual float GetMusicVolume(){
		CheckInit();
		return musicSource.volume;
	}
	
	private float CutVol(float vol){
		if(vol > 1)
			vol = 1;
		if(vol < 0)
			vol = 0;
		return vol;
	}
	
	public virtual void SetSoundVolume(float newVolume){
		CheckInit();
		
		newVolume = CutVol(newVolume);
		sndVol = newVolume;
		soundSource.volume = newVolume;
	}
	
	public virtual void SetMusicVolume(float newVolume){
		CheckInit();
		
		newVolume = CutVol(newVolume);
		musVol = newVolume;
		musicSource.volume = newVolume;
	}
	
	/// <summary>
	/// Starts from the source's current volume; with volSensitivity 1, a volume of 0.9 and a delta
	/// of 0.3 give 1.2, clamped to 1.
	/// </summary>
	public virtual void ChangeSoundVolume(float delta){
		CheckInit();
		
		sndVol = soundSource.volume;
		delta /= volSensitivity;
		sndVol = sndVol + delta;
		sndVol = CutVol(sndVol);
		soundSource.volume = sndVol;
	}
	
	public virtual void ChangeMusicVolume(float delta){
		CheckInit();
		
		musVol = musicSource.volume;
		delta /= volSensitivity;
		musVol = musVol + delta;
		musVol = CutVol(musVol);
		musicSource.volume = musVol;
	}
}
