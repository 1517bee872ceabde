// Stand-in for the NGUI library, written from what the scripts call: labels, sprites, textures, a grid,
// a scroll bar, click listeners, copying a prefab, and the language kept across starts.
using System.Linq;
using UnityEngine;

public class UILabel : MonoBehaviour
{
	public string text;
}

public class UISprite : MonoBehaviour { }

public class UITexture : MonoBehaviour
{
	public Texture mainTexture;
}

public class UIScrollBar : MonoBehaviour
{
	public float value;
}

public class UIGrid : MonoBehaviour
{
	public void Reposition()
	{
		transform.children = transform.children.OrderBy(t => t.gameObject.name, System.StringComparer.Ordinal).ToList();
	}
}

public class UIEventListener : MonoBehaviour
{
	public delegate void VoidDelegate(GameObject go);
	public VoidDelegate onClick;

	private void OnClick()
	{
		if (onClick != null) onClick(gameObject);
	}

	public static UIEventListener Get(GameObject go)
	{
		return go.GetComponent<UIEventListener>() ?? go.AddComponent<UIEventListener>();
	}
}

public static class NGUITools
{
	public static GameObject AddChild(GameObject parent, GameObject prefab)
	{
		GameObject go = new GameObject(prefab.name);
		go.activeSelf = false;
		go.transform.parent = parent.transform;
		// Components are copied member by member, so fields pointing into the prefab keep pointing
		// there, while Unity's Instantiate repoints them to the copies.
		foreach (Component c in prefab.components) go.components.Add(c.CopyTo(go));
		foreach (Transform t in prefab.transform.children.ToArray()) AddChild(go, t.gameObject);
		go.SetActive(prefab.activeSelf);
		return go;
	}

	public static void Destroy(GameObject go)
	{
		Engine.Remove(go);
	}
}

public static class Localization
{
	public static string language
	{
		get { return PlayerPrefs.GetString("Language"); }
		set { PlayerPrefs.SetString("Language", value); }
	}
}
