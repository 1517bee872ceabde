using UnityEngine;
using System.IO;

[RequireComponent(typeof (MyScreensLoader))]
public class MyGameManager : MonoBehaviour {
	
	void Start ()
	{
		// A stored zero marks the first launch. Coins are saved before the flag is set to 1.
		if(MyPlayerPrefsManager.loadZeroIfFirstTime() == 0)
		{
			MyPlayerPrefsManager.saveCoin(MyGameConstants.COIN_FIRST_TIME);
			MyPlayerPrefsManager.saveZeroIfFirstTime(1);
		}
		
		//Setup the path where application will store its database
		MyGameConstants.DB_CONNECTION_STRING_FILE_QUESTION = "URI=file:" + Application.persistentDataPath + "/" + MyGameConstants.FILE_QUESTION_NAME;
		MyGameConstants.DB_CONNECTION_STRING_FILE_GAMESTATE = "URI=file:" + Application.persistentDataPath + "/" + MyGameConstants.FILE_GAMESTATE_NAME;
		MyGameConstants.DB_CONNECTION_STRING_FILE_HINT = "URI=file:" + Application.persistentDataPath + "/" + MyGameConstants.FILE_HINT_NAME;		
		
		//Copy the database files from Streaming Assets to Persistent Data path
		//The question file is always copied; the game state and hint files only when missing, to preserve the user progress.
		CopyFile(MyGameConstants.FILE_QUESTION_NAME);
		CopyFileIfNoFile(MyGameConstants.FILE_GAMESTATE_NAME);
		CopyFileIfNoFile(MyGameConstants.FILE_HINT_NAME);
		
		// An empty stored language means none was chosen yet. The system language is mapped once
		// and saved, so later launches skip this block.
		if(MyPlayerPrefsManager.loadLanguage().Equals(string.Empty))
		{
			string curLang = Application.systemLanguage.ToString();
			Debug.Log(curLang);

			int i;
			for(i = 0 ; i < MyGameConstants.AVAILABLE_LANGUAGES.Length ; i++)
			{
				if(curLang.Equals(MyGameConstants.AVAILABLE_LANGUAGES[i]))
				{
					Localization.language = MyGameConstants.AVAILABLE_LANGUAGES[i];
					MyPlayerPrefsManager.saveLanguage(MyGameConstants.AVAILABLE_LANGUAGES[i]);
					break;
				}
			}

			// i reaches Length only when the loop found no match.
			if(i >= MyGameConstants.AVAILABLE_LANGUAGES.Length)
			{
				Localization.language = MyGameConstants.DEFAULT_LANGUAGE;
				MyPlayerPrefsManager.saveLanguage(MyGameConstants.DEFAULT_LANGUAGE);
			}
		}

		Debug.Log("MyGameManager. End SetLanguage. Time:" + Time.realtimeSinceStartup);

		Debug.Log("MyGameManager. Start StartInterface. Time:" + Time.realtimeSinceStartup);
		// Runs last, so the first screen finds the database paths, files and language in place.
		GameObject.Find("GameManager").GetComponent<MyScreensLoader>().StartInterface();
		Debug.Log("MyGameManager. End StartInterface. Time:" + Time.realtimeSinceStartup);
	}
	
	/// <summary>
	/// Reads through WWW because on Android StreamingAssets is packed inside the app and File APIs
	/// cannot open it. The wait blocks the main thread.
	/// </summary>
	public void CopyFileIfNoFile(string filename)
	{
		string filepath = Application.persistentDataPath + "/" + filename;
		//Check if it doesn't exist in the persistant data path
		if (!File.Exists(filepath)) {
			WWW streamingFile = new WWW(Application.streamingAssetsPath + "/" + filename);
			//Wait until the streaming file is completely copied
			while (!streamingFile.isDone) {}
			//Copy file from Streaming Assets to Persistent Data path
			File.WriteAllBytes(filepath, streamingFile.bytes);
		}		
	}
	
	/// <summary>
	/// Runs on every launch, so the shipped question data replaces any earlier copy.
	/// </summary>
	public void CopyFile(string filename)
	{
		string filepath = Application.persistentDataPath + "/" + filename;
		WWW streamingFile = new WWW(Application.streamingAssetsPath + "/" + filename);
		//Wait until the streaming file is completely copied
		while (!streamingFile.isDone) {}
		//Copy file from Streaming Assets to Persistent Data path
		File.WriteAllBytes(filepath, streamingFile.bytes);
	}
}
