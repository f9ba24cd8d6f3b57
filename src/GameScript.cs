/*
 * Runs one round of the throwing game and the menus around it. Play, Replay, the pause paths and a
 * granted continue all reset through InitiateGame. InitiateGame sets the static isPatternSelected
 * flag, and the next Update reads it to pick a random target pattern and slide it in. Pressing on
 * the resting ball (ClickedStart) starts charging power in Update, and releasing (ClickedEnd)
 * pushes the ball. When the static isGameOver turns true, Update saves the best score and stars,
 * then either offers a continue through m_Saveme or goes straight to SaveMeCloseCallFunc.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.EventSystems;
using DG.Tweening;


public class GameScript : MonoBehaviour
{
    public BallScript m_BallScript;
    public GameObject pasue;
    public GameObject musicON, musicOFF;
    public GameObject gameTitleGO;
    public GameObject starGO;
    public GameObject bestGO;
    public GameObject mainMenuScreen;
    public GameObject pointC;
    public GameObject gameOverTag;
    public GameObject starStatus_GameOver;
    public GameObject bestStatus_GameOver;
    public GameObject scoreStatus_GameOver;
    public Text starText_MainMenu;
    public Text bestScoreText_MainMenu;
    public Text scoreText_GameOver;
    public Text starText_GameOver;
    public Text bestScoreText_GameOver;
    public GameObject bucket;
    public GameObject currentBall;
    public GameObject BallStart;
    public Rigidbody2D currentBallRB;
    public Camera myCam;
    public float power;
    public float dead_sens;
    public StoreDialog storeDialog;

    public List<Sprite> _Ball;
    /// <summary>
    /// True from an accepted press until release; while it holds, Update shrinks the bucket and
    /// raises power.
    /// </summary>
    bool aiming = false;
    int video = 0;
    /// <summary>
    /// Static start request: InitiateGame sets it and the next Update consumes it, so exactly one
    /// pattern is chosen per start.
    /// </summary>
    public static bool isPatternSelected = false;
    /// <summary>
    /// Index into patternList of the pattern on screen; MoveBackPattern uses it, so it must not
    /// change until that pattern is hidden.
    /// </summary>
    int selectIndex = 0;

    /// <summary>
    /// Vertical scale of the bucket while charging; it runs from 1 down toward 0.1 and drives
    /// power.
    /// </summary>
    float scaleBucket = 1f;
    public GameObject pointA, pointB;

    public List<GameObject> patternList = new List<GameObject>();
    public List<GameObject> ballsList = new List<GameObject>();
    public Text ScoreText, BestScoreText, StarText;

    /// <summary>
    /// Update clamps a negative score to 0 and copies both values to the HUD every frame.
    /// </summary>
    public static int score, star;

    public static int upcomingScore, totalBalls;
    /// <summary>
    /// Turning this true triggers the one-time game-over handling in the next Update.
    /// </summary>
    public static bool isGameOver = false;
    /// <summary>
    /// Once true, Update stops right after refreshing the HUD, so charging, pattern picking and the
    /// Escape key are ignored until InitiateGame clears it.
    /// </summary>
    bool isGameFinish = false;
    bool isGameStarted = false;
    int bestScore = 0;
    /// <summary>
    /// colorIndex only grows; each restart or return home adds one, and InitBg wraps it into the
    /// sprite list.
    /// </summary>
    int selectBonus = 0, colorIndex = 0;
    GameObject bonusPrefab;
    public static bool isScoreUpdating = false;
    public GameObject gameOverScreen, pointA_GameOver, pointB_GameOver;
    public ThemColor themColor;
    public Image backgroundGamePlay, backgroundGameOver, backgroundMainMenu;
    public DOTweenAnimation _PauseAnimation;

    public List<Sprite> _BgSprite;
    public Image _Bg;

    /// <summary>
    /// Slides the game-over screen away, starts a run with the score reset, then moves on to the
    /// next color theme and background.
    /// </summary>
    public void Replay()
    {
        SoundManagerScript.ShaoziAudioSource.Play();
        InitMusic();
        currentBall.transform.position = new Vector3(startPoint.transform.position.x, startPoint.transform.position.y, 0f);
        gameOverScreen.transform.DOMove(pointA_GameOver.transform.position, 0.25f).SetEase(Ease.OutSine).OnComplete(() => {
            Platform.ShowBanner();
        });

        InitiateGame(false);
        colorIndex++;
        themColor.SetColor(colorIndex);
        InitBg(colorIndex);
    }
    /// <summary>
    /// Reloads the saved stars and best score for the menu labels before sliding the menu back in,
    /// since the finished run may have changed both.
    /// </summary>
    public void Home()
    {
        SoundManagerScript.uiBottonAudioSource.Play();
        SoundManagerScript.musicAudioSource.clip = m_Music.musicAudioClip;
        SoundManagerScript.musicAudioSource.Play();
        InitMusic();
        if (PlayerPrefs.HasKey("star"))
        {
            star = PlayerPrefs.GetInt("star");
            starText_MainMenu.text = star.ToString();
        }
        if (PlayerPrefs.HasKey("bestscore"))
        {
            
            bestScore = PlayerPrefs.GetInt("bestscore");
            bestScoreText_MainMenu.text = bestScore.ToString();
        }
        currentBall.transform.position = new Vector3(startPoint.transform.position.x, startPoint.transform.position.y, 0f);

        gameOverScreen.transform.DOMove(pointA_GameOver.transform.position, 0.25f).SetEase(Ease.OutSine);
        mainMenuScreen.transform.DOMove(pointB_GameOver.transform.position, 0.25f).SetEase(Ease.OutSine).OnComplete(() => {
            Platform.HideBanner();
        });
        colorIndex++;
        themColor.SetColor(colorIndex);
        InitBg(colorIndex);
    }
    /// <summary>
    /// Hides the current pattern first, because InitiateGame makes Update pick a new one and
    /// selectIndex then points elsewhere.
    /// </summary>
    public void PauseReplay()
    {
        SoundManagerScript.ShaoziAudioSource.Play();
        InitMusic();
        MoveBackPattern();
        currentBall.transform.position = new Vector3(startPoint.transform.position.x, startPoint.transform.position.y, 0f);
        InitiateGame(false);
        colorIndex++;
        themColor.SetColor(colorIndex);
        InitBg(colorIndex);
        pasue.SetActive(false);
        Platform.ShowBanner();
    }
    /// <summary>
    /// Like PauseReplay, this hides the current pattern before leaving, then refreshes the saved
    /// stars and best score for the menu.
    /// </summary>
    public void PaseuHome()
    {
        SoundManagerScript.uiBottonAudioSource.Play();
        SoundManagerScript.musicAudioSource.clip = m_Music.musicAudioClip;
        SoundManagerScript.musicAudioSource.Play();
        InitMusic();
        MoveBackPattern();
        if (PlayerPrefs.HasKey("star"))
        {
            star = PlayerPrefs.GetInt("star");
            starText_MainMenu.text = star.ToString();
        }
        if (PlayerPrefs.HasKey("bestscore"))
        {
            bestScore = PlayerPrefs.GetInt("bestscore");
            bestScoreText_MainMenu.text = bestScore.ToString();
        }
        currentBall.transform.position = new Vector3(startPoint.transform.position.x, startPoint.transform.position.y, 0f);
        mainMenuScreen.transform.DOMove(pointB_GameOver.transform.position, 0.25f).SetEase(Ease.OutSine).OnComplete(() => {
            Platform.HideBanner();
        });
        colorIndex++;
        themColor.SetColor(colorIndex);
        InitBg(colorIndex);
        pasue.SetActive(false);
    }

    /// <summary>
    /// Resets the run to three balls with the selected ball sprite, clears the flags and requests a
    /// pattern. With isreward true, score and upcomingScore are kept so a continue resumes the same
    /// total.
    /// </summary>
    void InitiateGame(bool isreward = false)
    {
        if (PlayerPrefs.HasKey("star"))
        {
            star = PlayerPrefs.GetInt("star");
        }
        totalBalls = 3;
        int sel = 0;
        // SelBall indexes _Ball; with no saved choice the first sprite is used.
        if (PlayerPrefs.HasKey("SelBall")) {
            sel = PlayerPrefs.GetInt("SelBall");
        }
        for (int x = 0; x < ballsList.Count; x++)
        {
            ballsList[x].SetActive(true);
            ballsList[x].GetComponent<Image>().sprite = _Ball[sel];
        }

        currentBall.GetComponent<SpriteRenderer>().sprite = _Ball[sel];

        currentBall.transform.position = new Vector3(startPoint.transform.position.x, startPoint.transform.position.y, 0f);
        // BallStart marks the rest position; a throw can begin only while the ball is within 0.15
        // units of it.
        BallStart.transform.position = currentBall.transform.position;
        isGameOver = false;
        isGameFinish = false;
        isScoreUpdating = false;
        if (!isreward)
        {
            upcomingScore = 0;
            score = 0;
        }
        isPatternSelected = true;
        isGameStarted = true;
        // Cleared on every start; VideoReward sets it again after calling this, so a continued run
        // cannot offer a second continue.
        m_SavemeFlag = false;
    }

    /// <summary>
    /// Picks the music icon from the saved value: 0 means off, and any other value or no saved
    /// value means on.
    /// </summary>
    void InitMusic()
    {
        if (PlayerPrefs.HasKey("music"))
        {
            float flag = PlayerPrefs.GetFloat("music");
            if (flag == 0)
            {
                musicON.SetActive(false);
                musicOFF.SetActive(true);
            }
            else
            {
                musicON.SetActive(true);
                musicOFF.SetActive(false);
            }
        }
        else
        {
            musicON.SetActive(true);
            musicOFF.SetActive(false);
        }
    }
    /// <summary>
    /// Flips the saved value between 1 and 0. With nothing saved, the first press stores 0, which
    /// turns off the default on state that InitMusic shows.
    /// </summary>
    public void ClickedMusic()
    {
        SoundManagerScript.uiBottonAudioSource.Play();
        if (PlayerPrefs.HasKey("music"))
        {
            float flag = PlayerPrefs.GetFloat("music");
            if (flag == 1)
            {
                PlayerPrefs.SetFloat("music", 0);
            }
            else
            {
                PlayerPrefs.SetFloat("music", 1);
            }
        }
        else
        {
            PlayerPrefs.SetFloat("music", 0);
        }
        InitMusic();
        SoundManagerScript.ChangeVolum();
    }

    /// <summary>
    /// Toggles the pause panel; the animation restart and the platform call happen only when it
    /// opens.
    /// </summary>
    public void ClickedPause()
    {
        SoundManagerScript.ShaoziAudioSource.Play();
        pasue.SetActive(!pasue.activeSelf);
        if(pasue.activeSelf){
			_PauseAnimation.DORestart();
			Platform.ShowInterstitialForPausePage();
		}
    }

    public void Play()
    {
        SoundManagerScript.ShaoziAudioSource.Play();
        SoundManagerScript.musicAudioSource.clip = m_Music.gameMusicAudioClip;
        SoundManagerScript.musicAudioSource.Play();
        InitiateGame(false);
        mainMenuScreen.transform.DOMove(pointC.transform.position, 0.25f).SetEase(Ease.OutSine).OnComplete(() => {
            Platform.ShowBanner();
        });
    }
    public void Quit()
    {
        SoundManagerScript.uiBottonAudioSource.Play();
        storeDialog.ShowStore();
    }

    void Start()
    {
        // Stores the day of the first launch once, counted in days since year 1 so that a new year
        // does not break the count. Later launches compare against it: a launch the next day gives
        // 1, which calls TomorrowTurnOn; a difference of 2 calls ThreeDaysTurnOn.
        if (!PlayerPrefs.HasKey("FirstLandTime")) {
			PlayerPrefs.SetInt("FirstLandTime", (System.DateTime.Now - System.DateTime.MinValue).Days);
		} else {
			int firstDay = PlayerPrefs.GetInt("FirstLandTime");
			int today = (System.DateTime.Now - System.DateTime.MinValue).Days;
			int days = today - firstDay;
			if (days == 1) {
				Platform.TomorrowTurnOn();
			}
			if (days == 2) {
				Platform.ThreeDaysTurnOn();
			}
		}

        UpdateStar();
        if (PlayerPrefs.HasKey("bestscore"))
        {
            bestScore = PlayerPrefs.GetInt("bestscore");
            bestScoreText_MainMenu.text = bestScore.ToString();
            BestScoreText.text = bestScore.ToString();

        }
        Physics2D.gravity = new Vector3(0, -9.8f, 0);
        InitMusic();
        themColor.SetColor(colorIndex);
        InitBg(colorIndex);
        pasue.SetActive(false);
        // Hands SaveMeCloseCallFunc to m_Saveme as CloseCallFun, so the continue prompt at game
        // over can report its result back here.
        m_Saveme.CloseCallFun = SaveMeCloseCallFunc;
        Platform.LoginGameCenter();
    }
    public void ClickedRankBtn() {
        Platform.ShowRank();
    }

    /// <summary>
    /// Wraps the index into _BgSprite; with 3 sprites, colorIndex 4 selects sprite 1.
    /// </summary>
    void InitBg(int index) {
        _Bg.sprite = _BgSprite[index % _BgSprite.Count];
    }

    public void UpdateStar()
    {
        if (PlayerPrefs.HasKey("star"))
        {
            star = PlayerPrefs.GetInt("star");
            starText_MainMenu.text = star.ToString();
        }
    }

    void Update()
    {
        if (score < 0)
        {
            score = 0;
        }

        ScoreText.text = score.ToString();
        StarText.text = star.ToString();

        if (isGameFinish)
        {
            return;
        }

        // Runs once per game over, because isGameFinish is set below and later frames return early
        // above.
        if (isGameOver)
        {
            // The >= means a tie still rewrites and submits the best score.
            if (score >= bestScore)
            {
                bestScore = score;
                PlayerPrefs.SetInt("bestscore", bestScore);
                Platform.SubmitScore(bestScore);
            }
            starText_GameOver.text = star.ToString();
            bestScoreText_GameOver.text = bestScore.ToString();
            scoreText_GameOver.text = score.ToString();
            BestScoreText.text = bestScore.ToString();
            PlayerPrefs.SetInt("star", star);
            isGameStarted = false;
            // Slides the pattern to pointB, then deactivates it, unless a new run has picked it again
            // by then.
            int overIndex = selectIndex;
            patternList[overIndex].transform.DOMove(pointB.transform.position, 0.5f).SetEase(Ease.OutSine).OnComplete(() => {
                if (!isGameStarted || overIndex != selectIndex) {
                    patternList[overIndex].SetActive(false);
                }
            });
            SoundManagerScript.ShaoziAudioSource.Play();
            isGameFinish = true;

            // A continue is offered only if none was used this run and the video check returns a
            // string containing true; otherwise the game-over screen follows at once.
            if (!m_SavemeFlag) {
                if (Platform.VideoAdIsReady().Contains("true")) {
                    m_Saveme.ShowSaveMe();
                    Debug.Log("fuhuo => " + Platform.VideoAdIsReady());
                } else {
                    SaveMeCloseCallFunc(false);
                }
            } else {
                SaveMeCloseCallFunc(false);
            }
        }

        // Each second of holding removes 0.5 from scaleBucket, and power is (1 - scaleBucket) ×
        // 10000, capped at 4500. After 0.4 s the scale is 0.8 and power is 2000. The cap is
        // reached at scale 0.55, about 0.9 s, while the bucket keeps shrinking toward 0.1.
        if (aiming == true)
        {
            if (scaleBucket < 0.1)
            {
                scaleBucket = 0.1f;
            }
            scaleBucket -= Time.deltaTime * 0.5f;
            power = (1 - scaleBucket) * 10000f;
            if (power > 4500)
            {
                power = 4500f;
            }
            bucket.transform.localScale = new Vector3(1f, scaleBucket, 1f);
        }

        // Consumes the start request: activates one random pattern and slides it to pointB.
        if (isPatternSelected)
        {
            selectIndex = Random.Range(0, patternList.Count);
            patternList[selectIndex].SetActive(true);
            patternList[selectIndex].transform.DOMove(pointB.transform.position, 0.5f).SetEase(Ease.OutSine);
            isPatternSelected = false;
        }

        if (Input.GetKeyDown(KeyCode.Escape))
        {
            Platform.BackKey();
        }
    }

    /// <summary>
    /// Starts a charge only if the ball rests within 0.15 units of BallStart, so a ball in flight
    /// cannot be grabbed. The body turns kinematic so physics stops moving it during the charge.
    /// </summary>
    public void ClickedStart(BaseEventData data)
    {
        float diatance = (currentBall.transform.position - BallStart.transform.position).magnitude;
        if (diatance >= 0.15)
        {
            return;
        }
        power = 0f;
        scaleBucket = 1f;
        aiming = true;
        isTouch = true;
        currentBallRB.isKinematic = true;
    }

    bool isTouch = false;
    public SoundManagerScript m_Music;

    /// <summary>
    /// Ignored unless ClickedStart accepted the press (isTouch). It restores the bucket, hands the
    /// ball back to physics and pushes it along startPoint minus endPoint times power. For example,
    /// a difference of (0, 1) with power 2000 gives a force of (0, 2000).
    /// </summary>
    public void ClickedEnd(BaseEventData data)
    {
        if (!isTouch) {
            return;
        }
        float diatance = (currentBall.transform.position - BallStart.transform.position).magnitude;
        if (diatance >= 0.15 && !aiming)
        {
            return;
        }
        isTouch = false;
        SoundManagerScript.flickAudioSource.Play();
        scaleBucket = 1f;
        bucket.transform.localScale = new Vector3(1f, scaleBucket, 1f);
        currentBallRB.isKinematic = false;
        Vector3 f = startPoint.transform.position - endPoint.transform.position;
        currentBallRB.AddForce(f * power);
        aiming = false;
    }

    void MoveBackPattern()
    {
        patternList[selectIndex].SetActive(false);
    }

    public GameObject startPoint;
    public GameObject endPoint;

    [SerializeField]
    public SaveMe m_Saveme;
    public bool m_SavemeFlag = false;

    /// <summary>
    /// With false, shows the game-over screen, ends the run, then plays a video if the check
    /// reports one ready or an interstitial otherwise. With true, the call is handled as a granted
    /// continue through VideoReward.
    /// </summary>
    void SaveMeCloseCallFunc(bool flag) {
        if (flag == false) {
            gameOverScreen.transform.DOMove(pointB_GameOver.transform.position, 0.25f).SetEase(Ease.OutSine);
            SoundManagerScript.gameOverAudioSource.Play();
            isGameFinish = true;
            isGameOver = false;
            if (Platform.VideoAdIsReady().Contains("true")) {
                Platform.ShowVideo();
            } else {
                Platform.ShowInterstitialForGamePage();
            }
        }
        else {
            VideoReward("OK");
        }
    }

    /// <summary>
    /// Acts only on a result containing OK and on Platform.reward: 1 restarts the run with the
    /// score kept and marks the continue used, and 10 calls m_BallScript.AdReward. Resetting reward
    /// to 0 stops the same result from being applied twice.
    /// </summary>
    public void VideoReward(string result)
    {
        if (result.Contains("OK")) {
            if (Platform.reward == 1) {
                SoundManagerScript.ShaoziAudioSource.Play();
                currentBall.transform.position = new Vector3(startPoint.transform.position.x, startPoint.transform.position.y, 0f);
                InitiateGame(true);
                colorIndex++;
                themColor.SetColor(colorIndex);
                InitBg(colorIndex);
                m_SavemeFlag = true;
                Platform.reward = 0;
            } else if (Platform.reward == 10) {
                m_BallScript.AdReward();
                Platform.reward = 0;
            }
        }
    }
}
