using UnityEngine;

/// <summary>
/// Plays the song on SoundManager's music channel while both the sound (SoundManager.SetAudio)
/// and the music option (OptionsManager.musicEnabled) are on. The song's clip is the audio
/// resource named like the Song value. The pitch follows the wave (Control).
/// </summary>
public class MusicManager : MonoBehaviour
{
	public enum Song
	{
		main,
		finefin
	}

	/// <summary>
	/// The song every game scene starts with; a Subculture player switches to finefin.
	/// </summary>
	public Song defaultSong = Song.main;

	private Song currentSong;
	private bool soundOn = true;
	private float pitch = 1f;
	private AudioSource musicSource;

	static private MusicManager _instance;
	static public MusicManager Instance
	{
		get{
			if( _instance == null ){
				_instance = FindObjectOfType(typeof(MusicManager)) as MusicManager;
			}
			return _instance;
		}
	}

	/// <summary>
	/// Set in Awake: SoundManager.Start already switches the music through Instance.
	/// </summary>
	void Awake()
	{
		_instance = this;
		currentSong = defaultSong;
	}

	/// <summary>
	/// From the global sound switch.
	/// </summary>
	public void SetMusic(bool on)
	{
		soundOn = on;
		Apply();
	}

	/// <summary>
	/// Flips the saved music option.
	/// </summary>
	public void ToggleMusic()
	{
		OptionsManager.musicEnabled = !OptionsManager.musicEnabled;
		Apply();
	}

	public void SetPitch(float newPitch)
	{
		pitch = newPitch;
		if (musicSource != null)
		{
			musicSource.pitch = pitch;
		}
	}

	/// <summary>
	/// The song already playing is not restarted.
	/// </summary>
	public void SetSong(Song song)
	{
		if (song == currentSong && IsPlaying())
		{
			return;
		}
		currentSong = song;
		if (IsPlaying())
		{
			StopSong();
		}
		Apply();
	}

	/// <summary>
	/// A new game scene starts with the default song at normal pitch.
	/// </summary>
	public void GameReady()
	{
		SetPitch(1f);
		SetSong(defaultSong);
	}

	void Apply()
	{
		bool play = soundOn && OptionsManager.musicEnabled;
		if (play && !IsPlaying())
		{
			PlaySong();
		}
		else if (!play && IsPlaying())
		{
			StopSong();
		}
	}

	bool IsPlaying()
	{
		return musicSource != null && musicSource.isPlaying;
	}

	void PlaySong()
	{
		AudioClip clip = SoundManager.Instance.GetClip(currentSong.ToString());
		if (clip == null)
		{
			Debug.LogError("MusicManager: no audio clip named " + currentSong);
			return;
		}
		SoundManager.Instance.PlayMusicClip(clip, true);
		SoundManager.Instance.musicState = SoundManager.MusicStates.Playing;
		musicSource = FindMusicSource(clip);
		musicSource.pitch = pitch;
	}

	void StopSong()
	{
		musicSource.Stop();
		SoundManager.Instance.musicState = SoundManager.MusicStates.Stopped;
	}

	/// <summary>
	/// SoundManager keeps its music source private; it is the looping source that holds the song.
	/// </summary>
	AudioSource FindMusicSource(AudioClip clip)
	{
		foreach (AudioSource source in SoundManager.Instance.GetComponents<AudioSource>())
		{
			if (source.clip == clip && source.loop)
			{
				return source;
			}
		}
		return null;
	}
}
