/*
 * Drives an enemy tank on a NavMesh around the player tank and makes it fire at the player. Eight
 * points are scattered around the player and refreshed every few seconds. A movement pattern
 * (circle, zigzag or random) picks the next point whenever the agent nears its destination, or the
 * tank hides at a safe point or follows a list of enforced points instead. Update runs the timers,
 * target choice and the decision to attack, and FixedUpdate runs the attack: it stops the tank,
 * swings the turret onto the player, fires once, swings back and restores speed. FreezeTank and
 * UnFreezeTank let other code halt movement and attacks.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class EnemyTankAI : MonoBehaviour {
    public int _Diff_Level;

    NavMeshAgent agent;
    /// <summary>
    /// Number of points around the player; it must match the eight entries RefreshCircularPoints
    /// adds.
    /// </summary>
    int posCount = 8;
    /// <summary>
    /// When the agent's remainingDistance drops below this, chooseNextTarget picks a new
    /// destination.
    /// </summary>
    public float StoppingDistance = 2f;

    public GameObject turret;

    Transform defaultTurretPosition;
    GameObject PlayerTank;
    ArrayList positionsAroundPlayer;
    bool check = true;
    /// <summary>
    /// Cursor into positionsAroundPlayer that persists between calls, so the circle and zigzag
    /// patterns continue from where they stopped.
    /// </summary>
    public int currIndex;
    /// <summary>
    /// Index of the point last chosen as destination; checkPlayerCollision aims its ray at it.
    /// </summary>
    public int TargetPositionIndex;

    /// <summary>
    /// Each point lies along its direction scaled by a random value in this range; diagonal
    /// directions have length about 0.71, so with 10 and 30 those points land 7.1 to 21.2 units
    /// out.
    /// </summary>
    public float TargetPosNearBound = 10f;
    public float TargetPosFarBound = 30f;

    public float RefreshTargetsTime = 5f;

    /// <summary>
    /// One-shot request: the next arrival tries a safe point first, and FindNearestSP clears the
    /// flag.
    /// </summary>
    public bool Hide;

    float RefreshPointsTimer;

    public float AttackDelayMin = 1;
    public float AttackDelayMax = 3;
    public float MaxAttackDistance = 200f;

    /// <summary>
    /// Seconds between attacks, rerolled after each shot; AttackCurrTimer counts up to it and is
    /// held at zero while an attack runs.
    /// </summary>
    float AttackTimer;
    float AttackCurrTimer;

    EnemyBotControl enemyBotController;

    /// <summary>
    /// Agent values captured in Start; TankMoveSpeed is the speed restored after an attack or a
    /// freeze.
    /// </summary>
    float TankMoveSpeed;
    float TankAcceleration;
    float TankAngularSpeed;

    private SafePoints[] sp;
    /// <summary>
    /// The SafePoints from sp whose isSafe was set when the list was last rebuilt.
    /// </summary>
    private ArrayList safe;

    public float safeDistanceThreshold = 100f;

    bool TargetAssigned;


    float TurretTimer = 1f;
    float ThresholdToReOrient = 5f;
    float ReOrientThresholdDistance = 5f;

    public enum MovementPatterns { CIRCLE, ZIGZAG, RANDOM };

    public MovementPatterns pattern;
    Vector3 LastPosition;

    public bool enforceTPath;
    EnemyBotControl _EnemyBotAnim;

    RaycastHit hit;
    RaycastHit PlayerHit;
    Vector3 direction;
    bool PlayerInSight;

    public bool isPlayerInWay;
    float collisionDetectionTimer;
    HealthController healthController;
    float distance;
    Vector3 PrevPos;
    bool RocketFired;
    int currentPathIndex;
    NavMeshPath path;

    /// <summary>
    /// Loop flag for the point search, reset to false at the end of each pattern call.
    /// </summary>
    bool TargetFound;
    NavMeshHit navHit;

    NavMeshPath _Path;


    /// <summary>
    /// While set, no attack starts, FixedUpdate leaves the speed alone, and the zero speed set by
    /// FreezeTank holds.
    /// </summary>
    bool Freeze;
    float FreezeTimer = 0;
    float FreezeAfterTime = 2;
    public float UnFreezeAfterTime = 3;
    float UnfreezeTimer = 0;
    /// <summary>
    /// Aim the turret slerps toward, recomputed from the player position on each physics step of an
    /// attack.
    /// </summary>
    private Quaternion TurretRotation;
    private Quaternion TankRotation;
    /// <summary>
    /// True from Attack until the turret has fired and turned back; while true, Update does not
    /// turn the body to its heading.
    /// </summary>
    private bool rotateTurret;
    private bool TankRotated;
    private float TurretRotateSpeed = 2.0f;
    private float TankRotateSpeed = 0.5f;
    private bool attackWhileMoving;
    /// <summary>
    /// Turret rotation saved just before an attack starts, the pose it returns to after firing.
    /// </summary>
    private Quaternion initialRotation;

    [SerializeField]
    private EnforcedPoint[] enfPoints;
    /// <summary>
    /// Count of enforced points already sent to the agent; the current one is
    /// enfPoints[enforceIndex - 1].
    /// </summary>
    private int enforceIndex;

    // Use this for initialization
    void Start()
    {

        check = true;

        healthController = GetComponent<HealthController>();
        _EnemyBotAnim = GetComponentInParent<EnemyBotControl>();
        LastPosition = transform.position;
        // Both bounds become the reload time, so the delays below are drawn from a zero-width
        // range and equal reloadTime.
        AttackDelayMin = AttackDelayMax = GetComponentInChildren<AIController>().reloadTime;
        agent = GetComponentInParent<NavMeshAgent>();
        TankMoveSpeed       = agent.speed;
        TankAcceleration    = agent.acceleration;
        TankAngularSpeed    = agent.angularSpeed;


        enemyBotController = gameObject.GetComponentInParent<EnemyBotControl>();

        PrevPos = transform.position;
        // The points and first destination need the player, so it is found before
        // RefreshCircularPoints and AssignTarget run.
        PlayerTank = GameObject.FindGameObjectWithTag("PlayerTank");
        positionsAroundPlayer = new ArrayList();
        RefreshCircularPoints();
        AssignTarget();
        AttackTimer = Random.Range(AttackDelayMin, AttackDelayMax);

        safe = new ArrayList();

        // Safe points are collected once here; later only the isSafe filter is re-run over this
        // array.
        sp = FindObjectsOfType<SafePoints>();
        foreach (SafePoints a in sp)
        {
            if (a.isSafe) {
                safe.Add(a);
            }
        }

    }

    void Update()
    {
        if (healthController.health <= 0f)
        {
            return; // to defeat race condition
        }

        RefreshPointsTimer += Time.deltaTime;
        AttackCurrTimer    += Time.deltaTime;
        FreezeTimer        += Time.deltaTime;
        collisionDetectionTimer += Time.deltaTime;

        if (Freeze)
        {
            UnfreezeTimer       += Time.deltaTime;
            FreezeTimer = 0;
        }

        // Once a second, if the player blocks the straight line to the current target point, a new
        // point is chosen, unless the enforced path is being followed.
        if (collisionDetectionTimer >= 1f)
        {
            isPlayerInWay = checkPlayerCollision();
            if (isPlayerInWay && !enforceTPath)
            {
                AssignTarget();
            }
            collisionDetectionTimer = 0;
        }

        if (agent && !enforceTPath)
        {
           chooseNextTarget();
        }

        // Moving the points does not change the current destination; the new positions are used at
        // the next target choice.
        if (RefreshPointsTimer >= RefreshTargetsTime )
        {
            RefreshCircularPoints();
        }

        // shootTarget resets AttackCurrTimer only when it launches an attack, so while the player
        // is out of range or sight this runs again every frame.
        if (AttackCurrTimer >= AttackTimer && !Freeze)
        {
            initialRotation = turret.transform.rotation;
            shootTarget();
        }

        if (enforceTPath)
        {
            AssignEnforcedTarget();
        }


        // Turns the parent body to face its horizontal movement since the last frame; it is
        // skipped while aiming and when the move is 0.01 units or less, which avoids a zero
        // direction.
        Vector3 heading = (transform.parent.position - LastPosition).normalized;

        if (!rotateTurret)
        {
            if (Vector3.Distance(transform.parent.position, LastPosition) > 0.01f)
            {
                transform.parent.rotation = Quaternion.LookRotation(new Vector3(heading.x, 0, heading.z), Vector3.up);

            }
        }

        LastPosition = transform.parent.position;

    }




    void FixedUpdate()
    {
        if (GetComponent<HealthController>().health <= 0f)
        {
            return; // to defeat race condition
        }
            
        // Attack cycle: phase one (rocket not yet fired) stops the tank and turns the turret onto
        // the player, phase two turns it back.
        if (rotateTurret && !Freeze)
        {
            if (!RocketFired)
            {
                
                setSpeed(0);
                // Slerps toward the aim from the previous step, then refreshes the aim, so a
                // moving player keeps being tracked.
                turret.transform.rotation = Quaternion.Slerp(turret.transform.rotation, TurretRotation, Time.deltaTime * TurretRotateSpeed);
                TurretRotation             = Quaternion.LookRotation(PlayerTank.transform.position - turret.transform.position);


                // Yaw angles are compared directly: within 10 degrees the walk animation plays,
                // within 2 degrees the rocket fires.
                if (Mathf.Abs(TurretRotation.eulerAngles.y - turret.transform.rotation.eulerAngles.y) < 10f)
                {
                    _EnemyBotAnim.PlayAnimation(EnemyBotControl.EnemyBotAnim.Walk);
                }

                if (Mathf.Abs( TurretRotation.eulerAngles.y - turret.transform.rotation.eulerAngles.y) < 2f )
                {
                    fireRocket();
                    RocketFired     = true;
                    AttackTimer     = Random.Range(AttackDelayMin, AttackDelayMax);
                    
                }

                // Holding AttackCurrTimer at zero keeps Update from starting another attack while
                // this one runs.
                AttackCurrTimer = 0;  
            }

                  
            else
            {
                turret.transform.rotation = Quaternion.Slerp(turret.transform.rotation, initialRotation, TurretRotateSpeed * Time.deltaTime);
                _EnemyBotAnim.PlayAnimation (EnemyBotControl.EnemyBotAnim.Walk);

                // Within 5 degrees of the saved rotation the cycle ends, the next delay is rolled
                // and normal speed returns.
                if ( Mathf.Abs( initialRotation.eulerAngles.y - turret.transform.rotation.eulerAngles.y)  < 5f  )
                {
                    rotateTurret = false;
                    RocketFired  = false;
                    AttackTimer = Random.Range(AttackDelayMin, AttackDelayMax);
                    restoreSpeedToDefault();
                }
                AttackCurrTimer = 0;
            }

        }
        else if (!Freeze)
        {
           // Outside an attack and when not frozen, the speed is set back to TankMoveSpeed on
           // every physics step.
           setSpeed(TankMoveSpeed);
           
        }
    }

    /// <summary>
    /// Rebuilds the eight points in fixed order: index 0 lies at -z from the player, 2 at +x, 4 at
    /// +z and 6 at -x, with the odd indices on the diagonals between them. Each point gets its own
    /// random distance, so the ring is uneven. Nothing happens without a player.
    /// </summary>
    void RefreshCircularPoints()
    {
        if (!PlayerTank)
        {
            return;
        }
        Vector3 p0 = PlayerTank.transform.position + new Vector3(0f, 0f, -1f) * Random.Range(TargetPosNearBound, TargetPosFarBound);
        positionsAroundPlayer.Clear();
        positionsAroundPlayer.Add(PlayerTank.transform.position + new Vector3(0f, 0f, -1f) * Random.Range(TargetPosNearBound, TargetPosFarBound));
        positionsAroundPlayer.Add(PlayerTank.transform.position + new Vector3(0.5f, 0f, -0.5f) * Random.Range(TargetPosNearBound, TargetPosFarBound));
        positionsAroundPlayer.Add(PlayerTank.transform.position + new Vector3(1f, 0f, 0f) * Random.Range(TargetPosNearBound, TargetPosFarBound));
        positionsAroundPlayer.Add(PlayerTank.transform.position + new Vector3(0.5f, 0f, 0.5f) * Random.Range(TargetPosNearBound, TargetPosFarBound));
        positionsAroundPlayer.Add(PlayerTank.transform.position + new Vector3(0, 0f, 1f) * Random.Range(TargetPosNearBound, TargetPosFarBound));
        positionsAroundPlayer.Add(PlayerTank.transform.position + new Vector3(-0.5f, 0f, 0.5f) * Random.Range(TargetPosNearBound, TargetPosFarBound));
        positionsAroundPlayer.Add(PlayerTank.transform.position + new Vector3(-1f, 0f, 0f) * Random.Range(TargetPosNearBound, TargetPosFarBound));
        positionsAroundPlayer.Add(PlayerTank.transform.position + new Vector3(-0.5f, 0f, -0.5f) * Random.Range(TargetPosNearBound, TargetPosFarBound));
        RefreshPointsTimer = 0;
    }

    void chooseNextTarget()
    {
        if (agent.enabled && agent.remainingDistance < StoppingDistance   )  
        {
            TargetAssigned = false;
            // A successful hide replaces the pattern target for this arrival.
            if (Hide)
            {
                TargetAssigned = FindNearestSP();
            }
            if (!TargetAssigned)
            {
                AssignTarget();
            }


            // isSafe can change during play, so the list is rebuilt on each arrival.
            safe.Clear();
            foreach (SafePoints a in sp)
            {
                if (a.isSafe)
                {
                    safe.Add(a);
                }
            }
        }
       
    }

    void AssignTarget()
    {

        if (pattern == MovementPatterns.CIRCLE)
        {
            CircularMovement();
        }
        else if (pattern == MovementPatterns.RANDOM)
        {
            RandomMovement();
        }
        else if (pattern == MovementPatterns.ZIGZAG)
        {
            ZigzagMovement();
        }



        _EnemyBotAnim.PlayAnimation (EnemyBotControl.EnemyBotAnim.Walk);
    }

    void DelayToWalk()
    {
        _EnemyBotAnim.PlayAnimation(EnemyBotControl.EnemyBotAnim.Walk);
        agent.enabled = true;
    }


    /// <summary>
    /// Casts from this object toward the current target point and returns true when the first thing
    /// hit is tagged PlayerTank.
    /// </summary>
    bool checkPlayerCollision()
    {
        direction = (Vector3) positionsAroundPlayer[TargetPositionIndex] - transform.position;
        direction = direction / direction.magnitude;
        Physics.Raycast(transform.position, direction, out PlayerHit);
        Physics.Raycast( transform.position, direction, out hit);
        if (PlayerHit.collider && hit.collider)
        {
            if (PlayerHit.collider.CompareTag("PlayerTank") || hit.collider.CompareTag("PlayerTank"))
            {
                return true;
            }
            
        }
        return false;
    }


    /// <summary>
    /// Searches forward from currIndex for the first point that NavMesh.SamplePosition can place
    /// within 6 units of the mesh, and sends the agent there. Example: currIndex 3, point 3 off the
    /// mesh, point 4 on it gives destination point 4, TargetPositionIndex 4 and currIndex 5.
    /// Reaching index 8 wraps currIndex to 0 and ends the call with no new destination.
    /// </summary>
    void CircularMovement()
    {
        while (!TargetFound)
        {
           if (currIndex >= posCount)
            {
                currIndex = 0;
                TargetPositionIndex = currIndex;
                break;
            }

            Vector3 Target = (Vector3)positionsAroundPlayer[currIndex];


            // A point that fails to sample is skipped.
            TargetFound = NavMesh.SamplePosition(Target, out navHit, 6f, -1);
            if (TargetFound && agent.enabled)
            {
                agent.SetDestination(navHit.position);
                if (agent) { _Path = new NavMeshPath(); }
            }



            TargetPositionIndex = currIndex;
            currIndex++;
        }
        TargetFound = false;
    }

    void OrientInPath()
    {
        StartCoroutine("OrientInPathRoutine");
    }

    /// <summary>
    /// After a 0.1 s wait, turns this object each frame to face its horizontal movement since the
    /// previous frame; the loop has no exit of its own.
    /// </summary>
    IEnumerator OrientInPathRoutine()
    {
        Vector3 lastPosition = transform.position;

        yield return new WaitForSeconds(0.1f);
        while (true)
        {

            Vector3 dir = (transform.position - lastPosition).normalized;
            Debug.Log("Pivoting" + Time.deltaTime);
            transform.rotation = Quaternion.LookRotation(new Vector3(dir.x, 0, dir.z), Vector3.up);
            lastPosition = transform.position;
            yield return new WaitForEndOfFrame();
          
        }

    }

    void RandomMovement()
    {
        // Walks forward from a random index to the first point that samples onto the NavMesh;
        // past index 7 it gives up for this call.
        currIndex = Random.Range(0, posCount);
        while (!TargetFound)
        {
            if (currIndex >= posCount)
            {
                currIndex = 0;
                TargetPositionIndex = currIndex;
                break;
            }

            Vector3 Target = (Vector3)positionsAroundPlayer[currIndex];


            TargetFound = NavMesh.SamplePosition(Target, out navHit, 6f, -1);
            if (TargetFound) agent.SetDestination(navHit.position);

            // Example: start 5, point 5 fails and point 6 samples, so the destination is point 6
            // and currIndex is left at 7 for the next pattern call.
            TargetPositionIndex = currIndex;
            currIndex++;
        }
        TargetFound = false;

    }

    /// <summary>
    /// Jumps to the point across the ring: 0 to 7, 1 to 6, 2 to 5, 3 to 4, then 4 back to 0, 5 to
    /// 3, 6 to 2 and 7 to 1, so from 0 it visits 0, 7, 1, 6, 2, 5, 3, 4 and repeats. If that point
    /// does not sample onto the mesh, the current destination is kept.
    /// </summary>
    void ZigzagMovement()
    {
        if (currIndex == 4)
        {
            currIndex = 0;
        }
        else if (currIndex > 3)
        {
            currIndex = posCount - (currIndex+1) + 1;
        }
        else
        {
            currIndex = posCount - (currIndex + 1);
        }
        Vector3 Target = (Vector3)positionsAroundPlayer[currIndex];
        TargetFound = NavMesh.SamplePosition(Target, out navHit, 6f, -1);
        if (TargetFound) agent.SetDestination(navHit.position);
        TargetPositionIndex = currIndex;
        TargetFound = false;


    }


    /// <summary>
    /// Zeroes agent speed; with the Freeze checks in Update and FixedUpdate, this halts both
    /// movement and attacks until UnFreezeTank.
    /// </summary>
    public void FreezeTank()
    {
        Freeze = true;
        if (agent)
        {
            agent.speed = 0f;
        }
    }

    public void UnFreezeTank()
    {
        Freeze = false;
        if (agent)
        {
            agent.speed = TankMoveSpeed;
        }

    }


    /// <summary>
    /// Measures distance and line of sight to the player, and starts an attack when the player is
    /// within MaxAttackDistance and visible.
    /// </summary>
    void shootTarget() //Also rotate turret
    {
        if (!PlayerTank)
        {
            return;
        }
        distance  = Vector3.Distance(PlayerTank.transform.position, transform.position);
        direction = (PlayerTank.transform.position - transform.position);
        direction = direction / direction.magnitude;
        Physics.Raycast(transform.position, direction, out hit);
        Debug.DrawLine(transform.position, gameObject.transform.position + direction * 200f);
        // PlayerInSight only changes when the ray hits something; a miss keeps the previous value.
        if (hit.collider != null)
            if (hit.collider.CompareTag("PlayerTank"))
            {
                PlayerInSight = true;
            }

            else
            {
                PlayerInSight = false;
            }
             

        if (distance < MaxAttackDistance && PlayerInSight && !Freeze)
        {
            int a = Random.Range(0, 2);
            if (a == 1)
            {
                attackWhileMoving = true;
            }
            else
            {
                attackWhileMoving = true;
            }

            Attack();
            AttackCurrTimer = 0f;
        }        

    }

    /// <summary>
    /// Starts the turret cycle that FixedUpdate runs and sets its first aim; phase one of that
    /// cycle zeroes the speed in any case.
    /// </summary>
    void Attack()
    {
        
        if (!attackWhileMoving)
        {
            agent.speed = 0f;
        }
        rotateTurret   = true;
        TurretRotation = Quaternion.LookRotation(PlayerTank.transform.position - turret.transform.position);
    }




    void refreshSafePoints()
    {
        safe.Clear();
        foreach (SafePoints a in sp)
        {
            if (a.isSafe)
            {
                safe.Add(a);
            }
            
        }

    }

    /// <summary>
    /// Takes the first safe point in list order that lies within safeDistanceThreshold, not
    /// necessarily the closest; with threshold 100, points at 80 and then 40 pick the one at 80.
    /// Hide is cleared whether or not one is found.
    /// </summary>
    bool FindNearestSP()
    {
        Hide = false;

        foreach (SafePoints a in safe)
        {
            float distance = Vector3.Distance(a.transform.position, transform.position);
            if (distance < safeDistanceThreshold)
            {
                agent.SetDestination(a.transform.position);
                return true;
                
            }
        }
        return false;
    }




    void restoreSpeedToDefault()
    {
        if (agent)
        {
            agent.speed = TankMoveSpeed;
        }
    }





    void fireRocket()
    {
        enemyBotController.fireRocket();
    }

    //Change the tank properties
    void setSpeed (float s)
    {
        agent.speed = s;
    }
    void setAcceleration( float a)
    {
        agent.acceleration = a;
    }
    void setStoppingDistance(float s)
    {
        agent.stoppingDistance = s;
    }
    void setAngularSpeed(float a)
    {
        agent.angularSpeed = a;
    }


    void OnTriggerEnter( Collider other)
    {
        
    }



    /// <summary>
    /// Walks enfPoints in order. The first call sends the agent to point 0, and later calls re-send
    /// the current point until the tank is within 15 units, then move on to the next. Once the last
    /// point is reached, enforceIndex resets and enforceTPath clears, so Update returns to pattern
    /// movement.
    /// </summary>
    void AssignEnforcedTarget()
    {
        if (enforceTPath)
        {
            if (enforceIndex == 0)
            {
                // enfPoints is wired in the scene; it must be filled before enforceTPath is set.
                agent.SetDestination(enfPoints[enforceIndex].transform.position);
                enforceIndex++;
            }
            else
            {
                float distance = Vector3.Distance(transform.position, enfPoints[enforceIndex - 1].transform.position);
                if (Vector3.Distance(transform.position, enfPoints[enforceIndex - 1].transform.position) < 15)
                {
                    if (enforceIndex == enfPoints.Length)
                    {
                        enforceIndex = 0;
                        enforceTPath = false;
                    }
                    else
                    {
                        agent.SetDestination(enfPoints[enforceIndex].transform.position);
                        enforceIndex++;
                    }
                }
                else
                {
                    agent.SetDestination(enfPoints[enforceIndex - 1].transform.position);
                }

            }
        }

    }

}
