using UnityEngine;

using UnityEngine.UI;

/// <summary>
/// Applies material M on Start, then forces red every frame, overriding any other color set on this
/// sprite.
/// </summary>
public class Test : MonoBehaviour
{
    SpriteRenderer SR;

    public Material M;
    // Use this for initialization
    void Start()
    {
        SR = GetComponent<SpriteRenderer>();

        SR.material = M;
    }


    // Update is called once per frame
    void Update()
    {
        SR.color = Color.red;
    }
}
