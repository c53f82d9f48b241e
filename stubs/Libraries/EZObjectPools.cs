// Replacement for EZ Object Pools (EZObjectPools), written for this project from the game's calls; not
// the package's code. A pool makes a fixed number of inactive copies of its template on Awake.
using System.Collections.Generic;
using UnityEngine;

namespace EZObjectPools
{
    public class EZObjectPool : MonoBehaviour
    {
        public GameObject Template;
        public int PoolSize;
        readonly List<GameObject> objects = new List<GameObject>();

        void Awake()
        {
            for (int i = 0; i < PoolSize; i++)
            {
                var copy = Instantiate(Template);
                copy.transform.parent = transform;
                copy.SetActive(false);
                var pooled = copy.GetComponent<PooledObject>();
                if (pooled != null) pooled.ParentPool = this;
                objects.Add(copy);
            }
        }

        /// <summary>Hands out an inactive copy at the position, or answers false with null when all are out.</summary>
        public bool TryGetNextObject(Vector3 pos, Quaternion rot, out GameObject obj)
        {
            obj = objects.Find(o => o != null && !o.activeSelf);
            if (obj == null) return false;
            obj.transform.position = pos;
            obj.SetActive(true);
            return true;
        }
    }

    public class PooledObject : MonoBehaviour
    {
        public EZObjectPool ParentPool;
    }
}
