/*
 * Drives an object along a jittered copy of the child transforms of the scene object named
 * TruckPath. It pauses at each point before heading to the next, and wraps to the first point
 * after the last.
 */
using UnityEngine;

public class AITruck : MonoBehaviour
{
    public Transform[] path;
    public Vector3[] customPath;
    public float speed = 0.1f;
    public float reachDist;
    [HideInInspector]
    public float sleepCoolDown = 2f;
    [HideInInspector]
    public int currentPoint;
    private float sleepTimer;

    // Start is called before the first frame update
    void Start()
    {
        GetPath();
        // customPath must be sized only after GetPath fills path, because RandomizePath writes one
        // entry per path point.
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
            // The first arrival advances at once because sleepTimer starts at 0; every later point
            // holds the truck for sleepCoolDown seconds.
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
    }

    private void RandomizePath()
    {
        for (int i = 0; i < path.Length; i++)
        {
            // Each point keeps its y, gets z forced to 0 and x shifted by up to 2 units either
            // way; a point at x 5 lands between 3 and 7.
            customPath[i] = new Vector3(path[i].position.x + Random.Range(-2f, 2f), path[i].position.y, 0);
        }
    }

    private void GetPath()
    {
        Transform pathObj = GameObject.Find("TruckPath").transform;
        path = new Transform[pathObj.childCount];

        for (int i=0; i< pathObj.childCount; i++)
        {
            path[i] = pathObj.GetChild(i);
        }
    }

}
