/*
 * DIE destroys this object, or its whole root hierarchy when Need_Root is set.
 */
using UnityEngine;

public class Destroy : MonoBehaviour {

    public bool Need_Root;


    void DIE()
    {

        Destroy(Need_Root ? transform.root.gameObject : gameObject);

    }

}
