// Stand-in for the 2D Toolkit sprite plug-in (tk2d): sprites, animated sprites and text meshes
// keep the state that the scripts set (sprite id, colour, scale, clip, text) and draw nothing.
// The sprite collection is a blank placeholder that holds every sprite name it is asked for.
using System;
using System.Collections.Generic;
using UnityEngine;

public class tk2dSpriteCollectionData
{
	internal static readonly tk2dSpriteCollectionData blank = new tk2dSpriteCollectionData();

	/// <summary>host: the names of the sprites; a sprite's id is its index here.</summary>
	public readonly List<string> spriteNames = new List<string> { "blank" };

	internal int GetSpriteIdByName(string name)
	{
		int id = spriteNames.IndexOf(name);
		if (id < 0)
		{
			spriteNames.Add(name);
			id = spriteNames.Count - 1;
		}
		return id;
	}
}

[RequireComponent(typeof(Renderer))]
public class tk2dBaseSprite : MonoBehaviour
{
	/// <summary>host: the collection the sprite draws from.</summary>
	public tk2dSpriteCollectionData collection = tk2dSpriteCollectionData.blank;

	public Color color { get; set; } = Color.white;
	public Vector3 scale { get; set; } = new Vector3(1f, 1f, 1f);
	public int spriteId { get; set; }

	public int GetSpriteIdByName(string name) { return collection.GetSpriteIdByName(name); }
}

public class tk2dSprite : tk2dBaseSprite
{
}

public class tk2dSlicedSprite : tk2dBaseSprite
{
}

public class tk2dSpriteAnimationClip
{
	public enum WrapMode { Loop, LoopSection, Once, PingPong, RandomFrame, RandomLoop, Single }

	internal string name;
	internal float length;
	public WrapMode wrapMode;
}

public class tk2dAnimatedSprite : tk2dSprite
{
	public delegate void AnimationCompleteDelegate(tk2dAnimatedSprite sprite, int clipId);

	public AnimationCompleteDelegate animationCompleteDelegate;

	tk2dSpriteAnimationClip[] clips = new tk2dSpriteAnimationClip[0];
	int clipId = -1;
	float clipTime;
	bool playing;

	/// <summary>host: adds a clip of this length in seconds.</summary>
	public void AddClip(string name, float length, tk2dSpriteAnimationClip.WrapMode wrapMode)
	{
		tk2dSpriteAnimationClip[] more = new tk2dSpriteAnimationClip[clips.Length + 1];
		clips.CopyTo(more, 0);
		more[clips.Length] = new tk2dSpriteAnimationClip { name = name, length = length, wrapMode = wrapMode };
		clips = more;
	}

	public tk2dSpriteAnimationClip CurrentClip { get { return clipId < 0 ? null : clips[clipId]; } }

	public void Play(string name)
	{
		clipId = Array.FindIndex(clips, c => c.name == name);
		if (clipId < 0)
		{
			Debug.LogError("Unable to find clip named '" + name + "' in the animation library");
			return;
		}
		clipTime = 0f;
		playing = true;
	}

	public void Stop() { playing = false; }

	void Update()
	{
		if (!playing)
			return;
		clipTime += Time.deltaTime;
		tk2dSpriteAnimationClip clip = clips[clipId];
		if (clipTime < clip.length)
			return;
		if (clip.wrapMode == tk2dSpriteAnimationClip.WrapMode.Once)
		{
			playing = false;
			if (animationCompleteDelegate != null)
				animationCompleteDelegate(this, clipId);
		}
		else
			clipTime -= clip.length;
	}
}

[RequireComponent(typeof(Renderer))]
public class tk2dTextMesh : MonoBehaviour
{
	/// <summary>host: the text that the last Commit put on screen.</summary>
	public string shownText { get; private set; } = "";

	public string text { get; set; } = "";
	public Color color { get; set; } = Color.white;
	public Color color2 { get; set; } = Color.white;
	public bool useGradient { get; set; }
	public int textureGradient { get; set; }
	public Vector3 scale { get; set; } = new Vector3(1f, 1f, 1f);

	public void Commit() { shownText = text; }
}
