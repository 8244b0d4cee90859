using UnityEngine;

/// <summary>
/// Background music, made in the first scene and kept across scenes. The volume follows MusicState.
/// </summary>
public class BGSoundManager : KeptAcrossScenes<BGSoundManager>
{
	public AudioSource _Source;
	public AudioClip[] arr_BGClips;

	void Awake ()
	{
		if (KeepFirstCopy ())
			_Source.volume = StaticVariables.MusicState;
	}

	/// <summary>
	/// Plays track index (1-based), looping.
	/// </summary>
	public void PlayBGSound (int index)
	{
		_Source.clip = arr_BGClips [index - 1];
		_Source.loop = true;
		_Source.Play ();
	}

	public void SetBGVolume (int state)
	{
		_Source.volume = state;
	}

	/// <summary>
	/// Fades the volume to val, but never above MusicState, so muted music stays muted.
	/// </summary>
	public void SetBGVolumeTween (float val)
	{
		iTween.ValueTo (gameObject, iTween.Hash ("from", _Source.volume, "to", Mathf.Clamp (val, 0f, StaticVariables.MusicState), "time", 0.5f, "onupdate", "OnVolumeChange", "onupdatetarget", gameObject));
	}

	public void OnVolumeChange (float val)
	{
		_Source.volume = val;
	}
}
