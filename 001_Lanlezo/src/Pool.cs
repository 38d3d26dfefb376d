/*
 * A named list of inactive pooled objects; adding an object deactivates it before storing it.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class Pool 
{
    public string PoolID;
    public List<GameObject> Objects;

    public void AddToPool(GameObject obj)
    {
        obj.SetActive(false);
        Objects.Add(obj);
    }
}
