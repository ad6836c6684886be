// Stand-in for 2D Toolkit (tk2d): a sprite collection naming sprites by id, sprites raising
// SpriteChanged on every change, and an animator that records the clip it plays. Frames are art:
// the host steps them by setting sprites. Not 2D Toolkit.
using System;
using System.Collections.Generic;
using UnityEngine;

public class tk2dSpriteDefinition
{
	public string name;
}

/// <summary>Gives each sprite name an id, in the order the names are first used.</summary>
public class tk2dSpriteCollectionData
{
	internal List<string> spriteNames = new List<string>();

	public int GetSpriteIdByName(string name)
	{
		int id = spriteNames.IndexOf(name);
		if (id >= 0) return id;
		spriteNames.Add(name);
		return spriteNames.Count - 1;
	}
}

public class tk2dBaseSprite : MonoBehaviour
{
	[SerializeField] tk2dSpriteCollectionData Collection = new tk2dSpriteCollectionData();
	[SerializeField] int id;
	public Color color = Color.white;
	public Vector3 scale = Vector3.one;
	public event Action<tk2dBaseSprite> SpriteChanged;

	public int spriteId
	{
		get { return id; }
		set
		{
			id = value;
			if (SpriteChanged != null) SpriteChanged(this);
		}
	}
	public tk2dSpriteDefinition CurrentSprite { get { return new tk2dSpriteDefinition { name = Collection.spriteNames.Count > id ? Collection.spriteNames[id] : "" }; } }
	public int GetSpriteIdByName(string name) { return Collection.GetSpriteIdByName(name); }
	public void SetSprite(string name) { spriteId = GetSpriteIdByName(name); }
	public void SetSprite(int newSpriteId) { spriteId = newSpriteId; }
}
public class tk2dSprite : tk2dBaseSprite { }

public class tk2dSpriteAnimationClip
{
	public string name;
}
public class tk2dSpriteAnimator : MonoBehaviour
{
	public tk2dSpriteAnimationClip CurrentClip;
	public void Play(string name) { CurrentClip = new tk2dSpriteAnimationClip { name = name }; }
	public void Stop() { CurrentClip = null; }
}
