// Stand-in for UnityEngine's AndroidJavaClass/AndroidJavaObject: java/util/Locale.getDefault() answers from
// this machine's culture; the Unity player's currentActivity is a stand-in activity that prints each call.
using System;
using System.Globalization;

namespace UnityEngine
{
	public class AndroidJavaObject : IDisposable
	{
		protected readonly string className;
		public AndroidJavaObject(string className, params object[] args) { this.className = className; }

		public void Call(string methodName, params object[] args)
		{
			Debug.Log("android: " + methodName + "(" + string.Join(", ", args ?? new object[0]) + ")");
		}

		public T Call<T>(string methodName, params object[] args)
		{
			if (className == "java/util/Locale")
			{
				CultureInfo culture = CultureInfo.CurrentCulture;
				string lang = culture.TwoLetterISOLanguageName;
				if (lang == "iv") lang = "en";
				if (methodName == "getLanguage") return (T)(object)lang;
				if (methodName == "toString")
				{
					string[] parts = culture.Name.Split('-');
					return (T)(object)(parts.Length > 1 ? lang + "_" + parts[parts.Length - 1] : lang);
				}
			}
			Call(methodName, args);
			// Other methods only log and return default here, whereas Unity calls the Java method
			// and returns its result.
			return default(T);
		}

		/// <summary>
		/// Unity's Dispose frees the Java reference; this one does nothing.
		/// </summary>
		public void Dispose() { }
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className) { }

		public T CallStatic<T>(string methodName, params object[] args)
		{
			if (className == "java/util/Locale" && methodName == "getDefault") return (T)(object)new AndroidJavaObject(className);
			Debug.Log("android: " + className + "." + methodName + "(" + string.Join(", ", args ?? new object[0]) + ")");
			return default(T);
		}

		public T GetStatic<T>(string fieldName)
		{
			if (className == "com.unity3d.player.UnityPlayer" && fieldName == "currentActivity") return (T)(object)new AndroidJavaObject("currentActivity");
			return default(T);
		}
	}
}
