/*
 * Owns the game's audio and its state switching. Start loads the options from PlayerPrefs and
 * launches InitAllAudio, which warms every clip and music source silently and only then sets
 * audioLoaded. Music plays through a single currentSource that the Start and Play methods swap.
 * GoToState updates gameState and pauses, restarts or resumes that source. The volume and enable
 * setters call each other, push levels to every AudioSource in the scene, and save through
 * SaveOptions. MyUpdate counts down the cooldowns that throttle the damage sound and the robot
 * voice, using the HUD's real-time delta.
 */
using UnityEngine;
using System;
using System.Collections;

public class MainParentScript : BaseObjectScript
{
    /// <summary>
    /// Stores a MUSICSTATE value as an int.
    /// </summary>
    int musicState;
	private enum MUSICSTATE
	{
		MAIN_MENU,
		LOOP_REG,
		LOOP_FAST,
		LOOP_FASTEST,
		LEVEL_FINISHED,
		PAUSED
	};
    public int gameState;

    //Music & Sound objects
    public GameObject soundObj_normalPitch;
	public GameObject soundObj_typing;
    public GameObject musicObj_menus;
    public GameObject musicObj_game;
    public GameObject musicObj_game2;
    public GameObject musicObj_game3;
	public GameObject musicObj_levelEnd_win;
	public GameObject musicObj_levelEnd_lose;
	public GameObject musicObj_wopr;

    public AudioClip[] audioClips;
    public AudioClip[] audioClips_normalPitch;

	private AudioSource currentSource;

    public bool audioLoaded;

    //Stored prefs
    private bool musicEnabled = true;
    private bool soundEnabled = true;
    private float musicVolume = 0.3f;
    private float soundVolume = 1.0f;
    public int difficulty;
    private float mainTimeScale = 1.0f;

	/// <summary>
	/// Cooldown in seconds. PlayDamageEnemyTileSound does nothing while this is above zero.
	/// </summary>
	private float damageEnemyTileNoPlayTimer = 0.0f;
	/// <summary>
	/// A negative value means a voice line may play. MyUpdate only decrements it while it is zero
	/// or more, so it comes to rest just below zero.
	/// </summary>
	private float robotVoiceNoPlayTimer = -1.0f;
	/// <summary>
	/// Decremented by each robot voice request, weighted by size. A line plays when it reaches zero
	/// or less.
	/// </summary>
	private int numCallsBeforeRobotCanTalk = 2;
	private int lastGoodRobotVoiceValue = 0;
	private int lastBadRobotVoiceValue = 0;
    /// <summary>
    /// Counts nested StartTypingSound calls that StopTypingSound has not yet matched.
    /// </summary>
    private int numTypingCalls = 0;

	//Fading
	AudioSource fadeOutAudioSource;

	public void SetDifficulty(int val)
	{
		difficulty = val;

		// Wraps out-of-range values, so stepping by plus or minus 1 cycles through the options:
		// values at or above MAX_OPTIONS become EASY, and values below EASY become HARD.
		if ( difficulty >= (int)difficultyEnum.MAX_OPTIONS )
		{
			difficulty = (int)difficultyEnum.EASY;
		}
		else if ( difficulty < (int)difficultyEnum.EASY )
		{
			difficulty = (int)difficultyEnum.HARD;
		}

		SaveOptions();
	}

	public float GetDifficultyModifier()
	{
		// Any difficulty other than the three named ones keeps the modifier at 1.0.
		float modifier = 1.0f;
		if ( difficulty == (int)difficultyEnum.EASY )
		{
			modifier = 0.5f;
		}
		else if ( difficulty == (int)difficultyEnum.NORMAL )
		{
			modifier = 1.0f;
		}
		else if ( difficulty == (int)difficultyEnum.HARD)
		{
			modifier = 1.5f;
		}
		return modifier;
	}

