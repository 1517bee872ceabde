/*
 * Shows a scrolling list of ads fetched from a server. Each time the screen is enabled it clears
 * the grid and checks reachability. It then either shows a no-connection label or starts a
 * coroutine that posts platform and language, splits the reply into records and builds one button
 * per record. Returning from pause stops any pending request and reruns the same enable path.
 * Tapping an ad opens its URL, and the back button returns through MyScreensLoader.
 */
using UnityEngine;
using System.Collections;

public class MyInAppAdManager : MonoBehaviour {
	
	public GameObject LblAdOrder_Prefab;	
	public GameObject lbl_verifyInternet;
	public GameObject lbl_loading;
	
	public GameObject BackButton;


	private void Awake ()
	{
		if(BackButton != null){
			// Set once in Awake; assigning onClick replaces any handler attached earlier.
			UIEventListener.Get(BackButton).onClick = BackButtonOnClick;
		}		
	}
	
	private void OnEnable()
	{
		// Clearing first keeps re-enabling the screen from stacking a second set of ad buttons.
		DestroyInAppAdButtons();		
	
		if(IsThereInternetConnection())
		{
			lbl_verifyInternet.SetActive(false);
			lbl_loading.SetActive(true);
			StartCoroutine(loadAdsNew());	
		}
		else
		{			
			lbl_verifyInternet.SetActive(true);
			lbl_loading.SetActive(false);
		}
	}
	
	void OnApplicationPause(bool pause)
	{
		if(pause == false)
		{
			// Stopping the running request before rerunning OnEnable keeps an older reply from
			// adding buttons after the grid is cleared.
			StopAllCoroutines();
			OnEnable();
		}
	}
	
	private void DestroyInAppAdButtons()
	{
		GameObject Grid = GameObject.Find ("/UI Root/Camera/InAppAdScreen/Scrollview/Grid");
		while(Grid.transform.childCount > 0) 
		{
			NGUITools.Destroy(Grid.transform.GetChild(0).gameObject);
		}
		Grid.GetComponent<UIGrid>().Reposition();
	}
	
	private void BackButtonOnClick(GameObject receivedObj)
	{
		GameObject.Find("SoundManager").GetComponent<MySoundManager>().PlaySoundClick();
		GameObject.Find("GameManager").GetComponent<MyScreensLoader>().GoBack();
	}
	
	
	
	
	
	private IEnumerator loadAdsNew()
	{
	 	WWWForm form = new WWWForm();
			form.AddField("platform", MyGameConstants.IN_APP_AD_PLATFORM);
			form.AddField("language", Localization.language);
	        WWW InAppAdData = new WWW(MyGameConstants.IN_APP_AD_URL, form);		
        yield return InAppAdData;
		// The loading label is hidden whether the request succeeded or failed.
		lbl_loading.SetActive(false);
	    if (InAppAdData.error != null)
        {
            Debug.Log(InAppAdData.error);
			lbl_verifyInternet.SetActive(true);
        }
	    else
	    {			
			showAd(InAppAdData.text);
		}
    }
	
	private void showAd(string adString)
	{
		GameObject Grid = GameObject.Find ("/UI Root/Camera/InAppAdScreen/Scrollview/Grid");
		
		// The reply is a flat pipe-separated list with four fields per ad: name, description, icon
		// and URL. Integer division drops an incomplete last record, so 9 fields give 2 ads and
		// the ninth field is ignored.
		string[] stringList = adString.Split('|');
		int adLength = stringList.Length/4;
		for(int i = 0 ; i < adLength ; i++) 
		{
			GameObject lblAdOrderNew = NGUITools.AddChild(Grid, LblAdOrder_Prefab);						
			// The first ad is named "7000", while appOrder counts from 1.
			lblAdOrderNew.name = (MyGameConstants.PREFIX_IN_APP_AD_ID + i).ToString();
			MyInAppAdButtonManager InAppButtonManager = lblAdOrderNew.GetComponent<MyInAppAdButtonManager>();

			InAppButtonManager.appOrder = (i+1).ToString();
			InAppButtonManager.appName = stringList[i*4];
			InAppButtonManager.appDescription = stringList[i*4 + 1].Replace("<br>", "\n");
			InAppButtonManager.appIcon = stringList[i*4 + 2];
			InAppButtonManager.appURL = stringList[i*4 + 3];			
			
			UIEventListener.Get(lblAdOrderNew).onClick = AdButtonOnClick;
		}
		Grid.GetComponent<UIGrid>().Reposition();
		
		GameObject scrollview = GameObject.Find ("/UI Root/Camera/InAppAdScreen/Scrollview");
		// Resets the scroll bar to 0 after the grid is rebuilt.
		scrollview.GetComponent<UIScrollBar>().value = 0;
	}

	private void AdButtonOnClick(GameObject ReceivedGO)
	{
		GameObject.Find("SoundManager").GetComponent<MySoundManager>().PlaySoundClick();
		Application.OpenURL(ReceivedGO.GetComponent<MyInAppAdButtonManager>().appURL);
	}

	private bool IsThereInternetConnection()
	{
		// Only NotReachable counts as offline. If the device has a network but the server fails,
		// the coroutine's error branch shows the no-connection label instead.
		if(Application.internetReachability == NetworkReachability.NotReachable)
			return false;

		return true;
	}
}
