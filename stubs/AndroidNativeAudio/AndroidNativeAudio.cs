// Stand-in for the Android Native Audio plug-in's sound pool (AndroidNativeAudioPlugin.AndroidNativeAudio). There is
// no Android audio here: sounds are loaded into the pool and played as nothing; the ids are kept.
using System;
using System.Collections.Generic;

namespace AndroidNativeAudioPlugin
{
	public static class AndroidNativeAudio
	{
		// The ids of the sounds loaded into the pool; null when there is no pool.
		private static HashSet<int> pool;

		private static int lastFileId;

		private static int lastStreamId;

		public static void makePool(int maxStreams)
		{
			pool = new HashSet<int>();
		}

		public static int load(string audioFile, bool usePersistentDataPath, Action<int> callback)
		{
			if (pool == null)
			{
				throw new InvalidOperationException("Use makePool() before load()");
			}
			int fileID = ++lastFileId;
			pool.Add(fileID);
			callback?.Invoke(fileID);
			return fileID;
		}

		// Answers the id of the stream played, or 0 when the sound is not in the pool.
		public static int play(int fileID, float leftVolume, float rightVolume)
		{
			if (pool == null)
			{
				throw new InvalidOperationException("Use makePool() before play()");
			}
			return pool.Contains(fileID) ? ++lastStreamId : 0;
		}

		public static void releasePool()
		{
			pool = null;
		}

		public static void pauseAll()
		{
		}
	}
}
