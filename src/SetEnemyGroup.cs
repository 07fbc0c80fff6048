/*
 * Spawns a group of enemies whose count is parsed from this object's own name. For each index up
 * to that count it instantiates the matching LevelManager.EnemiesPrefab entry under this
 * transform, places it at a fixed local x/z offset and drops it onto the ground below with a
 * raycast.
 */
using UnityEngine;

public class SetEnemyGroup : MonoBehaviour
{
    private int EnemyCount;
    private GameObject[] EnemyPrefabs;
    /// <summary>
    /// Local x/z offsets, one per spawned enemy in order.
    /// </summary>
    Vector2[] pos = new Vector2[] { new Vector2(5, 5), new Vector2(10, 0), new Vector2(10, 10), new Vector2(0, 0), new Vector2(0, 10) };



    // Use this for initialization
    void Start()
    {
        EnemyCount = int.Parse(transform.name);

        EnemyPrefabs = LevelManager.Instance.EnemiesPrefab;
        for (int i = 0; i < EnemyCount; i++)
        {
            GameObject enemyClone = Instantiate(EnemyPrefabs[i], transform);
               enemyClone.transform.localPosition = new Vector3(pos[i].x,enemyClone.transform.localPosition.y,pos[i].y);

            // The clone is lifted to y 200 and a ray is cast down up to 1000 units; if nothing is
            // hit, it stays at height 200.
            enemyClone.transform.position = new Vector3(enemyClone.transform.position.x, 200, enemyClone.transform.position.z);

            Ray ray = new Ray(enemyClone.transform.position, -Vector3.up);
            RaycastHit hit;

            if (Physics.Raycast(ray, out hit, 1000))
            {

                enemyClone.transform.position = hit.point;
            }
            enemyClone.SetActive(true);
        }
    }
}
