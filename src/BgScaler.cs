using UnityEngine;

public class BgScaler :MonoBehaviour
{
    float width;
    float height;
    public float size=2.5f;

    // Start is called before the first frame update
    void Start()
    {
        height = Camera.main.orthographicSize * size;

        // Keeps the screen's aspect ratio. A size of 5 and a 1920x1080 screen give a height of
        // 12.5 and a width of about 22.2.
        width = height * Screen.width / Screen.height;

        transform.localScale = new Vector3(width, height, 0);

    }
}
