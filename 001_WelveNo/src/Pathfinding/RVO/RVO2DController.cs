using UnityEngine;

namespace Pathfinding.RVO{
    /** Moving Agent for the RVO system.
     * This component will handle local avoidance for an agent.
     * It is similar to the CharacterController component except that it
     * will also avoid colliding with other RVOControllers and
     * not only walls and similar obstacles.
     * In order for this component to be usable you need to have an RVOSimulator component in the scene.
     * \see CharacterController
     * \see http://en.wikipedia.org/wiki/Reciprocal_Velocity_Obstacle
     */
    public class RVO2DController : MonoBehaviour{
        /** Radius of the agent.
         * I.e it will try to keep this distance from other agents and obstacles.
         */
        [Tooltip("Radius of the agent")]
        public float radius = 5;

        /** Max speed of the agent in world units/second */
        [Tooltip("Max speed of the agent. In world units/second")]
        public float maxSpeed = 2;

        /** Height of the agent */
        [Tooltip("Height of the agent. In world units")]
        public float height = 1;

        /** Locked agents cannot be moved */
        [Tooltip("A locked unit cannot move. Other units will still avoid it. But avoidance quailty is not the best")]
        public bool locked;

        /** Automatically set #locked to true when desired velocity is approximately zero */
        [Tooltip("Automatically set #locked to true when desired velocity is approximately zero")]
        public bool lockWhenNotMoving = true;

        /** Center of the agent relative to the pivot point of the object */
        [Tooltip("Center of the agent relative to the pivot point of this game object")]
        public Vector3 center;

        /** Defines how far into the future to look for agent collisions.
         * In seconds.
         * If this is too low, other agents might walk to close sometimes (but should recover within a short time).
         * If it is too high, then the #neighbourDist value may need to be increased since otherwise
         * it will only see agents that it is almost going to collide with (other agents are only taken into account
         * if they are inside neighbourDist). That may make this agent detect other agents to late.
         * High values have a bigger performance impact.
         * Try to keep this value as low as possible while still getting good results.
         *
         * \see #obstacleTimeHorizon
         * \see http://en.wikipedia.org/wiki/Time_to_collision
         */
        [Tooltip("How far in the time to look for collisions with other agents")]
        public float agentTimeHorizon = 2;

        /** Defines how far into the future to look for collisions with obstacles.
         * In seconds.
         * \see agentTimeHorizon
         */
        [HideInInspector]
        public float obstacleTimeHorizon = 2f;

        /** Maximum distance to other agents to take them into account for collisions.
         * Decreasing this value can lead to better performance, increasing it can lead to better quality of the simulation.
         * If you find that the agents are colliding too much you may want to increase this value (then the other agents will
         * be noticed sooner than they would with a lower value)
         */
        [Tooltip(
            "Maximum distance to other agents to take them into account for collisions.\nDecreasing this value can lead to better performance, increasing it can lead to better quality of the simulation")]
        public float neighbourDist = 10;

        /** Max number of other agents to take into account.
         * A smaller value can reduce CPU load, a higher value can lead to better local avoidance quality.
         */
        [Tooltip(
            "Max number of other agents to take into account.\nA smaller value can reduce CPU load, a higher value can lead to better local avoidance quality.")]
        public int maxNeighbours = 10;

        [Tooltip("Layer mask for the ground. The RVOController will raycast down to check for the ground to figure out where to place the agent")]
        public LayerMask mask = -1;

        /** Layer for this agent.
         * The #collidesWith mask on other agents will determine if they will avoid this agent.
         */
        public RVOLayer layer = RVOLayer.DefaultAgent;

        /** Layer mask to specify which layers this agent should avoid.
         * You can set this to e.g RVOLayer.DefaultObstacle in order to only avoid
         * RVO ojects in the DefaultObstacle layer.
         */
        [AstarEnumFlag]
        public RVOLayer collidesWith = (RVOLayer)(-1);

        [HideInInspector]
        public float wallAvoidForce = 1;

        [HideInInspector]
        public float wallAvoidFalloff = 1;

        public bool debug = false;

        /** Rotates to face movement direction */
        public bool enableRotation = true;

        public float rotationSpeed = 30;

        private Transform tr;

        private Vector3 desiredVelocity;

        private Simulator simulator;

        private Vector3 lastPosition;
        private VSUnitAI ai;

        public static Vector3 S3Dto2D(Vector3 src){
            return new Vector3(src.x, src.z, src.y);
        }

