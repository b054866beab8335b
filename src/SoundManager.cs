/*
 * Plays sounds through a pool of AudioSource components plus one music source, all added to this
 * GameObject in Awake. Awake loads every asset under the Resources "Audio" folder into a
 * name-keyed clip table and adds one pooled source per loaded asset. Each PlayClip overload takes
 * the first idle source (for the mask overload, the first idle masked source) and returns its
 * index, which callers pass to SetVolume or StopChannel. Parallel arrays indexed by channel hold
 * volume targets, transition timing and pause flags, with one extra slot for music. Global sound
 * on/off is applied through AudioListener.volume and saved in OptionsManager.
 */
using UnityEngine;
using System.Collections.Generic;
using DG.Tweening;

/// <summary>
/// Sound Manager
/// </summary>
public class SoundManager : MonoBehaviour
{
	#region Members
	// volume controllers
	private float sfxVolume = 1;
	/// <summary>
	/// Applied to the music source by PlayMusicClip and used as the starting value of the music
	/// transition slot.
	/// </summary>
	private float musicVolume = .7f;
    public enum MusicStates { Playing, BlendingOut, Stopped };
    public MusicStates musicState = MusicStates.Stopped;
    private float musicBlendOutTime = 1.3f;

	private static SoundManager _instance;
	/// <summary>
	/// Either 1 or 0 after SetAudio. TempMute(false) restores the listener to this value.
	/// </summary>
	public static float GLOBALVOLUME;
    float currentGlobalVolume;
	
	private  AudioClip _meltClip;
	private  AudioClip _moveClip;

	Dictionary<string,AudioClip> _clips;
	
	AudioSource[] sources;
	bool[] pausedSources;
	
	private AudioSource musicSource;
	/// <summary>
	/// Equals the pool length, so it indexes the extra slot in the arrays sized sources.Length + 1
	/// and never an element of sources.
	/// </summary>
	private int musicSourceChan;

    private float[] oldVolume, newVolume, transitionStart, transitionTime;
    private Object[] allClips;

    private Transform cam;
    private bool _mute;
	#endregion
	#region Properties
	/// <summary>
	/// Mute
	/// </summary>
	public bool Mute
	{
		get{return _mute;}
		// Resets every pooled source to 0 or 1, scaled by sfxVolume. The music source is not
		// touched. PlayClip also reads _mute to start new sounds silent.
		set
		{
			_mute = value;
			if(_mute)
			{
				SetSFXVolume(0);
			}else{
				SetSFXVolume(1);
			}
		}
	}
	
	/// <summary>
	/// Sound Manager Instance.
	/// </summary>
	/// <value>The instance.</value>
	public static SoundManager Instance
	{
		get{return _instance;}
	}

    /// <summary>
    /// Changes only the listener volume and leaves GLOBALSOUND alone. Passing false restores
    /// GLOBALVOLUME, so sound that was switched off stays at 0.
    /// </summary>
    public void TempMute(bool mode)
    {
        if (mode)
        {
            AudioListener.volume = 0;
        }
        else
        {
            AudioListener.volume = GLOBALVOLUME;
        }
    }

    public static bool GLOBALSOUND;
    /// <summary>
    /// Sets the listener, saves the choice to OptionsManager and passes it on to MusicManager.
    /// </summary>
    public void SetAudio(bool mode)
    {
        GLOBALSOUND = mode;
        if(mode) GLOBALVOLUME = 1;
        else GLOBALVOLUME = 0;
        AudioListener.volume = GLOBALVOLUME;
        OptionsManager.soundEnabled = GLOBALSOUND;
        MusicManager.Instance.SetMusic(GLOBALSOUND);
    }
    public void ToggleGlobalSound(){
        if(GLOBALSOUND) SetAudio(false);
        else SetAudio(true);
    }
    /// <summary>
    /// Runs after Awake has set GLOBALVOLUME to 1, and replaces it with the saved preference.
    /// </summary>
    void Start(){
        GLOBALSOUND = OptionsManager.soundEnabled;
        SetAudio(GLOBALSOUND);
    }


