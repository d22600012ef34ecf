/*
 * Builds GUITexture objects whose texture is loaded from the Menu resources folder under the
 * object's own name. They can be parented, and they can be given a Buttons component to act as
 * buttons. The base createImage sets every default, and the other overloads call it and then
 * override the inset or the parent. getSizeW and getSizeH turn a percentage into screen pixels, so
 * 50 on an 800-pixel-wide screen gives 400.
 */
using UnityEngine;

public class ManagerMenu : MonoBehaviour
{
	public static GameObject createImage (string name)
	{
		GameObject image = new GameObject(name);
		image.AddComponent<GUITexture>();
		image.transform.localPosition = Vector3.zero;
		image.transform.localScale = Vector3.zero;
		image.guiTexture.pixelInset = new Rect(0, 0, Screen.width, Screen.height);
		// If no Menu resource matches the name, the as-cast yields null and the texture stays
		// empty.
		image.guiTexture.texture = Resources.Load("Menu/" + name) as Texture2D;
		
		return image;
	}
	
	public static GameObject createImage (string name, GameObject parent)
	{
		GameObject image = createImage(name);
		image.transform.parent = parent.transform;
		
		return image;
	}

	public static GameObject createImage (string name, Rect position)
	{
		GameObject image = createImage(name);
		image.guiTexture.pixelInset = position;

		return image;
	}

	public static GameObject createImage (string name, Rect position, GameObject parent)
	{
		GameObject image = createImage(name, position);
		image.transform.parent = parent.transform;
		
		return image;
	}

	public static GameObject createButton (string name, Rect position)
	{
		GameObject image = createImage(name, position);
		image.AddComponent<Buttons>();

		return image;
	}

	public static GameObject createButton (string name, Rect position, GameObject parent)
	{
		GameObject image = createImage(name, position);
		image.AddComponent<Buttons>();
		image.transform.parent = parent.transform;

		return image;
	}

	public static float getSizeW (float size)
	{
		return (Screen.width * size) / 100F;
	}

	public static float getSizeH (float size)
	{
		return (Screen.height * size) / 100.0F;
	}
}
