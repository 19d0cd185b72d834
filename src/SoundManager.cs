/*
 * Plays short sound effects through the one AudioSource on a persistent single instance, the first
 * created; later copies destroy their GameObject. Each call swaps the clip, so a new effect cuts
 * off the one already playing.
 */
using UnityEngine;

/// <summary>
/// SE管理
/// </summary>
public class SoundManager : MonoBehaviour
{
	private static SoundManager _instance = null;
	public static SoundManager instance
	{
		get
		{
			if(_instance == null)
			{
				Debug.LogError("SoundManager is null.");
			}
			return _instance;
		}
	}

	/// <summary>
	/// Values index soundList, so the inspector array must follow this order.
	/// </summary>
	public enum SoundID
	{
		POPUP_QUIT,
		RESULT_ONCE,
		POPUP_BUY,
		BTN_START,
	};

	public AudioClip[] soundList;
	/// <summary>
	/// The component on this object, taken in Awake.
	/// </summary>
	private AudioSource asSound;



	void Awake()
	{
		if(_instance == null)
		{
			_instance = this;
			DontDestroyOnLoad(this);
		}
		else
		{
			Destroy(gameObject);
		}
		asSound = gameObject.GetComponent<AudioSource>();
	}

	// Use this for initialization
	void Start()
	{
	}
	
	// Update is called once per frame
	void Update()
	{
	
	}

	public void PlaySound(int index)
	{
		// An index at or past the array's end is ignored.
		if(index >= soundList.Length)
		{
			return;
		}

		asSound.clip = soundList[index];
		asSound.loop = false;
		asSound.Play();
	}

	public void PlaySoundDelayed(int index, float _delay)
	{
		if(index >= soundList.Length)
		{
			return;
		}

		asSound.clip = soundList[index];
		asSound.loop = false;
		// The delay is in seconds.
		asSound.PlayDelayed(_delay);
	}

	public void StopSound()
	{
		asSound.Stop();
	}

	/*============================*/
	// Volume
	/*============================*/
	public void SetVolume(float _volume)
	{
		asSound.volume = _volume;
	}

	public void SetLoop(bool _loop)
	{
		asSound.loop = _loop;
	}
}