	#endregion
	#region Unity Functions
    void Awake()
	{
        _instance = FindObjectOfType(typeof(SoundManager)) as SoundManager;

        _mute = false;

        // set up the Clip Dictionary
        _clips = new Dictionary<string, AudioClip>();
        GLOBALVOLUME = 1;
        currentGlobalVolume = GLOBALVOLUME;
        // LoadAll returns every asset in the folder, not only clips. Non-clip assets still count
        // toward the pool size, and they enter the table as null clips.
        allClips = Resources.LoadAll("Audio");
        for (int i = 0; i < allClips.Length; i++)
        {
            // When two assets share a name, the first one loaded is kept.
            if(!_clips.ContainsKey(allClips[i].name))
            _clips.Add(allClips[i].name,allClips[i] as AudioClip);
        }

        // Get references to oft used clips
        _moveClip = GetClip("sfx_playermove1");
		_meltClip = GetClip("sfx_player_melting2");
		
		// Create the audio sources
		// the last source is a dedicated music source
		int count = allClips.Length;
		// For example, 20 loaded assets give sources 0 to 19, and slot 20 of each array belongs to
		// music.
		sources = new AudioSource[count];
		musicSourceChan = count; //total amount of sources is count + 1
        for (int i = 0; i < sources.Length; i++)
        {
            sources[i] = (AudioSource)gameObject.AddComponent(typeof(AudioSource));
        }

		// Sets up the arrays used for volume transitions
		oldVolume = new float[sources.Length+1];
		newVolume = new float[sources.Length+1];
		transitionStart = new float[sources.Length+1];
		transitionTime = new float[sources.Length+1];
		pausedSources = new bool[sources.Length+1];
		for(int i = 0; i < sources.Length; i ++)
		{
			oldVolume[i] = sfxVolume;
			newVolume[i] = sfxVolume;
			transitionStart[i] = 0;
			transitionTime[i] = .00001f;
			pausedSources[i] = false;
		}
		
		// Get references to oft used sources
		musicSource = new AudioSource();
		musicSource = (AudioSource)gameObject.AddComponent(typeof(AudioSource));
		// The music slot gets its volumes here, while its transition start and time stay at their
		// default of 0.
		oldVolume[musicSourceChan] = musicVolume;
		newVolume[musicSourceChan] = musicVolume;

	}

	public void Init()
	{
	}

	public void Reset()
	{
		StopAllSounds();
	}
	#endregion
	#region Public Functions
	/// <summary>
	/// Returns null before Awake has built the table, and for any name that is not in it.
	/// </summary>
	public AudioClip GetClip(string name)
	{
		if(_clips == null)
		{
			return null;
		}
			if(_clips.ContainsKey(name))
		{		
			return _clips[name];
		}else{
			return null;
		}
	}
	/// <summary>
	/// Setting the old and new volumes to the same value leaves no transition pending. The applied
	/// volume is scaled by sfxVolume: 0.5 gives 0.5 while sfxVolume is 1.
	/// </summary>
	public void SetVolume(int i, float newVol)
	{
		oldVolume[i] = newVol;
		newVolume[i] = newVol;
		sources[i].volume = newVol * sfxVolume;
	}
	/// <summary>
	/// Only records a transition from the source's current volume to newVol, starting now and
	/// lasting time seconds. The source volume is not changed here.
	/// </summary>
	public void SetVolume(int i, float newVol, float time)
	{
		oldVolume[i] = sources[i].volume;
		newVolume[i] = newVol;
		transitionStart[i] = Time.time;
		transitionTime[i] = time;
	}
	/// <summary>
	/// Affects every pooled source that holds clip c, whether it is playing or not.
	/// </summary>
	public void SetVolume(AudioClip c, float newVol)
	{
		
		for(int i =0; i < sources.Length; i++)
		{
			AudioSource s = sources[i];
			if(s.clip == c)
			{
				oldVolume[i] = newVol;
				newVolume[i] = newVol;
				s.volume = newVol*sfxVolume;
			}
		}	
	}
	public void SetVolume(AudioClip c, float newVol, float time)
	{
		for(int i =0; i < sources.Length; i++)
		{
			AudioSource s = sources[i];
			if(s.clip == c)
			{
				oldVolume[i] = s.volume;
				newVolume[i] = newVol;
				transitionStart[i] = Time.time;
				transitionTime[i] = time;
			}
		}	
	}
	public void SetSFXVolume(float newVol)
	{
		for(int i =0; i < sources.Length; i++)
		{
			oldVolume[i] = newVol;
			newVolume[i] = newVol;
			sources[i].volume = newVol*sfxVolume;
		}	
	}
	
