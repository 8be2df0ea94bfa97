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
        GameObject One = Pool.Count > 0 ? Pool[0] : Instantiate(Prefab, Position, Rotation);

        Pool.Remove(One);
        One.transform.position = Position;
        One.transform.rotation = Rotation;
        One.transform.localScale = Scale;
        One.SetActive(true);

        return One;
    }

    public void PutBack(GameObject One)
    {
        One.SetActive(false);
        Pool.Add(One);
    }
}
