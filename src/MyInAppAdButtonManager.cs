/*
 * Fills a cross-promotion button. The text setters write into child UILabels chosen by index: 0
 * for order, 1 for name and 2 for description. appIcon downloads an image from
 * IN_APP_AD_ICON_FOLDER plus the icon name into the child UITexture, and the downloaded texture is
 * destroyed with the object. appURL is only stored.
 */
using UnityEngine;
using System.Collections;

public class MyInAppAdButtonManager : MonoBehaviour {

	private string _order = null;
	private string _icon = null;
	private string _name = null;
	private string _description = null;
	private string _url = null;
	private Texture2D iconTexture = null;
	
	public string appOrder
	{
		get { return _order; }
		set
		{
			_order = value;
			// The index depends on the hierarchy order of the child labels; with fewer than three
			// labels this throws.
			gameObject.GetComponentsInChildren<UILabel>()[0].text = _order;	
		}
	}
	
	public string appIcon
	{
		get { return _icon; }
		set
		{
			_icon = value;
			// Each set starts a new download; earlier downloads are not stopped.
			StartCoroutine(ChangeIcon());
		}
	}

	public string appName
	{
		get { return _name; }
		set
		{
			_name = value;
			gameObject.GetComponentsInChildren<UILabel>()[1].text = _name;	
		}
	}

	public string appDescription
	{
		get { return _description; }
		set
		{
			_description = value;
			gameObject.GetComponentsInChildren<UILabel>()[2].text = _description;	
		}
	}

	public string appURL
	{
		get { return _url; }
		set
		{
			_url = value;
		}
	}
	
	private IEnumerator ChangeIcon()
    {
		string iconURL = MyGameConstants.IN_APP_AD_ICON_FOLDER + _icon;
		WWW www = new WWW(iconURL);
	    yield return www;
		// If the download fails, the current texture is kept.
		if(www.error != null)
			yield break;
		UITexture texture_icon = gameObject.GetComponentInChildren<UITexture>();
		// The reference is kept so that OnDestroy can free the texture.
		texture_icon.mainTexture = iconTexture = www.texture;
	}

	private void OnDestroy()
	{
		if(iconTexture != null)
			Destroy(iconTexture);
	}
}
