/*
 * Patrols a jittered copy of the FlyPath children, pausing at each point, and runs an attack cycle
 * alongside. It counts up attackCoolDown seconds, then for attackRange seconds keeps the Shoot
 * animation on and hits the tagged player for 1 every shootRange seconds, then resets.
 */
using UnityEngine;

public class FlyMan : MonoBehaviour
{
	public Transform[] path;
	public Vector3[] customPath;
	public float speed = 0.1f;
	public float reachDist;
	[HideInInspector]
	public float sleepCoolDown = 2f;
	[HideInInspector]
	public float attackCoolDown = 3f;
	[HideInInspector]
	public float attackRange = 1.5f;
	[HideInInspector]
	public float shootRange = 0.25f;
	[HideInInspector]
	public int currentPoint;
	private float sleepTimer;
	private float attackTimer;
	private float attackRangeTimer;
	private float shootTimer;
	private Animator _animator;


	// Start is called before the first frame update
	void Start()
	{
        GetPath();
        _animator = GetComponent<Animator>();
		sleepTimer = sleepCoolDown;
		attackTimer = 0;
		// attackRangeTimer equals attackRange only while no attack burst is running, and that is
		// what lets the cooldown count.
		attackRangeTimer = attackRange;
		customPath = new Vector3[path.Length];
		RandomizePath();
	}

	// Update is called once per frame
	void Update()
	{
		float dist = Vector3.Distance(customPath[currentPoint], transform.position);
		transform.position = Vector3.MoveTowards(transform.position, customPath[currentPoint], Time.deltaTime * speed);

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
		// Exact equality holds here because the timer is only ever set to attackRange or decreased
		// from it.
		if(attackRangeTimer == attackRange)
        {
			attackTimer += Time.deltaTime;
		}
		if (attackTimer >= attackCoolDown)
		{
			if(attackRangeTimer > 0)
            {
				_animator.SetBool("Shoot",true);
				attackRangeTimer -= Time.deltaTime;
				shootTimer += Time.deltaTime;
				// With the defaults of 0.25 s per shot over a 1.5 s burst, about six hits land per
				// burst.
				if(shootTimer >= shootRange)
                {
					shootTimer = 0;
					// The lookup returns nothing once the player is gone, since PlayerDamage
					// deactivates it on death.
					if(GameObject.FindGameObjectWithTag("Player"))
                    {
						GameObject.FindGameObjectWithTag("Player").GetComponent <PlayerDamage>().TakeDamage(1);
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
	}

	private void RandomizePath()
	{
		for (int i = 0; i < path.Length; i++)
		{
			customPath[i] = new Vector3(path[i].position.x + Random.Range(-2f, 2f), path[i].position.y, 0);
		}
	}

    private void GetPath()
    {
        Transform pathObj = GameObject.Find("FlyPath").transform;
        path = new Transform[pathObj.childCount];

        for (int i = 0; i < pathObj.childCount; i++)
        {
            path[i] = pathObj.GetChild(i);
        }
    }
}
