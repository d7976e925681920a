/*
 * SoundManager is a singleton that swaps the clip on its single AudioSource and restarts it.
 * Choosing menu or in-game music replaces whatever was playing.
 */
using UnityEngine;

/// <summary>
/// Plays the menu or the in-game music on one AudioSource.
/// </summary>
public class SoundManager : MonoBehaviour {

	private static SoundManager _instance;

	public AudioSource Music;
	public AudioClip MenuClip;
	public AudioClip IngameClip;

	public static SoundManager Instance
	{
		get
		{
			if (_instance == null)
			{
				Debug.LogError("Instance of SoundManager wasn't find");
			}
			return _instance;
		}
	}

	void Awake()
	{
		if (_instance != null)
		{
			return;
		}
		_instance = this;
	}

	public void MusicMenuplay()
	{
		Music.clip = MenuClip;
		Music.Play();
	}

	public void MusicIngamePlay()
	{
		Music.clip = IngameClip;
		Music.Play();
	}
}