	public string GetDifficultyStringName()
	{
		// Stays empty for an unmatched difficulty.
		string diffString = string.Empty;
		if ( difficulty == (int)difficultyEnum.EASY )
		{
			diffString = "EASY";
		}
		else if ( difficulty == (int)difficultyEnum.NORMAL )
		{
			diffString = "NORMAL";
		}
		else if (difficulty == (int)difficultyEnum.HARD)
		{
			diffString = "HARD";
		}

		return diffString;
	}

    public bool GetMusicEnabled()
    {
        return musicEnabled;
    }

    public bool GetSoundEnabled()
    {
        return soundEnabled;
    }

    public float GetMusicVolume()
    {
        return musicVolume;
    }

    public float GetSoundVolume()
    {
        return soundVolume;
    }

	public bool IsMainGameActive()
	{
		if ( gameState == (int)GAMESTATE.MAIN_GAME )
		{
			return true;
		}
		return false;
	}

	public bool IsMainGameResuming()
	{
		if ( gameState == (int)GAMESTATE.RESUME_GAME )
		{
			return true;
		}
		return false;
	}


	public bool IsGamePaused()
	{
		if ( gameState == (int)GAMESTATE.PAUSED )
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// While paused, only the flag changes; music is left to resume in GoToState(RESUME_GAME).
	/// </summary>
	public void SetMusicEnabled( bool enable )
    {
        // Repeating the current setting returns early, without saving.
        if ( musicEnabled != enable )
        {
            musicEnabled = enable;

			if ( gameState != (int)GAMESTATE.PAUSED )
			{
	            if ( !musicEnabled )
	            {
	                PauseAllMusic();
	            }
	            else
	            {
					currentSource.Play();
	            }
			}

            // Turning music on with the volume near zero raises it to 0.1 so the music can be
            // heard.
            if ( musicEnabled && musicVolume <= 0.01f )
            {
                musicVolume = 0.1f;
                SetAudioLevels();
            }
            SaveOptions();
        }
    }

    public void SetSoundEnabled( bool enable )
    {
        if ( soundEnabled != enable )
        {
            soundEnabled = enable;

            SetAudioLevels();

            if ( soundEnabled && soundVolume <= 0.01f )
            {
                soundVolume = 0.1f;
                SetAudioLevels();
            }
            SaveOptions();
        }
    }

    public void IncreaseMusicVolume()
    {
        // The volume is clamped at 1.0, so 0.95 becomes 1.0. Raising the volume also turns music
        // on.
        musicVolume += 0.1f;
        if ( musicVolume > 1.0f )
        {
            musicVolume = 1.0f;
        }
        SetMusicEnabled(true);

        SetAudioLevels();
        SaveOptions();
    }

    public void DecreaseMusicVolume()
    {
        musicVolume -= 0.1f;
        // After repeated 0.1 steps, float error leaves a tiny remainder; for example, 0.3 minus
        // three steps is about 5e-9. The 0.01 threshold snaps that to 0 and turns music off.
        if ( musicVolume <= 0.01f )
        {
            musicVolume = 0.0f;
            SetMusicEnabled(false);
        }

        SetAudioLevels();
        SaveOptions();
    }

    public void IncreaseSoundVolume()
    {
        soundVolume += 0.1f;
        if ( soundVolume > 1.0f )
        {
            soundVolume = 1.0f;
        }
        SetSoundEnabled(true);

        SetAudioLevels();
        SaveOptions();
    }

    public void DecreaseSoundVolume()
    {
        // Same stepping and snapping as DecreaseMusicVolume, applied to sound.
        soundVolume -= 0.1f;
        if ( soundVolume <= 0.01f )
        {
            soundVolume = 0.0f;
            SetSoundEnabled(false);
        }
        SetAudioLevels();
        SaveOptions();
    }

    public void SaveOptions()
    {
        //Save the configuration
		if ( theMainScript.GetMusicEnabled() )
		{
			// The enabled flags are stored inverted, with 0 meaning on and 1 meaning off. A
			// missing key reads back as 0 and therefore as enabled.
			PlayerPrefs.SetInt("musicEnabled", 0);
		}
		else
		{
			PlayerPrefs.SetInt("musicEnabled", 1);
		}

		PlayerPrefs.SetFloat("musicVolume", musicVolume);

		if ( theMainScript.GetSoundEnabled() )
		{
			PlayerPrefs.SetInt("soundEnabled", 0);
		}
		else
		{
			PlayerPrefs.SetInt("soundEnabled", 1);
		}

		PlayerPrefs.SetFloat("soundVolume", soundVolume);
		PlayerPrefs.SetInt("difficulty", difficulty);
    }

    protected override void Start()
    {
        base.Start();

        //Load in saved data
        musicEnabled = ((PlayerPrefs.GetInt("musicEnabled") < 1) ? true : false);
        soundEnabled = ((PlayerPrefs.GetInt("soundEnabled") < 1) ? true : false);
        difficulty = PlayerPrefs.GetInt("difficulty");

        // Only a positive saved volume is loaded. A volume saved as 0 restarts at the defaults,
        // 0.3 for music and 1.0 for sound.
        if ( PlayerPrefs.GetFloat("musicVolume" ) > 0.0f )
        {
            musicVolume = PlayerPrefs.GetFloat("musicVolume");
        }
        if ( PlayerPrefs.GetFloat("soundVolume" ) > 0.0f )
        {
            soundVolume = PlayerPrefs.GetFloat("soundVolume");
        }

        gameState = (int)GAMESTATE.MAIN_MENU;
        musicState = (int)MUSICSTATE.MAIN_MENU;

        // Audio is warmed asynchronously; audioLoaded stays false until it finishes.
        StartCoroutine(InitAllAudio());
    }

    public void MyUpdate()
    {
		if ( damageEnemyTileNoPlayTimer > 0.0f )
		{
			damageEnemyTileNoPlayTimer -= theHudScript.GetTimeDelta();
		}
	
		if ( robotVoiceNoPlayTimer >= 0.0f )
		{
			robotVoiceNoPlayTimer -= theHudScript.GetTimeDelta();
		}
    }

	private void SetAudioLevels()
	{
		// Applies levels to every AudioSource in the scene. Sources tagged "Music" get half the
		// music volume, so 0.3 becomes 0.15. All other sources get soundVolume.
		AudioSource[] sources = (AudioSource[])FindObjectsOfType(typeof(AudioSource));

		foreach (AudioSource source in sources)
		{
			if ( source.tag == "Music" )
			{
				source.volume = musicVolume * 0.5f;
			}
			else
			{
				source.volume = soundVolume;
			}
		}
	}

    private IEnumerator InitAllAudio()
    {
        //Preload all the audio clips
        audio.volume = 0.0f;
        // Plays each clip for one frame at zero volume so it is loaded before real use. Null
        // entries are skipped.
        foreach (AudioClip theClip in audioClips )
        {
            if ( theClip )
            {
                audio.PlayOneShot(theClip);
                yield return new WaitForEndOfFrame();
                audio.Stop();
            }
        }
        audio.volume = soundVolume;

        // The sources are warmed one after another, two frames each. The menu music is warmed
        // last.
        yield return StartCoroutine( InitAudioSource( soundObj_typing, soundVolume ) );
        yield return StartCoroutine( InitAudioSource( soundObj_normalPitch, soundVolume ) );
        yield return StartCoroutine( InitAudioSource( musicObj_game, musicVolume ) );
        yield return StartCoroutine( InitAudioSource( musicObj_game2, musicVolume ) );
        yield return StartCoroutine( InitAudioSource( musicObj_game3, musicVolume ) );
        yield return StartCoroutine( InitAudioSource( musicObj_levelEnd_win, musicVolume ) );
        yield return StartCoroutine( InitAudioSource( musicObj_levelEnd_lose, musicVolume ) );
        yield return StartCoroutine( InitAudioSource( musicObj_wopr, musicVolume ) );
        yield return StartCoroutine( InitAudioSource( musicObj_menus, musicVolume ) );

        // StartMenuMusic and StartWoprMusic do nothing until this is set.
        audioLoaded = true;
    }

    private IEnumerator InitAudioSource( GameObject obj, float targetVolume )
    {
        //Preload
        obj.audio.volume = 0.0f;
        obj.audio.Play();
        yield return new WaitForEndOfFrame();
        obj.audio.Stop();
        obj.audio.volume = targetVolume;
        yield return new WaitForEndOfFrame();
    }

    public void StartMenuMusic()
    {
        if ( audioLoaded )
        {
            if ( musicEnabled && !musicObj_menus.audio.isPlaying)
            {
                musicObj_menus.audio.Play();
            }
            musicState = (int)MUSICSTATE.MAIN_MENU;

			// currentSource is set even when music is off, so enabling music or resuming later
			// plays this track.
			currentSource = musicObj_menus.audio;
        }
    }

    public void StartWoprMusic()
    {
        if ( audioLoaded )
        {
            PauseAllMusic();

            if ( musicEnabled && !musicObj_wopr.audio.isPlaying )
            {
                musicObj_wopr.audio.Play();
            }
            // The wopr track also records MAIN_MENU as the music state.
            musicState = (int)MUSICSTATE.MAIN_MENU;

			currentSource = musicObj_wopr.audio;
        }
    }

    public void StartRandomGameMusic()
    {
		float rand = UnityEngine.Random.value;
		// Random.value is uniform over 0 to 1. This gives musicObj_game about 30%, musicObj_game2
		// 32.5%, and musicObj_game3 37.5%.
		if ( rand > 0.7f )
		{
			currentSource = musicObj_game.audio;
		}
		else if ( rand > 0.375f )
		{
			currentSource = musicObj_game2.audio;
		}
		else
		{
			currentSource = musicObj_game3.audio;
		}

		// Restarts the chosen track from the beginning.
		currentSource.audio.time = 0.0f;

        if ( musicEnabled )
        {
			currentSource.audio.Play();
        }
        musicState = (int)MUSICSTATE.LOOP_REG;
    }

    public void PlayLevelFinishedMusic()
    {
		currentSource.audio.Stop();

        // The HUD script's levelWon decides between the win and lose tracks.
        if (theHudScript.levelWon)
        {
			currentSource = musicObj_levelEnd_win.audio;
        }
        else
        {
			currentSource = musicObj_levelEnd_lose.audio;
        }

		currentSource.time = 0.0f;

        if ( musicEnabled )
        {
			currentSource.Play();
        }
    }

    public void PlayMusic3()
    {
        currentSource.audio.Stop();
        currentSource = musicObj_game3.audio;

		currentSource.time = 0.0f;

        if ( musicEnabled )
        {
            currentSource.Play();
        }
    }

    public void PlayLoseMusic()
    {
        currentSource.audio.Stop();
        currentSource = musicObj_levelEnd_lose.audio;
        currentSource.time = 0.0f;
        if (musicEnabled)
        {
            currentSource.Play();
        }
    }

    protected virtual void StartNewGame()
    {
        //Make sure proper pitch is set
        SetAudioLevels();
        theMainScript.SetSoundPitch(1.0f);
    }

	//Sets master timescale
	public void SetTimeScale()
	{
		float useScale;
		float target = 1.0f;
		// The target is mainTimeScale capped at 1.0.
		if ( mainTimeScale < target )
		{
			useScale = mainTimeScale;
		}
		else
		{
			useScale = target;
		}

		// Each call moves Time.timeScale 10% of the way toward the target. Going from 0.5 toward
		// 1, it becomes 0.55, then 0.595, and so on.
		Time.timeScale = (Time.timeScale * 9.0f + useScale) * 0.1f;
	}

	public virtual void GoToState( int state )
	{
		switch( state )
		{
		case (int)GAMESTATE.MAIN_MENU:	//MAIN MENU
			gameState = state;
			//Main music loop
            if ( musicEnabled && !musicObj_menus.audio.isPlaying )
            {
                PauseAllMusic();
                StartMenuMusic();
            }
			mainTimeScale = 1.0f;
			break;
		
		case (int)GAMESTATE.MAIN_GAME:	//MAIN GAME
			gameState = state;
			mainTimeScale = 1.0f;
			break;
		
		case (int)GAMESTATE.NEW_GAME:	//INITIALIZE A NEW GAME
			// NEW_GAME is never stored. It sets up music and sound and then records MAIN_GAME.
			gameState = (int)GAMESTATE.MAIN_GAME;
            PauseAllMusic();
			StartRandomGameMusic();
            StartNewGame();
			mainTimeScale = 1.0f;
			break;
		
		case (int)GAMESTATE.GAME_COMPLETE:	//GAME OVER
			gameState = state;
			break;
		
		case (int)GAMESTATE.COMPLETING_ROWS: //COMPLETING ROWS
			gameState = state;
			break;
		
		case (int)GAMESTATE.INIT_LEVEL_END: //INIT LEVEL END
			gameState = state;
			break;
		
		case (int)GAMESTATE.PAUSED: //PAUSED
			gameState = state;
            PauseAllMusic();
			mainTimeScale = 1.0f;
			break;

		case (int)GAMESTATE.RESUME_GAME:
			gameState = state;
            // Pairs with SetMusicEnabled: a change made while paused takes effect here.
            if ( musicEnabled && !currentSource.isPlaying )
            {
                currentSource.Play();
            }
			mainTimeScale = 1.0f;
			break;

		default:
			// Unknown states fall back to MAIN_MENU without touching the music.
			gameState = (int)GAMESTATE.MAIN_MENU;
			break;
		}
	}

	public IEnumerator PlayThisSound(int sound, bool clampPitch, float delay)
	{
		if(delay > 0.0f)
		{
			yield return new WaitForSeconds(delay);
		}
		// This resolves to the (int, bool) overload, after the optional delay.
		PlayThisSound(sound, clampPitch);
		
		yield return null;
	}
	public void PlayThisSound(int sound, bool clampPitch)
	{
		if (clampPitch)
		{
			// With clampPitch, the pitch is reset to 1.0. Otherwise it is randomised within plus
			// or minus 7.5%. Passing -1 below leaves whichever pitch was chosen.
			audio.pitch = 1.0f;
		}
		else
		{
			theMainScript.SetSoundPitch(UnityEngine.Random.Range(0.925f, 1.075f));
		}

		PlayThisSound(sound, -1.0f);
	}

    public void PlayThisSound(int sound, float specificPitch)
    {
        // Plays only when sound is enabled, an AudioSource is present and the clip slot is filled.
        if (GetSoundEnabled() && audio && audioClips[sound])
        {
			if ( specificPitch > 0.0f )
			{
				theMainScript.SetSoundPitch( specificPitch );
			}
            audio.PlayOneShot(audioClips[sound]);
        }
    }

    public void PlayThisSound_NormalPitch(int sound)
    {
        if (GetSoundEnabled() && soundObj_normalPitch && soundObj_normalPitch.audio && audioClips_normalPitch[sound])
        {
            soundObj_normalPitch.audio.PlayOneShot(audioClips_normalPitch[sound]);
        }
    }

	public void PlayDamageEnemyTileSound()
	{
		if ( damageEnemyTileNoPlayTimer > 0.0f )
		{
			return;
		}

		theMainScript.PlayThisSound((int)soundEnum.DAMAGE_ENEMY_TILE, true);
		// Allows at most one damage sound per second of HUD time.
		damageEnemyTileNoPlayTimer = 1.0f;
	}

	public void PlayGoodRobotVoice(int numCleared, float delay)
	{
		// The value goes into a shared field, so a later call overwrites what an earlier coroutine
		// that is still waiting will read. The coroutine is started by name so
		// PlayBadRobotVoice_Coroutine can stop it.
		lastGoodRobotVoiceValue = numCleared;
		StartCoroutine("PlayGoodRobotVoice_Coroutine", delay);
	}

	IEnumerator PlayGoodRobotVoice_Coroutine(float delay)
	{
		if ( delay > 0.0f )
		{
			yield return new WaitForSeconds(delay);
		}

		if ( robotVoiceNoPlayTimer < 0.0f )
		{
			// Larger clears count more toward the next line. With the counter at 2, clearing 16
			// takes it to -1, so a line plays.
			if ( lastGoodRobotVoiceValue > 20 )
			{
				numCallsBeforeRobotCanTalk -= 5;
			}
			else if ( lastGoodRobotVoiceValue > 14 )
			{
				numCallsBeforeRobotCanTalk -= 3;
			}
			else
			{
				numCallsBeforeRobotCanTalk--;
			}

			if ( numCallsBeforeRobotCanTalk <= 0 )
			{
				float rand = UnityEngine.Random.value;
				// Picks one of five lines, each with a 20% chance.
				if ( rand > 0.8f )
				{
					PlayThisSound_NormalPitch((int)soundEnum_B.COMPUTER_VOICE_EXCEPTIONAL);
				}
				else if ( rand > 0.6f )
				{
					PlayThisSound_NormalPitch((int)soundEnum_B.COMPUTER_VOICE_MAGNIFICENT);
				}
				else if ( rand > 0.4f )
				{
					PlayThisSound_NormalPitch((int)soundEnum_B.COMPUTER_VOICE_SMASHING);
				}
				else if ( rand > 0.2f )
				{
					PlayThisSound_NormalPitch((int)soundEnum_B.COMPUTER_VOICE_WELL_DONE);
				}
				else
				{
					PlayThisSound_NormalPitch((int)soundEnum_B.COMPUTER_VOICE_WONDERFUL);
				}

				robotVoiceNoPlayTimer = 1.0f;
				// Random.Range with ints excludes the upper bound, so the next line needs a budget
				// of 3 to 5 points.
				numCallsBeforeRobotCanTalk = UnityEngine.Random.Range(3, 6);
			}
		}
	}


    public void PlayBadRobotVoice(int damage, float delay)
    {
		lastBadRobotVoiceValue = damage;
		StartCoroutine("PlayBadRobotVoice_Coroutine", delay);
	}

	public IEnumerator PlayBadRobotVoice_Coroutine(float delay)
	{
		// A bad-voice request cancels any pending good-voice line.
		StopCoroutine("PlayGoodRobotVoice_Coroutine");
		if ( delay > 0.0f )
		{
			yield return new WaitForSeconds(delay);
		}

		if ( robotVoiceNoPlayTimer < 0.0f )
		{
			if ( lastBadRobotVoiceValue > 50 )
			{
				numCallsBeforeRobotCanTalk -= 5;
			}
			else if ( lastBadRobotVoiceValue > 15 )
			{
				numCallsBeforeRobotCanTalk -= 3;
			}
			else
			{
				numCallsBeforeRobotCanTalk--;
			}

			if ( numCallsBeforeRobotCanTalk <= 0 )
			{
				float rand = UnityEngine.Random.value;
				// Picks one of four lines, each with a 25% chance.
				if ( rand > 0.75f )
				{
					PlayThisSound_NormalPitch((int)soundEnum_B.COMPUTER_VOICE_INCONVENIENT);
				}
				else if ( rand > 0.5f )
				{
					PlayThisSound_NormalPitch((int)soundEnum_B.COMPUTER_VOICE_NOT_FAVORABLE);
				}
				else if ( rand > 0.25f )
				{
					PlayThisSound_NormalPitch((int)soundEnum_B.COMPUTER_VOICE_TERRIBLE);
				}
				else
				{
					PlayThisSound_NormalPitch((int)soundEnum_B.COMPUTER_VOICE_UNFORTUNATE);
				}

				
				robotVoiceNoPlayTimer = 1.0f;
				numCallsBeforeRobotCanTalk = UnityEngine.Random.Range(3, 6);
			}
		}
	}

	public void StartTypingSound()
	{
        // The count goes up even when sound is off, so the later StopTypingSound calls stay
        // balanced.
        numTypingCalls++;
		if ( GetSoundEnabled() && soundObj_typing != null && soundObj_typing.audio != null )
		{
			// A last pass still playing from StopTypingSound loops again.
			soundObj_typing.audio.loop = true;
			if ( !soundObj_typing.audio.isPlaying )
			{
				soundObj_typing.audio.Play();
			}
		}
	}

	public void StopTypingSound()
	{
        numTypingCalls--;
        // Only the last matching stop has an effect.
        if ( numTypingCalls > 0 )
        {
            return;
        }

		if ( soundObj_typing != null && soundObj_typing.audio != null && soundObj_typing.audio.isPlaying )
		{
			// Turning off loop lets the current pass finish rather than cutting it short.
			soundObj_typing.audio.loop = false;
		}

        // Extra stop calls clamp the count back to zero.
        if ( numTypingCalls < 0 )
        {
            numTypingCalls = 0;
        }
	}

    public void StopAllTypingSounds()
    {
        // Ignores the nesting count and ends the loop immediately.
        numTypingCalls = 0;
        if ( soundObj_typing != null && soundObj_typing.audio != null && soundObj_typing.audio.isPlaying )
        {
            soundObj_typing.audio.loop = false;
        }
    }

	public void SetSoundPitch( float val )
	{
		audio.pitch = val;
	}

	public void SetMusicPitch()
	{
		// Only the three game tracks follow the time scale; the menu and end tracks keep their
		// pitch.
		musicObj_game.audio.pitch = Time.timeScale;
		musicObj_game2.audio.pitch = Time.timeScale;
		musicObj_game3.audio.pitch = Time.timeScale;
	}

	//Fading
	public void PauseAllMusic()
	{
		// Cancels a fade in progress so it cannot later pause a source that has been restarted.
		StopCoroutine("FadeMusic");

		musicObj_menus.audio.Stop();
		musicObj_game.audio.Stop();
		musicObj_game2.audio.Stop();
		musicObj_game3.audio.Stop();
		musicObj_levelEnd_win.audio.Stop();
		musicObj_levelEnd_lose.audio.Stop();
		musicObj_wopr.audio.Stop();
	}

	public void StartFadingOutCurrentMusic(float delayBeforeFade)
	{
		// Captures the source at call time, so a later track change does not redirect the fade.
		fadeOutAudioSource = currentSource;
		StartCoroutine("FadeMusic", delayBeforeFade);
	}

	private IEnumerator FadeMusic( float delayBeforeFade)
	{
		yield return new WaitForSeconds(delayBeforeFade);
		while ( fadeOutAudioSource.volume > 0.02f )
		{
			// Each frame removes 1.25% of the volume, so the fade speed depends on frame rate.
			// From 0.15, it reaches 0.02 after about 160 frames.
			fadeOutAudioSource.volume = Mathf.Lerp(fadeOutAudioSource.volume, 0.0f, 0.0125f);
			yield return new WaitForEndOfFrame();
		}
		// Pauses the faded source and then restores its volume to musicVolume, ready for the next
		// play.
		fadeOutAudioSource.Pause();
		fadeOutAudioSource.volume = musicVolume;
	}
}
