// Replacement for the SpriteManager / LinkedSpriteManager sprite batcher (not the original): it keeps
// each sprite's size, UVs, colour, layer and shown state; nothing is drawn.
using System.Collections.Generic;
using UnityEngine;

public class Sprite
{
	public GameObject client;
	public float width, height;
	public Vector2 lowerLeftUV, uvDimensions;
	public Color color = Color.white;
	public int drawLayer;
	public bool billboarded, hidden;

	public void SetColor(Color c) { color = c; }
	public void SetDrawLayer(int layer) { drawLayer = layer; }
}

public class SpriteManager : MonoBehaviour
{
	public Material material;
	protected readonly List<Sprite> sprites = new List<Sprite>();

	Vector2 SheetSize
	{
		get
		{
			Texture t = material != null ? material.mainTexture : null;
			return t != null ? new Vector2(t.width, t.height) : new Vector2(1024, 1024);
		}
	}

	/// <summary>A pixel of the sheet (from its top-left corner) as a UV coordinate (from the bottom-left).</summary>
	public Vector2 PixelCoordToUVCoord(int x, int y)
	{
		Vector2 size = SheetSize;
		return new Vector2(x / size.x, 1f - y / size.y);
	}

	public Vector2 PixelSpaceToUVSpace(Vector2 pixels)
	{
		Vector2 size = SheetSize;
		return new Vector2(pixels.x / size.x, pixels.y / size.y);
	}

	public Sprite AddSprite(GameObject client, float width, float height, Vector2 lowerLeftUV, Vector2 uvDimensions, bool billboarded)
	{
		Sprite s = new Sprite { client = client, width = width, height = height, lowerLeftUV = lowerLeftUV, uvDimensions = uvDimensions, billboarded = billboarded };
		sprites.Add(s);
		return s;
	}

	public Sprite AddSprite(GameObject client, float width, float height, int leftPixelX, int bottomPixelY, int pixelWidth, int pixelHeight, bool billboarded)
	{
		return AddSprite(client, width, height, PixelCoordToUVCoord(leftPixelX, bottomPixelY), PixelSpaceToUVSpace(new Vector2(pixelWidth, pixelHeight)), billboarded);
	}

	public void ShowSprite(Sprite s) { s.hidden = false; }
	public void HideSprite(Sprite s) { s.hidden = true; }
}

public class LinkedSpriteManager : SpriteManager { }
