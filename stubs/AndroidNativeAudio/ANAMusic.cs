// Stand-in for the Android Native Audio plug-in's music player (AndroidNativeAudioPlugin.ANAMusic). There is no
// Android audio here: music is loaded and played as nothing; the ids are kept.
// LeavingGame.cs names ANAMusic with no using directive for the plug-in's namespace: the global alias below lets it.
global using ANAMusic = AndroidNativeAudioPlugin.ANAMusic;

using System;
using System.Collections.Generic;
using UnityEngine;

namespace AndroidNativeAudioPlugin
{
	public static class ANAMusic
	{
		private static readonly HashSet<int> loaded = new HashSet<int>();

		private static int lastId;

		public static int load(string audioFile, bool usePersistentDataPath, bool loadAsync, Action<int> loadedCallback, bool usePersistentDataPathAsFallback)
		{
			int musicID = ++lastId;
			loaded.Add(musicID);
			if (loadedCallback != null)
			{
				if (loadAsync)
				{
					PlayerLoop.Post(() => loadedCallback(musicID));
				}
				else
				{
					loadedCallback(musicID);
				}
			}
			return musicID;
		}

		public static void setLooping(int musicID, bool looping)
		{
		}

		public static void play(int musicID)
		{
		}

		public static void pauseAll()
		{
		}

		public static void release(int musicID)
		{
			loaded.Remove(musicID);
		}

		public static void OnApplicationPause(bool pauseStatus)
		{
		}
	}
}
