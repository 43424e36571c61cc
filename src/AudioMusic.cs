using UnityEngine;

/// <summary>
/// Background music on this object's AudioSource. Current is the one in the loaded scene.
/// </summary>
public class AudioMusic : MonoBehaviour {
	public static AudioMusic Current;
	public AudioClip gameOver;
	public AudioClip gameCompleted;
	private AudioSource audioSource;

	void Awake ()
	{
		Current = this;
		audioSource = GetComponent<AudioSource>();
	}

	public void PlayGameOver()
	{
		PlayMusic(gameOver);
	}

	public void PlayGameCompleted()
	{
		PlayMusic(gameCompleted);
	}

	void PlayMusic(AudioClip music)
	{
		audioSource.clip = music;
		audioSource.Play();
	}
}
