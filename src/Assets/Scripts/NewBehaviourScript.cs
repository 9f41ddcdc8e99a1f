/*
 * Drives a lane-based runner: a countdown starts the run, then health drains one point per second
 * while survival time counts up, and taps shift the player one unit left or right while swipes
 * jump or push down. Game over comes from health reaching zero, leaving the ±3.437 x range, or
 * touching a hazard tag, and theGameIsOver shows the end buttons. A single rewarded-ad respawn is
 * offered through respawnBtnClicked, and OnUnityAdsDidFinish restarts the countdown on a completed
 * view. The survival seconds shown in sec are parsed and passed to startgameclass.points as the
 * high-score candidate.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.EventSystems;

using UnityEngine.Advertisements;

public class NewBehaviourScript : MonoBehaviour,IUnityAdsListener
{
    public int jumpSpeed = 7;
    public int currentpos = 2;
    public Rigidbody rb;
    /// <summary>
    /// Seconds left before the run starts; it is not reset on respawn, so a second countdown ends
    /// in its first frame.
    /// </summary>
    public float startgamecounter = 5;
    public bool onGround;
    public bool startgame;
    public bool gameOver = false;
    public bool canMove = false;
    /// <summary>
    /// Cleared while paused so taps and swipes cannot move the player.
    /// </summary>
    public bool canMove2 = true;
    public Animator anim;
    /// <summary>
    /// Counts down during the run and is shown as ScoreText; reaching zero ends the game, and
    /// collectors add 5.
    /// </summary>
    public float health;
    public float pointsIncreasedPerSec;

    public Text ScoreText;
    public Text startTimer;
    public Text sec;
    public Text retry;
    public Text menu;
    public Text respawn;
    public Text pauseText;

    public Button btn;
    public Button btn2;
    public Button btn3;
    public Button pauseBtn;

    public ParticleSystem p;

    public AudioSource mainmusic;
    public AudioSource jump;
    public AudioSource teliport;
    public AudioSource crash;
    public AudioSource pointCollectionSound;
    private Vector3 fp ;
    private Vector3 lp ;
    private float dragDistance ;

    string gameId = "YOUR_UNITY_GAME_ID";

    bool testMode = true;

    string myPlacementId = "rewardedVideo";
    /// <summary>
    /// True until the respawn offer has been made once; Update reads it as false to know a respawn
    /// is in progress.
    /// </summary>
    bool onlyOnce = true;
    /// <summary>
    /// Set only by the bounds check, and it suppresses the respawn offer in theGameIsOver.
    /// </summary>
    bool outOfBound = false;

    public Text pause;
    public Button btnLast;
    /// <summary>
    /// Accumulated survival seconds; its whole part is written to sec, which is later parsed as the
    /// score.
    /// </summary>
    public float realpoints;

    // Start is called before the first frame update
    void Start()
    {
        canMove2 = true;
        outOfBound = false;
        onlyOnce = true;
        Advertisement.AddListener(this);
        Advertisement.Initialize(gameId, testMode);

        onGround = true;
        mainmusic.Play();
        canMove = false;
        startgame = false; gameOver = false;
        anim = GetComponent<Animator>();
        health = 31;
        pointsIncreasedPerSec = 1.0f;// show score count
        startTimer.enabled = true;
        ScoreText.enabled = false;
        sec.enabled = false;
        menu.gameObject.SetActive(false);
        btn2.gameObject.SetActive(false);
        btn3.gameObject.SetActive(false);
        respawn.gameObject.SetActive(false);
        retry.gameObject.SetActive(false);
        btn.gameObject.SetActive(false);
        // Screen.height is an int, so this uses integer division: a 1080-pixel-high screen gives
        // 162 pixels.
        dragDistance = Screen.height * 15 / 100; //dragDistance is 15% of height of the screen
    }

    /// <summary>
    /// Toggles pause by the current label text, so the label must read exactly "PausE" for pausing
    /// to happen; pausing also shows an interstitial ad.
    /// </summary>
    public void continuePlay()
    {
        if (pause.text.Equals("PausE")) {
            Time.timeScale = 0;
            pause.text = "PlaY";
            mainmusic.Pause();
            ShowInterstitialAd();
            canMove2 = false;
        }
        else
        {
            Time.timeScale = 1.0f;
            pause.text = "PausE";
            mainmusic.UnPause();
            canMove2 = true;
        }
    }
    /// <summary>
    /// Raycasts the current mouse position against all UI raycasters so that touches landing on
    /// buttons are not treated as swipes or taps.
    /// </summary>
    private bool IsPointerOverUIObject()
    {
        PointerEventData eventDataCurrentPosition = new PointerEventData(EventSystem.current);
        eventDataCurrentPosition.position = new Vector2(Input.mousePosition.x, Input.mousePosition.y);
        List<RaycastResult> results = new List<RaycastResult>();
        EventSystem.current.RaycastAll(eventDataCurrentPosition, results);
        return results.Count > 0;
    }
    public void ShowInterstitialAd()
    {
        // Check if UnityAds ready before calling Show method:
        if (Advertisement.IsReady())
        {
            Advertisement.Show();
        }
        else
        {
            Debug.Log("Interstitial ad not ready at the moment! Please try again later!");
        }
    }
    void Update()
    {
        // timeScale is restored first because it is global and may be 0 from pausing when the
        // previous scene loads.
        if (Input.GetKey(KeyCode.Escape))//checks if user pressed the escape key.
        {
            Time.timeScale = 1.0f;
            SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex - 1);
        }


        if (startgame == false)
        {
            // After a completed respawn ad, startgamecounter is already at or below zero, so this
            // block runs once: it adds 10 health, replays music, restores the pause controls and
            // puts the player back at the start position before the run resumes in the same frame.
            if(onlyOnce == false)
            {
               mainmusic.Play();
                health += 10;
                pauseBtn.gameObject.SetActive(true);
                pauseText.gameObject.SetActive(true);
               rb.transform.position = new Vector3(0, 0.6f, -42);
            }
            // Shows the whole part plus one: at 4.3 seconds left it reads 5, and it ends after
            // about five seconds at one unit per second.
            startTimer.text = "" + ((int)startgamecounter + 1);
            startgamecounter -= pointsIncreasedPerSec * Time.deltaTime;
            if (startgamecounter <= 0)
            {
                startgame = true;
                canMove = true;
                ScoreText.enabled = true;
                sec.enabled = true;
            }
        }
        if (startgame == true && gameOver == false)
        {
            startTimer.text = "G0!";
            //if is like a substitute for activating the score when the game hasn't even started yet
            if (health <= 30)
            {
                startTimer.enabled = false;
            }
            ScoreText.text = "" + (int)health;
            health -= pointsIncreasedPerSec * Time.deltaTime;
            //seconsds updater code 
            if (health <= 0)
            {

                crash.Play();
                mainmusic.Stop();//stops music
                gameOver = true;
                startTimer.text = "GameOver";
                startTimer.enabled = true;
                anim.Play("dead anime");
                // sec still holds the seconds written on an earlier frame, so this score can trail
                // realpoints by a fraction of a second.
                updatescore(int.Parse(sec.text));
                theGameIsOver();
            }
            sec.text = "" + (int)realpoints;
            realpoints += pointsIncreasedPerSec * Time.deltaTime;
        }
        //checkes if the player is out of bound
        if(!gameOver && (rb.transform.position.x > 3.437 || rb.transform.position.x < -3.437))
        {
            // Lanes run from -3 to 3 in steps of one, so a right tap from x = 3 reaches 4 and ends
            // the game here without a respawn offer.
            outOfBound = true;
            mainmusic.Stop();//stops music
            gameOver = true;
            startTimer.text = "GameOver";
            startTimer.enabled = true;
            anim.Play("dead anime");
            updatescore(int.Parse(sec.text));
            theGameIsOver();
        }











        // Only single touches outside UI count, and only after the countdown and before game over.
        if (Input.touchCount == 1 && canMove == true && !gameOver && !IsPointerOverUIObject())
        {// user is touching the screen with a single touch
            Touch touch = Input.GetTouch(0); // get the touch
            if (touch.phase == TouchPhase.Began) //check for the first touch
            {
                fp = touch.position;
                lp = touch.position;
            }
            else if (touch.phase == TouchPhase.Moved) // update the last position based on where they moved
            {
                lp = touch.position;
            }
            else if (touch.phase == TouchPhase.Ended) //check if the finger is removed from the screen
            {
                // A gesture is judged only when the finger lifts, comparing the start point fp
                // with this end point.
                lp = touch.position;  //last touch position

                //Check if drag distance is greater than 15% of the screen height
                if (Mathf.Abs(lp.x - fp.x) > dragDistance || Mathf.Abs(lp.y - fp.y) > dragDistance && canMove==true && gameOver==false && canMove2)
                {//It's a drag
                 //check if the drag is vertical or horizontal
                    if (Mathf.Abs(lp.x - fp.x) > Mathf.Abs(lp.y - fp.y))
                    {   //If the horizontal movement is greater than the vertical movement...
                        if ((lp.x > fp.x))  //If the movement was to the right)
                        {   //Right swipe
                                
                        }
                        else
                        {   //Left swipe
                  
                        }
                    }
                    else
                    {   //the vertical movement is greater than the horizontal movement
                        // Up swipes jump only when grounded; any other vertical swipe, including
                        // an up swipe in the air, falls to the down branch.
                        if (lp.y > fp.y && onGround == true && canMove == true && gameOver == false)  //If the movement was up
                        {   //Up swipe
                            Debug.Log("Up Swipe");
                            rb.AddForce(Vector3.up * jumpSpeed, ForceMode.Impulse);
                            anim.Play("jump");
                            onGround = false;
                            jump.Play();
                        }
                        else
                        {   //Down swipe
                            Debug.Log("Down Swipe");                      
                            anim.Play("crowch");
                            // In the air a down swipe adds a downward impulse of twice jumpSpeed,
                            // 14 with the default of 7.
                            if (onGround == false)
                            {
                                rb.AddForce(Vector3.down * jumpSpeed * 2, ForceMode.Impulse);
                            }
                            teliport.Play();
                         }
                    }
                }
                else
                {   
                 //It's a tap as the drag distance is less than 15% of the screen height
                    if (canMove2 == true) {
                    //Tap here
                    Debug.Log("Tap");
                    // Taps move one unit toward the tapped half of the screen; a tap exactly on
                    // the centre line moves neither way.
                    if (touch.position.x > Screen.width / 2)//u go from left to right
                    {//Right click
                        Debug.Log("Right click");
                        
                        
                        rb.transform.position += new Vector3(1, 0f, 0f);
                        anim.Play("teliport");
                        teliport.Play();
                    }
                    if (touch.position.x < Screen.width / 2)
                    { //left click
                        Debug.Log("Left click");
                        rb.transform.position += new Vector3(-1, 0f, 0f);
                        anim.Play("moveRight");
                        teliport.Play();
                    }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Shows retry and menu buttons; the respawn button appears only on the first game over that
    /// did not come from leaving the bounds, and onlyOnce is then cleared so it is never offered
    /// again.
    /// </summary>
    public void theGameIsOver()
    {
        retry.gameObject.SetActive(true);
        btn.gameObject.SetActive(true);
        menu.gameObject.SetActive(true);
        btn2.gameObject.SetActive(true);
        pauseBtn.gameObject.SetActive(false);
        pauseText.gameObject.SetActive(false);
        if (outOfBound == true)
        {

            btn3.gameObject.SetActive(false);
            respawn.gameObject.SetActive(false);

        }
        else if (onlyOnce == true)
        {
            btn3.gameObject.SetActive(true);
            respawn.gameObject.SetActive(true);
            onlyOnce = false;
        }
    }

    /// <summary>
    /// Any of these four tags ends the game with the particle effect and saves the score.
    /// </summary>
    public void OnCollisionEnter(Collision collision)
    {
        if (collision.gameObject.tag.Equals("box") || collision.gameObject.tag.Equals("duck1") || collision.gameObject.tag.Equals("duck2") || collision.gameObject.tag.Equals("jumper"))
        {
            mainmusic.Stop();//stops music
            startTimer.text = "GameOver";
            p.Play();
            startTimer.enabled = true;
            gameOver = true;
            anim.Play("dead anime");
            updatescore(int.Parse(sec.text));
            crash.Play();
            theGameIsOver();

        }

        // Set on every collision whatever the tag, so touching any object allows the next jump.
        onGround = true;
        // Collecting adds 5 health and resets z to -42, the same z used as the start position on
        // respawn.
        if (collision.gameObject.tag.Equals("collector"))//if the collision's tag is equal to collector
        {
            pointCollectionSound.Play();
            Destroy(collision.gameObject);
            health += 5;
            rb.transform.position = new Vector3(rb.transform.position.x, rb.transform.position.y, -42);
            

        }
    }

    /// <summary>
    /// startgameclass.points stores the value under the "HighScore" preference only when it is
    /// higher than the stored one.
    /// </summary>
    public void updatescore(int score)
    {
        new startgameclass().points(score);
    }
    /// <summary>
    /// Hides every end-of-game control before the rewarded video; ShowRewardedVideo puts retry and
    /// menu back if no ad is ready.
    /// </summary>
    public void respawnBtnClicked()
    {
        retry.gameObject.SetActive(false);
        btn.gameObject.SetActive(false);
        menu.gameObject.SetActive(false);
        btn2.gameObject.SetActive(false);
        btn3.gameObject.SetActive(false);
        respawn.gameObject.SetActive(false);
        //show ads
        startTimer.enabled = false;
        ShowRewardedVideo();
    }

    public void ShowRewardedVideo()
    {
        // Check if UnityAds ready before calling Show method:
        if (Advertisement.IsReady(myPlacementId))
        {
            Advertisement.Show(myPlacementId);
        }
        else
        {
            Debug.Log("Rewarded video is not ready at the moment! Please try again later!");
            retry.gameObject.SetActive(true);
            btn.gameObject.SetActive(true);
            menu.gameObject.SetActive(true);
            btn2.gameObject.SetActive(true);
            startTimer.enabled = true;
        }
    }

    // Implement IUnityAdsListener interface methods:
    public void OnUnityAdsReady(string placementId)
    {
    }

    public void OnUnityAdsDidError(string message)
    {
    }

    public void OnUnityAdsDidStart(string placementId)
    {
        // Optional actions to take when the end-users triggers an ad.
    }

    /// <summary>
    /// Only the rewarded placement matters: a completed view clears startgame and gameOver so
    /// Update runs the respawn branch, while a skipped or failed view shows the end buttons again,
    /// now without respawn because onlyOnce is false.
    /// </summary>
    public void OnUnityAdsDidFinish(string placementId, ShowResult showResult)
    {
        if (placementId != myPlacementId) return;
        if (showResult == ShowResult.Finished)
        {
            startgame = false; gameOver = false;
        }
        else
        {
            startTimer.enabled = true;
            theGameIsOver();
        }
    }


}
