// Stand-in for the Unity engine's editor attributes (UnityEngine), not the engine itself: they mark
// fields and classes for the editor and do nothing here.
using System;

namespace UnityEngine
{
	[AttributeUsage(AttributeTargets.Field)]
	public sealed class SerializeField : Attribute
	{
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class HideInInspector : Attribute
	{
	}
}
