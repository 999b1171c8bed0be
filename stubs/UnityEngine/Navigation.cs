// Stand-in for the Unity engine (not rebuilt here): navigation. There is no baked mesh: an agent
// walks straight to its destination and every point counts as on the mesh.
namespace UnityEngine
{
	public class NavMeshAgent : Behaviour
	{
		public float speed = 3.5f;
		public float stoppingDistance;
		public int avoidancePriority = 50;
		Vector3 target;
		bool hasTarget, stopped;

		public Vector3 destination
		{
			get { return target; }
			set { SetDestination(value); }
		}
		public bool SetDestination(Vector3 value)
		{
			target = value;
			hasTarget = true;
			return true;
		}
		public void Stop() { stopped = true; }
		// Paths are found at once, straight to the destination.
		public bool pathPending { get { return false; } }
		public float remainingDistance { get { return hasTarget ? Vector3.Distance(transform.position, target) : 0; } }

		// Re-enabling an agent puts it back on the mesh, no longer stopped.
		void OnEnable() { stopped = false; }

		void Update()
		{
			if (!hasTarget || stopped || Vector3.Distance(transform.position, target) <= stoppingDistance) return;
			transform.position = Vector3.MoveTowards(transform.position, target, speed * Time.deltaTime);
		}
	}

	public class NavMeshObstacle : Behaviour { }

	public struct NavMeshHit
	{
		public Vector3 position;
	}

	public static class NavMesh
	{
		public const int AllAreas = -1;
		public static bool SamplePosition(Vector3 sourcePosition, out NavMeshHit hit, float maxDistance, int areaMask)
		{
			hit = new NavMeshHit { position = sourcePosition };
			return true;
		}
	}
}
