/*
 * Wraps a native leaderboard fetch response, reading its status and leaderboard through
 * LeaderboardManager calls and releasing it on dispose.
 */
namespace GooglePlayGames.Native.PInvoke
{
    using GooglePlayGames.Native.Cwrapper;
    using System;
    using System.Runtime.InteropServices;

    internal class FetchResponse : BaseReferenceHolder
    {
        internal NativeLeaderboard Leaderboard()
        {
            // The leaderboard is built from the pointer the native getter returns for this
            // response.
            return NativeLeaderboard.FromPointer(LeaderboardManager.LeaderboardManager_FetchResponse_GetData(base.SelfPtr()));
        }

        internal FetchResponse(IntPtr A) : base(A)
        {
        }

        internal CommonErrorStatus.ResponseStatus GetStatus()
        {
            return LeaderboardManager.LeaderboardManager_FetchResponse_GetStatus(base.SelfPtr());
        }

        protected override void CallDispose(HandleRef A)
        {
            // Frees the native object through SelfPtr rather than the passed handle.
            LeaderboardManager.LeaderboardManager_FetchResponse_Dispose(base.SelfPtr());
        }

        internal static FetchResponse FromPointer(IntPtr A)
        {
            // A zero pointer returns null, so callers must null-check.
            if (A.Equals(IntPtr.Zero))
            {
                return null;
            }
            return new FetchResponse(A);
        }
    }
}
