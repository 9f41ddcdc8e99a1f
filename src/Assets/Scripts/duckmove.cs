using UnityEngine;

public class duckmove : MonoBehaviour
{
    public float speed;// Start is called before the first frame update
    public void Start()
    {
        // This overrides any Inspector value for speed.
        speed = 11;
    }

    // Update is called once per frame
    private void FixedUpdate()
    {
        // Uses local left at 11 units per second; removed once world z reaches -60.
        transform.Translate(Vector3.left * speed * Time.deltaTime);
        if(transform.position.z <= -60)
        {
            Destroy(gameObject);
        }
    }
}
