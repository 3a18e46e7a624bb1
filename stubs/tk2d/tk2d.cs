// Stand-in for 2D Toolkit (tk2d, not its code): the sprite, text mesh, camera and camera anchor that the
// game's scripts call. A sprite is its name; nothing is drawn.
using UnityEngine;

public class tk2dSprite : MonoBehaviour
{
	public string spriteName;
	public void SetSprite(string name) { spriteName = name; }
}

public class tk2dTextMesh : MonoBehaviour
{
	public string text;
	public void Commit() { }
}

public class tk2dCamera : MonoBehaviour
{
	public Camera ScreenCamera { get { return GetComponent<Camera>(); } }
}

/// <summary>Places its object at the offset, in world units.</summary>
public class tk2dCameraAnchor : MonoBehaviour
{
	private Vector2 offset;
	public Vector2 AnchorOffsetPixels
	{
		get { return offset; }
		set
		{
			offset = value;
			transform.localPosition = new Vector3(value.x, value.y, transform.localPosition.z);
		}
	}
}
