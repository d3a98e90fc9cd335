// The start: the player's commands (wait, screen, click, tap, pause, resume, quit), shared by Program and the tests.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using Prime31;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Plays Unity's part for one run of the game: starts a scene and runs frames on the player's
/// commands. Each command returns the text it prints (empty when it prints nothing).
/// </summary>
public class GameHost
{
	public GameHost()
	{
	}

	/// <summary>As the player starts: the Splash scene, which leads to the loading screen and Main.</summary>
	public void StartSplash()
	{
		Scenes.Register();
		SceneManager.LoadScene("Splash");
	}

	/// <summary>For tests: Main straight away, with this prefs file and seed, after one frame.</summary>
	public void StartMain(int seed, string prefsPath)
	{
		EngineLoop.Reset();
		P31Prefs.UseFile(prefsPath);
		UnityEngine.Random.InitState(seed);
		Scenes.Register();
		SceneManager.LoadScene("Main");
		EngineLoop.Frame();
	}

	/// <summary>Runs one command line and returns what it prints.</summary>
	public string Execute(string line)
	{
		string[] parts = line.Trim().Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
		if (parts.Length == 0)
		{
			return string.Empty;
		}
		string command = parts[0].ToLowerInvariant();
		switch (command)
		{
			case "wait":
				float seconds;
				if (parts.Length != 2 || !float.TryParse(parts[1], NumberStyles.Float, CultureInfo.InvariantCulture, out seconds) || seconds < 0)
				{
					return "usage: wait SECONDS";
				}
				Wait(seconds);
				return string.Empty;
			case "screen":
				return Screen();
			case "click":
				if (parts.Length < 2)
				{
					return "usage: click NAME";
				}
				string name = line.Trim().Substring(parts[0].Length).Trim();
				return Click(name) ? string.Empty : lastMessage;
			case "tap":
				float x, y;
				if (parts.Length != 3
					|| !float.TryParse(parts[1], NumberStyles.Float, CultureInfo.InvariantCulture, out x)
					|| !float.TryParse(parts[2], NumberStyles.Float, CultureInfo.InvariantCulture, out y))
				{
					return "usage: tap X Y";
				}
				Tap(x, y);
				return string.Empty;
			case "pause":
				Pause();
				return string.Empty;
			case "resume":
				Resume();
				return string.Empty;
			case "quit":
				Quit();
				return string.Empty;
			default:
				return "unknown command: " + parts[0] + " (wait S, screen, click NAME, tap X Y, pause, resume, quit)";
		}
	}

	string lastMessage = string.Empty;

	/// <summary>Runs that many seconds of frames.</summary>
	public void Wait(float seconds)
	{
		EngineLoop.Run(seconds);
	}

	/// <summary>
	/// Every active Text as "path: text" and every active Button as "[name]" (with " (disabled)"
	/// when not interactable), in hierarchy order; empty texts are skipped. Then the world the
	/// renderer holds: the sky's sprite and colour, the background tiles from left to right
	/// ("(frozen)" while their frozen overlay shows) and the clouds' x positions.
	/// </summary>
	public string Screen()
	{
		StringBuilder sb = new StringBuilder();
		BackgroundManager backgrounds = null;
		StringBuilder clouds = new StringBuilder();
		foreach (GameObject go in EngineLoop.AllObjects)
		{
			if (!go.activeInHierarchy)
			{
				continue;
			}
			backgrounds = go.GetComponent<BackgroundManager>() ?? backgrounds;
			if (go.GetComponent<Cloud>() != null)
			{
				clouds.Append(' ').Append((int)Math.Round(go.transform.position.x));
			}
			foreach (Text text in go.GetComponents<Text>())
			{
				if (text.enabled && !string.IsNullOrEmpty(text.text))
				{
					sb.Append(PathOf(go)).Append(": ").Append(text.text.Replace("\n", " / ")).Append('\n');
				}
			}
			foreach (Button button in go.GetComponents<Button>())
			{
				if (button.enabled)
				{
					sb.Append('[').Append(go.name).Append(']');
					if (!button.interactable)
					{
						sb.Append(" (disabled)");
					}
					sb.Append('\n');
				}
			}
		}
		if (backgrounds != null)
		{
			SpriteRenderer sky = backgrounds.sky;
			sb.Append(PathOf(sky.gameObject)).Append(": ").Append(sky.sprite == null ? "none" : sky.sprite.name).Append(' ').Append(sky.color).Append('\n');
			sb.Append("Backgrounds/Tiles:");
			foreach (Background tile in backgrounds.activeBackgrounds.OrderBy(b => b.transform.position.x))
			{
				sb.Append(" [").Append(tile.name.Replace("(Clone)", string.Empty)).Append(tile.frozenBackground.gameObject.activeSelf ? " (frozen)]" : "]");
			}
			sb.Append("\nClouds:").Append(clouds).Append('\n');
		}
		return sb.ToString().TrimEnd('\n');
	}

	static string PathOf(GameObject go)
	{
		List<string> names = new List<string>();
		for (Transform t = go.transform; t != null; t = t.parent)
		{
			names.Add(t.gameObject.name);
		}
		names.Reverse();
		return string.Join("/", names);
	}

	/// <summary>
	/// Clicks the active, interactable button of that name: selects it in the EventSystem, touches
	/// its position for the frame, invokes its onClick and runs one frame.
	/// </summary>
	public bool Click(string name)
	{
		Button found = null;
		bool disabled = false;
		foreach (GameObject go in EngineLoop.AllObjects)
		{
			if (go.name != name || !go.activeInHierarchy)
			{
				continue;
			}
			Button button = go.GetComponent<Button>();
			if (button == null || !button.enabled)
			{
				continue;
			}
			if (!button.interactable)
			{
				disabled = true;
				continue;
			}
			found = button;
			break;
		}
		if (found == null)
		{
			lastMessage = disabled ? "button " + name + " is disabled" : "no active button " + name;
			return false;
		}
		lastMessage = string.Empty;
		if (EventSystem.current != null)
		{
			EventSystem.current.SetSelectedGameObject(found.gameObject);
		}
		Vector3 p = found.transform.position;
		Input.QueueTouch(new Vector2(p.x, p.y));
		try
		{
			found.onClick.Invoke();
		}
		catch (Exception e)
		{
			// As in Unity, an exception in a click handler is logged and the game goes on.
			Debug.LogException(e);
		}
		EngineLoop.Frame();
		return true;
	}

	/// <summary>Touches that world point for one frame (coins, flying coins, bombs).</summary>
	public void Tap(float x, float y)
	{
		if (EventSystem.current != null)
		{
			EventSystem.current.SetSelectedGameObject(null);
		}
		Input.QueueTouch(new Vector2(x, y));
		EngineLoop.Frame();
	}

	public void Pause()
	{
		EngineLoop.SendApplicationPause(true);
	}

	public void Resume()
	{
		EngineLoop.SendApplicationPause(false);
	}

	/// <summary>OnApplicationQuit (the game saves), then the prefs file is written.</summary>
	public void Quit()
	{
		EngineLoop.SendApplicationQuit();
		P31Prefs.Save();
	}
}
