/*
 * Simulates the chain of joints as Verlet points with fixed rest distances and uses each segment's
 * direction to set ConnectorJoint angles. Start copies the joint positions and computes rest
 * lengths. Every Update pins the first point to its joint, integrates the rest under gravity and
 * applies one pass of distance constraints. When active, it then passes each segment's rotation to
 * its ConnectorJoint. Simulated positions are not written back to the joints; only the rotations
 * leave this class.
 */
using UnityEngine;

/// <summary>
/// 将关节点连接起来，根据初始化关节点的位置序列，约束关节的旋转
/// </summary>
public class JointConnector : MonoBehaviour
{
    [SerializeField]
    [Header("连接的关节点，按照连接顺序拖入")]
    private PhysxJoint[] joints;

    private Vector2[] prevPositions;
    private Vector2[] currPositions;
    private Quaternion[] rotation;
    private float[]
        mass,                   // 连接的点质量。
        length;                 // 连接的距离

    [HideInInspector] public bool active;

    void Start()
    {
        prevPositions = new Vector2[joints.Length];
        currPositions = new Vector2[joints.Length];
        for (int i = 0; i < joints.Length; ++i)
        {
            prevPositions[i] = joints[i].position;
            currPositions[i] = joints[i].position;
        }

        rotation = new Quaternion[joints.Length];

        mass = new float[joints.Length];
        // These weights act as mobility: the constraint moves each point by its share of the
        // summed weights. Point 0, with weight 0, never moves, and the last point, with 100, takes
        // 100/101 of its link's correction. With a single joint, this line overwrites mass[0] with
        // 100.
        mass[0] = 0;
        mass[joints.Length - 1] = 100;
        for (int i = 1; i < joints.Length - 1; ++i)
        {
            mass[i] = 1;
        }

        length = new float[joints.Length];
        length[0] = 0;
        for (int i = 1; i < joints.Length; ++i)
        {
            length[i] = (joints[i].position - joints[i - 1].position).magnitude;
        }
    }

    void Update()
    {
        if (Physx.Pause && !GameManager.instance.isWaiting)
            return;

        currPositions[0] = joints[0].position;
        for (int i = 1; i < joints.Length; ++i)
        {
            Move(i);
        }
        for (int i = 1; i < joints.Length; ++i)
        {
            Constraints(i);
        }

        if (active)
            for (int i = 1; i < joints.Length; ++i)
                if (joints[i] is ConnectorJoint)
                    (joints[i] as ConnectorJoint).Constraint(rotation[i]);
    }

    private void Move(int index)
    {
        var t = Physx.Time;
        // Verlet step: next = current + (current − previous) + ½·g·t². With t 0.02 and gravity (0,
        // −9.8), the gravity term is (0, −0.00196).
        var deltaPos = t * t * Physx.Gravity * 0.5f;

        var prePosition = prevPositions[index];
        var currPosition = currPositions[index];

        var velocity = currPosition - prePosition;

        prevPositions[index] = currPosition;
        currPositions[index] = currPosition + velocity + deltaPos;
    }

    private static Vector2 DefaultDirection = new Vector2(0, 1);
    private void Constraints(int index)
    {
        Vector2 dir = currPositions[index - 1] - currPositions[index];
        float magnitude = dir.magnitude;

        Vector2 direction;
        // A near-zero link gets a tiny random direction so the division below never divides by
        // zero.
        if (magnitude <= 0.000001f)
        {
            direction = 0.000001f * Random.insideUnitCircle;
        }
        else
        {
            direction = dir / magnitude;
        }

        float delta = (magnitude - length[index]);
        Vector2 velocity = delta / (mass[index] + mass[index - 1]) * direction;
        currPositions[index] = currPositions[index] + velocity * mass[index];
        currPositions[index - 1] = currPositions[index - 1] - velocity * mass[index - 1];

        // Rotation from straight up to the direction toward the previous joint.
        rotation[index] = Quaternion.FromToRotation(DefaultDirection, direction);
    }
} // class JointConnector
