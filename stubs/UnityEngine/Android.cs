// Stand-in for UnityEngine's AndroidJavaObject and AndroidJavaClass (Unity 4): no Java here; fields and calls answer their type's default.
using System;

namespace UnityEngine
{
	public class AndroidJavaObject : IDisposable
	{
		internal readonly string m_ClassName;

		public AndroidJavaObject(string className, params object[] args) { m_ClassName = className; }

		public ReturnType Call<ReturnType>(string methodName, params object[] args) { return default(ReturnType); }

		public FieldType GetStatic<FieldType>(string fieldName)
		{
			if (typeof(FieldType) == typeof(AndroidJavaObject)) return (FieldType)(object)new AndroidJavaObject(m_ClassName + "." + fieldName);
			return default(FieldType);
		}

		public void Dispose() { }
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className) { }
	}
}
