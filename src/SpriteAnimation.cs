using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Steps the UISprite beside it through Frames, one every FrameTime seconds while Auto_Play is on,
/// backwards while Revers is on; at the end it loops with Repeat, otherwise it stops.
/// </summary>
public class SpriteAnimation : MonoBehaviour {

	public List<string> Frames = new List<string>();
	public float FrameTime = 0.1f;

	public bool Auto_Play;
	public bool Repeat;
	public bool Revers;

	private UISprite _sprite;
	private int _frame;
	private float _time;

	void Awake()
	{
		_sprite = (UISprite)GetComponent("UISprite");
	}

	public void NextSprite()
	{
		Show((_frame + 1) % Frames.Count);
	}

	public void ReversOn()
	{
		Revers = true;
		Auto_Play = true;
	}

	public void UP()
	{
		_time = 0;
		Show(0);
	}

	void Show(int frame)
	{
		_frame = frame;
		_sprite.spriteName = Frames[frame];
	}

	void Update()
	{
		if (!Auto_Play || Frames.Count == 0)
		{
			return;
		}
		_time += Time.deltaTime;
		if (_time < FrameTime)
		{
			return;
		}
		_time = 0;
		int last = Revers ? 0 : Frames.Count - 1;
		if (_frame == last && !Repeat)
		{
			Auto_Play = false;
			return;
		}
		Show(_frame == last ? Frames.Count - 1 - last : _frame + (Revers ? -1 : 1));
		if (_frame == last && !Repeat)
		{
			Auto_Play = false;
		}
	}
}
