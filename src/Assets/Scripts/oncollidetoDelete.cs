/*
 * Destroys anything that collides with this object and logs its tag.
 */
using UnityEngine;

public class oncollidetoDelete : MonoBehaviour
{
    
    public void OnCollisionEnter(Collision collision)
    {
        Destroy(collision.gameObject);
        Debug.Log(collision.gameObject.tag);

    }
    
}
