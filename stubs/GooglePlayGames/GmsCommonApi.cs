// Stand-in for the Google Play services API wrappers (Com.Google.Android.Gms.Common.Api, .Games.Stats) that the
// fragments in src/GooglePlayGames and src/Com build on: Java objects reached through JavaObjWrapper.
using System;
using Google.Developers;

namespace Com.Google.Android.Gms.Common.Api
{
	public interface Result
	{
	}

	public class GoogleApiClient : JavaObjWrapper
	{
		public GoogleApiClient(IntPtr ptr) : base(ptr)
		{
		}
	}

	public class Status : JavaObjWrapper, Result
	{
		public Status(IntPtr ptr) : base(ptr)
		{
		}
	}

	// A Java result callback implemented in C#. The __BB_OBFUSCATOR_* members are the ones TokenResultCallback overrides.
	public abstract class ResultCallbackProxy<R> : JavaInterfaceProxy where R : Result
	{
		protected ResultCallbackProxy() : base("com.google.android.gms.common.api.ResultCallback")
		{
		}

		public abstract void OnResult(R result);

		public abstract string toString();

		public abstract string __BB_OBFUSCATOR_AABB();

		public abstract string __BB_OBFUSCATOR_ABBB();

		public abstract string __BB_OBFUSCATOR_BBB();

		public abstract string __BB_OBFUSCATOR_BAABB();

		public abstract string __BB_OBFUSCATOR_BAAB();

		public abstract string __BB_OBFUSCATOR_BBBB();

		public abstract string __BB_OBFUSCATOR_ABBAB();

		public abstract string __BB_OBFUSCATOR_BBBAB();

		public abstract string __BB_OBFUSCATOR_AAB();

		public abstract string __BB_OBFUSCATOR_BBABB();

		public abstract string __BB_OBFUSCATOR_AAAAB();

		public abstract string __BB_OBFUSCATOR_BBBBB();

		public abstract void __BB_OBFUSCATOR_AABBB(R result);

		public abstract void __BB_OBFUSCATOR_BBAAB(R result);

		public abstract void __BB_OBFUSCATOR_ABB(R result);

		public abstract void __BB_OBFUSCATOR_BBAB(R result);

		public abstract void __BB_OBFUSCATOR_BABB(R result);

		public abstract void __BB_OBFUSCATOR_ABAAB(R result);

		public abstract void __BB_OBFUSCATOR_BABAB(R result);

		public abstract void __BB_OBFUSCATOR_ABAB(R result);

		public abstract void __BB_OBFUSCATOR_ABBBB(R result);

		public abstract void __BB_OBFUSCATOR_BABBB(R result);

		public abstract void __BB_OBFUSCATOR_BAAAB(R result);

		public abstract void __BB_OBFUSCATOR_AAAB(R result);

		public abstract void __BB_OBFUSCATOR_ABABB(R result);

		public abstract void __BB_OBFUSCATOR_BB(R result);

		public abstract void __BB_OBFUSCATOR_AAABB(R result);

		public abstract void __BB_OBFUSCATOR_AABAB(R result);

		public abstract void __BB_OBFUSCATOR_BAB(R result);
	}
}

namespace Com.Google.Android.Gms.Games.Stats
{
	public interface PlayerStats
	{
	}

	public interface Stats_LoadPlayerStatsResult
	{
	}

	public class PlayerStatsObject : JavaObjWrapper, PlayerStats
	{
		public PlayerStatsObject(IntPtr ptr) : base(ptr)
		{
		}
	}
}
