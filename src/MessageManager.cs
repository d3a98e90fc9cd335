using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Queues narration lines and shows them one at a time in the core screen's main message, each for
/// a few seconds.
/// </summary>
public class MessageManager : GameClass
{
	/// <summary>
	/// Each line stays up 3 seconds with half a second between lines, so two lines fit in the
	/// 8 seconds a battle's end gives them.
	/// </summary>
	private const float showTime = 3f;
	private const float gapTime = 0.5f;

	private List<string> messages = new List<string>();

	public void Initialize()
	{
		StartCoroutine(MessageIEnumerator());
	}

	public void RequestNewMessage(string message)
	{
		messages.Add(message);
	}

	/// <summary>
	/// Prestige drops the lines still waiting and takes down the one on screen.
	/// </summary>
	public void Reset()
	{
		messages.Clear();
		GetUIManager().coreUI.HideMessageImmediate();
	}

	/// <summary>
	/// Shows the oldest waiting line, takes it down after showTime, then restarts itself.
	/// </summary>
	IEnumerator MessageIEnumerator()
	{
		yield return new WaitForSeconds(gapTime);
		if (messages.Count > 0)
		{
			GetUIManager().coreUI.ShowMessage(messages[0]);
			messages.RemoveAt(0);
			yield return new WaitForSeconds(showTime);
			GetUIManager().coreUI.HideMessage();
		}
		StartCoroutine(MessageIEnumerator());
	}
}
