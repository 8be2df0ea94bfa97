/*
 * Finds the pool object named by Namae at start, and Bye returns this object to that ObjectPool.
 */
using UnityEngine;

public class Effect_PutBack : MonoBehaviour {

    public ObjectPool Pool;
    public string Namae;
	// Use this for initialization
	void Start () {

        Pool = GameObject.Find(Namae).GetComponent<ObjectPool>();
		
	}


    void Bye()
    {

        Pool.PutBack(gameObject);

    }


    void Draw()
    {

        
    }
}
