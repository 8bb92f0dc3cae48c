/*
 * Pushes a bomb leftward each frame. On touching the player or a ray it spawns an explosion, plays
 * a sound and removes itself, and the player also loses 10 life.
 */
using UnityEngine;

public class Bomb : MonoBehaviour
{
    public float _speed;
    public GameObject explosion;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // The force is scaled by Time.deltaTime, giving about _speed of push per second.
        GetComponent<Rigidbody2D>().AddForce(new Vector2(-_speed * Time.deltaTime, 0));
    }

    public void OnTriggerEnter2D(Collider2D col)
    {
        if (col.gameObject.tag == "Player")
        {
            Instantiate(explosion, transform.position, transform.rotation);
            col.gameObject.GetComponent<PlayerDamage>().TakeDamage(10);
            AudioManager.Instance.PlayExplosion1();
            Destroy(gameObject);
        }

        if (col.gameObject.tag == "Ray")
        {
            Instantiate(explosion, transform.position, transform.rotation);
            AudioManager.Instance.PlayExplosion1();
            Destroy(gameObject);
        }
    }
}
