using UnityEngine;

/// <summary>
/// An enemy (tag "Enermy"). Level_Collider4Enermy sends it "Make_Damage".
/// </summary>
public class Enermy : MonoBehaviour
{
    public int HP = 1;

    void Make_Damage(int Damage)
    {
        HP -= Damage;

        if (HP <= 0)
        {
            Destroy(gameObject);
        }
    }
}
