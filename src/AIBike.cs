/*
 * Moves a 2D enemy along waypoints taken from the children of the scene object "BikePath", each
 * shifted sideways at random once at start, pausing at each point before going on and wrapping
 * back to the first. Alongside movement, a timer cycle charges an attack, then for a burst window
 * sets the Shoot animator flag and deals 1 damage to the Player-tagged object at fixed intervals.
 * After goBackCoolDown seconds the bike switches to retreating left at five times its speed. Start
 * must run GetPath before sizing customPath, because customPath takes its length from path.
 */
using System;
using UnityEngine;

public sealed class MonoPInvokeCallbackAttribute : System.Attribute
{
    /// <summary>
    /// Takes a type argument but stores nothing.
    /// </summary>
    public MonoPInvokeCallbackAttribute(Type type)
    {
    }
}

public class AIBike : MonoBehaviour
{
    public Transform[] path;
    public Vector3[] customPath;
    public float speed = 0.1f;
    public float reachDist = 0f;
    [HideInInspector] public int currentPoint = 0;
    [HideInInspector] public float sleepCoolDown = 2f;
    float sleepTimer;
    [HideInInspector] public float attackCoolDown = 3f;
    [HideInInspector] public float attackRange = 1.5f;
    float attackTimer;
    float attackRangeTimer;
    [HideInInspector] public float shootRange = 0.25f;
    float shootTimer;
    [HideInInspector] public float goBackCoolDown = 10f;
    float goBackTimer;

    public GameObject _bullet;
    Animator _animator;
    bool goBacking;

    // Start is called before the first frame update
    void Start()
    {
        GetPath();
        _animator = GetComponent<Animator>();

        sleepTimer = sleepCoolDown;
        attackTimer = 0;
        goBackTimer = 0;
        goBacking = false;
        // Starting attackRangeTimer equal to attackRange is what lets attackTimer begin charging
        // in Update.
        attackRangeTimer = attackRange;
        // RandomizePath fills this array one entry per waypoint.
        customPath = new Vector3[path.Length];

        RandomizePath();
    }

    // Update is called once per frame
    void Update()
    {
        if (!goBacking)
        {
            float dist = Vector3.Distance(customPath[currentPoint], transform.position);
            transform.position = Vector3.MoveTowards(transform.position,
                                                     customPath[currentPoint],
                                                     Time.deltaTime * speed);

            // With reachDist at 0, a point counts as reached only once MoveTowards lands exactly
            // on it; sleepTimer then counts down from sleepCoolDown before currentPoint advances.
            if (dist <= reachDist)
            {
                if (sleepTimer > 0)
                {
                    sleepTimer -= Time.deltaTime;
                }
                else
                {
                    currentPoint++;
                    sleepTimer = sleepCoolDown;
                }
            }

            if (currentPoint >= customPath.Length)
            {
                currentPoint = 0;
            }

            // attackTimer charges only while the burst window is full, meaning no burst is under
            // way.
            if (attackRangeTimer == attackRange)
            {
                attackTimer += Time.deltaTime;
            }
            // With the defaults, 3 seconds of charging start a 1.5 second burst, and shootTimer
            // crossing 0.25 about six times deals roughly six points of damage before everything
            // resets.
            if (attackTimer >= attackCoolDown)
            {
                if (attackRangeTimer > 0)
                {
                    _animator.SetBool("Shoot", true);
                    attackRangeTimer -= Time.deltaTime;
                    shootTimer += Time.deltaTime;
                    if (shootTimer >= shootRange)
                    {
                        shootTimer = 0;
                        if (GameObject.FindGameObjectWithTag("Player"))
                        {
                            GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerDamage>().TakeDamage(1);
                        }
                    }
                } 
                else
                {
                    _animator.SetBool("Shoot", false);
                    attackRangeTimer = attackRange;
                    attackTimer = 0;
                }
            }
        } else
        {
            // The target 15 units left is recomputed every frame, so the bike keeps moving left at
            // five times speed.
            transform.position = Vector3.MoveTowards(transform.position, new Vector3(transform.position.x - 15f, transform.position.y, transform.position.z), Time.deltaTime * speed * 5);
            _animator.SetBool("Attack", true);
        }
        // This timer runs in both states, and nothing in this class sets goBacking back to false.
        goBackTimer += Time.deltaTime;
        if (goBackTimer >= goBackCoolDown)
        {
            goBackTimer = 0;
            goBacking = true;
        }
    }

    private void OnDrawGizmos()
    {
        if (path.Length > 0)
        {
            for (int i = 0; i < path.Length; ++i)
            {
                if (path[i] != null)
                {
                    Gizmos.DrawSphere(path[i].position, reachDist);
                }
            }
        }
    }

    void SpawnBullet()
    {
        Instantiate(_bullet, transform.position, transform.rotation);
    }

    void RandomizePath()
    {
        for (int i = 0; i<path.Length; ++i)
        {
            // A point at x 3 lands anywhere from x 1 to x 5, and z is forced to 0.
            customPath[i] = new Vector3(path[i].position.x + UnityEngine.Random.Range(-2f, 2f), path[i].position.y, 0);
        }
    }

    void GetPath()
    {
        Transform parentTransform = GameObject.Find("BikePath").transform;
        path = new Transform[parentTransform.childCount];
        for (int i = 0; i < parentTransform.childCount; i++)
        {
            // Child order sets the order in which waypoints are visited.
            path[i] = parentTransform.GetChild(i);
        }
    }

    public void OnTriggerEnter2D(Collider2D col)
    {
        // Touching the player makes this bike die through EnemyDamage.
        if (col.gameObject.tag=="Player")
        {
            GetComponent<EnemyDamage>().Die();
        }
    }
}
