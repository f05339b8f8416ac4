// Stand-in for the Android device behind Unity's Java bridge (UnityEngine.AndroidJavaClass, AndroidJavaObject):
// each call is printed; files are checked on this machine; the advertising id is the one Android gives
// when ad tracking is limited; an activity's startActivity prints the intent it was handed.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public class AndroidJavaObject
	{
		readonly string className;
		readonly object[] args;
		readonly List<string> extras = new List<string>();
		string action, type;

		public AndroidJavaObject(string className, params object[] args)
		{
			this.className = className;
			this.args = args;
		}

		public void Call(string methodName, params object[] args)
		{
			Console.WriteLine("Android: " + className + "." + methodName);
			if (methodName == "startActivity" && args[0] is AndroidJavaObject intent)
				Console.WriteLine("Android: intent " + intent.action + " " + intent.type + " " + string.Join(", ", intent.extras));
		}

		public T Call<T>(string methodName, params object[] args)
		{
			Console.WriteLine("Android: " + className + "." + methodName);
			if (methodName == "setAction")
				action = (string)args[0];
			if (methodName == "setType")
				type = (string)args[0];
			if (methodName == "putExtra")
				extras.Add(args[0] + "=" + args[1]);
			if (methodName == "exists")
				return (T)(object)File.Exists((string)this.args[0]);
			if (methodName == "getId")
				return (T)(object)"00000000-0000-0000-0000-000000000000";
			return (T)(object)this;
		}

		public T CallStatic<T>(string methodName, params object[] args)
		{
			Console.WriteLine("Android: " + className + "." + methodName);
			return (T)(object)new AndroidJavaObject(className, args);
		}

		public T GetStatic<T>(string fieldName)
		{
			if (typeof(T) == typeof(string))
				return (T)(object)fieldName;
			return (T)(object)new AndroidJavaObject(className);
		}

		public override string ToString() => className + "(" + string.Join(", ", args) + ")";
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className) { }
	}
}
