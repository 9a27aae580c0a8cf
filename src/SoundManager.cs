using UnityEngine;

public class SoundManager : SingeltonBase<SoundManager>
{
	public AudioSource musicSource;
	public AudioSource effectSource;
	// One clip per GameManager.SoundState, in its order.
	public AudioClip[] clips;

	// Plays the clip of the game manager's sound state on the effects source; NONE plays nothing.
	public void PlaySound()
	{
		GameManager.SoundState state = GameManager.Instance.GetSoundState();
		if (state != GameManager.SoundState.NONE)
			effectSource.PlayOneShot(clips[(int)state]);
	}

	public void muteMusicExceptEffectSource()
	{
		musicSource.mute = true;
	}

	public void UnMuteSound()
	{
		effectSource.mute = false;
	}

	public void UnMuteMusic()
	{
		musicSource.mute = false;
	}
}
