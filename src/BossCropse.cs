/*
 * Launches a corpse up and to the right with random speed and spin, and checks every 2 seconds
 * whether it is more than 20 units from the player, destroying it if so.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BossCropse : MonoBehaviour
{

    public Rigidbody2D RIGID;
    public SpriteRenderer SR;
    public float Fly_Force;
    Transform My_T;
	// Use this for initialization
	void Start ()
    {

        My_T = transform;

        // x lies in [0.5, 1.5) and y in [0.3, 1.3), then both are scaled by Fly_Force and a random
        // factor from 0.5 to 1.
        RIGID.velocity = new Vector2(Random.value + 0.5f, (Random.value + 0.3f)) * Fly_Force * Random.Range(0.5f, 1f);
        RIGID.AddTorque(Random.Range(90f, 270f));

        StartCoroutine("Die");
		
	}

    IEnumerator Die()
    {
        while(true)
        {

            if((My_T.position - Level_Manager.MinnaNoPlayerPosition).magnitude > 20)
            {

                Destroy(gameObject);
                
            }

            yield return new WaitForSeconds(2f);

        }

    }


}
