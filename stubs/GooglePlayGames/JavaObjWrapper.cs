// Stand-in for Google's JNI wrapper base (Google.Developers.JavaObjWrapper): a C# wrapper around a Java object
// reference. There is no Java here: the reference is one of the AndroidJava stand-in's, and a call runs on the
// object behind it (a Java interface implemented in C# answers; a plain Java object answers the default value).
// The JNI signature is not checked, for there is no Java method to check it against.
using System;
using UnityEngine;

namespace Google.Developers
{
	public class JavaObjWrapper
	{
		private IntPtr raw;

		protected JavaObjWrapper()
		{
		}

		public JavaObjWrapper(IntPtr rawObject)
		{
			raw = rawObject;
		}

		public IntPtr RawObject
		{
			get { return raw; }
		}

		public void CreateInstance(string clazzName, params object[] args)
		{
			raw = new AndroidJavaObject(clazzName, args).GetRawObject();
		}

		public T InvokeCall<T>(string name, string sig, params object[] args)
		{
			object answer = AndroidJavaObject.CallRaw(raw, name, args, typeof(T) == typeof(IntPtr));
			return answer == null ? default(T) : (T)answer;
		}
	}
}
