/*
 * Builds pools of inactive pre-instantiated prefabs in Awake from the inspector list, grouping
 * each pool under a child of _poolParent named by its ID. GetObject hands out a pool's first
 * stored object, reactivating it and calling PoolObject.Init, or instantiates a new one when the
 * pool is empty. ReturnObject finds the pool through the object's PoolObject.PoolID and
 * deactivates the object for reuse. Every pooled prefab needs a PoolObject component.
 */
using System.Collections.Generic;
using UnityEngine;

public class PoolManager : Singleton<PoolManager>
{
    [SerializeField] private ObjectToPool[] _poolsToCreate;
    [SerializeField] private Transform _poolParent;
    private List<Pool> _pools;

    [SerializeField] private LevelPatientData _levelPatientData;

    /// <summary>
    /// The current level's patients: their illnesses, the chances of each, and the patient prefab.
    /// </summary>
    public LevelPatientData LevelPatientData => _levelPatientData;

    protected override void Awake()
    {
        base.Awake();
        InitPools();
    }

    private void InitPools()
    {
        _pools = new List<Pool>();
        foreach (ObjectToPool toPool in _poolsToCreate)
        {
            var pool = new Pool { PoolID = toPool.PoolID, Objects = new List<GameObject>() };
            // Amount copies are made for each entry.
            for (int i = 0; i < toPool.Amount; i++) pool.AddToPool(Instantiate(toPool.Object));
            _pools.Add(pool);
        }
        // Must come after the loop, because it reparents the objects already held in _pools.
        CreatePools();
    }

    private void CreatePools()
    {
        foreach (var pool in _pools)
        {
            GameObject essentialPool = new GameObject(pool.PoolID);
            essentialPool.transform.SetParent(_poolParent);

            for (int i = 0; i < pool.Objects.Count; i++)
            {
                pool.Objects[i].transform.SetParent(essentialPool.transform);
            }
        }
    }

    public GameObject GetObject(string poolID)
    {
        // Returns null before InitPools has run, and for an unknown ID.
        if (_pools == null) return null;

        var pool = _pools.Find(x => x.PoolID == poolID);
        if (pool == null) return null;

        if (pool.Objects.Count == 0)
        {
            // A matching entry always exists, since pool IDs come from _poolsToCreate. The extra
            // instance is neither stored nor parented; it joins the pool only when it is returned.
            var objToCreate = System.Array.Find(_poolsToCreate, x => x.PoolID == poolID);

            var objCreated = Instantiate(objToCreate.Object, Vector3.zero, Quaternion.identity);
            objCreated.GetComponent<PoolObject>().Init();

            return objCreated;
        }

        var retrievedObject = pool.Objects[0];

        if (!retrievedObject.activeInHierarchy) retrievedObject.SetActive(true);

        retrievedObject.GetComponent<PoolObject>().Init();
        // Taken out of the list so the same object is not handed out twice.
        pool.Objects.Remove(retrievedObject);

        return retrievedObject;
    }

    public void ReturnObject(GameObject obj)
    {
        var pool = _pools.Find(x => x.PoolID == obj.GetComponent<PoolObject>().PoolID);
        // An object with an unknown ID is left active and untouched.
        if (pool == null) return;

        // The object keeps its current parent, not the pool's group object.
        pool.Objects.Add(obj);
        obj.SetActive(false);
    }
}
