using UnityEngine;

/// <summary>
/// Sound effects, each played once, made in the first scene and kept across scenes. The volume
/// follows SoundState.
/// </summary>
public class EffectsSoundManager : KeptAcrossScenes<EffectsSoundManager>
{
	public AudioSource _Source;
	public AudioClip clip_Button, clip_GunSelected, clip_LevelFailed, clip_ZombieHitPlayer, clip_ZombieHitPeople;

	void Awake ()
	{
		if (KeepFirstCopy ())
			_Source.volume = StaticVariables.SoundState;
	}

	public void PlayButtonSound ()
	{
		_Source.PlayOneShot (clip_Button);
	}

	public void PlayGunSelectedSound ()
	{
		_Source.PlayOneShot (clip_GunSelected);
	}

	public void PlayLFSound ()
	{
		_Source.PlayOneShot (clip_LevelFailed);
	}

	public void PlayZombieHitPlayerSound ()
	{
		_Source.PlayOneShot (clip_ZombieHitPlayer);
	}

	public void PlayZombieHitPeopleSound ()
	{
		_Source.PlayOneShot (clip_ZombieHitPeople);
	}

	public void SetEffectsVolume (int state)
	{
		_Source.volume = state;
	}
}
