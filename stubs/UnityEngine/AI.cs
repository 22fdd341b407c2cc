// Stand-in for Unity, not the engine: the agent walks straight, keeping its height.
using System.Linq;

namespace UnityEngine.AI;

public class NavMeshPath
{
}

public class NavMeshAgent : Component
{
    public float speed = 3.5f;
    Vector3? destination;

    /// <summary>
    /// Always returns true and only stores the point; Unity's returns false when the request fails.
    /// </summary>
    public bool SetDestination(Vector3 target)
    {
        destination = target;
        return true;
    }

    // True over the ground.
    public bool CalculatePath(Vector3 targetPosition, NavMeshPath path) => Physics.Solid().Any(c => c.Under(targetPosition));

    void Update()
    {
        if (destination is not Vector3 target)
        {
            return;
        }
        var p = transform.position;
        float dx = target.x - p.x, dz = target.z - p.z, distance = Mathf.Sqrt(dx * dx + dz * dz), step = speed * Time.deltaTime;
        transform.position = distance <= step ? new(target.x, p.y, target.z) : new(p.x + dx / distance * step, p.y, p.z + dz / distance * step);
    }
}
