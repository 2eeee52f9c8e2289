// Stand-in for the game engine's UnityEngine API (AndroidJavaClass): CallStatic invokes the public static method of the
// same name and argument count on the loaded class whose simple name is the class name's last segment (any namespace).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class AndroidJavaObject : IDisposable
	{
		static readonly Dictionary<string, Type> types = new Dictionary<string, Type>();
		protected readonly string className;
		protected Type type;

		public AndroidJavaObject(string className, params object[] args)
		{
			this.className = className;
			string simple = className.Substring(className.LastIndexOf('.') + 1);
			if (types.TryGetValue(simple, out type)) return;
			type = AppDomain.CurrentDomain.GetAssemblies().SelectMany(a => { try { return a.GetTypes(); } catch (ReflectionTypeLoadException e) { return e.Types.Where(t => t != null).ToArray(); } })
				.FirstOrDefault(t => t.Name == simple);
			if (type != null) types[simple] = type;
		}

		object Invoke(string methodName, object[] args)
		{
			args = args ?? new object[0];
			MethodInfo m = type == null ? null : type.GetMethods(BindingFlags.Public | BindingFlags.Static)
				.FirstOrDefault(x => x.Name == methodName && x.GetParameters().Length == args.Length);
			// A missing method is logged and gives null, or default for CallStatic<T>, here,
			// whereas Unity throws an AndroidJavaException.
			if (m == null)
			{
				Debug.Log("[AndroidJavaClass] " + className + "." + methodName + ": no such method");
				return null;
			}
			try { return m.Invoke(null, args); }
			catch (TargetInvocationException e) { throw e.InnerException; }
		}

		public void CallStatic(string methodName, params object[] args) { Invoke(methodName, args); }

		public ReturnType CallStatic<ReturnType>(string methodName, params object[] args)
		{
			object r = Invoke(methodName, args);
			return r == null ? default(ReturnType) : r is ReturnType ? (ReturnType)r : (ReturnType)Convert.ChangeType(r, typeof(ReturnType));
		}

		public ReturnType GetStatic<ReturnType>(string fieldName)
		{
			FieldInfo f = type == null ? null : type.GetField(fieldName, BindingFlags.Public | BindingFlags.Static);
			return f == null ? default(ReturnType) : (ReturnType)f.GetValue(null);
		}

		/// <summary>
		/// Releases nothing here; in Unity Dispose frees the Java object reference.
		/// </summary>
		public void Dispose() { }
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className) { }
	}
}
