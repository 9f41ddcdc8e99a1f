using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class startgameclass : MonoBehaviour
{
    public Text highscore;
    public void Start()
    {
        // Shows 0 when no high score has been saved yet.
        highscore.text = PlayerPrefs.GetInt("HighScore", 0).ToString();
    }
    public void startGame()
    {
        // The build settings must contain a scene after the current one.
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex + 1);//goes to the scene after

    }
    internal void points(int p)
    {
        // Only a strictly higher score is saved; a tie does not write.
        if (p > PlayerPrefs.GetInt("HighScore", 0))//if the seconds that the player survived are bigger than the highscore 
        {
            PlayerPrefs.SetInt("HighScore", p);//the highscore becomes the seconds that the player survived
        }
    }

}
