/*
 * Drives a unit's movement and turning each frame from a destination, a facing direction and an
 * aim target that the owning Unit pushes in through registered callbacks. It reports the result as
 * speed, velocity and moving/blocked flags. Setup runs through MC_CalAttributeAtPart or
 * MC_CalAttributeAtUnit, which bind the Unit and merge loaded attributes into it. Start then picks
 * one MoveCtrl strategy from the battle state and the engine's move type. Update counts down the
 * rotate cooldown and hands the frame to that strategy, which moves the transform directly or
 * through an RVO controller and drives the flame effects; teleport and reset calls go through the
 * same strategy.
 */
using UnityEngine;
using Pathfinding.RVO;
using System.Xml;

public class MainFrame : PartImp
{
    /// <summary>
    /// Unit being driven, set by the MC_CalAttribute methods. Start, Update and every strategy
    /// dereference it, so one of those setup calls must run before Start.
    /// </summary>
    Unit m_myUnit;

    /// <summary>
    /// inMoving, isBlocked, velocity and speed are rewritten by the active strategy during
    /// OnUpdate, and other code reads them as this frame's movement result.
    /// </summary>
    public bool inMoving { get; private set; } = false;

    /// <summary>
    /// In MoveCtrlBlock this carries over from the previous frame: it is read to bend the heading
    /// before being recomputed at the end of OnUpdate.
    /// </summary>
    public bool isBlocked { get; private set; } = false;
    public Vector3 velocity { get; private set; } = Vector3.zero;

    public float speed { get; private set; } = 0;

    /// <summary>
    /// Set only through AimTarget, which is registered only in MC_CalAttributeAtUnit. That path
    /// also creates unitTargetFinder, which the strategies call whenever this is non-null.
    /// </summary>
    private Unit _aimTarget = null;

    /// <summary>
    /// While true, Update returns before any strategy runs, freezing the unit until EndTeleport or
    /// Reset clears it.
    /// </summary>
    private bool _inTeleport = false;

    /// <summary>
    /// Base strategy; one instance is created in Start, and it reads and writes the frame's private
    /// state through the mf argument. The defaults handle teleport and reset by writing the
    /// transform directly, and MoveCtrlBlock overrides them to keep its avoidance agent in step.
    /// </summary>
    private abstract class MoveCtrl
    {
        public bool isBlockEnable { get { return blockEnable; } }

        /// <summary>
        /// Defaults to true and changes only through OnBlockEnable; MoveCtrlBlock reads it to
        /// choose between RVO steering and direct movement.
        /// </summary>
        protected bool blockEnable = true;

        public virtual void OnInit(MainFrame mf) { }
        public virtual void OnUpdate(MainFrame mf) { }

        public virtual void OnTurnEnable(MainFrame mf, bool yes) { }

        public virtual void OnBlockEnable(MainFrame mf, bool yes)
        {
            blockEnable = yes;
        }

        public virtual void OnEndTeleport(MainFrame mf, Vector3 pos, Vector3 face)
        {
            // Zeroes the z of the facing so transform.up lies in the 2D plane, e.g. face (0,1,5)
            // gives up (0,1,0); then it places the unit and lets Update resume.
            face.z = 0;
            mf.m_myUnit.transform.up = face;
            mf.m_myUnit.transform.position = pos;
            mf._inTeleport = false;
        }

        public virtual void OnReset(MainFrame mf, Vector3 pos, float face)
        {
            mf._inTeleport = false;
            // Rotation is set as a Z euler angle in degrees rather than as a direction vector.
            mf.m_myUnit.transform.eulerAngles = new Vector3(0, 0, face);
            mf.m_myUnit.transform.position = pos;
        }

        public virtual void OnStartTeleport(MainFrame mf)
        {
            mf._inTeleport = true;
        }

        /// <summary>
        /// Update calls this every frame while the unit is dead.
        /// </summary>
        public virtual void OnFree(MainFrame mf)
        {
            mf.m_FlameCtrl.Shutdown(FlameCtrl.ID.Flame);
        }
    }

    /// <summary>
    /// Chosen once in Start and null until then, so the public methods that forward to it need
    /// Start to have run; Reset alone handles null.
    /// </summary>
    private MoveCtrl moveCtrl;

    /// <summary>
    /// Out-of-battle strategy that turns with VSUtils.RotateToDir and moves only once facing the
    /// destination. It toggles the Turn1/Turn2 flames to show turning and never sets inMoving.
    /// </summary>
    private class MoveCtrlNoBattle : MoveCtrl
    {
        public override void OnInit(MainFrame mf)
        {

        }

