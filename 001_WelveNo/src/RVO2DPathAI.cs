/*
 * Steers an RVO2DController along Seeker paths towards a target point. SetTarget stores the target
 * and starts a search. OnPathComplete keeps the resulting path and points the controller at its
 * second point. Update starts a new search every repathRate seconds once the last one has
 * returned, and steps through the waypoints, passing velocities at maxSpeed. Stop or passing the
 * last waypoint clears the moving flag, after which Update does nothing.
 */
using UnityEngine;
using Pathfinding;

public class RVO2DPathAI : MonoBehaviour
{
    public float repathRate = 1f;
    /// <summary>
    /// Time.time after which Update may start another search.
    /// </summary>
    private float nextRepath;
    /// <summary>
    /// False while a search is pending, so Update does not start a second one on top of it.
    /// </summary>
    private bool canSearchAgain = true;
    private bool inMovig = false;
    private Vector3 target;

    public float moveNextDist = 1f;

    private Pathfinding.RVO.RVO2DController controller;
    /// <summary>
    /// The held path is claimed by this component and released when a newer one replaces it,
    /// following the pathfinding library's pooling.
    /// </summary>
    private Path path;
    private System.Collections.Generic.List<Vector3> vectorPath;
    /// <summary>
    /// Index of the waypoint being approached; it is at least 1 whenever vectorPath is set, so
    /// index - 1 is valid in Update.
    /// </summary>
    private int currentWaypointIndex = 0;
    private Seeker seeker;

    private void Awake()
    {
        seeker = GetComponent<Seeker>();
        controller = GetComponent<Pathfinding.RVO.RVO2DController>();
        inMovig = false;
    }

    private void Start()
    {

    }

    public void SetTarget(Vector3 target)
    {
        this.target = target;
        this.inMovig = true;
        RecalculatePath();
    }

    public void Stop()
    {
        this.vectorPath = null;
        controller.Move(Vector3.zero);
        inMovig = false;
    }

    private void RecalculatePath()
    {
        canSearchAgain = false;
        nextRepath = Time.time + repathRate;
        seeker.StartPath(base.transform.position, target, OnPathComplete);
    }

    private void OnPathComplete(Path _p)
    {
        ABPath p = _p as ABPath;
        canSearchAgain = true;
        // The previous path is released before the new one is claimed, so each pooled path goes
        // back exactly once.
        if (path != null) path.Release(this);
        path = p;
        p.Claim(this);

        if (p.error)
        {
            currentWaypointIndex = 0;
            vectorPath = null;
            controller.Move(Vector3.zero);
            return;
        }

        // A path of zero or one point has no segment to follow, so the agent halts.
        if (p.vectorPath.Count <= 1)
        {
            currentWaypointIndex = 0;
            vectorPath = null;
            controller.Move(Vector3.zero);
            return;
        }

        // Stop may have run while this search was pending; the path is then kept but not followed.
        if (!inMovig) return;

        vectorPath = p.vectorPath;
        // Point 0 is the start position, so steering begins at the second point.
        currentWaypointIndex = 1;

        inMovig = true;

        Vector3 endOfPath = vectorPath[currentWaypointIndex];
        Vector3 currentCursor = (endOfPath - base.transform.position).normalized; currentCursor.z = 0;
        controller.Move(currentCursor * controller.maxSpeed);

        for (int i = 0; i < vectorPath.Count - 1; i++)
        {
            // Debug segments alternate green and red and stay visible until the next repath.
            Debug.DrawLine(vectorPath[i] + new Vector3(0, 0, 0.1f), vectorPath[i + 1] + new Vector3(0, 0, 0.1f), ((i % 2 != 0)) ? Color.red : Color.green, repathRate);
        }
    }

    private void Update()
    {
        if (!inMovig) return;

        if (Time.time >= nextRepath && canSearchAgain)
        {
            RecalculatePath();
        }

        if (vectorPath == null)
        {
            controller.Move(Vector3.zero);
            return;
        }

        Vector3 currentPosition = base.transform.position;

        if (vectorPath != null && vectorPath.Count != 0)
        {
            Vector3 endOfPath = vectorPath[this.currentWaypointIndex];
            Vector3 fofPath = vectorPath[this.currentWaypointIndex - 1];
            float speed = controller.maxSpeed * Time.deltaTime;

            Vector3 currentCursor = endOfPath - currentPosition; currentCursor.z = 0;
            Vector3 myDir = currentCursor.normalized;

            // While farther than four frame-steps from the waypoint (squared distance above 16 ×
            // step²), the agent heads straight for it. For example, maxSpeed 5 at 0.02 s per frame
            // gives a step of 0.1, so the check switches at 0.4 units.
            if (currentCursor.x * currentCursor.x + currentCursor.y * currentCursor.y > 16 * speed * speed)
            {
                controller.Move(myDir * controller.maxSpeed);
                return;
            }

            Vector3 nextCursor = endOfPath - fofPath;
            Vector3 cCursor = currentPosition - fofPath;

            // Projects the position onto the segment from the previous waypoint to the current
            // one; the Vector2 conversion drops z. perPoint is the fraction along that segment and
            // exceeds 1 once the agent is past the waypoint.
            float coeff = Vector2.Dot(nextCursor, cCursor);
            float sqrLen = nextCursor.sqrMagnitude;
            float perPoint = coeff / sqrLen;

            if (perPoint > 1.0f)
            {
                // Passing the final waypoint ends the move.
                if (currentWaypointIndex == vectorPath.Count - 1)
                {
                    inMovig = false;
                    controller.Move(Vector3.zero);
                }
                else
                {
                    ++currentWaypointIndex;
                    Vector3 nextPoint = vectorPath[currentWaypointIndex];
                    // Direction is taken from the agent's actual position, not from the old
                    // waypoint.
                    Vector3 nextDir = (nextPoint - base.transform.position).normalized; nextDir.z = 0;
                    controller.Move(nextDir * controller.maxSpeed);
                }
            }
            else
            {
                controller.Move(myDir * controller.maxSpeed);
            }
        }
    }
}
