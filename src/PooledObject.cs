using UnityEngine;

public class PooledObject : MonoBehaviour {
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

	public virtual void ResetObject(){
		
	}

}
