/*
 * Moves a rocket along its local down axis. Hitting an enemy destroys that enemy outright; hitting
 * an enemy or the ground spawns an explosion, plays a sound and removes the rocket.
 */
using UnityEngine;

public class Rocket : MonoBehaviour
{
    public float speed;
    public GameObject explosion;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        transform.Translate(Vector3.down * speed * Time.deltaTime);
    }

    public void OnTriggerEnter2D(Collider2D col)
    {
        if (col.gameObject.tag == "Enemy")
        {
            // This skips EnemyDamage, so the kill count and death effect don't run.
            Destroy(col.gameObject);
            Instantiate(explosion, transform.position, transform.rotation);
            AudioManager.Instance.PlayExplosion1();
            Destroy(gameObject);
        }
        if (col.gameObject.tag == "Ground")
        {
            Instantiate(explosion, transform.position, transform.rotation);
            AudioManager.Instance.PlayExplosion1();
            Destroy(gameObject);
        }
    }
}
