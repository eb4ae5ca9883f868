// Stand-in for the Unity engine's Android bridge: AndroidJavaClass and AndroidJavaObject hand
// Call and GetStatic to a stand-in Java side that the platform stand-ins register by class name.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class AndroidJavaObject : IDisposable
	{
		/// <summary>The stand-in Java classes, by class name: each answers a call by method name.</summary>
		public static readonly Dictionary<string, Func<string, object[], object>> Classes = new Dictionary<string, Func<string, object[], object>>();

		protected readonly string mClassName;

		public AndroidJavaObject(string iClassName, params object[] iArgs) { mClassName = iClassName; }

		object Send(string iMethod, object[] iArgs)
		{
			Func<string, object[], object> aClass;
			if (!Classes.TryGetValue(mClassName, out aClass))
			{
				Debug.Log("AndroidJavaObject: no Java class " + mClassName);
				return null;
			}
			return aClass(iMethod, iArgs);
		}

		public void Call(string iMethod, params object[] iArgs) { Send(iMethod, iArgs); }
		public T Call<T>(string iMethod, params object[] iArgs) { object aResult = Send(iMethod, iArgs); return aResult is T ? (T)aResult : default(T); }
		public void CallStatic(string iMethod, params object[] iArgs) { Send(iMethod, iArgs); }
		public T CallStatic<T>(string iMethod, params object[] iArgs) { object aResult = Send(iMethod, iArgs); return aResult is T ? (T)aResult : default(T); }
		public T GetStatic<T>(string iField) { object aResult = Send(iField, new object[0]); return aResult is T ? (T)aResult : default(T); }
		public void Dispose() { }
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string iClassName) : base(iClassName) { }
	}
}
