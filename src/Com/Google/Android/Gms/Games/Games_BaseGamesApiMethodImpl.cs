/*
 * Lets C# code hold a Java Games base API method object, either by adopting an existing native
 * pointer or by building a new Java instance from a GoogleApiClient.
 */
using System;
using UnityEngine;

namespace Com.Google.Android.Gms.Games
{
    public class Games_BaseGamesApiMethodImpl<R> : global::Google.Developers.JavaObjWrapper where R : global::Com.Google.Android.Gms.Common.Api.Result
    {
        static readonly string ClassName = "com/google/android/gms/games/Games$BaseGamesApiMethodImpl";
        public Games_BaseGamesApiMethodImpl(System.IntPtr pointer) : base(pointer) { }
        public Games_BaseGamesApiMethodImpl(global::Com.Google.Android.Gms.Common.Api.GoogleApiClient client) : base()
        {
            // The client is the only argument passed to the Java constructor of the class named by
            // ClassName.
            base.CreateInstance(ClassName, new object[] { client });
        }
    }
}
