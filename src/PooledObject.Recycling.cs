/*
 * Recycles a pooled object: ReturnToPool hands it to its pool, or destroys it when there is none,
 * and ResetObject restores the scale captured in Awake and reactivates it. Every scene load
 * returns the object, and OnDestroy removes that subscription. GetPooledInstance fetches this
 * prefab's pool once, caches it, and casts the object it gets.
 */
using System;
using System.Diagnostics;
using UnityEngine;
using UnityEngine.SceneManagement;
public partial class PooledObject : MonoBehaviour
{
    Vector3 _scale = Vector3.one;

    [NonSerialized] private ObjectPool _parentPool;

    private void Awake() {
        SceneManager.sceneLoaded += OnSceneLoaded;
        _scale = transform.localScale;
    }

    public void ReturnToPool() 
    {
        if(Pool)
        {
            Pool.AddObject(this);
        }
        else
        {
            Destroy( gameObject );
        }
    }
    public virtual void ResetObject()
    {
        transform.localScale = _scale;
        gameObject.SetActive( true );
    }

    void OnSceneLoaded(Scene s, LoadSceneMode mode) 
    {
        ReturnToPool();
    }

    /// <summary>
    /// Build a pool for T with a prefab that has this attached
    /// </summary>
    public T GetPooledInstance<T>( CanvasType canvasType ) where T : PooledObject
    {
        if(!_parentPool)
           _parentPool = ObjectPool.GetPool(this);
           
        return (T) _parentPool.GetObject(canvasType);
    }

    void OnDestroy() {
        SceneManager.sceneLoaded -= OnSceneLoaded;
    }
}
