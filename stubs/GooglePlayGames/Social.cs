// Stand-in for Unity's social platform (UnityEngine.Social) as Google Play Games provides it: the local user is signed in.
using UnityEngine.SocialPlatforms;

namespace UnityEngine
{
	public static class Social
	{
		private class LocalUser : ILocalUser
		{
			public bool authenticated
			{
				get { return true; }
			}
		}

		public static ILocalUser localUser { get; } = new LocalUser();
	}
}

namespace UnityEngine.SocialPlatforms
{
	public interface IUserProfile
	{
	}

	public interface ILocalUser : IUserProfile
	{
		bool authenticated { get; }
	}
}
