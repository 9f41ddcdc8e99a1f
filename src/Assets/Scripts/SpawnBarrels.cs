/*
 * Every two seconds, after a two-second delay, spawns a random one of the first three obstacle
 * prefabs at v until the player's GameOver is set.
 */
using UnityEngine;

public class SpawnBarrels : MonoBehaviour
{
    public GameObject[] obs;
    public Vector3 v = new Vector3(25, 0, 0);
    JumpPlayer jp;
    void Start()
    {
        InvokeRepeating("spawnBarrel", 2, 2);
        jp = GameObject.FindWithTag("Player").GetComponent<JumpPlayer>();
    }

    // Update is called once per frame
    void Update()
    {

    }
    void spawnBarrel()
    {
        if (!jp.GameOver)
        {
            // The int overload excludes the upper bound, so only indices 0 to 2 are picked.
            int o = Random.Range(0, 3);
            Instantiate(obs[o], v, obs[o].transform.rotation);
        }
    }
}
