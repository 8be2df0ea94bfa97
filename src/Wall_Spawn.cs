/*
 * Builds ground on two child walls at start and spawns one Wall at the Spawn_Wall child once the
 * player is less than 5 units above this object. It destroys this object a second after the player
 * drops 20 units below it.
 */
using UnityEngine;

public class Wall_Spawn : MonoBehaviour
{
    private GameObject Player;
    private Transform Spawn_Wall;
    public GameObject Wall;
    public GameObject Wall_Child_1;
    public GameObject Wall_Child_2;
    public bool Run_Once;


    void Start()
    {
        Spawn_Wall = transform.FindChild("Spawn_Wall");
        Player = FindObjectOfType<Player_Control>().gameObject;
        Wall_Child_1.GetComponent<Ground_Spawn>().SPAWN_GROUND();
        Wall_Child_2.GetComponent<Ground_Spawn>().SPAWN_GROUND();
    }

    void Update()
    {
        // Run_Once limits the spawn to a single Wall per object.
        if (Player.transform.position.y < transform.position.y + 5f && !Run_Once)
        {
            GameObject g = Instantiate(Wall, Spawn_Wall.position, Quaternion.identity);
            g.name = "Wall";
            Run_Once = true;
        }
        if (Player.transform.position.y < transform.position.y - 20f)
        {
            Invoke("DIE", 1f);            
        }
    }


    void DIE()
    {
        Destroy(gameObject);
    }
}
