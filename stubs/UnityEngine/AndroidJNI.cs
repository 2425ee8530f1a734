// Stand-in for Unity's JNI bridge: classes, methods and strings are handles into tables; a static call reads its
// arguments by the JNI signature and hands them to the C# class of stubs/Android named like the Java class.
// Classes and strings are local references: each stays until DeleteLocalRef, and past 512 at once the VM
// aborts, as Android's does.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public struct jvalue
	{
		public bool z;
		public int i;
		public IntPtr l;
	}

	public static class AndroidJNI
	{
		static List<object> listRef=new List<object>();
		static List<string[]> listMethod=new List<string[]>();
		static int nbLocalRef;

		static IntPtr add<T>(List<T> list, T value) {
			list.Add(value);
			return (IntPtr)list.Count;
		}

		static IntPtr newLocalRef(object value) {
			if(++nbLocalRef>512)
				throw new InvalidOperationException("JNI ERROR: local reference table overflow (max=512)");
			return add(listRef, value);
		}

		public static void DeleteLocalRef(IntPtr obj) {
			if(listRef[(int)obj-1]!=null) {
				listRef[(int)obj-1]=null;
				--nbLocalRef;
			}
		}

		public static IntPtr FindClass(string name) {
			return newLocalRef(Type.GetType(name.Substring(name.LastIndexOf('/')+1)));
		}

		public static IntPtr GetStaticMethodID(IntPtr clazz, string name, string sig) {
			return add(listMethod, new string[] { name, sig });
		}

		public static IntPtr NewStringUTF(string bytes) {
			return newLocalRef(bytes);
		}

		public static void CallStaticVoidMethod(IntPtr clazz, IntPtr methodID, jvalue[] args) {
			string[] method=listMethod[(int)methodID-1];
			string sig=method[1];
			List<object> listArg=new List<object>();
			for(int c=1, k=0; sig[c]!=')'; ++c, ++k) {
				if(sig[c]=='Z')
					listArg.Add(args[k].z);
				else if(sig[c]=='I')
					listArg.Add(args[k].i);
				else {
					listArg.Add((string)listRef[(int)args[k].l-1]);
					c=sig.IndexOf(';', c);
				}
			}
			((Type)listRef[(int)clazz-1]).GetMethod("call").Invoke(null, new object[] { method[0], listArg.ToArray() });
		}
	}
}
