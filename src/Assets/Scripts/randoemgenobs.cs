/*
 * Populates the track on timers: every two seconds one random obstacle from the first four prefabs
 * goes into each of seven lanes at a random distance, along with a side pillar, and every five
 * seconds a collector appears in a random lane at z 75.
 */
using UnityEngine;

public class randoemgenobs : MonoBehaviour
{
    public GameObject[] go;
    public GameObject pillers;
    public GameObject collector;
    float[] xPos = new float [] { -3f, -2f, -1f, 0f, 1f, 2f, 3f };
    public Material[] met;
    GameObject g1;
    GameObject g2;
    GameObject g3;
    GameObject g4;
    // Start is called before the first frame update
    void Start()
    {
        InvokeRepeating("generateObs", 2, 2);
        InvokeRepeating("genside", 2, 2);
        InvokeRepeating("generatecollector", 5, 5);

    }

    public void generateObs()
    {
        
        for (int i = 0; i < xPos.Length; i++)
        {
            // Integer overload, so z is a whole number from 75 to 99.
            float z = Random.Range(75, 100);
            Vector3 v  = new Vector3(xPos[i], 0.3f, z);
            int o = Random.Range(0, 4);
            Instantiate(go[o], v, go[o].transform.rotation);

        }


    }
    public void genside()
    {
        //x left and right -17 pos works
        Instantiate(pillers,new Vector3(-17,15, 150), pillers.transform.rotation);
    }
    public void generatecollector()
    {
        // Picks one of the seven lanes, x from -3 to 3.
        int rand = Random.Range(0, xPos.Length);
        Instantiate(collector, new Vector3(xPos[rand],.79f,75), collector.transform.rotation);
    }
}
