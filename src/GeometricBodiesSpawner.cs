/*
 * Every spawnTime seconds, starting after one interval, creates a random prefab from bodies at
 * this object's position and rotation, never the same one twice in a row when there is more than
 * one.
 */
using UnityEngine;

public class GeometricBodiesSpawner : MonoBehaviour
{
    public GameObject[] bodies;
    public float spawnTime = 3f;
    int lastIndex = -1;

    // Start is called before the first frame update
    void Start()
    {
        InvokeRepeating("Spawn", spawnTime, spawnTime);
    }

    void Spawn()
    {
        int randomIndex;
        do
        {
            randomIndex = Random.Range(0, bodies.Length);
        }
        while (bodies.Length > 1 && lastIndex == randomIndex);
        lastIndex = randomIndex;
        Instantiate(bodies[randomIndex], transform.position, transform.rotation);
    }
}
