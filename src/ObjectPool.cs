using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Copies of Prefab that are put back inactive and handed out again instead of being destroyed.
/// </summary>
public class ObjectPool : MonoBehaviour
{
    public GameObject Prefab;
    public List<GameObject> Pool = new List<GameObject>();

    public GameObject GetOne(Vector3 Position, Quaternion Rotation, Vector3 Scale)
    {
        GameObject One;

        if (Pool.Count > 0)
        {
            One = Pool[0];
            Pool.RemoveAt(0);
            One.transform.position = Position;
            One.transform.rotation = Rotation;
            One.transform.localScale = Scale;
            One.SetActive(true);
        }
        else
        {
            One = Instantiate(Prefab, Position, Rotation);
            One.transform.localScale = Scale;
        }

        return One;
    }

    public void PutBack(GameObject One)
    {
        One.SetActive(false);
        Pool.Add(One);
    }
}
