// Part of the stand-in for the Unity engine (see README): it lets the game scripts run; it renders and simulates nothing.
namespace UnityEngine.AI
{
	public enum ObstacleAvoidanceType
	{
		NoObstacleAvoidance,
		LowQualityObstacleAvoidance,
		MedQualityObstacleAvoidance,
		GoodQualityObstacleAvoidance,
		HighQualityObstacleAvoidance
	}

	// No navigation: the agent keeps its settings and destination but never moves.
	public sealed class NavMeshAgent : Behaviour
	{
		public float speed = 3.5f;
		public float acceleration = 8;
		public float angularSpeed = 120;
		public bool autoBraking = true;
		public ObstacleAvoidanceType obstacleAvoidanceType = ObstacleAvoidanceType.HighQualityObstacleAvoidance;
		Vector3 destination;
		public Vector3 velocity { get { return Vector3.zero; } }

		public bool SetDestination(Vector3 target)
		{
			destination = target;
			return true;
		}
	}
}
