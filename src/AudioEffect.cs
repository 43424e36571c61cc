using UnityEngine;

/// <summary>
/// Sound effects, each played once on this object's AudioSource. Current is the one in the loaded
/// scene.
/// </summary>
public class AudioEffect : MonoBehaviour {
	public static AudioEffect Current;
	public AudioClip good;
	public AudioClip great;
	public AudioClip amazing;
	public AudioClip countingScore;
	public AudioClip playerJump;
	public AudioClip shootBullet;
	public AudioClip enemyDamage;
	public AudioClip gameOver;
	private AudioSource audioSource;

	void Awake ()
	{
		// Each AudioEffect that wakes replaces Current, so after a scene load it is the new
		// scene's one.
		Current = this;
		// Without an AudioSource on the object, every Play call throws.
		audioSource = GetComponent<AudioSource>();
	}

	public void PlayGood() { audioSource.PlayOneShot(good); }
	public void PlayGreat() { audioSource.PlayOneShot(great); }
	public void PlayAmazing() { audioSource.PlayOneShot(amazing); }
	public void PlayCountingScore() { audioSource.PlayOneShot(countingScore); }
	public void PlayPlayerJump() { audioSource.PlayOneShot(playerJump); }
	public void PlayShootBullet() { audioSource.PlayOneShot(shootBullet); }
	public void PlayEnemyDamage() { audioSource.PlayOneShot(enemyDamage); }
	public void PlayGameOver() { audioSource.PlayOneShot(gameOver); }
}
