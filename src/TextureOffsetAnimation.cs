using UnityEngine;

public class TextureOffsetAnimation : MonoBehaviour
{
    private float offset;

    private Material _material;

    public bool on = true;

    public float scrollSpeed = 3;

    float rate;

    void Awake()
    {
        _material = renderer.material;
        // Tiles the texture five times per unit of x and z scale, e.g. scale 2 gives 10 repeats.
        _material.mainTextureScale = new Vector2(this.transform.localScale.x * 5, this.transform.localScale.z * 5);
    }

    void Update()
    {
            // rate grows unbounded in magnitude; scroll runs only while the on flag is set.
            if (!on) return;
            rate -= scrollSpeed * Time.deltaTime;
            _material.mainTextureOffset = new Vector2(rate, 0);
    }

}
