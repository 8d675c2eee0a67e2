// Stand-in for PoolManager (PathologicalGames): a pool that reuses despawned copies of a prefab.
using System.Collections.Generic;
using UnityEngine;

namespace PathologicalGames
{
    public class SpawnPool : MonoBehaviour
    {
        readonly Dictionary<GameObject, List<Transform>> copies = new Dictionary<GameObject, List<Transform>>();

        public Transform Spawn(GameObject prefab, Vector3 pos, Quaternion rot)
        {
            if (!copies.TryGetValue(prefab, out List<Transform> list)) copies[prefab] = list = new List<Transform>();
            Transform t = list.Find(c => c != null && !c.gameObject.activeSelf);
            if (t == null)
            {
                t = Instantiate(prefab, pos, rot).transform;
                list.Add(t);
                return t;
            }
            t.position = pos;
            t.rotation = rot;
            t.gameObject.SetActive(true);
            return t;
        }

        public void Despawn(Transform instance) => instance.gameObject.SetActive(false);
    }
}
