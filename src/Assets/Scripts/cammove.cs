using UnityEngine;

public class cammove : MonoBehaviour
{
    public Rigidbody rb;
    Vector3 camPos;
    public float playerPosRef;
    // Start is called before the first frame update
    void Start()
    {
        // Rigidbody x is the only input. y and z stay fixed, so the camera tracks the player
        // sideways only.
        playerPosRef = rb.position.x;
        camPos = new Vector3(playerPosRef - 0.08f, 2.619f, -26.2f);
        transform.position = camPos;
    }

    // Update is called once per frame
    void Update()
    {
        playerPosRef = rb.position.x;
        // This repeats every frame with the same 0.08 offset used in Start.
        camPos = new Vector3(playerPosRef - 0.08f, 2.619f, -26.2f);
        transform.position = camPos;
    }
}
