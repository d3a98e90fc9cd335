// The start: the Splash and InitialiseLoadingUI scenes, built in C#, which lead to Main as the player starts.
using FlipWebApps.BeautifulTransitions.Scripts.Helpers;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Scenes
{
	/// <summary>Registers the three scenes and the loading screen's resource path.</summary>
	public static void Register()
	{
		// LoadLevelTransition's default resource path; only the asset's name (the level) is read.
		Resources.Register("Prefabs/UI/InitialiseLoadingUI", new GameObject("InitialiseLoadingUI"));

		SceneManager.RegisterScene("Splash", BuildSplash);
		SceneManager.RegisterScene("InitialiseLoadingUI", BuildLoading);
		SceneManager.RegisterScene("Main", MainScene.Build);
	}

	/// <summary>One object with the game's LoadLevelTransition, which loads InitialiseLoadingUI.</summary>
	static void BuildSplash()
	{
		GameObject splash = new GameObject("Splash");
		splash.AddComponent<LoadLevelTransition>();
	}

	/// <summary>The Loading script with its text; it loads Main.</summary>
	static void BuildLoading()
	{
		GameObject canvas = new GameObject("Canvas", typeof(RectTransform));
		GameObject loadingObject = new GameObject("Loading", typeof(RectTransform));
		loadingObject.transform.SetParent(canvas.transform, false);
		GameObject textObject = new GameObject("Text", typeof(RectTransform));
		textObject.transform.SetParent(loadingObject.transform, false);
		Text text = textObject.AddComponent<Text>();
		loadingObject.AddComponent<Loading>().loadingText = text;
	}
}
