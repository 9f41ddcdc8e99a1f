/*
 * Button handlers for restarting the current scene, returning to the previous one, and toggling
 * pause by the label text, muting or resuming btnsound along with it.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class restrtLev : MonoBehaviour
{
    public Text pause;
    public Button btn3;
    public AudioSource btnsound;
    public void re()
    {
        // timeScale persists across scene loads, so a paused game would load frozen without this
        // reset.
        Time.timeScale = 1.0f;
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);//restarts the scene
    }
    public void goback()
    {

        Time.timeScale = 1.0f;
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex - 1);//goes to the scene before
    }
    public void continuePlay()
    {
        if (pause.text.Equals("PausE"))
        {
            Time.timeScale = 0;
            pause.text = "PlaY";
            btnsound.Pause();
        }
        else
        {
            Time.timeScale = 1.0f;
            pause.text = "PausE";
            btnsound.Play();
        }
    }
}
