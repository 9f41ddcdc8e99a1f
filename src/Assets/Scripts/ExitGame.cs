using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class ExitGame : MonoBehaviour
{
    void Update()
    {
        if (Input.GetKey(KeyCode.Escape))//checks if user pressed the escape key.
        {
            // Application.Quit does nothing inside the Editor; it only closes a build.
            Application.Quit();
        }
    }
}
