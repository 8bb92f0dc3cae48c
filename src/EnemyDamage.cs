using UnityEngine;

public class EnemyDamage : MonoBehaviour
{
    public int maxLife;
    private int currentLife;
    public GameObject explosion1;
    public GameObject bikeBroken;
    public Transform explosionPos;
    public bool genDeathEffect;
    public bool isAirEnemy;


    // Start is called before the first frame update
    void Start()
    {
        currentLife = maxLife;
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// Damage lands only while life is positive. Die runs once life reaches 0 or less. For
    /// example, maxLife 3 with hits of 1 dies on the third hit, and life 1 hit for 2 dies.
    /// </summary>
    public void TakeDamage(int _damage)
    {
        if (currentLife > 0 )
        {
            currentLife -= _damage;
            Blink();
        }

        if (currentLife <= 0)
        {
            Die();
        }
    }
    
    /// <summary>
    /// Each death adds to GameManager.killed. Air enemies use the second explosion sound, and the
    /// wreck spawns only when genDeathEffect is set.
    /// </summary>
    public void Die()
    {
        currentLife = 0;
        Instantiate(explosion1, explosionPos.position, transform.rotation);
        if (isAirEnemy)
        {
            AudioManager.Instance.PlayExplosion2();
        }
        else
        {
            AudioManager.Instance.PlayExplosion1();
        }
        if (genDeathEffect)
        {
            Instantiate(bikeBroken, explosionPos.position, transform.rotation);
        }
        GameManager.killed++;
        Destroy(gameObject);
    }

    /// <summary>
    /// Each child sprite flickers red for 0.1 s, switching every 0.05 s.
    /// </summary>
    private void Blink()
    {
        SpriteRenderer[] renderers = GetComponentsInChildren<SpriteRenderer>();
        foreach (SpriteRenderer renderer in renderers)
        {
            StartCoroutine(MMImage.Flicker(renderer, Color.red, .05f, .1f));
        }
    }
}
