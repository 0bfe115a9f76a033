/*
 * Exposes a Java player-stats load result to C#. Each getter calls the Java method by name and
 * type signature on the wrapped object, then wraps the returned pointer in a new C# object.
 * Nothing is cached, so every call makes a fresh Java call and a new wrapper.
 */
using System;
using UnityEngine;

namespace Com.Google.Android.Gms.Games.Stats
{
    public class Stats_LoadPlayerStatsResultObject : global::Google.Developers.JavaObjWrapper, Stats_LoadPlayerStatsResult, global::Com.Google.Android.Gms.Common.Api.Result
    {
        static readonly string ClassName = "com/google/android/gms/games/stats/Stats$LoadPlayerStatsResult";

        public global::Com.Google.Android.Gms.Games.Stats.PlayerStats getPlayerStats()
        {
            IntPtr pointer = base.InvokeCall<System.IntPtr>("getPlayerStats", "()Lcom/google/android/gms/games/stats/PlayerStats;", new object[] { });
            return new global::Com.Google.Android.Gms.Games.Stats.PlayerStatsObject(pointer);
        }

        public Stats_LoadPlayerStatsResultObject(System.IntPtr pointer) : base(pointer) { }

        public global::Com.Google.Android.Gms.Common.Api.Status getStatus()
        {
            // The Status is built straight from the returned pointer, while getPlayerStats builds
            // a PlayerStatsObject instead.
            IntPtr pointer = base.InvokeCall<System.IntPtr>("getStatus", "()Lcom/google/android/gms/common/api/Status;", new object[] { });
            return new global::Com.Google.Android.Gms.Common.Api.Status(pointer);
        }

    }
}
