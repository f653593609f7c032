using UnityEngine;

public class Looper : MonoBehaviour
{
    public enum Axis { X, y }
    Material mat;
    Vector2 offset;
    int dir;

    public float speedX;
    public Axis axis;
    public bool moveForward = false;
    // Start is called before the first frame update
    void Start()
    {
        // With moveForward the texture offset grows; otherwise it shrinks.
        dir = moveForward ? 1 : -1;
        // Renderer.material gives this renderer its own material instance, so scrolling leaves
        // other objects unchanged.
        mat = GetComponent<Renderer>().material;
        try
        {
            offset = mat.GetTextureOffset("_MainTex");
        }
        catch (System.Exception error)
        {
            Debug.LogError(error.Message);

        }
    }

    // Update is called once per frame
    void Update()
    {
        if (mat != null)
        {
            //se mueve en el eje X
            if (axis == Axis.X)
            {
                // A speedX of 0.1 shifts the texture by one full width every 10 seconds.
                offset.x += dir * speedX * Time.deltaTime;
            }
            else if (axis == Axis.y)
            {
                offset.y += dir * speedX * Time.deltaTime;
            }
            mat.SetTextureOffset("_MainTex", offset);

        }
    }
}
