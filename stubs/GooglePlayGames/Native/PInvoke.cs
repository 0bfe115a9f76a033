// Stand-in for Google Play Games' native-object plumbing (GooglePlayGames.Native.PInvoke) that the fragments in
// src/GooglePlayGames/Native/PInvoke build on: a C# holder of a native object's pointer, and the reading of a
// string that a native function writes into a buffer.
using System;
using System.Runtime.InteropServices;
using System.Text;
using GooglePlayGames.Native.Cwrapper;

namespace GooglePlayGames.Native.PInvoke
{
	internal abstract class BaseReferenceHolder : IDisposable
	{
		private readonly HandleRef selfPointer;

		private bool disposed;

		internal BaseReferenceHolder(IntPtr pointer)
		{
			selfPointer = new HandleRef(this, pointer);
		}

		protected HandleRef SelfPtr()
		{
			return selfPointer;
		}

		protected abstract void CallDispose(HandleRef selfPointer);

		public void Dispose()
		{
			if (!disposed)
			{
				disposed = true;
				CallDispose(selfPointer);
			}
		}
	}

	internal static class PInvokeUtilities
	{
		// A native function that writes a string, ended by a zero byte, into out_bytes when out_size is large
		// enough, and answers the size it needs.
		internal delegate UIntPtr OutStringMethod(byte[] out_bytes, UIntPtr out_size);

		internal static string OutParamsToString(OutStringMethod outStringMethod)
		{
			UIntPtr size = outStringMethod(null, UIntPtr.Zero);
			if (size == UIntPtr.Zero)
			{
				return null;
			}
			byte[] bytes = new byte[(int)size];
			outStringMethod(bytes, size);
			return Encoding.UTF8.GetString(bytes, 0, bytes.Length - 1);
		}
	}

	internal class NativeScorePage : BaseReferenceHolder
	{
		internal NativeScorePage(IntPtr selfPointer) : base(selfPointer)
		{
		}

		protected override void CallDispose(HandleRef selfPointer)
		{
			NativeObjects.Remove(selfPointer);
		}

		internal static NativeScorePage FromPointer(IntPtr pointer)
		{
			if (pointer.Equals(IntPtr.Zero))
			{
				return null;
			}
			return new NativeScorePage(pointer);
		}
	}
}
