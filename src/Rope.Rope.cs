/*
 * Runs the grappling rope from launch to release. Launch sets a target point, and each LateUpdate
 * extends the tip, points[0], from the player toward it at launchSpeed scaled by combo velocity.
 * On arrival, Connect builds a chain of rope points followed by the player, lays it out straight
 * and switches the player to rope motion. While connected, each LateUpdate carries the anchor with
 * a moving target, integrates every point, runs distance constraints until the error is small and
 * copies positions to the LineRenderer. Break returns everything to idle. ropeItem must be set
 * through SetRope before the material is updated.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[RequireComponent(typeof(LineRenderer))]
public class Rope : MonoBehaviour
{
    protected const string Path = "Rope/";
    /// <summary>
    /// Maximum number of constraint passes per frame; the loop stops early once the summed squared
    /// stretch is at most ConstraintError.
    /// </summary>
    protected const int ConstraintIterations = 7;
    protected const float ConstraintError = 0.05f;
    /// <summary>
    /// Target distance between rope points when the chain is built.
    /// </summary>
    protected const float StandardLength = 0.25f;
    public const float displayLenght = 3;

    protected RopeItem ropeItem;

    [HideInInspector] public PlayerPhysx player;

    [SerializeField]
    [Header("粒子特效")]
    protected GameObject effect;

    protected LineRenderer lr;
    protected Material material;

    /// <summary>
    /// Pool of every child rope point, in hierarchy order. currentPoints holds the points in use,
    /// followed by the player as its last entry.
    /// </summary>
    protected List<PhysxPoint> points = new List<PhysxPoint>();
    protected List<PhysxPoint> currentPoints = new List<PhysxPoint>();

    /// <summary>
    /// Buffer copied to the LineRenderer; its length matches lr.positionCount.
    /// </summary>
    protected Vector3[] pointPos;

    [SerializeField]
    [Header("绳子的发射速度")]
    protected float launchSpeed = 10;
    protected float launchLength;

    protected Transform linkTargetTrans;
    protected Vector2 animalOffset;

    protected Vector2 launchTargetPoint;
    protected Vector2 linkTargetPrevPos;

    public bool isLinkingFlyingAnimal { get; protected set; }
    public bool isLinkingLandAnimal { get; protected set; }
    public bool isLinkingSkyElement { get; protected set; }

    public bool isLaunching { get; protected set; }
    public bool isConnecting { get; protected set; }

    public float length { get; protected set; }
    public Vector2 origin { get; protected set; }

    public int segments { get; protected set; }
    /// <summary>
    /// The last rope point, which is the player's parent, or null while not connected.
    /// </summary>
    public PhysxPoint endPoint { get { return isConnecting ? currentPoints[segments - 1] : null; } }

    public LinkableElement linkTarget { get; protected set; }

    protected virtual void Awake()
    {
        // includeInactive is true, so disabled points join the pool as well.
        GetComponentsInChildren(true, points);
        segments = points.Count;

        lr = GetComponent<LineRenderer>();
        lr.enabled = false;
        material = lr.material;

        GameManager.instance.rope = this;
    }

    protected virtual void Start()
    {
        GameSave.instance.onCurrentRopeChanged += SetRope;
    }

    private void OnDestroy()
    {
        GameSave.instance.onCurrentRopeChanged -= SetRope;
    }

    private void LateUpdate()
    {
        if (isLaunching)
            OnLaunching();
        else if (isConnecting)
            OnConnecting();
    }

    public void SetRope(string rope)
    {
        ropeItem = GameManager.instance.ropeConfig.GetItemByName(rope);
        lr.material = ropeItem.material;
        material = lr.material;
        lr.startWidth = ropeItem.width;
        lr.endWidth = ropeItem.width;

        CorrentMaterial(length);
    }

    public void SetRope(RopeItem ropeItem)
    {
        this.ropeItem = ropeItem;
        lr.material = ropeItem.material;
        material = lr.material;
        lr.startWidth = ropeItem.width;
        lr.endWidth = ropeItem.width;

        CorrentMaterial(length);
    }

    public void ActivateFlyingAnimalMode()
    {
        isLinkingFlyingAnimal = true;
        // Flying mode zeroes the player and point masses; Break restores them to 0.2 and 0.01.
        player.mass = 0;
        foreach (var point in points)
        {
            point.mass = 0;
        }
    }

    public void ActivateLandAnimalMode()
    {
        isLinkingLandAnimal = true;
    }

    public void ActivateSkyElementMode()
    {
        isLinkingSkyElement = true;
    }

    public void Launch(LinkableElement target, Transform linkTrans, Vector2 pos)
    {
        linkTarget = target;
        linkTargetTrans = linkTrans;
        // The target's position is recorded now so the tracking coroutine and OnConnecting can
        // move the rope by its later displacement.
        linkTargetPrevPos = linkTargetTrans.position;

        LaunchToPos(pos);

        if (target is MovableLinkable)
        {
            // Only movable targets are tracked during launch, so the tip chases wherever they
            // move.
            StartCoroutine(AnimalTrackCorou());
        }
    }

    private void LaunchToPos(Vector2 pos)
    {
        lr.enabled = true;

        isLaunching = true;
        launchTargetPoint = pos;

        lr.positionCount = 2;
        lr.SetPosition(0, Vector3.zero);
        lr.SetPosition(1, Vector3.zero);

        pointPos = new Vector3[2];
    }

    private void LaunchToFlyingAnimal(LinkableElement target)
    {
        LaunchToPos(linkTargetTrans.position);
        StartCoroutine(AnimalTrackCorou());
    }

    private void LaunchToLandAnimal(LinkableElement target)
    {
        LaunchToPos(linkTargetTrans.position);
        StartCoroutine(AnimalTrackCorou());
    }

    private IEnumerator AnimalTrackCorou()
    {
        // The first frame is skipped; the displacement since Launch is picked up on the next
        // frame.
        yield return null;
        while (isLaunching)
        {
            var detalPos = (Vector2)linkTargetTrans.position - linkTargetPrevPos;
            linkTargetPrevPos = linkTargetTrans.position;
            launchTargetPoint += detalPos;
            yield return null;
        }
    }

    private void OnLaunching()
    {
        if (Physx.Pause)
            return;

        var point = points[0];
        var magnitude = Vector2.Distance(player.position, launchTargetPoint);
        var direction = (launchTargetPoint - player.position).normalized;
        // Reach grows by launchSpeed × (1 + comboVelocity) × time per frame: speed 10, combo 0.5
        // and time 0.02 add 0.3.
        launchLength += (launchSpeed + GameManager.instance.comboVelocity * launchSpeed) * Physx.Time;
        // Clamping to the distance makes the equality check below exact, and that check is what
        // triggers Connect.
        if (launchLength >= magnitude)
            launchLength = magnitude;

        // Direction and distance are recomputed every frame, so the tip stays on the line from the
        // moving player.
        point.position = player.position + launchLength * direction;

        CorrentMaterial(launchLength);

        if (launchLength == magnitude)
        {
            Connect();
        }
        else
        {
            pointPos[0] = point.position;
            pointPos[1] = player.position;
            lr.SetPositions(pointPos);
        }
    }

    private void Connect()
    {
        isLaunching = false;
        isConnecting = true;

        length = launchLength;
        origin = launchTargetPoint;

        var dir = (player.position - launchTargetPoint).normalized;

        // One segment per 0.25 of length, rounded up and capped by the pool size. A length of 1.1
        // gives 5 segments spaced 0.22 apart; a length beyond the pool's reach spaces the points
        // further apart.
        segments = Mathf.CeilToInt(length / StandardLength);
        segments = Mathf.Min(segments, points.Count);
        player.parent = points[segments - 1];

        // Chain order is anchor first, player last. AddRange appends, so currentPoints must be
        // empty here, which Break ensures.
        currentPoints.AddRange(points.GetRange(0, segments));
        currentPoints.Add(player);
        var corT = length / segments;
        for (int i = 0; i < currentPoints.Count; ++i)
        {
            // Index segments lands at length along dir, which puts the player where it already is.
            currentPoints[i].position = launchTargetPoint + corT * i * dir;
        }

        // Reset runs after the layout so each point's previous position and rest length come from
        // the new positions.
        player.ResetPhysx();
        player.DoRopeMotion();

        linkTarget.OnLink(origin);
        Instantiate(effect, origin, Quaternion.identity);

        for (int i = 0; i < currentPoints.Count - 1; ++i)
        {
            currentPoints[i].ResetPhysx();
            // Seeds a velocity ramp that starts at zero at the anchor. With 13 entries, index 12
            // gets about 1.11 × the player's velocity, so the chain already moves with the swing.
            currentPoints[i].velocity = 1.2f * i / currentPoints.Count * player.velocity;
        }

        lr.positionCount = currentPoints.Count;
        pointPos = new Vector3[currentPoints.Count];
        for (int i = 0; i < lr.positionCount; ++i)
            pointPos[i] = currentPoints[i].position;
        lr.SetPositions(pointPos);
    }

    private void OnConnecting()
    {
        if (Physx.Pause && !GameManager.instance.isWaiting)
            return;

        // A moving target's displacement shifts the origin. For a flying animal only the anchor
        // moves and the constraints drag the rest along, while a land animal translates the whole
        // chain.
        if (isLinkingFlyingAnimal || isLinkingLandAnimal)
        {
            Vector2 detalPos = (Vector2)linkTargetTrans.position - linkTargetPrevPos;
            linkTargetPrevPos = linkTargetTrans.position;
            origin += detalPos;

            if (isLinkingFlyingAnimal)
            {
                currentPoints[0].position += detalPos;
            }
            else if (isLinkingLandAnimal)
            {
                // RopePoint.Translate shifts the previous position too, so the move adds no
                // velocity.
                Translate(detalPos);
            }
        }

        // All points are integrated before any constraint runs, so every pass sees this frame's
        // positions.
        foreach (var currentPoint in currentPoints)
            currentPoint.Move();

        for (int i = 0; i < ConstraintIterations; ++i)
        {
            float error = 0;
            foreach (var currentPoint in currentPoints)
            {
                error += currentPoint.Constraints();
            }

            // Constraints returns each link's squared stretch, so the loop ends early once the
            // total is at most 0.05.
            if (error <= ConstraintError)
                break;
        }

        player.Rotate();

        for (int i = 0; i < lr.positionCount; ++i)
            pointPos[i] = currentPoints[i].position;
        lr.SetPositions(pointPos);
    }

    public void Break()
    {
        // Does nothing unless a launch or connection is in progress.
        if (!isLaunching && !isConnecting)
            return;

        if (isLinkingFlyingAnimal)
        {
            // Stops the target-tracking coroutine.
            StopAllCoroutines();
            isLinkingFlyingAnimal = false;
            player.mass = 0.2f;
            // Restores the masses that flying mode zeroed; 0.01 matches the value RopePoint.Start
            // sets.
            foreach (var point in points)
            {
                point.mass = 0.01f;
            }
        }
        else if (isLinkingLandAnimal)
        {
            StopAllCoroutines();
            isLinkingLandAnimal = false;
        }
        else if (isLinkingSkyElement)
        {
            isLinkingSkyElement = false;
        }

        if (linkTarget != null)
        {
            linkTarget.OnBreak();
        }
        linkTarget = null;

        lr.enabled = false;

        isLaunching = false;
        isConnecting = false;
        // Cleared so the next Connect or DisplayRope starts from an empty chain.
        currentPoints.Clear();
        length = 0f;
        origin = Vector2.zero;
        launchLength = 0;
    }

    public void BreakAndProjectile()
    {
        Break();

        player.DoProjectileMotion();
    }

    /// <summary>
    /// Builds a fixed, connected rope of length 3 hanging from pos. The player is placed below pos,
    /// rotated about it by −π/8 and given zero velocity. No launch or link target is involved.
    /// </summary>
    public void DisplayRope(Vector2 pos)
    {
        currentPoints.Clear();

        lr.enabled = true;

        isLaunching = false;
        isConnecting = true;
        length = displayLenght;
        origin = pos;

        var p = pos; p.y -= length;
        player.position = Math.RotateAround(p, pos, Mathf.PI / -8);
        player.velocity = Vector2.zero;
        var dir = (player.position - origin).normalized;

        CorrentMaterial(length);
        segments = Mathf.CeilToInt(length / StandardLength);
        segments = Mathf.Min(segments, points.Count);
        player.parent = points[segments - 1];

        currentPoints.AddRange(points.GetRange(0, segments));
        currentPoints.Add(player);
        var corT = length / segments;
        for (int i = 0; i < currentPoints.Count; ++i)
        {
            currentPoints[i].position = origin + corT * i * dir;
            currentPoints[i].ResetPhysx();
            currentPoints[i].velocity = (i / currentPoints.Count * (i / currentPoints.Count)) * player.velocity;
        }

        player.ResetPhysx();
        player.DoRopeMotion();

        lr.positionCount = currentPoints.Count;
        pointPos = new Vector3[currentPoints.Count];
        for (int i = 0; i < lr.positionCount; ++i)
            pointPos[i] = currentPoints[i].position;
        lr.SetPositions(pointPos);
    }

    public void Translate(Vector2 v)
    {
        foreach (var currentPoint in currentPoints)
        {
            currentPoint.Translate(v);
        }
    }

    /// <summary>
    /// Texture tiling grows with length, and the head range shrinks as a fraction of it: length 2,
    /// bodyFlex 4 and headRange 0.5 give tiling 8 and _HeadRange 0.25.
    /// </summary>
    private void CorrentMaterial(float length)
    {
        var tiling = new Vector4(length * ropeItem.bodyFlex, 1, 0, 0);
        material.SetVector("_BodyTex_ST", tiling);
        material.SetFloat("_HeadRange", ropeItem.headRange / length);
    }
} // class Rope
