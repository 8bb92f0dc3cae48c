using UnityEngine;

public class ShootRay : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// Each entry by an "Enemy" collider deals 1 damage and needs EnemyDamage on that object.
    /// </summary>
    private void OnTriggerEnter2D(Collider2D col)
    {
        if (col.gameObject.tag == "Enemy")
        {
            col.gameObject.GetComponent<EnemyDamage>().TakeDamage(1);
        }
    }

}