        public static Vector3 S2Dto3D(Vector3 src){
            return new Vector3(src.x, src.z, src.y);
        }

        /** Raw RVOAgent object.
         * This is the simulated local avoidance agent.
         * All properties are first applied to this object.
         */
        public IAgent rvoAgent { get; private set; }

        public Vector3 position{
            get { return S3Dto2D(rvoAgent.InterpolatedPosition); }
        }

        public Vector3 velocity{
            get { return S3Dto2D((rvoAgent.Velocity)); }
        }

        public void OnDisable(){
            if (simulator == null){
                return;
            }

            simulator.RemoveAgent(rvoAgent);
        }

        /** Cache some commonly used components */
        public void Awake(){
            tr = transform;
            var s = FindObjectOfType(typeof (RVOSimulator)) as RVOSimulator;
            if (s == null){
                Debug.LogError("No RVOSimulator component found in the scene. Please add one.");
                return;
            }

            simulator = s.GetSimulator();
        }

        /** Configures #rvoAgent to use the variables on this component */
        public void OnEnable(){
            if (simulator == null){
                return;
            }

            if (rvoAgent != null){
                simulator.AddAgent(rvoAgent);
            }
            else{
                rvoAgent = simulator.AddAgent(S2Dto3D(transform.position));
            }

            UpdateAgentProperties();
            rvoAgent.Teleport(RVO2DController.S2Dto3D(transform.position));

            ai = GetComponent<VSUnitAI>();
        }

        protected void UpdateAgentProperties(){
            rvoAgent.Radius = radius;
            rvoAgent.MaxSpeed = maxSpeed;
            rvoAgent.Height = height;
            rvoAgent.AgentTimeHorizon = agentTimeHorizon;
            rvoAgent.ObstacleTimeHorizon = obstacleTimeHorizon;
            rvoAgent.Locked = locked;
            rvoAgent.MaxNeighbours = maxNeighbours;
            rvoAgent.DebugDraw = debug;
            rvoAgent.NeighbourDist = neighbourDist;
            rvoAgent.Layer = layer;
            rvoAgent.CollidesWith = collidesWith;
        }

        /** Sets the desired velocity of the agent. */
        public void Move(Vector3 vel){
            desiredVelocity = vel;
        }

        public void Teleport(Vector3 pos){
            tr.position = pos;
            lastPosition = pos;
            rvoAgent.Teleport(RVO2DController.S2Dto3D(pos));
        }

        public void Update(){
            if (rvoAgent == null){
                return;
            }

            if (lastPosition != tr.position){
                Teleport(tr.position);
            }

            if (lockWhenNotMoving){
                locked = (desiredVelocity == Vector3.zero);
            }

            // Update the properties of the agent
            // This is not necessary when only simulation takes
            // place, but is necessary when local avoidance is used
            UpdateAgentProperties();

            Vector3 pos = S3Dto2D(rvoAgent.InterpolatedPosition);
            pos.z = 0;
            rvoAgent.SetYPosition(0);
             
            Vector3 pullBack = Vector3.zero;
            if (VSBattle.isBattleVS && ai != null && !ai.isOtherUnit){
                var left = VSConst.battleVSmoveChannelPosX[ai.channel] - 300f;
                var right = VSConst.battleVSmoveChannelPosX[ai.channel] + 300f;
                if (pos.x < left){
                    pullBack = new Vector3(20f, 0f, 0f);
                }
                else if (pos.x > right){
                    pullBack = new Vector3(-20f, 0f, 0f);
                }
            }

            rvoAgent.DesiredVelocity = S2Dto3D(desiredVelocity) + S2Dto3D(pullBack);

            tr.position = pos;
            lastPosition = tr.position;

            //rotate towards the direction we are moving in
            if (enableRotation && velocity != Vector3.zero){
                var euler = transform.eulerAngles;
                var targetRot = CibaMath.DirToAngle(velocity);
                if (Mathf.Abs(Mathf.DeltaAngle(targetRot, euler.z)) > 15f){
                    targetRot = Mathf.MoveTowardsAngle(euler.z, targetRot, Time.deltaTime*rotationSpeed);
                    transform.eulerAngles = new Vector3(0, 0, targetRot);
                }
            }
        }

        private static readonly Color GizmoColor = new Color(241/255f, 213/255f, 30/255f);

        public void OnDrawGizmos(){
        }
    }
}
