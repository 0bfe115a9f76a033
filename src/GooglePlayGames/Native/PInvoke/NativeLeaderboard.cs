/*
 * Wraps a native leaderboard handle so its lifetime is managed through the base reference holder
 * and its name can be read as a managed string. A zero pointer yields no wrapper at all.
 */
using GooglePlayGames.Native.Cwrapper;
using System;
using System.Runtime.InteropServices;

namespace GooglePlayGames.Native.PInvoke
{
    internal class NativeLeaderboard : BaseReferenceHolder
    {
        internal static NativeLeaderboard FromPointer(System.IntPtr pointer)
        {
            // A zero handle has no leaderboard behind it, so callers get null instead of an
            // unusable wrapper.
            if (pointer.Equals((object)System.IntPtr.Zero))
            {
                return (NativeLeaderboard)null;
            }
            return new NativeLeaderboard(pointer);
        }

        internal NativeLeaderboard(System.IntPtr selfPointer)
            : base(selfPointer)
        { }

        protected override void CallDispose(System.Runtime.InteropServices.HandleRef selfPointer)
        {
            GooglePlayGames.Native.Cwrapper.Leaderboard.Leaderboard_Dispose(selfPointer);
        }

        internal string Title()
        {
            // The helper supplies a byte buffer and its length, and Leaderboard_Name fills it from
            // this handle.
            return PInvokeUtilities.OutParamsToString(delegate (byte[] Title, UIntPtr length)
            {
                return GooglePlayGames.Native.Cwrapper.Leaderboard.Leaderboard_Name(this.SelfPtr(), Title, length);
            });
        }
    }
}