        public override void OnUpdate(MainFrame mf)
        {
            mf.inMoving = false;
            mf.isBlocked = false;
            mf.speed = 0;
            mf.velocity = Vector3.zero;

            // A z above 0 marks an active destination; MoveTo shows how z acts as a flag.
            if (mf.moveToDestPos.z > 0)
            {
                var cur = mf.m_myUnit.transform.position;
                var next = mf.moveToDestPos;
                var dir = mf.moveToDestPos - cur;
                dir.z = 0;
                // A squared distance of 0.001, about 0.032 units, counts as arrived, and nothing
                // moves.
                if (dir.sqrMagnitude > 0.001f)
                {
                    // During a rotate cooldown this branch is skipped, so the unit neither turns
                    // nor moves and the turn flames show.
                    if (mf.rotateCDTimer <= 0 && VSUtils.RotateToDir(dir, mf.m_myUnit.transform, mf.engine.rotateSpeed))
                    {
                        // Keeps the unit's own z so only x and y change.
                        next.z = cur.z;
                        // MoveTowards never overshoots: speed 100 and deltaTime 0.02 move 2 units,
                        // or less if the destination is nearer.
                        cur = Vector3.MoveTowards(cur, next, mf.engine.moveSpeedBuffed * Time.deltaTime);
                        mf.m_myUnit.transform.position = cur;
                        mf.speed = mf.engine.moveSpeedBuffed;

                        mf.flameCtrl.Start(FlameCtrl.ID.Flame);
                        mf.flameCtrl.Stop(FlameCtrl.ID.Turn1);
                        mf.flameCtrl.Stop(FlameCtrl.ID.Turn2);
                        mf.velocity = mf.speed * dir.normalized;
                    }
                    else
                    {
                        // 发光不对路
                        mf.flameCtrl.Stop(FlameCtrl.ID.Flame);
                        mf.flameCtrl.Start(FlameCtrl.ID.Turn1);
                        mf.flameCtrl.Start(FlameCtrl.ID.Turn2);
                    }
                }
            }
            else
            {
                mf.flameCtrl.Stop(FlameCtrl.ID.Flame);
                // With no destination, the unit turns toward a stored facing if one is active; the
                // main flame is already off.
                if (mf.rotateCDTimer <= 0 && mf.m_FaceToDir.z > 0)
                {
                    if (VSUtils.RotateToDir(mf.m_FaceToDir, mf.m_myUnit.transform, mf.engine.rotateSpeed))
                    {
                        mf.m_myUnit.mainFrame.flameCtrl.Stop(FlameCtrl.ID.Turn1);
                        mf.m_myUnit.mainFrame.flameCtrl.Stop(FlameCtrl.ID.Turn2);
                    }
                    else
                    {
                        mf.m_myUnit.mainFrame.flameCtrl.Start(FlameCtrl.ID.Turn1);
                        mf.m_myUnit.mainFrame.flameCtrl.Start(FlameCtrl.ID.Turn2);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Turn-then-move strategy without avoidance. With a destination it first turns toward it and
    /// moves only once RotateToDir reports alignment; otherwise it only updates the aim target and
    /// the flame state.
    /// </summary>
    private class MoveCtrlAssemble : MoveCtrl
    {
        public override void OnUpdate(MainFrame mf)
        {
            mf.inMoving = false;
            mf.isBlocked = false;
            mf.speed = 0;
            mf.velocity = Vector3.zero;

            if (mf.moveToDestPos.z > 0)
            {
                var cur = mf.m_myUnit.position;
                var next = mf.moveToDestPos;
                var dir = mf.moveToDestPos - cur;
                dir.z = 0;

                bool sqrFlag = false;
                // Rotates every frame that has a destination. A false return, meaning still
                // turning or in cooldown, holds the unit in place.
                sqrFlag = !mf.RotateToDir(dir);

                if (!sqrFlag && dir.sqrMagnitude > 0.001f)
                {
                    var curMoveSpeed = mf.engine.moveSpeedBuffed;
                    next.z = cur.z;
                    cur = Vector3.MoveTowards(cur, next, curMoveSpeed * Time.deltaTime);
                    mf.m_myUnit.transform.position = cur;
                    mf.m_FlameCtrl.Start(FlameCtrl.ID.Flame);
                    mf.speed = mf.engine.moveSpeedBuffed;
                    mf.velocity = mf.speed * dir.normalized;
                    mf.inMoving = true;
                }
                else
                {
                    if (mf.moveToDestPos.z < 0)
                        mf.m_FlameCtrl.Shutdown(FlameCtrl.ID.Flame);
                    else
                        mf.m_FlameCtrl.Stop(FlameCtrl.ID.Flame);
                }
            }
            else if (mf._aimTarget != null)
            {
                // Passing the aim target to the finder each frame keeps it current; this strategy
                // does not turn toward it.
                mf.unitTargetFinder.Set(mf._aimTarget);
                if (mf.moveToDestPos.z < 0)
                    mf.m_FlameCtrl.Shutdown(FlameCtrl.ID.Flame);
                else
                    mf.m_FlameCtrl.Stop(FlameCtrl.ID.Flame);
            }
            else if (mf.moveToDestPos.z < 0)
            {
                mf.m_FlameCtrl.Shutdown(FlameCtrl.ID.Flame);
            }
            else
            {
                mf.m_FlameCtrl.Stop(FlameCtrl.ID.Flame);
            }
        }
    }

    /// <summary>
    /// Never moves or turns, and leaves speed, velocity, inMoving and isBlocked at their last
    /// values, which are zero from Start. It only mirrors the destination's z onto the flame:
    /// positive starts it, negative shuts it down and zero stops it.
    /// </summary>
    private class MoveCtrlSpecial : MoveCtrl
    {
        public override void OnUpdate(MainFrame mf)
        {         
            if (mf.moveToDestPos.z > 0)
            {
                mf.m_FlameCtrl.Start(FlameCtrl.ID.Flame);
            }
            else if (mf.moveToDestPos.z < 0)
            {
                mf.m_FlameCtrl.Shutdown(FlameCtrl.ID.Flame);
            }
            else
            {
                mf.m_FlameCtrl.Stop(FlameCtrl.ID.Flame);
            }
            if (mf._aimTarget != null)
            {
                mf.unitTargetFinder.Set(mf._aimTarget);
            }
        }
    }

    /// <summary>
    /// Like MoveCtrlAssemble, but when idle it also turns toward the aim target, or failing that
    /// toward the stored facing direction.
    /// </summary>
    private class MoveCtrlNoBlock : MoveCtrl
    {
        public override void OnUpdate(MainFrame mf)
        {
            mf.inMoving = false;
            mf.isBlocked = false;
            mf.speed = 0;
            mf.velocity = Vector3.zero;

            if (mf.moveToDestPos.z > 0)
            {
                var cur = mf.m_myUnit.position;
                var next = mf.moveToDestPos;
                var dir = mf.moveToDestPos - cur;
                dir.z = 0;
                // The distance check comes first, so a unit already at its destination does not
                // turn.
                if (dir.sqrMagnitude > 0.001f && mf.RotateToDir(dir))
                {
                    next.z = cur.z;
                    cur = Vector3.MoveTowards(cur, next, mf.engine.moveSpeedBuffed * Time.deltaTime);
                    mf.m_myUnit.transform.position = cur;
                    mf.m_FlameCtrl.Start(FlameCtrl.ID.Flame);
                    mf.speed = mf.engine.moveSpeedBuffed;
                    mf.velocity = mf.speed * dir.normalized;
                    mf.inMoving = true;
                }
                else
                {
                    if (mf.moveToDestPos.z < 0)
                        mf.m_FlameCtrl.Shutdown(FlameCtrl.ID.Flame);
                    else
                        mf.m_FlameCtrl.Stop(FlameCtrl.ID.Flame);
                }
            }
            else if (mf._aimTarget != null)
            {
                mf.unitTargetFinder.Set(mf._aimTarget);
                // Turns toward the finder's current target; RotateToTarget returns true at once if
                // the finder has none.
                mf.RotateToTarget();
                if (mf.moveToDestPos.z < 0)
                    mf.m_FlameCtrl.Shutdown(FlameCtrl.ID.Flame);
                else
                    mf.m_FlameCtrl.Stop(FlameCtrl.ID.Flame);
            }
            else if (mf.m_FaceToDir.z > 0)
            {
                mf.RotateToDir(mf.m_FaceToDir);
                if (mf.moveToDestPos.z < 0)
                    mf.m_FlameCtrl.Shutdown(FlameCtrl.ID.Flame);
                else
                    mf.m_FlameCtrl.Stop(FlameCtrl.ID.Flame);
            }
            else if (mf.moveToDestPos.z < 0)
            {
                mf.m_FlameCtrl.Shutdown(FlameCtrl.ID.Flame);
            }
            else
            {
                mf.m_FlameCtrl.Stop(FlameCtrl.ID.Flame);
            }
        }
    }

    /// <summary>
    /// Default battle strategy that steers through an RVO2DController added to the unit. When
    /// blocking is disabled it falls back to direct movement like MoveCtrlNoBlock. It also flags
    /// the unit as stuck against obstacles and then angles its heading.
    /// </summary>
    private class MoveCtrlBlock : MoveCtrl
    {
        private RVO2DController controller;

        /// <summary>
        /// Picked once per unit in OnInit as -30 or +30 degrees, so a stuck unit always veers the
        /// same way.
        /// </summary>
        private float turnAngleWhenBlocked;

        public override void OnBlockEnable(MainFrame mf, bool yes)
        {
            // Toggling the component switches avoidance off or on in step with the flag that
            // OnUpdate checks.
            controller.enabled = yes;
            base.OnBlockEnable(mf, yes);
        }

        public override void OnEndTeleport(MainFrame mf, Vector3 pos, Vector3 face)
        {
            // Re-enables the agent only if blocking is on, and teleports the agent to the same
            // position the base call gives the transform.
            controller.enabled = blockEnable;
            controller.Teleport(pos);
            base.OnEndTeleport(mf, pos, face);
        }

        public override void OnReset(MainFrame mf, Vector3 pos, float face)
        {
            controller.enabled = blockEnable;
            controller.Teleport(pos);
            base.OnReset(mf, pos, face);
        }

        public override void OnStartTeleport(MainFrame mf)
        {
            // The agent stays disabled for the whole teleport; OnEndTeleport or OnReset restores
            // it.
            controller.enabled = false;
            base.OnStartTeleport(mf);
        }

        public override void OnInit(MainFrame mf)
        {
            // Created here at run time. Its radius is half the unit's boundRadius, and its
            // rotation is off because RotateToDir turns the unit.
            controller = mf.m_myUnit.gameObject.AddComponent<RVO2DController>();
            controller.debug = false;
            controller.neighbourDist = 100;
            controller.radius = mf.m_myUnit.boundRadius * 0.5f;
            controller.enableRotation = false;

            // Integer Random.Range(0, 2) returns 0 or 1, which gives an even split between the two
            // turn directions.
            if (UnityEngine.Random.Range(0, 2) != 0)
            {
                turnAngleWhenBlocked = -30;
            }
            else
            {
                turnAngleWhenBlocked = 30;
            }
        }

        public override void OnUpdate(MainFrame mf)
        {
            mf.inMoving = false;
            mf.speed = 0;
            mf.velocity = Vector3.zero;

            if (blockEnable)
            {
                // Caps the agent at the current buffed speed every frame, so speed buffs take
                // effect at once.
                controller.maxSpeed = mf.engine.moveSpeedBuffed;
                if (mf.moveToDestPos.z > 0)
                {
                    var cur = mf.m_myUnit.transform.position;
                    var next = mf.moveToDestPos;
                    var dir = mf.moveToDestPos - cur;
                    dir.z = 0;
                    // The agent is asked to move only once the unit faces the destination; while
                    // the unit turns, the agent is told to stand still.
                    if (dir.sqrMagnitude > 0.001f && mf.RotateToDir(dir))
                    {
                        dir.Normalize();
                        // isBlocked still holds last frame's result here. When it is set, the
                        // desired direction is rotated by turnAngleWhenBlocked around the view
                        // axis to try a sideways heading.
                        if (mf.isBlocked)
                        {
                            var q = Quaternion.AngleAxis(turnAngleWhenBlocked, Vector3.back);
                            dir = q * dir;
                        }
                        // Passes a desired velocity. The agent may produce a slower or deflected
                        // one, so speed and velocity are read back from controller.velocity.
                        controller.Move(dir.normalized * mf.engine.moveSpeedBuffed);
                        mf.speed = controller.velocity.magnitude;
                        mf.velocity = controller.velocity;
                        mf.inMoving = true;
                    }
                    else
                    {
                        controller.Move(Vector3.zero);
                    }
                }
                else if (mf._aimTarget != null)
                {
                    mf.unitTargetFinder.Set(mf._aimTarget);
                    mf.RotateToTarget();
                    controller.Move(Vector3.zero);
                }
                else if (mf.m_FaceToDir.z > 0)
                {
                    mf.RotateToDir(mf.m_FaceToDir);
                    controller.Move(Vector3.zero);
                }
                else
                {
                    controller.Move(Vector3.zero);
                }

                // The flame threshold is a quarter of the buffed speed: with moveSpeedBuffed 200
                // the flame starts only above 50, so a unit nudged slowly by avoidance shows no
                // thrust.
                if (mf.speed > (mf.engine.moveSpeedBuffed * 0.25f))
                {
                    mf.m_FlameCtrl.Start(FlameCtrl.ID.Flame);
                }
                else if (mf.moveToDestPos.z < 0)
                {
                    mf.m_FlameCtrl.Shutdown(FlameCtrl.ID.Flame);
                }
                else
                {
                    mf.m_FlameCtrl.Stop(FlameCtrl.ID.Flame);
                }

                mf.isBlocked = false;
                // Blocked means trying to move, having obstacle neighbours reported by the agent,
                // and going below 50 units per second. This threshold is absolute, not scaled to
                // the engine speed.
                if (mf.inMoving && controller.rvoAgent.NeighbourObstacles != null && controller.rvoAgent.NeighbourObstacles.Count > 0 && mf.speed < 50)
                {
                    mf.isBlocked = true;                    
                }
            }
            else
            {
                // With avoidance off, the transform is moved directly, as in MoveCtrlNoBlock.
                if (mf.moveToDestPos.z > 0)
                {
                    var cur = mf.m_myUnit.position;
                    var next = mf.moveToDestPos;
                    var dir = mf.moveToDestPos - cur;
                    dir.z = 0;
                    if (dir.sqrMagnitude > 0.001f && mf.RotateToDir(dir))
                    {
                        next.z = cur.z;
                        cur = Vector3.MoveTowards(cur, next, mf.engine.moveSpeedBuffed * Time.deltaTime);
                        mf.m_myUnit.transform.position = cur;
                        mf.m_FlameCtrl.Start(FlameCtrl.ID.Flame);
                        mf.speed = mf.engine.moveSpeedBuffed;
                        mf.velocity = mf.speed * dir.normalized;
                        mf.inMoving = true;
                    }
                    else
                    {
                        mf.m_FlameCtrl.Stop(FlameCtrl.ID.Flame);
                    }
                }
                else if (mf._aimTarget != null)
                {
                    mf.unitTargetFinder.Set(mf._aimTarget);
                    mf.RotateToTarget();
                    mf.m_FlameCtrl.Stop(FlameCtrl.ID.Flame);
                }
                else if (mf.m_FaceToDir.z > 0)
                {
                    mf.RotateToDir(mf.m_FaceToDir);
                    mf.m_FlameCtrl.Stop(FlameCtrl.ID.Flame);
                }
                else if (mf.moveToDestPos.z < 0)
                {
                    mf.m_FlameCtrl.Shutdown(FlameCtrl.ID.Flame);
                }
                else
                {
                    mf.m_FlameCtrl.Stop(FlameCtrl.ID.Flame);
                }
            }
        }

        public override void OnFree(MainFrame mf)
        {
            controller.enabled = false;
            base.OnFree(mf);
        }

    }

    

    /// <summary>
    /// Always flies forward along its own up vector at the buffed speed and steers by turning
    /// rather than by moving to a point. The destination's z selects the mode. Above 0.9 the unit
    /// circles a point two thirds of the way to the destination, above 0.4 it steers straight at
    /// the destination, and otherwise it keeps flying and only turns to an active facing.
    /// </summary>
    private class MoveCtrlLight : MoveCtrl
    {
        /// <summary>
        /// -1 means no orbit point exists yet, which forces _CalcPoint on the next orbit frame;
        /// OnInit resets it.
        /// </summary>
        int curState = -1;
        Vector2 curTarget;

        Vector2 roundPoint;
        float roundRadius;

        /// <summary>
        /// Picked once per unit; it selects which side of the orbit point the unit heads for.
        /// </summary>
        bool rotateDir;

        float rotateSpeed;

        public override void OnInit(MainFrame mf)
        {
            mf.isBlocked = false;
            curState = -1;
            rotateDir = UnityEngine.Random.Range(0, 2) == 1;
        }

        /// <summary>
        /// Stores the destination and places roundPoint at a Lerp factor of 0.666 between the unit
        /// and the destination: a unit at (0,0) and a target at (300,0) give (199.8,0). roundRadius
        /// is an int from 200 to 399, because integer Random.Range excludes the upper bound.
        /// </summary>
        void _CalcPoint(MainFrame mf, Vector2 targetPos)
        {
            curTarget = targetPos;
            var rr = UnityEngine.Random.Range(100, 200);
            roundRadius = UnityEngine.Random.Range(200, 400);
            var dir = CibaDir2D.AngleToDir(UnityEngine.Random.Range(0, 360));
            roundPoint = Vector2.Lerp(mf.m_myUnit.position, targetPos, 0.666f);
            curState = 0;

            rotateSpeed = UnityEngine.Random.Range(40, 55);
        }

        public override void OnUpdate(MainFrame mf)
        {
            mf.inMoving = false;
            mf.m_FlameCtrl.Start(FlameCtrl.ID.Flame);

            if (mf.moveToDestPos.z > 0.9f)
            {
                // Recomputes only on the first orbit frame or once the destination has moved more
                // than 100 units (10000 squared) from the stored one, so small target jitter keeps
                // the same orbit.
                if (curState == -1 || (curTarget - (Vector2)mf.moveToDestPos).sqrMagnitude > 10000)
                    _CalcPoint(mf, mf.moveToDestPos);

                var cur = mf.m_myUnit.position;
                var diff = (Vector3)roundPoint - cur;
                // Crossing the offset with the view axis gives a perpendicular in the XY plane:
                // offset (199.8,0,0) crossed with Vector3.forward is (0,-199.8,0), which
                // normalises to (0,-1,0).
                var cross = Vector3.Cross(diff, rotateDir ? Vector3.forward : Vector3.back);
                cross.Normalize();
                // With radius 300 the example above aims at (199.8,-300), a point beside
                // roundPoint rather than at it.
                var destPos = roundPoint + (Vector2)cross * roundRadius;
                var destDir = (Vector3)destPos - cur;
                destDir.z = 0;
                // Advances along the current heading before turning, so speed stays at the buffed
                // value while the unit steers.
                mf.m_myUnit.transform.position += mf.m_myUnit.up * mf.engine.moveSpeedBuffed * Time.deltaTime;
                mf.speed = mf.engine.moveSpeedBuffed;
                mf.velocity = mf.m_myUnit.up * mf.speed;
                mf.RotateToDir(destDir);
                // Debug lines are drawn only for units of player 0.
                if (mf.m_myUnit.playerId == 0)
                {
                    Debug.DrawLine(mf.m_myUnit.position, roundPoint, Color.green);
                    Debug.DrawLine(roundPoint, destPos, Color.red);
                    Debug.DrawLine(mf.m_myUnit.position, mf.m_myUnit.transform.position + mf.m_myUnit.transform.up * 100, Color.yellow);
                }
            }
            else if (mf.moveToDestPos.z > 0.4f)
            {
                if (mf.m_myUnit.playerId == 0)
                {
                    Debug.DrawLine(mf.m_myUnit.transform.position, mf.moveToDestPos, Color.blue);
                }
                var dest = mf.moveToDestPos;
                var cur = mf.m_myUnit.position;
                var dir = dest - cur;
                dir.z = 0;
                mf.m_myUnit.transform.position += mf.m_myUnit.up * mf.engine.moveSpeedBuffed * Time.deltaTime;
                mf.speed = mf.engine.moveSpeedBuffed;
                mf.velocity = mf.m_myUnit.up * mf.speed;
                mf.RotateToDir(dir);
            }
            else
            {
                if (mf.m_myUnit.playerId == 0)
                {
                    Debug.DrawLine(mf.m_myUnit.transform.position, mf.m_myUnit.transform.position + mf.m_myUnit.transform.up * 100, Color.yellow);
                }
                mf.m_myUnit.transform.position += mf.m_myUnit.up * mf.engine.moveSpeedBuffed * Time.deltaTime;
                if (mf.m_FaceToDir.z > 0)
                {
                    mf.RotateToDir(mf.m_FaceToDir);
                }
                mf.speed = mf.engine.moveSpeedBuffed;
                mf.velocity = mf.m_myUnit.up * mf.speed;
            }
        }
    }

    /// <summary>
    /// Stationary strategy that never moves; it only turns toward the aim target, or toward the
    /// stored facing when there is no target.
    /// </summary>
    private class MoveCtrlFixed : MoveCtrl
    {
        public override void OnUpdate(MainFrame mf)
        {
            mf.inMoving = false;
            mf.isBlocked = false;
            mf.speed = 0;
            mf.velocity = Vector3.zero;

            if (mf._aimTarget != null)
            {
                mf.unitTargetFinder.Set(mf._aimTarget);
                mf.RotateToTarget();
            }
            else if (mf.m_FaceToDir.z > 0)
            {
                mf.RotateToDir(mf.m_FaceToDir);
            }
        }
    }

    /// <summary>
    /// Slides straight to the destination without turning, so the unit keeps its rotation while
    /// velocity points along the travel direction.
    /// </summary>
    private class MoveCtrlSimpleBossNoTurn : MoveCtrl
    {
        public override void OnUpdate(MainFrame mf)
        {
            mf.inMoving = false;
            mf.isBlocked = false;
            mf.speed = 0;
            mf.velocity = Vector3.zero;

            if (mf.moveToDestPos.z > 0)
            {
                var cur = mf.m_myUnit.position;
                var next = mf.moveToDestPos;
                var dir = mf.moveToDestPos - cur;
                dir.z = 0;
                if (dir.sqrMagnitude > 0.001f)
                {                    
                    next.z = cur.z;
                    cur = Vector3.MoveTowards(cur, next, mf.engine.moveSpeedBuffed * Time.deltaTime);
                    mf.m_myUnit.transform.position = cur;
                    mf.m_FlameCtrl.Start(FlameCtrl.ID.Flame);
                    mf.speed = mf.engine.moveSpeedBuffed;
                    mf.velocity = mf.speed * dir.normalized;
                    mf.inMoving = true;
                }
                else
                {
                    if (mf.moveToDestPos.z < 0)
                        mf.m_FlameCtrl.Shutdown(FlameCtrl.ID.Flame);
                    else
                        mf.m_FlameCtrl.Stop(FlameCtrl.ID.Flame);
                }
            }
            else if (mf._aimTarget != null)
            {
                mf.unitTargetFinder.Set(mf._aimTarget);
                if (mf.moveToDestPos.z < 0)
                    mf.m_FlameCtrl.Shutdown(FlameCtrl.ID.Flame);
                else
                    mf.m_FlameCtrl.Stop(FlameCtrl.ID.Flame);
            }
            else if (mf.moveToDestPos.z < 0)
            {
                mf.m_FlameCtrl.Shutdown(FlameCtrl.ID.Flame);
            }
            else
            {
                mf.m_FlameCtrl.Stop(FlameCtrl.ID.Flame);
            }
        }
    }

    private class MoveCtrlSimpleBossFlagTurn : MoveCtrl
    {
        /// <summary>
        /// Starts false, so the strategy behaves like MoveCtrlSimpleBossNoTurn until
        /// TurnEnable(true) is called. After that the unit must face the destination before moving
        /// and turns toward the aim target when idle.
        /// </summary>
        bool turnFlag = false;

        public override void OnTurnEnable(MainFrame mf, bool yes)
        {
            turnFlag = yes;
        }

        public override void OnUpdate(MainFrame mf)
        {
            mf.inMoving = false;
            mf.isBlocked = false;
            mf.speed = 0;
            mf.velocity = Vector3.zero;

            if (mf.moveToDestPos.z > 0)
            {
                var cur = mf.m_myUnit.position;
                var next = mf.moveToDestPos;
                var dir = mf.moveToDestPos - cur;
                dir.z = 0;

                bool sqrFlag = false;
                // With turning off, sqrFlag stays false and movement depends only on distance.
                if (turnFlag)
                {
                    sqrFlag = !mf.RotateToDir(dir);
                }
                
                if (!sqrFlag && dir.sqrMagnitude > 0.001f)
                {
                    next.z = cur.z;
                    var curMoveSpeed = mf.engine.moveSpeedBuffed;
                    cur = Vector3.MoveTowards(cur, next, curMoveSpeed * Time.deltaTime);
                    mf.m_myUnit.transform.position = cur;
                    mf.m_FlameCtrl.Start(FlameCtrl.ID.Flame);
                    mf.speed = mf.engine.moveSpeedBuffed;
                    mf.velocity = mf.speed * dir.normalized;
                    mf.inMoving = true;
                }
                else
                {
                    if (mf.moveToDestPos.z < 0)
                        mf.m_FlameCtrl.Shutdown(FlameCtrl.ID.Flame);
                    else
                        mf.m_FlameCtrl.Stop(FlameCtrl.ID.Flame);
                }
            }
            else if (mf._aimTarget != null)
            {
                mf.unitTargetFinder.Set(mf._aimTarget);
                if (turnFlag)
                {
                    mf.RotateToTarget();
                }

                if (mf.moveToDestPos.z < 0)
                    mf.m_FlameCtrl.Shutdown(FlameCtrl.ID.Flame);
                else
                    mf.m_FlameCtrl.Stop(FlameCtrl.ID.Flame);
            }
            else if (mf.moveToDestPos.z < 0)
            {
                mf.m_FlameCtrl.Shutdown(FlameCtrl.ID.Flame);
            }
            else
            {
                mf.m_FlameCtrl.Stop(FlameCtrl.ID.Flame);
            }
        }
    }

    /// <summary>
    /// Attribute blocks loaded from XML by the MC_CalAttribute methods and merged into the unit's
    /// info.
    /// </summary>
    private UnitSubInfo unitSubInfo = new UnitSubInfo();
    private EngineSubInfo engineSubInfo = new EngineSubInfo();
    private ShieldSubInfo shieldSubInfo = new ShieldSubInfo();

    /// <summary>
    /// z acts as an active flag: FaceTo stores the whole vector when z &gt; 0 and otherwise only
    /// clears z to 0.
    /// </summary>
    private Vector3 m_FaceToDir = new Vector3(0, 0, 0);
    private MoveControl m_MoveMode = MoveControl.None;
    private Vector3 moveToDestPos = new Vector3(0, 0, 0);

    /// <summary>
    /// Seconds left before turning is allowed; Update counts it down and clamps it at zero. While
    /// it is positive, RotateToDir returns false without turning unless already aligned, and
    /// RotateToTarget passes a turn speed of 0.
    /// </summary>
    private float rotateCDTimer = 0;
    public void SetRotateCDCall(float cd)
    {
        rotateCDTimer = cd;
    }

    private FlameCtrl m_FlameCtrl = new FlameCtrl();
    public FlameCtrl flameCtrl { get { return m_FlameCtrl; } }

    /// <summary>
    /// True when set up through MC_CalAttributeAtUnit, which tells OnDestroy to unregister
    /// AimTarget as well.
    /// </summary>
    private bool _simpleUnit = false;

    public Engine engine { get { return m_myUnit.engine; } }

    /// <summary>
    /// Created only in MC_CalAttributeAtUnit.
    /// </summary>
    public TargetFinder_Unit2Enemy unitTargetFinder;

    /// <summary>
    /// Unregisters exactly the callbacks that its setup path registered, so the Unit stops calling
    /// into a destroyed component.
    /// </summary>
    private void OnDestroy()
    {
        if (m_myUnit != null)
        {
            if (_simpleUnit)
            {
                m_myUnit.RegMoveTo(MoveTo, false);
                m_myUnit.RegFaceTo(FaceTo, false);
                m_myUnit.RegAimTarget(AimTarget, false);
            }
            else
            {
                m_myUnit.RegMoveTo(MoveTo, false);
                m_myUnit.RegFaceTo(FaceTo, false);
            }
        }
    }

    void Awake()
    {
    }

    /// <summary>
    /// Setup for a frame that is a part of a Unit. It takes the unit from the Part, registers the
    /// facing and move callbacks, loads sub-infos by this object's name and merges them into the
    /// unit. It registers no AimTarget and creates no target finder.
    /// </summary>
    public void MC_CalAttributeAtPart()
    {
        _simpleUnit = false;

        var part = GetComponent<Part>();

        m_myUnit = part.unit;
        if (m_myUnit != null)
        {
            m_myUnit.RegFaceTo(FaceTo, true);
            m_myUnit.RegMoveTo(MoveTo, true);
        }

        // Sub-infos are loaded even without a unit, so MC_WriteInfoText can still report them.
        XmlElement baseAttr = PartDefine.GetInfoBaseAttr(name);
        XmlElement levelAdd = PartDefine.GetInfoLevelUpAdd(name);
        unitSubInfo.Load(baseAttr, levelAdd, part);
        engineSubInfo.Load(baseAttr, levelAdd, part);
        shieldSubInfo.Load(baseAttr, levelAdd, part);

        if (m_myUnit != null)
        {
            m_myUnit.mainInfo.LoadChar(part);
            m_myUnit.engineInfo.LoadChar(part);
            m_myUnit.mainInfo.Add(unitSubInfo, true);
            m_myUnit.engineInfo.Add(engineSubInfo, true);
            m_myUnit.shieldInfo.Add(shieldSubInfo, false);
        }
    }

    /// <summary>
    /// Setup for a unit that is its own frame: the Unit sits on this object, and attributes come
    /// from the MainFrame section of the given document. It also registers AimTarget and creates
    /// the target finder.
    /// </summary>
    public void MC_CalAttributeAtUnit(XmlDocument doc)
    {
        _simpleUnit = true;
        m_myUnit = GetComponent<Unit>();
        var part = GetComponent<Part>();

        if (m_myUnit != null)
        {
            m_myUnit.RegFaceTo(FaceTo, true);
            m_myUnit.RegMoveTo(MoveTo, true);
            m_myUnit.RegAimTarget(AimTarget, true);
        }

        XmlElement baseAttr = SimpleUnitDefine.GetBaseAttrInfo(doc, PartType.MainFrame);
        XmlElement levelAdd = SimpleUnitDefine.GetLevelUpAdd(doc, PartType.MainFrame);

        shieldSubInfo.Load(baseAttr, levelAdd, part);
        unitSubInfo.Load(baseAttr, levelAdd, part);
        engineSubInfo.Load(baseAttr, levelAdd, part);

        if (m_myUnit != null)
        {
            m_myUnit.mainInfo.LoadChar(part);
            m_myUnit.engineInfo.LoadChar(part);
            m_myUnit.mainInfo.Add(unitSubInfo, true);
            m_myUnit.engineInfo.Add(engineSubInfo, true);
            m_myUnit.shieldInfo.Add(shieldSubInfo, true);
        }
        unitTargetFinder = new TargetFinder_Unit2Enemy();
    }


    /// <summary>
    /// Without a unit, it builds temporary main and engine infos from this part's data to produce
    /// the text; with a unit, it reports the unit's merged totals.
    /// </summary>
    public void MC_WriteInfoText(PartInfoCollector pi)
    {
        if (m_myUnit == null)
        {
            UnitMainInfo m = new UnitMainInfo();
            m.Add(unitSubInfo, true);
            m.LoadChar(GetComponent<Part>());
            m.ToInfoText(pi);

            var ei = new EngineMainInfo();
            ei.LoadInfo(PartDefine.GetInfoEngine(name));
            ei.LoadChar(GetComponent<Part>());
            ei.Add(engineSubInfo, true);
            ei.ToInfoText(pi);
        }
        else
        {
            m_myUnit.mainInfo.ToInfoText(pi);
            m_myUnit.engineInfo.ToInfoText(pi);
        }
    }

    void Start()
    {
        speed = 0;
        velocity = Vector3.zero;
        inMoving = false;
        isBlocked = false;

        // Needs m_myUnit to be set by an MC_CalAttribute call, because the flame setup reads its
        // faction.
        m_FlameCtrl.AddEffect(transform, m_myUnit.faction, GetComponent<Model>());

        if (Common.isInBattle || Common.enableUnitUpdate)
        {
            // 公开移动速度
            gameObject.BroadcastMessage("MC_SetSpeed", engine.moveSpeed, SendMessageOptions.DontRequireReceiver);
        }

        BroadcastMessage("MC_GetFlameEffect", m_FlameCtrl, SendMessageOptions.DontRequireReceiver);

        // The order matters. Outside battle every unit uses MoveCtrlNoBattle whatever its move
        // type. Fixed is checked before isAssemblyUnit, so a fixed assembly unit stays fixed. Any
        // unlisted move type falls through to MoveCtrlBlock.
        if (!Common.isInBattle)
        {
            moveCtrl = new MoveCtrlNoBattle();
        }
        else if (engine.moveType == MoveType.Fixed)// 炮
        {
            moveCtrl = new MoveCtrlFixed();
        }
        else if (engine.moveType == MoveType.Assemble || m_myUnit.isAssemblyUnit)
        {
            moveCtrl = new MoveCtrlAssemble();
        }
        else if (engine.moveType == MoveType.Super || engine.moveType == MoveType.SimpleBossNoTurn)
        {
            moveCtrl = new MoveCtrlSimpleBossNoTurn();
        }
        else if (engine.moveType == MoveType.SimpleBossFlagTurn)
        {
            moveCtrl = new MoveCtrlSimpleBossFlagTurn();
        }
        else if (engine.moveType == MoveType.NoBlock)
        {
            moveCtrl = new MoveCtrlNoBlock();
        }
        else if (engine.moveType == MoveType.Special)
        {
            moveCtrl = new MoveCtrlSpecial();
        }
        else
        {
            moveCtrl = new MoveCtrlBlock();
        }

        moveCtrl.OnInit(this);
    }

    /// <summary>
    /// Turns toward dstDir by at most rotateSpeed degrees per second, keeps rotateZ and the
    /// transform in sync, and reports whether the unit now faces the direction within 0.001
    /// degrees. With rotateZ 0, a target of 90, rotateSpeed 180 and deltaTime 0.02, it turns 3.6
    /// degrees per frame: false for 24 frames, then true on the 25th. DeltaAngle handles the wrap,
    /// so going from 350 to 10 turns 20 degrees through 0.
    /// </summary>
    private bool RotateToDir(Vector3 dstDir)
    {
        var dstAngle = VSUtils.DirToAngle(dstDir);
        if (Mathf.Abs(Mathf.DeltaAngle(m_myUnit.rotateZ, dstAngle)) < 0.001f)
        {
            return true;
        }
        // Alignment is checked before the cooldown, so an already aligned unit still reports true
        // during a cooldown.
        if (rotateCDTimer > 0)
        {
            return false;
        }
        m_myUnit.rotateZ = Mathf.MoveTowardsAngle(m_myUnit.rotateZ, dstAngle, engine.rotateSpeed * Time.deltaTime);
        m_myUnit.transform.eulerAngles = new Vector3(0, 0, m_myUnit.rotateZ);
        if (Mathf.Abs(Mathf.DeltaAngle(m_myUnit.rotateZ, dstAngle)) < 0.001f)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Same as the overload above, but with a caller-set tolerance in degrees and a multiplier on
    /// the turn speed.
    /// </summary>
    private bool RotateToDir(Vector3 dstDir, float diffAllow, float speedScale)
    {
        var dstAngle = VSUtils.DirToAngle(dstDir);
        if (Mathf.Abs(Mathf.DeltaAngle(m_myUnit.rotateZ, dstAngle)) < diffAllow)
        {
            return true;
        }
        if (rotateCDTimer > 0)
        {
            return false;
        }
        m_myUnit.rotateZ = Mathf.MoveTowardsAngle(m_myUnit.rotateZ, dstAngle, engine.rotateSpeed * speedScale * Time.deltaTime);
        m_myUnit.transform.eulerAngles = new Vector3(0, 0, m_myUnit.rotateZ);
        if (Mathf.Abs(Mathf.DeltaAngle(m_myUnit.rotateZ, dstAngle)) < diffAllow)
        {
            return true;
        }
        return false;
    }

    private bool RotateToTarget()
    {
        // Returns true when there is no target, so callers treat the turn as done. Otherwise
        // AttackUtils turns the unit, at speed 0 during a cooldown.
        if (unitTargetFinder.curTarget == null) return true;
        return AttackUtils.RotateToTarget(
            unitTargetFinder.curTarget.position,
            unitTargetFinder.targetRadius,
            unitTargetFinder.targetAngleDiff,
            m_myUnit,
            rotateCDTimer > 0 ? 0 : engine.rotateSpeed);
    }

    void Update()
    {
        // The early returns go in order: pause, inactive outside battle, death, then teleport. The
        // cooldown ticks only when the unit gets past them.
        if (Common.pause)
            return;
        if ((!Common.isInBattle && !Common.enableUnitUpdate))
            return;

        // Dead units release the strategy every frame. Units with the Mini or Special move type,
        // or with Damaged defence, keep updating while their buff bonus moves toward -moveSpeed at
        // twice moveSpeed per second: moveSpeed 100 and deltaTime 0.02 lower it by 4 per frame,
        // reaching -100 after 25 frames.
        if (m_myUnit.isDie)
        {
            moveCtrl.OnFree(this);

            if (engine.moveType != MoveType.Mini && engine.moveType != MoveType.Special && m_myUnit.defenceType != DefenceType.Damaged)
            {
                return;
            }
            else
                engine.moveSpeedBuffAdd = (int)Mathf.MoveTowards(engine.moveSpeedBuffAdd, -engine.moveSpeed, Time.deltaTime * engine.moveSpeed * 2);
        }

        if (_inTeleport)
        {
            return;
        }

        if(rotateCDTimer > 0)
        {
            rotateCDTimer -= Time.deltaTime;
            if (rotateCDTimer < 0) rotateCDTimer = 0;
        }

        moveCtrl.OnUpdate(this);
    }

    private void Move(MoveControl mode)
    {
        m_MoveMode = mode;
    }

    /// <summary>
    /// z is a flag. A positive z stores the full destination, while zero or negative keeps the last
    /// x and y and replaces only z: (10,20,1) followed by (0,0,-1) leaves (10,20,-1). The
    /// strategies shut the flame down on a negative z and stop it on zero.
    /// </summary>
    private void MoveTo(Vector3 destPos)
    {
        if (destPos.z > 0)
        {
            moveToDestPos = destPos;
        }
        else
        {
            moveToDestPos.z = destPos.z;
        }
    }

    /// <summary>
    /// Unlike MoveTo, a non-positive z clears the stored z to 0 instead of keeping the negative
    /// value.
    /// </summary>
    private void FaceTo(Vector3 dir)
    {
        if (dir.z > 0)
        {
            m_FaceToDir = dir;
        }
        else
        {
            m_FaceToDir.z = 0;
        }
    }

    private void AimTarget(Unit target)
    {
        _aimTarget = target;
    }

    /// <summary>
    /// Requires Start to have run. The strategy restores position and facing, and for MoveCtrlBlock
    /// also the avoidance agent.
    /// </summary>
    public void EndTeleport(Vector3 pos, Vector3 face)
    {
        moveCtrl.OnEndTeleport(this, pos, face);
    }

    public void Reset(Vector3 pos, float faceAngle)
    {
        // Before Start there is no strategy, so the default reset is done inline.
        if (moveCtrl == null)
        {
            _inTeleport = false;
            m_myUnit.transform.eulerAngles = new Vector3(0, 0, faceAngle);
            m_myUnit.transform.position = pos;
            return;
        }

        moveCtrl.OnReset(this, pos, faceAngle);
    }

    /// <summary>
    /// Freezes Update through _inTeleport until EndTeleport or Reset.
    /// </summary>
    public void StartTeleport()
    {
        moveCtrl.OnStartTeleport(this);
    }

    public bool IsBlockEnable()
    {
        return moveCtrl.isBlockEnable;
    }

    /// <summary>
    /// Only MoveCtrlBlock also toggles its avoidance agent; the other strategies just store the
    /// flag.
    /// </summary>
    public void BlockEnable(bool yes)
    {
        moveCtrl.OnBlockEnable(this, yes);
    }

    /// <summary>
    /// Only MoveCtrlSimpleBossFlagTurn reacts; every other strategy inherits the empty base method.
    /// </summary>
    public void TurnEnable(bool yes)
    {
        moveCtrl.OnTurnEnable(this, yes);
    }
}
