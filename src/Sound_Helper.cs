/*
 * Plays each game sound effect through one AudioSource that this component adds to its own object
 * in Start, with a mute state read from saved settings. Instance is set in Awake, but the source
 * exists only after Start, so a sound requested before Start has no source to play on.
 */
using UnityEngine;

public class Sound_Helper : MonoBehaviour {

	public static Sound_Helper Instance;

	public AudioClip jump;
	public AudioClip hit;
	public AudioClip score;
	public AudioClip die;
	public AudioClip coin_collect;
	public AudioClip button_click;
	public AudioClip exhaust;
	public AudioClip countDown;
	public AudioClip jumpAfterExhaust;
	public AudioClip speedUp;
	public AudioClip newBestScore;
	public AudioClip purchaseSomthing;
	public AudioClip whoosh;

	private AudioSource audioSource;

	void Awake () {
		
		Instance = this;

	}

	void Start () {

		audioSource = gameObject.AddComponent<AudioSource>();
		audioSource.playOnAwake = false;

		LoadPlayerPrefs ();

	}

	/// <summary>
	/// A saved value of 1 mutes the source, while 0, a missing key or any other value unmutes it.
	/// The method is public so a changed setting can be applied again at any time.
	/// </summary>
	public void LoadPlayerPrefs () {

		if(PlayerPrefs.GetInt("Settings_Is_Audio_OFF", 0) == 1) {
			audioSource.mute = true;
		} else {
			audioSource.mute = false;
		}

	}

	public void MakeSound_jump () {
		// PlayOneShot lets clips overlap on the single source, and the mute flag silences all of
		// them at once.
		audioSource.PlayOneShot(jump);
	}

	public void MakeSound_hit () {
		audioSource.PlayOneShot(hit);
	}

	public void MakeSound_die () {
		audioSource.PlayOneShot(die);
	}

	public void MakeSound_coin_collect () {
		audioSource.PlayOneShot(coin_collect);
	}

	public void MakeSound_button_click () {
		audioSource.PlayOneShot(button_click);
	}

	public void MakeSound_score () {
		audioSource.PlayOneShot(score);
	}

	public void MakeSound_exhaust () {
		audioSource.PlayOneShot(exhaust);
	}

	public void MakeSound_countDown () {
		audioSource.PlayOneShot(countDown);
	}

	public void MakeSound_jumpAfterExhaust () {
		audioSource.PlayOneShot(jumpAfterExhaust);
	}

	public void MakeSound_speedUp () {
		audioSource.PlayOneShot(speedUp);
	}

	public void MakeSound_purchaseSomthing () {
		audioSource.PlayOneShot(purchaseSomthing);
	}

	public void MakeSound_newBestScore () {
		audioSource.PlayOneShot(newBestScore);
	}

	public void MakeSound_whoosh () {
		audioSource.PlayOneShot(whoosh);
	}

}
