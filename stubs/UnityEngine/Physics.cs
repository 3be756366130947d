// Stand-in for the Unity engine's colliders (UnityEngine.Collider, BoxCollider, Collider2D), not the
// engine itself: physics is not rebuilt; colliders only hold their state, and the host delivers
// OnTriggerEnter2D and OnTriggerExit2D.
namespace UnityEngine
{
	public class Collider : Behaviour
	{
	}

	public sealed class BoxCollider : Collider
	{
		public Vector3 size = Vector3.one;
	}

	public class Collider2D : Behaviour
	{
	}
}
