/*
 * Lazily finds or creates the owning pool when none was assigned.
 */
using UnityEngine;

public partial class PooledObject : MonoBehaviour {
	private ObjectPool _pool;
	public ObjectPool Pool {
		get {
			if (!_pool){
				_pool = ObjectPool.GetPool(this);
			}
			return _pool;
		}
		set {
			_pool = value;
		}
	}

}