	/// <summary>
	/// Sets the music volume directly, without updating the music transition slot.
	/// </summary>
	public void SetMusicVolume(float newVol)
	{
		musicSource.volume = newVol;
	}
	
	/// <summary>
	/// Fades the music out.
	/// </summary>
	public void BlendOutMusic()
	{
		// Marks the state and records a transition to 0 over musicBlendOutTime. The music volume
		// is not changed here.
		musicState = MusicStates.BlendingOut;
		
		float pTime = musicBlendOutTime ;
		float target = 0;
		
		oldVolume[musicSourceChan] = musicSource.volume;
		newVolume[musicSourceChan] = target;
		transitionStart[musicSourceChan] = Time.time;
		transitionTime[musicSourceChan] = pTime;

	}
	
	/// <summary>
	/// Returns the index of the claimed source, or -1 when every source is busy, in which case
	/// nothing plays. A looping source keeps isPlaying true, so it is not reused until it is
	/// stopped.
	/// </summary>
	public int PlayClip(AudioClip c, bool loop)
	{
 
		// go through the sources looking for one not playing
        for (int i = 0; i < sources.Length; i ++)
        {
            AudioSource source = sources[i];
            if (!source.isPlaying)
            {
                source.clip = c;
                source.loop = loop;
                source.pitch = 1;
                source.Play();
                float v = _mute ? 0 : sfxVolume;
                SetVolume(i,v);
                return i;
                // if found one, play it
            }
		
        }
		
		return -1;
	}

    public int PlayClip(AudioClip c, float offset)
    {
        // go through the sources looking for one not playing
        for (int i = 0; i < sources.Length; i++)
        {
            AudioSource source = sources[i];

            if (!source.isPlaying)
            {
                source.clip = c;
                source.loop = false;
                source.pitch = 1;
                // Starts playback after offset seconds.
                source.PlayDelayed(offset);
                
                float v = _mute ? 0 : sfxVolume;
                SetVolume(i, v);
                return i;
                // if found one, play it
            }

        }
        return -1;
    }

    public int PlayClip(AudioClip c, float offset, float myPitch)
    {
        // go through the sources looking for one not playing
        for (int i = 0; i < sources.Length; i++)
        {
            AudioSource source = sources[i];

            if (!source.isPlaying)
            {
                source.clip = c;
                // The pitch set here stays on the source until another overload claims it and
                // resets the pitch to 1.
                source.pitch = myPitch;
                
                source.loop = false;
                source.PlayDelayed(offset);
                
                float v = _mute ? 0 : sfxVolume;
                SetVolume(i, v);
                return i;
                // if found one, play it
            }

        }
        return -1;
    }


