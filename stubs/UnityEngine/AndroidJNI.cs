// Stand-in for Unity's JNI bridge: classes, methods and strings are handles into tables; a static call reads its
// arguments by the JNI signature and hands them to the C# class of stubs/Android named like the Java class.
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
		static List<Type> listClass=new List<Type>();
		static List<string[]> listMethod=new List<string[]>();
		static List<string> listString=new List<string>();

		static IntPtr add<T>(List<T> list, T value) {
			list.Add(value);
			return (IntPtr)list.Count;
		}

		public static IntPtr FindClass(string name) {
			return add(listClass, Type.GetType(name.Substring(name.LastIndexOf('/')+1)));
		}

		public static IntPtr GetStaticMethodID(IntPtr clazz, string name, string sig) {
			return add(listMethod, new string[] { name, sig });
		}

		public static IntPtr NewStringUTF(string bytes) {
			return add(listString, bytes);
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
					listArg.Add(listString[(int)args[k].l-1]);
					c=sig.IndexOf(';', c);
				}
			}
			listClass[(int)clazz-1].GetMethod("call").Invoke(null, new object[] { method[0], listArg.ToArray() });
		}
	}
}
