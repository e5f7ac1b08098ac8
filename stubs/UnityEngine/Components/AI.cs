// Stand-in for UnityEngine.AI (Unity engine and the NavMeshComponents package): the whole world counts as navmesh; a NavMeshAgent
// moves its transform straight toward its destination at its speed each step.
using System;

namespace UnityEngine.AI
{
    public struct NavMeshHit
    {
        public Vector3 position { get; set; }
    }

    public struct NavMeshBuildSettings
    {
        public float agentRadius { get; set; }
    }

    public static class NavMesh
    {
        public const int AllAreas = -1;
        /// <summary>
        /// Always succeeds at the given point here, unlike Unity, which returns the nearest navmesh
        /// point within maxDistance or false if there is none.
        /// </summary>
        public static bool SamplePosition(Vector3 sourcePosition, out NavMeshHit hit, float maxDistance, int areaMask)
        {
            hit = new NavMeshHit { position = sourcePosition };
            return true;
        }
        public static NavMeshBuildSettings GetSettingsByID(int agentTypeID)
            => new NavMeshBuildSettings { agentRadius = 0.5f };
    }

    public class NavMeshAgent : Behaviour
    {
        Vector3 m_Destination;
        public float speed { get; set; } = 3.5f;
        public float acceleration { get; set; } = 8f;
        public float radius { get; set; } = 0.5f;
        public float baseOffset { get; set; }
        public int agentTypeID { get; set; }
        public bool isStopped { get; set; }
        public bool hasPath { get; private set; }
        public bool isOnNavMesh => true;
        public Vector3 destination { get => hasPath ? m_Destination : transform.position; set => SetDestination(value); }

        public bool SetDestination(Vector3 target) { m_Destination = target; hasPath = true; return true; }

        /// <summary>
        /// Acceleration, radius and baseOffset are kept but unused by this movement; Unity's agent
        /// accelerates and follows a path around obstacles.
        /// </summary>
        void Update()
        {
            if (!hasPath || isStopped) return;
            Vector3 pos = transform.position, to = m_Destination - pos;
            float dist = to.magnitude;
            if (dist < 1e-4f) { hasPath = false; return; }
            Vector3 dir = to / dist;
            float step = Math.Min(speed * Time.deltaTime, dist);
            transform.position = pos + dir * step;
            Vector3 flat = new Vector3(dir.x, 0, dir.z);
            if (flat.sqrMagnitude > 1e-6f) transform.rotation = Quaternion.LookRotation(flat);
        }
    }

    public class NavMeshSurface : Behaviour
    {
        public int agentTypeID { get; set; }
    }
}
