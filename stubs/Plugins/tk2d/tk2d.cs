// Stand-in for the 2D Toolkit (tk2d) plug-in: the sprite, sliced sprite, text mesh, UI item, sprite-from-texture and camera anchor components that the game's scripts use.
using UnityEngine;

/// <summary>
/// Base of the tk2d sprites. No mesh is built: the sprite keeps the name it was set to, its colour,
/// its flip and its sorting order, so the host can read what would be drawn.
/// </summary>
public class tk2dBaseSprite : MonoBehaviour
{
	public enum Anchor
	{
		UpperLeft,
		UpperCenter,
		UpperRight,
		MiddleLeft,
		MiddleCenter,
		MiddleRight,
		LowerLeft,
		LowerCenter,
		LowerRight
	}

	[SerializeField]
	private string _spriteName = string.Empty;

	[SerializeField]
	private Color _color = Color.white;

	[SerializeField]
	private bool _flipX = false;

	[SerializeField]
	private int _sortingOrder = 0;

	/// <summary>
	/// The name given to the last SetSprite (empty before any).
	/// </summary>
	public string CurrentSpriteName
	{
		get { return _spriteName; }
	}

	public Color color
	{
		get { return _color; }
		set { _color = value; }
	}

	public bool FlipX
	{
		get { return _flipX; }
		set { _flipX = value; }
	}

	public int SortingOrder
	{
		get { return _sortingOrder; }
	}

	/// <summary>
	/// Switches to the sprite of that name in the sprite's collection.
	/// </summary>
	public bool SetSprite(string name)
	{
		_spriteName = name ?? string.Empty;
		return true;
	}
}

public class tk2dSprite : tk2dBaseSprite
{
}

/// <summary>
/// A nine-sliced sprite stretched to its dimensions (in pixels).
/// </summary>
public class tk2dSlicedSprite : tk2dBaseSprite
{
	[SerializeField]
	private Vector2 _dimensions = new Vector2(50f, 50f);

	public Vector2 dimensions
	{
		get { return _dimensions; }
		set { _dimensions = value; }
	}
}

/// <summary>
/// A text label drawn with a tk2d font.
/// </summary>
public class tk2dTextMesh : MonoBehaviour
{
	[SerializeField]
	private string _text = string.Empty;

	[SerializeField]
	private Color _color = Color.white;

	public string text
	{
		get { return _text; }
		set { _text = value ?? string.Empty; }
	}

	public Color color
	{
		get { return _color; }
		set { _color = value; }
	}
}

/// <summary>
/// A clickable UI item. The scripts only switch it on and off through enabled.
/// </summary>
public class tk2dUIItem : MonoBehaviour
{
}

/// <summary>
/// Builds the sprite of its object from a texture. ForceBuild makes the sprite on the same object
/// (if any) show the texture, under the texture's name.
/// </summary>
public class tk2dSpriteFromTexture : MonoBehaviour
{
	public Texture texture;

	public void ForceBuild()
	{
		tk2dBaseSprite sprite = GetComponent<tk2dBaseSprite>();
		if (sprite != null)
		{
			sprite.SetSprite(texture != null ? texture.name : string.Empty);
		}
	}
}

/// <summary>
/// Keeps its object at a point of the camera's screen (a corner, an edge middle or the centre),
/// keeping its own z, each frame.
/// </summary>
public class tk2dCameraAnchor : MonoBehaviour
{
	[SerializeField]
	private Camera _anchorCamera;

	[SerializeField]
	private tk2dBaseSprite.Anchor _anchorPoint = tk2dBaseSprite.Anchor.UpperLeft;

	public Camera AnchorCamera
	{
		get { return _anchorCamera; }
		set
		{
			_anchorCamera = value;
			UpdateAnchor();
		}
	}

	public tk2dBaseSprite.Anchor AnchorPoint
	{
		get { return _anchorPoint; }
		set
		{
			_anchorPoint = value;
			UpdateAnchor();
		}
	}

	void Start()
	{
		UpdateAnchor();
	}

	void Update()
	{
		UpdateAnchor();
	}

	void UpdateAnchor()
	{
		if (_anchorCamera == null)
		{
			return;
		}

		float fx = 0.5f;
		float fy = 0.5f;
		switch (_anchorPoint)
		{
			case tk2dBaseSprite.Anchor.UpperLeft: fx = 0f; fy = 1f; break;
			case tk2dBaseSprite.Anchor.UpperCenter: fx = 0.5f; fy = 1f; break;
			case tk2dBaseSprite.Anchor.UpperRight: fx = 1f; fy = 1f; break;
			case tk2dBaseSprite.Anchor.MiddleLeft: fx = 0f; fy = 0.5f; break;
			case tk2dBaseSprite.Anchor.MiddleCenter: fx = 0.5f; fy = 0.5f; break;
			case tk2dBaseSprite.Anchor.MiddleRight: fx = 1f; fy = 0.5f; break;
			case tk2dBaseSprite.Anchor.LowerLeft: fx = 0f; fy = 0f; break;
			case tk2dBaseSprite.Anchor.LowerCenter: fx = 0.5f; fy = 0f; break;
			case tk2dBaseSprite.Anchor.LowerRight: fx = 1f; fy = 0f; break;
		}

		Vector3 point = _anchorCamera.ScreenToWorldPoint(new Vector3(fx * Screen.width, fy * Screen.height, 0f));
		Vector3 position = transform.position;
		position.x = point.x;
		position.y = point.y;
		transform.position = position;
	}
}
