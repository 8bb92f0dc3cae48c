/*
 * Tracks player life; each hit flashes its sprites red. Reaching 0 spawns an explosion, plays a
 * sound and deactivates the object, which GameManager treats as game over.
 */
using UnityEngine;

public class PlayerDamage : MonoBehaviour
{
    public int maxLife;
    public int currentLife;
    public GameObject explosion1;
    public Transform explosionPos;
    public bool isDie;

    // Start is called before the first frame update
    void Start()
    {
        currentLife = maxLife;
        isDie = false;
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void TakeDamage(int _damage)
    {
        // A hit larger than the remaining life clamps it to 0 without a flash. Life 5 taking 10
        // dies outright, while life 10 taking 10 flashes and then dies.
        if (currentLife - _damage >= 0)
        {
            currentLife -= _damage;
            Blink();
        }
        else
        {
            currentLife = 0;
        }

        if (currentLife == 0)
        {
            Die();
        }
    }

    public void Die()
    {
        currentLife = 0;
        Instantiate(explosion1, explosionPos.position, transform.rotation);
        isDie = true;
        AudioManager.Instance.PlayExplosion1();
        gameObject.SetActive(false);
    }

    private void Blink()
    {
        SpriteRenderer[] renderers = GetComponentsInChildren<SpriteRenderer>();
        foreach (SpriteRenderer renderer in renderers)
        {
            StartCoroutine(MMImage.Flicker(renderer, Color.red, .1f, .25f));
        }
    }
}
