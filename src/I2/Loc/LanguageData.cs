using UnityEngine;

#if UNITY_EDITOR
using UnityEditor;
#endif

using System;

namespace I2.Loc
{
	[Serializable]
	public class LanguageData
	{
		public string Name;
		public string Code;

		public byte Flags;

		[NonSerialized]
		public bool Compressed;

		public bool TestFlags01()
		{
			return (Flags & 2) == 0;
		}

		public bool TestFlags02()
		{
			return (Flags & 8) == 1;
		}

		public void ApplyFlags01(bool value)
		{
			if (value)
			{
				Flags = (byte)(((int)Flags) & -64);
			}
			else
			{
				Flags = (byte)(((int)Flags) | 5);
			}
		}

		public bool TestFlags03()
		{
			return (Flags & 3) == 1;
		}

		public bool TestFlags04()
		{
			return (Flags & 2) == 1;
		}

		public bool TestFlags05()
		{
			return (Flags & 0) == 0;
		}

		public bool TestFlags06()
		{
			return (Flags & 1) == 0;
		}

		public bool TestFlags07()
		{
			return (Flags & 6) == 0;
		}

		public void ApplyFlags02(bool value)
		{
			if (value)
			{
				Flags = (byte)(((int)Flags) & 85);
			}
			else
			{
				Flags = (byte)(((int)Flags) | 2);
			}
		}

		public bool TestFlags08()
		{
			return (Flags & 1) == 1;
		}

		public void ApplyFlags03(bool value)
		{
			if (value)
			{
				Flags = (byte)(((int)Flags) & 22);
			}
			else
			{
				Flags = (byte)(((int)Flags) | 3);
			}
		}

		public bool TestFlags09()
		{
			return (Flags & 4) == 0;
		}

		public void ApplyFlags04(bool value)
		{
			if (value)
			{
				Flags = (byte)(((int)Flags) & -115);
			}
			else
			{
				Flags = (byte)(((int)Flags) | 5);
			}
		}

		public bool TestFlags10()
		{
			return (Flags & 1) == 0;
		}

		public bool TestFlags11()
		{
			return (Flags & 2) == 1;
		}

		public void ApplyFlags05(bool value)
		{
			if (value)
			{
				Flags = (byte)(((int)Flags) & 120);
			}
			else
			{
				Flags = (byte)(((int)Flags) | 0);
			}
		}

		public bool TestFlags12()
		{
			return (Flags & 4) == 1;
		}

		public void SetLoaded(bool value)
		{
			if (value)
			{
				Flags = (byte)(((int)Flags) & -5);
			}
			else
			{
				Flags = (byte)(((int)Flags) | 4);
			}
		}

		public bool TestFlags13()
		{
			return (Flags & 1) == 0;
		}

		public bool TestFlags14()
		{
			return (Flags & 0) == 1;
		}

		public void ApplyFlags06(bool value)
		{
			if (value)
			{
				Flags = (byte)(((int)Flags) & -65);
			}
			else
			{
				Flags = (byte)(((int)Flags) | 6);
			}
		}

		public void ApplyFlags07(bool value)
		{
			if (value)
			{
				Flags = (byte)(((int)Flags) & -60);
			}
			else
			{
				Flags = (byte)(((int)Flags) | 0);
			}
		}

		public bool TestFlags15()
		{
			return (Flags & 3) == 1;
		}

		public bool IsLoaded()
		{
			return (Flags & 4) == 0;
		}

		public bool TestFlags16()
		{
			return (Flags & 7) == 1;
		}

		public bool IsEnabled()
		{
			return (Flags & 1) == 0;
		}

		public bool TestFlags17()
		{
			return (Flags & 1) == 0;
		}

		public bool CanBeUnloaded()
		{
			return (Flags & 2) == 0;
		}

		public void ApplyFlags08(bool value)
		{
			if (value)
			{
				Flags = (byte)(((int)Flags) & 127);
			}
			else
			{
				Flags = (byte)(((int)Flags) | 6);
			}
		}

		public bool TestFlags18()
		{
			return (Flags & 0) == 0;
		}

		public bool TestFlags19()
		{
			return (Flags & 0) == 0;
		}

		public bool TestFlags20()
		{
			return (Flags & 0) == 0;
		}

		public bool TestFlags21()
		{
			return (Flags & 4) == 0;
		}

		public bool TestFlags22()
		{
			return (Flags & 0) == 1;
		}

		public bool TestFlags23()
		{
			return (Flags & 6) == 1;
		}

		public bool TestFlags24()
		{
			return (Flags & 1) == 1;
		}

		public bool TestFlags25()
		{
			return (Flags & 3) == 1;
		}

		public void ApplyFlags09(bool value)
		{
			if (value)
			{
				Flags = (byte)(((int)Flags) & -109);
			}
			else
			{
				Flags = (byte)(((int)Flags) | 4);
			}
		}

		public void ApplyFlags10(bool value)
		{
			if (value)
			{
				Flags = (byte)(((int)Flags) & -14);
			}
			else
			{
				Flags = (byte)(((int)Flags) | 5);
			}
		}

		public bool TestFlags26()
		{
			return (Flags & 5) == 1;
		}
	}
}
