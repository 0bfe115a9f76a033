// Stand-in for the native Play Games library's C functions (GooglePlayGames.Native.Cwrapper) that the fragments in
// src/GooglePlayGames/Native/PInvoke call. There is no native library here: its objects are held in memory under a
// pointer (NativeObjects), and the leaderboards it knows are a small table (LeaderboardManager.Leaderboards).
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Text;

namespace GooglePlayGames.Native.Cwrapper
{
	internal static class CommonErrorStatus
	{
		internal enum ResponseStatus
		{
			VALID,
			ERROR_INTERNAL
		}
	}

	internal static class NativeObjects
	{
		private static readonly Dictionary<IntPtr, object> objects = new Dictionary<IntPtr, object>();

		private static long lastPointer;

		internal static IntPtr Add(object nativeObject)
		{
			lock (objects)
			{
				IntPtr pointer = new IntPtr(++lastPointer);
				objects.Add(pointer, nativeObject);
				return pointer;
			}
		}

		internal static T Get<T>(HandleRef self)
		{
			lock (objects)
			{
				return (T)objects[self.Handle];
			}
		}

		internal static void Remove(HandleRef self)
		{
			lock (objects)
			{
				objects.Remove(self.Handle);
			}
		}
	}

	internal static class LeaderboardManager
	{
		// A fetch response or a score-page response: its status and the pointer to the data fetched.
		private class Response
		{
			internal CommonErrorStatus.ResponseStatus Status;

			internal IntPtr Data;
		}

		// The leaderboards the library knows: the name of each, by id.
		internal static readonly Dictionary<string, string> Leaderboards = new Dictionary<string, string>();

		// Fetches a leaderboard (its data: a leaderboard object) or a page of its scores (its data: a score page);
		// answers the pointer to the response.
		internal static IntPtr LeaderboardManager_Fetch(string leaderboardId, bool scorePage)
		{
			string name;
			lock (Leaderboards)
			{
				if (!Leaderboards.TryGetValue(leaderboardId, out name))
				{
					return NativeObjects.Add(new Response { Status = CommonErrorStatus.ResponseStatus.ERROR_INTERNAL });
				}
			}
			IntPtr data = scorePage ? NativeObjects.Add(leaderboardId) : NativeObjects.Add(name);
			return NativeObjects.Add(new Response { Status = CommonErrorStatus.ResponseStatus.VALID, Data = data });
		}

		internal static IntPtr LeaderboardManager_FetchResponse_GetData(HandleRef self)
		{
			return NativeObjects.Get<Response>(self).Data;
		}

		internal static CommonErrorStatus.ResponseStatus LeaderboardManager_FetchResponse_GetStatus(HandleRef self)
		{
			return NativeObjects.Get<Response>(self).Status;
		}

		internal static void LeaderboardManager_FetchResponse_Dispose(HandleRef self)
		{
			NativeObjects.Remove(self);
		}

		internal static IntPtr LeaderboardManager_FetchScorePageResponse_GetData(HandleRef self)
		{
			return NativeObjects.Get<Response>(self).Data;
		}

		internal static CommonErrorStatus.ResponseStatus LeaderboardManager_FetchScorePageResponse_GetStatus(HandleRef self)
		{
			return NativeObjects.Get<Response>(self).Status;
		}

		internal static void LeaderboardManager_FetchScorePageResponse_Dispose(HandleRef self)
		{
			NativeObjects.Remove(self);
		}
	}

	internal static class Leaderboard
	{
		internal static void Leaderboard_Dispose(HandleRef self)
		{
			NativeObjects.Remove(self);
		}

		// Writes the leaderboard's name into out_arg when out_size is large enough; answers the size it needs.
		internal static UIntPtr Leaderboard_Name(HandleRef self, byte[] out_arg, UIntPtr out_size)
		{
			byte[] name = Encoding.UTF8.GetBytes(NativeObjects.Get<string>(self) + "\0");
			if (out_arg != null && (int)out_size >= name.Length)
			{
				Array.Copy(name, out_arg, name.Length);
			}
			return new UIntPtr((uint)name.Length);
		}
	}
}
