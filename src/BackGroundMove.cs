using UnityEngine;

public class BackGroundMove : MonoBehaviour
{
    public float speedMove = 1f;
    public MeshRenderer renderer;
    private float position;

    protected BackGroundMove()
    {
    }

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // speedMove is added once per frame and is not scaled by time. Subtracting 1 above 1 keeps
        // the texture offset wrapping for a repeating scroll.
        position += speedMove;
        if (position > 1)
        {
            position--;
        }

        renderer.material.mainTextureOffset = new Vector2(position, 0);
    }
}
