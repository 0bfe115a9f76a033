// Stand-in for Unity's Java bridge (AndroidJavaObject, AndroidJavaClass, AndroidJavaProxy). There is no Java here.
// A Java object is a C# object known by a raw reference (GetRawObject). A plain AndroidJavaObject runs no Java: each
// call is logged and answers the default value. An AndroidJavaProxy is a Java interface implemented in C#: a call
// on it runs its public C# method of the same name.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class AndroidJavaObject : IDisposable
	{
		private static readonly Dictionary<IntPtr, object> javaObjects = new Dictionary<IntPtr, object>();

		private static long lastReference;

		private readonly string className;

		private IntPtr raw;

		public AndroidJavaObject(string className, params object[] args)
		{
			this.className = className;
		}

		public IntPtr GetRawObject()
		{
			if (raw == IntPtr.Zero)
			{
				raw = AddReference(this);
			}
			return raw;
		}

		public T Call<T>(string methodName, params object[] args)
		{
			Call(methodName, args);
			return default(T);
		}

		public void Call(string methodName, params object[] args)
		{
			Debug.Log("No Java here: " + className + "." + methodName + "(" + string.Join(", ", args) + ") is not run");
		}

		public T GetStatic<T>(string fieldName)
		{
			Debug.Log("No Java here: " + className + "." + fieldName + " is not read");
			return default(T);
		}

		public void CallStatic(string methodName, params object[] args)
		{
			Call(methodName, args);
		}

		public void Dispose()
		{
			lock (javaObjects)
			{
				javaObjects.Remove(raw);
			}
			raw = IntPtr.Zero;
		}

		internal static IntPtr AddReference(object javaObject)
		{
			lock (javaObjects)
			{
				IntPtr reference = new IntPtr(++lastReference);
				javaObjects.Add(reference, javaObject);
				return reference;
			}
		}

		// A call on the Java object behind a raw reference, as JNI makes it. An object answered comes back as its reference.
		internal static object CallRaw(IntPtr reference, string methodName, object[] args, bool returnsObject)
		{
			object javaObject;
			lock (javaObjects)
			{
				javaObjects.TryGetValue(reference, out javaObject);
			}
			object answer;
			if (javaObject is AndroidJavaProxy proxy)
			{
				answer = proxy.Invoke(methodName, args);
			}
			else if (javaObject is AndroidJavaObject plain)
			{
				plain.Call(methodName, args);
				answer = null;
			}
			else
			{
				throw new NullReferenceException("No Java object at reference " + reference);
			}
			if (!returnsObject)
			{
				return answer;
			}
			if (answer is AndroidJavaObject answeredObject)
			{
				return answeredObject.GetRawObject();
			}
			if (answer is AndroidJavaProxy answeredProxy)
			{
				return answeredProxy.GetRawObject();
			}
			return IntPtr.Zero;
		}
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className)
		{
		}
	}

	public class AndroidJavaProxy
	{
		public readonly string javaInterface;

		private IntPtr raw;

		public AndroidJavaProxy(string javaInterface)
		{
			this.javaInterface = javaInterface;
		}

		public IntPtr GetRawObject()
		{
			if (raw == IntPtr.Zero)
			{
				raw = AndroidJavaObject.AddReference(this);
			}
			return raw;
		}

		public virtual object Invoke(string methodName, object[] args)
		{
			MethodInfo method = GetType().GetMethods().FirstOrDefault(m => m.Name == methodName && m.GetParameters().Length == args.Length);
			if (method == null)
			{
				throw new MissingMethodException(javaInterface, methodName);
			}
			return method.Invoke(this, args);
		}
	}
}
