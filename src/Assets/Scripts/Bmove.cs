using UnityEngine;

/// <summary>
/// Scrolls this object left at 30 units per second until the player's GameOver is set.
/// </summary>
public class Bmove : MonoBehaviour
{
    JumpPlayer jp;
    // Start is called before the first frame update
    void Start()
    {
        // Needs an object tagged "Player" that has a JumpPlayer component.
        jp = GameObject.FindWithTag("Player").GetComponent<JumpPlayer>();
    }

    // Update is called once per frame
    void Update()
    {
        if (!jp.GameOver)
        {
            transform.Translate(Vector3.left * 30 * Time.deltaTime);
        }
    }
}
