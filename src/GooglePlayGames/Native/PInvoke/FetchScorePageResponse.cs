/*
 * Wraps a native leaderboard score-page fetch response handle, reading its status and score page
 * through the native leaderboard calls and releasing it through the matching dispose call.
 */
using System;
using System.Runtime.InteropServices;
using C = GooglePlayGames.Native.Cwrapper.LeaderboardManager;
using Status = GooglePlayGames.Native.Cwrapper.CommonErrorStatus;

namespace GooglePlayGames.Native.PInvoke {
    internal class FetchScorePageResponse : BaseReferenceHolder {
        internal FetchScorePageResponse(IntPtr selfPointer) : base(selfPointer) { }
        internal Status.ResponseStatus GetStatus() => C.LeaderboardManager_FetchScorePageResponse_GetStatus(SelfPtr());

        /// <summary>
        /// The score page is built from the data pointer this response holds.
        /// </summary>
        internal NativeScorePage GetScorePage() => NativeScorePage.FromPointer(C.LeaderboardManager_FetchScorePageResponse_GetData(SelfPtr()));

        protected override void CallDispose(HandleRef selfPointer) {
            C.LeaderboardManager_FetchScorePageResponse_Dispose(SelfPtr());
        }

        /// <summary>
        /// A zero pointer gives null rather than a wrapper, so callers must check for null.
        /// </summary>
        internal static FetchScorePageResponse FromPointer(IntPtr pointer) {
            if (pointer.Equals(IntPtr.Zero)) {
                return null;
            }

            return new FetchScorePageResponse(pointer);
        }
    }
}
