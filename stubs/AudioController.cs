// Stand-in for the Audio Toolkit's AudioController (not its code): Play prints the audio id and marks it
// playing for 1 s of game time; category volumes are kept and printed.
using System;
using System.Collections.Generic;
using UnityEngine;

public class AudioController : MonoBehaviour
{
	private static readonly Dictionary<string, float> playingUntil = new Dictionary<string, float>();

	public static void Play(string audioID)
	{
		Console.WriteLine("Audio: " + audioID);
		playingUntil[audioID] = Time.time + 1f;
	}

	public static bool IsPlaying(string audioID)
	{
		float until;
		return playingUntil.TryGetValue(audioID, out until) && Time.time < until;
	}

	public static void SetCategoryVolume(string category, float volume)
	{
		Console.WriteLine("Audio: " + category + " volume " + volume);
	}

	internal static void Reset() { playingUntil.Clear(); }
}
