using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class go : MonoBehaviour

{
    /// <summary>
    /// Set only through GameOver(), and reset when Start runs.
    /// </summary>
    public bool isGameOver;
    // Start is called before the first frame update
    public void Start()
    {
        isGameOver = false;
    }
    public void GameOver()
    {
        Debug.Log("Game Over");
        isGameOver = true;
    }
}
