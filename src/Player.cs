/*
 * Aims the arm at the held-down pointer unless it sits over a UI button. Every coolDown seconds it
 * casts a 20-unit ray along the last aim, dealing 1 damage to an enemy or bomb it hits.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class Player : MonoBehaviour
{
    private Vector3 crossHair;
    public Transform shootArm;
    private Vector2 _direction;
    public LayerMask enemyMask;
    private float timer;
    public float coolDown;
    public Transform shootPoint;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetMouseButton(0) && !IsPointerOverUIObject())
        {
            crossHair = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            // z is flattened to 0 so the direction lies in the 2D plane.
            crossHair = new Vector3(crossHair.x, crossHair.y, 0);
            _direction = crossHair - shootArm.position;
            // Atan2 gives radians from the x axis, converted to degrees; aiming straight up gives
            // 90.
            float alpha = Mathf.Atan2(_direction.y, _direction.x) * 180 / Mathf.PI;
            RotateArm(alpha);
        }

        // Firing runs whether or not the pointer is held; before any aim, _direction is zero.
        timer += Time.deltaTime;
        if(timer >= coolDown)
        {
            timer = 0;
            KillEnemy(_direction);
        }
    }

    private bool IsPointerOverUIObject()
    {
        bool result = false;
        PointerEventData eventPosition = new PointerEventData(EventSystem.current);
        eventPosition.position = new Vector2(Input.mousePosition.x, Input.mousePosition.y);
        List<RaycastResult> results = new List<RaycastResult>();
        EventSystem.current.RaycastAll(eventPosition, results);

        // Only hits carrying a Button count, so other UI elements don't block aiming.
        foreach (RaycastResult item in results)
        {
            if (item.gameObject.GetComponent<Button>() != null)
            {
                result= true;
            }
        }

        return result;
    }

    public void RotateArm(float alpha)
    {
        shootArm.transform.rotation = Quaternion.AngleAxis(alpha, new Vector3(0, 0, 1));
    }

    private void KillEnemy(Vector2 _dir)
    {
        RaycastHit2D hit = Physics2D.Raycast(shootPoint.position, _dir, 20, enemyMask);
        if (hit)
        {
            // Hits on the mask with other tags are ignored.
            if (hit.collider.tag == "Enemy" || hit.collider.tag == "Bomb")
            {
                hit.collider.GetComponent<EnemyDamage>().TakeDamage(1);
            }
        }
         
    }


}
