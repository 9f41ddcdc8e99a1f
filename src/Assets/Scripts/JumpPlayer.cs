/*
 * Runs a jumping player: Space adds an upward impulse only while grounded and not game over,
 * touching a "ground"-tagged object allows the next jump, and touching an "obs"-tagged object sets
 * GameOver, which Update then turns into the death animation each frame and spawners read to stop.
 */
using UnityEngine;

public class JumpPlayer : MonoBehaviour
{
    /// <summary>
    /// Captured once by the static initializer, so Start scales the original gravity by gravityModi
    /// on each scene load instead of compounding it, since Physics.gravity is global.
    /// </summary>
    static readonly Vector3 defaultGravity = Physics.gravity;
    Rigidbody rb;
    public float gravityModi = 1.2f;
    public float speed = 10.0f;
    bool onGround = true;
    public bool GameOver = false;
    Animator playerAni;
    // Start is called before the first frame update
    void Start()
    {
        rb = GetComponent<Rigidbody>();
        playerAni = GetComponent<Animator>();
        Physics.gravity = defaultGravity * gravityModi;
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Space)&& onGround && !GameOver)
        {
            rb.AddForce(Vector3.up * speed, ForceMode.Impulse);
            playerAni.SetInteger("Animation_int", 8);
            onGround = false;
        }
        if (GameOver)
        {
            Debug.Log("Game Over");
            playerAni.SetBool("Death_b", true);
            playerAni.SetInteger("DeathType_int", 1);
        }
    
    }
    public void OnCollisionEnter(Collision collision)
    {
        if (collision.gameObject.CompareTag("ground"))
        {
            onGround = true;
        }
        if (collision.gameObject.CompareTag("obs"))
        {
            GameOver = true;
        }

    }

}
