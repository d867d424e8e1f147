using UnityEngine;

/// <summary>
/// Plays the sound effects kept under Resources/Sounds through this object's AudioSource.
/// </summary>
public class AudioManager : SingletonMonoBehaviour<AudioManager>
{
	public void PlaySE(string seName)
	{
		AudioSource source = GetComponent<AudioSource>();
		source.clip = Resources.Load<AudioClip>("Sounds/" + seName);
		source.Play();
	}
}
