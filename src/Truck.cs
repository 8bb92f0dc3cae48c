using UnityEngine;

public class Truck : MonoBehaviour
{
    public Transform pos;
    public GameObject bombObj;

    // Start is called before the first frame update
    void Start()
    {
        // Fires the Attack trigger every 10 s, first after 10 s. The bomb itself spawns only when
        // ThrowBomb runs.
        InvokeRepeating("Attack", 10f, 10f);
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    private void Attack()
    {
        GetComponent<Animator>().SetTrigger("Attack");
    }

    public void ThrowBomb()
    {
        Instantiate(bombObj, pos.position, transform.rotation);
    }

}
