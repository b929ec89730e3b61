// Replaces NGUI's UIBasicSprite, UISprite and UIAtlas: a sprite is a widget that shows one named picture of an
// atlas (how it is drawn, and how much of it when filled); the atlas has the texture and lists its pictures with their sizes.
using System.Collections.Generic;
using UnityEngine;

public abstract class UIBasicSprite : UIWidget
{
	public enum Type
	{
		Simple,
		Sliced,
		Tiled,
		Filled,
		Advanced,
	}

	[SerializeField] protected Type mType = Type.Simple;
	[SerializeField] protected float mFillAmount = 1f;

	public Type type
	{
		get { return mType; }
		set { mType = value; }
	}

	// how much of a Filled sprite shows, 0 to 1
	public float fillAmount
	{
		get { return mFillAmount; }
		set { mFillAmount = Mathf.Clamp01(value); }
	}
}

public class UISprite : UIBasicSprite
{
	[SerializeField] private UIAtlas mAtlas;
	[SerializeField] private string mSpriteName;

	public UIAtlas atlas
	{
		get { return mAtlas; }
		set { mAtlas = value; }
	}

	public string spriteName
	{
		get { return mSpriteName; }
		set { mSpriteName = value; }
	}

	// the atlas's texture
	public Texture mainTexture { get { return mAtlas != null ? mAtlas.texture : null; } }

	// takes the size of its picture in the atlas
	public override void MakePixelPerfect()
	{
		base.MakePixelPerfect();
		UISpriteData data = mAtlas != null ? mAtlas.GetSprite(mSpriteName) : null;
		if (data != null) SetDimensions(data.width, data.height);
	}
}

[System.Serializable]
public class UISpriteData
{
	public string name = "Sprite";
	public int width;
	public int height;
}

public class UIAtlas : MonoBehaviour
{
	[SerializeField] private Material mMaterial;
	[SerializeField] private List<UISpriteData> mSprites = new List<UISpriteData>();

	public Texture texture { get { return mMaterial != null ? mMaterial.mainTexture : null; } }

	internal UISpriteData GetSprite(string name)
	{
		if (string.IsNullOrEmpty(name)) return null;
		foreach (UISpriteData s in mSprites)
		{
			if (s.name == name) return s;
		}
		return null;
	}
}
