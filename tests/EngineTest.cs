using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
	/// <summary>
	/// The engine stand-in is one static world: each test starts it empty, with new data folders.
	/// </summary>
	public abstract class EngineTest : IDisposable
	{
		protected readonly string sRootPath;

		protected EngineTest()
		{
			sRootPath = Path.Combine(Path.GetTempPath(), "engine-test-" + Guid.NewGuid().ToString("N"));
			EngineHost.bEcho = false;
			EngineHost.Reset(Path.Combine(sRootPath, "data"), Path.Combine(sRootPath, "persistent"));
		}

		public virtual void Dispose()
		{
			try { Directory.Delete(sRootPath, true); } catch (IOException) { }
		}

		/// <summary>
		/// Sets a serialized field, public or private, as a scene file would.
		/// </summary>
		protected static void SetField(object pTarget, string sField, object pValue)
		{
			pTarget.GetType().GetField(sField, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(pTarget, pValue);
		}

		protected static T GetField<T>(object pTarget, string sField)
		{
			return (T)pTarget.GetType().GetField(sField, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).GetValue(pTarget);
		}
	}
}
