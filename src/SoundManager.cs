using UnityEngine;
using System.Collections;

/// <summary>
/// Plays the active location's music and the tap, attack and coin sounds. The "music" and "sound"
/// settings (1 on, anything else off) are set on a first launch and flipped from the options tab.
/// </summary>
public class SoundManager : GameClass
{
	public AudioSource musicSource;
	public AudioSource soundSource;

	public AudioClip tapClip;
	public AudioClip coinClip;
	public AudioClip swordClip;
	public AudioClip bowClip;
	public AudioClip staffClip;

	void Start()
	{
		soundSource.mute = !IsSoundOn();
		StartCoroutine(StartMusicIEnumerator());
	}

	/// <summary>
	/// Waits for the end of the first frame, by which time the GameManager's Start has set the
	/// main location.
	/// </summary>
	IEnumerator StartMusicIEnumerator()
	{
		yield return new WaitForEndOfFrame();

		ChangeMusic();
	}

	public bool IsMusicOn()
	{
		return GetSaveManager().GetSaveData("music") == 1;
	}

	public bool IsSoundOn()
	{
		return GetSaveManager().GetSaveData("sound") == 1;
	}

	/// <summary>
	/// Starts the active location's clip from the beginning; with music off it only stops the music.
	/// </summary>
	public void ChangeMusic()
	{
		musicSource.Stop();
		musicSource.clip = GetLocation().locationClip;
		musicSource.loop = true;

		if (IsMusicOn())
		{
			musicSource.Play();
		}
	}

	/// <summary>
	/// Options button: flips the music setting, stops or restarts the music and redraws the tab.
	/// </summary>
	public void ToggleMusic()
	{
		if (IsMusicOn())
		{
			GetSaveManager().SaveData("music", 0);
		}
		else
		{
			GetSaveManager().SaveData("music", 1);
		}

		ChangeMusic();
		GetUIManager().coreUI.UpdatePanel();
	}

	/// <summary>
	/// Options button: flips the sound setting, mutes or unmutes the effects and redraws the tab.
	/// </summary>
	public void ToggleSound()
	{
		if (IsSoundOn())
		{
			GetSaveManager().SaveData("sound", 0);
		}
		else
		{
			GetSaveManager().SaveData("sound", 1);
		}

		soundSource.mute = !IsSoundOn();
		GetUIManager().coreUI.UpdatePanel();
	}

	public void PlayTapSound()
	{
		PlaySound(tapClip);
	}

	public void CollectCoinSound()
	{
		PlaySound(coinClip);
	}

	public void PlayAttackSound(WeaponType weaponType)
	{
		switch (weaponType)
		{
		case WeaponType.Bow:
			PlaySound(bowClip);
			break;
		case WeaponType.Staff:
			PlaySound(staffClip);
			break;
		default:
			PlaySound(swordClip);
			break;
		}
	}

	/// <summary>
	/// Effects overlap one another on the one source; nothing plays while sound is off.
	/// </summary>
	void PlaySound(AudioClip clip)
	{
		if (IsSoundOn())
		{
			soundSource.PlayOneShot(clip);
		}
	}
}