    public int PlayClip(AudioClip c, int mask, bool loop)
	{
		
		// go through the sources based on bitMask
        for (int i = 0; i < sources.Length; i++)
        {
            // Bit i of the mask permits source i. For example, a mask of 6 (binary 110) allows
            // only sources 1 and 2.
            if ((mask & (1 << i)) != 0)
            if (!sources[i].isPlaying)
            {
                sources[i].clip = c;
                sources[i].loop = loop;
                sources[i].pitch = 1;
                sources[i].Play();
                SetVolume(i, _mute ? 0 : sfxVolume);
                // if found one, play it
                return i;
                
            }

        }	
		return -1;
	}
	public void PlayerMove(float tMove)
	{
		if(_mute)
		{
			tMove = 0;
		}
        int warningChan = -1;
        AudioSource source;
        for (int i = 0; i < sources.Length; i++)
        {
            source = sources[i];

            
            // Works on the first source found holding the move clip. A volume below 0.01, which
            // includes every call while muted, stops that source.
            if (source.clip == _moveClip)
            {
                if (tMove < .01f)
                {
                    source.Stop();
                    return;
                }
                else
                {
                    if (source.isPlaying)
                    {
                        SetVolume(i, tMove);
                        return;
                    }
                    else
                    {
                        source.Play();
                        SetVolume(i, tMove);
                        return;
                    }
                }
            }

            // After the loop, this holds the last index checked, so the fallback uses the last
            // source in the pool.
            warningChan = i;
        }

        // If none found, just take any old channel and hope for the best
        source = sources[warningChan];
        source.clip = _moveClip;
        source.loop = true;
        source.Play();
        SetVolume(warningChan, tMove);	
	}

    //Only the music source at the moment
    public int PlayMusicClip(AudioClip c, bool loop)
    {

        // The music volume is reset to musicVolume on every call, and the return value is always
        // 0.
        musicSource.clip = c;
        musicSource.loop = loop;
        musicSource.Play();
        musicSource.volume = musicVolume;

        // if found one, play it
        return 0;
    }
	
	/// <summary>
	/// Stops the clip.
	/// </summary>
	/// <param name='c'>
	/// The clip to stop.
	/// </param>
	public void StopClip(AudioClip c)
	{
        foreach (AudioSource source in sources)
        {
            if (source.clip == c)
            {
                if (source.isPlaying)
                {
                    source.Stop();
                }
            }

        }
	}

    /// <summary>
    /// Expects an index returned by PlayClip. An index of -1 or one past the pool end throws
    /// IndexOutOfRangeException.
    /// </summary>
    public void StopChannel(int i)
    {
        sources[i].Stop();
    }
	
	/// <summary>
	/// Stops only the pooled sources. The music source keeps playing.
	/// </summary>
	public void StopAllSounds()
	{
        for (int i = 0; i < sources.Length; i++)
        {
            sources[i].Stop();
        }
	}
	
	public void Pause(bool tBool)
	{
		if(tBool)
		{
            for (int i = 0; i < sources.Length;i++ )
            {
                AudioSource source = sources[i];
                if (source.isPlaying)
                {
                    source.Pause();
                    // Records which sources this call paused, so Pause(false) restarts only those.
                    pausedSources[i] = true;
                }
                else
                {
                    pausedSources[i] = false;
                }
            }
		}else{
			for(int i = 0; i < sources.Length;i++)
			{
				// The flags are not cleared here, so a second Pause(false) calls Play on the same
				// sources again. ClearPaused resets them.
				if(pausedSources[i])
				{
					AudioSource s = sources[i];
					s.Play();
				}
			}	
		}
	}
	public void ClearPaused()
	{
		for(int i = 0; i < sources.Length;i++)
		{
			pausedSources[i] = false;
		}	
	}
    #endregion

    #region beat based

    public void BeatPlay(string e, float offset = 0f)
    {

        // A name that is not in the table passes a null clip. The offset delays playback.
        PlayClip(GetClip(e),offset);

    }
    public void BeatPlay(string e, float offset, float mypitch)
    {

        PlayClip(GetClip(e), offset,mypitch);

    }
    #endregion
}
