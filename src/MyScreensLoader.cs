/*
 * Keeps a stack of shown screens. Showing hides the top and pushes the new one; going back hides
 * the top and reshows the one below it, but never pops the last.
 */
using UnityEngine;
using System.Collections.Generic;

public class MyScreensLoader : MonoBehaviour {

	public GameObject StartScreen;

	private Stack<GameObject> shownScreens = new Stack<GameObject>();

	public void StartInterface()
	{
		ShowScreen(StartScreen);
	}

	public void ShowScreen(GameObject screen)
	{
		if(shownScreens.Count > 0)
			shownScreens.Peek().SetActive(false);
		shownScreens.Push(screen);
		screen.SetActive(true);
	}

	public void GoBack()
	{
		if(shownScreens.Count < 2)
			return;
		shownScreens.Pop().SetActive(false);
		shownScreens.Peek().SetActive(true);
	}
}
