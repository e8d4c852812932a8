/*
 * Recycles objects by pool tag: Awake makes size inactive copies of each Pool's prefab and files
 * them under its tag, and InstantiatePooledObject hands out the first copy that is not active,
 * placing and activating it. An object returns to its pool just by being deactivated, which
 * InstantiateAndDeactivatePooledObject leaves to the object's DeactivatePlatform. The pools list
 * must be filled before Awake runs.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Keeps inactive copies of each prefab by tag and hands out an idle one, growing the pool when
/// none is idle.
/// </summary>
public class ObjectsPooler : MonoBehaviour
{
    [System.Serializable]
    public class Pool
    {
        public string tag;
        public GameObject prefab;
        public int size;
    }

    public static ObjectsPooler instance;

    public List<Pool> pools;
    Dictionary<string, List<GameObject>> poolDictionary;

    void Awake()
    {
        instance = this;
        poolDictionary = new Dictionary<string, List<GameObject>>();
        foreach (Pool pool in pools)
        {
            List<GameObject> objects = new List<GameObject>();
            for (int i = 0; i < pool.size; i++)
            {
                objects.Add(CreatePooledObject(pool.prefab));
            }
            // Dictionary.Add throws on a repeated tag, so each Pool tag must be unique.
            poolDictionary.Add(pool.tag, objects);
        }
    }

    GameObject CreatePooledObject(GameObject prefab)
    {
        GameObject go = Instantiate(prefab);
        go.SetActive(false);
        return go;
    }

    public GameObject InstantiatePooledObject(string tag, Vector3 position, Quaternion rotation)
    {
        // An unknown tag throws KeyNotFoundException.
        List<GameObject> objects = poolDictionary[tag];
        GameObject go = objects.Find(o => !o.activeSelf);
        if (go == null)
        {
            // A new copy joins the list and stays in it, so a pool only grows.
            go = CreatePooledObject(pools.Find(p => p.tag == tag).prefab);
            objects.Add(go);
        }
        go.transform.position = position;
        go.transform.rotation = rotation;
        go.SetActive(true);
        return go;
    }

    /// <summary>
    /// The object's DeactivatePlatform hides it again after the given seconds.
    /// </summary>
    public GameObject InstantiateAndDeactivatePooledObject(string tag, Vector3 position, Quaternion rotation, int time)
    {
        GameObject go = InstantiatePooledObject(tag, position, rotation);
        DeactivatePlatform deactivatePlatform = go.GetComponent<DeactivatePlatform>();
        deactivatePlatform.time = time;
        deactivatePlatform.Deactivate();
        return go;
    }
}
