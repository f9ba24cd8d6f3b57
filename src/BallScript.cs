/*
 * Runs one basketball's scoring cycle. Collisions with tagged objects decide whether a shot
 * scored, touched a wall or hit the ground, and the results go into the static counters on
 * GameScript. A net hit reads the last two characters of the net's name to pick a bonus. DOTween
 * callbacks then chain through BonusMethod, the perfect-hit comment, ShowPerfectScoreMethod and
 * Deactivate_Plus2_Method to LevelCompletedRoutine, which resets the shot. The fields
 * currentBasketNet, bonusName, featureAvailable, bonus and selectComment carry state between those
 * callbacks, and isCollided blocks further net hits until the reset clears it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using System;
public class BallScript : MonoBehaviour
{
    /// <summary>
    /// Ball indicators. A ground hit hides the entry at the new GameScript.totalBalls index (2,
    /// then 1, then 0), so at least three entries are needed for the count set in Start.
    /// </summary>
    public List<GameObject> ballsList = new List<GameObject>();
    public GameObject starStatusGO;
    public GameObject scoreStatusGO;
    Rigidbody2D ballRB;
    public Image background;
    /// <summary>
    /// Set by the first net contact of a shot and cleared only in LevelCompletedRoutine.
    /// </summary>
    private bool isCollided;
    GameObject startPoint;
    public GameObject pointA;
    /// <summary>
    /// The net's parent holds the feature icons and temporarily parents flying objects, and the
    /// net's grandparent is the basket that is slid away and hidden.
    /// </summary>
    GameObject currentBasketNet;
    /// <summary>
    /// The last two characters of the net's name, except that the ad fallback rewrites it to "+5".
    /// </summary>
    string bonusName;
    GameObject bonus;
    /// <summary>
    /// Basket icon hidden at collision and shown again in LevelCompletedRoutine, unless bonusName
    /// is "er".
    /// </summary>
    GameObject featureAvailable;
    /// <summary>
    /// Needs at least seven entries, because indices 0 to 6 are picked at random.
    /// </summary>
    public List<GameObject> commentsList = new List<GameObject>();
    /// <summary>
    /// Starts true each shot and is cleared by a wall contact made before the net is reached.
    /// </summary>
    bool isPerfectHit;
    int selectComment;
    /// <summary>
    /// A single shared +2 marker that is reused for every perfect hit.
    /// </summary>
    public GameObject perfectPlus_2_Score;
    public Canvas m_Canvas;
    public GameObject m_Reward;
    static Dictionary<string, int> adDictionary;
    static Dictionary<string, int> adRewards;
    // Start is called before the first frame update
    void Start()
    {
        // With three balls, ground hits hide ballsList[2], [1] and [0], and the fourth hit ends
        // the game.
        GameScript.totalBalls = 3;
        ballRB = GetComponent<Rigidbody2D>();
        isPerfectHit = true;
        // Find returns null if no object has this name, and then every later reset to the start
        // point throws.
        startPoint = GameObject.Find("StartPoint");
        for (int i = 0; i < this.ballsList.Count; i++)
        {
            ballsList[i].SetActive(true);
        }
        
        
    }
    /// <summary>
    /// Final step of every scoring chain: returns the ball, removes the basket and re-arms
    /// collision handling.
    /// </summary>
    IEnumerator LevelCompletedRoutine()
    {
        // Only an "er" net that was not a perfect hit waits 0.25 s first. Every other case starts
        // the reset at once.
        if(this.bonusName != "er"){
        }
        else{
            if (!this.isPerfectHit)
            {
                yield return new WaitForSeconds(0.25f);
            }
        }
        SoundManagerScript.ballAudioSource.Play();
        // Here z is forced to 0, whereas the ground reset adds a -90 z offset.
        transform.position = new Vector3(startPoint.transform.position.x, startPoint.transform.position.y, 0) ;
        currentBasketNet.transform.parent.transform.parent.transform.DOMove(pointA.transform.position, 0.25f).SetEase(Ease.Linear);
        // The wait matches the 0.25 s slide, so the basket is deactivated only after it reaches
        // pointA.
        yield return new WaitForSeconds(0.25f);
        if(this.bonusName != "er"){
        // Skipped for "er" nets because the default collision path never assigns featureAvailable.
        this.featureAvailable.SetActive(true);
        }
        currentBasketNet.transform.parent.transform.parent.gameObject.SetActive(false);
        GameScript.isPatternSelected = true;
        // Clearing isCollided lets the next net contact count again.
        isCollided = false;
        isPerfectHit = true;
    }
    /// <summary>
    /// Last step of the perfect-hit chain. For example, a perfect "+5" basket gives 5 in
    /// BonusMethod plus 2 here, 7 in total, and a perfect plain basket gives 1 at collision plus 2
    /// here.
    /// </summary>
    private void Deactivate_Plus2_Method()
    {
        this.scoreStatusGO.transform.DOBlendableScaleBy(new Vector3(0.21f, 0.21f, 0f), 0.11f).SetLoops(2, LoopType.Yoyo);
        GameScript.score += 2;
        // Detached before hiding so it does not stay inside the basket hierarchy that
        // LevelCompletedRoutine moves and deactivates.
        perfectPlus_2_Score.transform.parent = null;
        perfectPlus_2_Score.SetActive(false);
        StartCoroutine("LevelCompletedRoutine");
    }
    /// <summary>
    /// Runs when the comment's punch-scale ends. It hides the comment and flies the +2 marker to
    /// the score display, whose tween ends in Deactivate_Plus2_Method.
    /// </summary>
    private void ShowPerfectScoreMethod()
    {
        // Bonus baskets anchor the marker 0.1 above the bonus icon, and "er" nets anchor it 0.6
        // above the net, matching where the comment was shown.
        if(this.bonusName != "er"){
        commentsList[selectComment].transform.parent = null;
        commentsList[selectComment].SetActive(false);
        perfectPlus_2_Score.transform.parent = currentBasketNet.transform.parent.transform;
        perfectPlus_2_Score.transform.position = featureAvailable.transform.position + new Vector3(0, 0.1f, 0);
        perfectPlus_2_Score.SetActive(true);
        perfectPlus_2_Score.transform.DOMove(this.scoreStatusGO.transform.position, 1f).SetEase(Ease.InOutCubic).OnComplete(Deactivate_Plus2_Method);
        }
        else{
            commentsList[selectComment].transform.parent = null;
        commentsList[selectComment].SetActive(false);
        perfectPlus_2_Score.transform.parent = currentBasketNet.transform.parent.transform;
        perfectPlus_2_Score.transform.position = currentBasketNet.transform.position + new Vector3(0, 0.6f, 0);
        perfectPlus_2_Score.SetActive(true);
        perfectPlus_2_Score.transform.DOMove(this.scoreStatusGO.transform.position, 1f).SetEase(Ease.InOutCubic).OnComplete(Deactivate_Plus2_Method);
        }
    }
    /// <summary>
    /// Called when a bonus object's 1 s flight ends. It applies the bonus, returns the object, then
    /// continues with either the perfect-hit comment or the level reset.
    /// </summary>
    private void BonusMethod()
    {
        // Nothing in this class clears this flag.
        GameScript.isScoreUpdating = true;
        // An unlisted name changes no counter. "ad" is reached only through AdReward, because the
        // collision fallback rewrites the name to "+5".
        switch (bonusName)
        {
            case "+2":
                GameScript.score += 2;
                break;
            case "-2":
                GameScript.score -= 2;
                break;
            case "+5":
                GameScript.score += 5;
                break;
            case "-5":
                GameScript.score -= 5;
                break;
            case "10":
                GameScript.score += 10;
                break;
            // Star bonuses also added 1 to score at collision, so "ss" gives score +1 and star +1
            // in total.
            case "ss":
                GameScript.star++;
                break;
            case "sb":
                GameScript.star += 5;
                break;
            case "ad":
                GameScript.star += 10;
                break;
        }
        // Detached before deactivating so the pooled object leaves the basket hierarchy.
        bonus.transform.parent = null;
        bonus.SetActive(false);

        if (bonusName == "sb" || bonusName == "ss" || bonusName == "ad")
            {
            SoundManagerScript.starAudioSource.Play();
            // The star display pulses for four half-loops, while the score display pulses for two.
            this.starStatusGO.transform.DOBlendableScaleBy(new Vector3(0.21f, 0.21f, 0f), 0.11f).SetLoops(4, LoopType.Yoyo);
        }
        if (isPerfectHit)
        {
            SoundManagerScript.perfectAudioSource.Play();
            // The integer overload excludes the maximum, so the index is 0 to 6.
            selectComment = UnityEngine.Random.Range(0, 7);
            commentsList[selectComment].SetActive(true);
            commentsList[selectComment].transform.parent = currentBasketNet.transform.parent.transform;
            commentsList[selectComment].transform.position = featureAvailable.transform.position + new Vector3(0, 0.1f, 0);
            // The punch lasts 0.75 s here, against 0.5 s on the plain-net path, before
            // ShowPerfectScoreMethod runs.
            commentsList[selectComment].transform.DOPunchScale(new Vector3(0.25f, 0.25f, 0),0.75f,5,0.5f).OnComplete(ShowPerfectScoreMethod);            
        }
        else
        {
            StartCoroutine("LevelCompletedRoutine");
        }

    }
    private void OnCollisionEnter2D(Collision2D col){
        if (col.gameObject.tag == "basketwall")
        {
            SoundManagerScript.ballBounceAudioSource.Play();
            // Only wall contacts before the net spoil a perfect hit. Bounces after scoring still
            // play the sound but do not count.
            if (!this.isCollided)
            {
                this.isPerfectHit = false;
            }
        }
        // The isCollided guard keeps repeated contacts from restarting the chain while the tweens
        // run.
        if(col.gameObject.tag == "basketnet" && !this.isCollided){
            SoundManagerScript.netAudioSource.Play();
            currentBasketNet = col.gameObject;
            this.isCollided = true;
            this.bonusName = currentBasketNet.name;
            // For a name such as "Basket+5" (length 8), Substring(6, 2) gives "+5". A name shorter
            // than two characters makes Substring throw.
            this.bonusName = bonusName.Substring((currentBasketNet.name).Length - 2, 2);
            switch(bonusName)
            {
                // Each bonus case pulses the score, hides the basket's icon and flies a pooled
                // copy from the icon's position. Assigning transform.parent after setting the
                // position keeps the world position.
                case "+2":
                    this.scoreStatusGO.transform.DOBlendableScaleBy(new Vector3(0.21f, 0.21f, 0f), 0.11f).SetLoops(2, LoopType.Yoyo);
                    featureAvailable = currentBasketNet.transform.parent.transform.Find("Plus2").gameObject;
                    featureAvailable.SetActive(false);
                    bonus = NewObjectPoolingScript.current.GetPooledPlus2Object();
                    bonus.transform.position = featureAvailable.transform.position;
                    bonus.SetActive(true);
                    bonus.transform.parent = currentBasketNet.transform.parent.transform;
                    bonus.transform.DOMove(this.scoreStatusGO.transform.position, 1f).SetEase(Ease.InOutCubic).OnComplete(BonusMethod);
                    break;
                case "-2":
                    this.scoreStatusGO.transform.DOBlendableScaleBy(new Vector3(0.21f, 0.21f, 0f), 0.11f).SetLoops(2, LoopType.Yoyo);
                    featureAvailable = currentBasketNet.transform.parent.transform.Find("Minus2").gameObject;
                    featureAvailable.SetActive(false);
                    bonus = NewObjectPoolingScript.current.GetPooledMinus2Object();
                    bonus.transform.position = featureAvailable.transform.position;
                    bonus.SetActive(true);
                    bonus.transform.parent = currentBasketNet.transform.parent.transform;
                    bonus.transform.DOMove(this.scoreStatusGO.transform.position, 1f).SetEase(Ease.InOutCubic).OnComplete(BonusMethod);
                    break;
                case "+5":
                    this.scoreStatusGO.transform.DOBlendableScaleBy(new Vector3(0.21f, 0.21f, 0f), 0.11f).SetLoops(2, LoopType.Yoyo);
                    featureAvailable = currentBasketNet.transform.parent.transform.Find("Plus5").gameObject;
                    featureAvailable.SetActive(false);
                    bonus = NewObjectPoolingScript.current.GetPooledPlus5Object();
                    bonus.transform.position = featureAvailable.transform.position;
                    bonus.SetActive(true);
                    bonus.transform.parent = currentBasketNet.transform.parent.transform;
                    bonus.transform.DOMove(this.scoreStatusGO.transform.position, 1f).SetEase(Ease.InOutCubic).OnComplete(BonusMethod);
                    break;
                case "-5":
                    this.scoreStatusGO.transform.DOBlendableScaleBy(new Vector3(0.21f, 0.21f, 0f), 0.11f).SetLoops(2, LoopType.Yoyo);
                    featureAvailable = currentBasketNet.transform.parent.transform.Find("Minus5").gameObject;
                    featureAvailable.SetActive(false);
                    bonus = NewObjectPoolingScript.current.GetPooledMinus5Object();
                    bonus.transform.position = featureAvailable.transform.position;
                    bonus.SetActive(true);
                    bonus.transform.parent = currentBasketNet.transform.parent.transform;
                    bonus.transform.DOMove(this.scoreStatusGO.transform.position, 1f).SetEase(Ease.InOutCubic).OnComplete(BonusMethod);
                    break;
                case "10":
                    this.scoreStatusGO.transform.DOBlendableScaleBy(new Vector3(0.21f, 0.21f, 0f), 0.11f).SetLoops(2, LoopType.Yoyo);
                    featureAvailable = currentBasketNet.transform.parent.transform.Find("Plus10").gameObject;
                    featureAvailable.SetActive(false);
                    bonus = NewObjectPoolingScript.current.GetPooledPlus10Object();
                    bonus.transform.position = featureAvailable.transform.position;
                    bonus.SetActive(true);
                    bonus.transform.parent = currentBasketNet.transform.parent.transform;
                    bonus.transform.DOMove(this.scoreStatusGO.transform.position, 1f).SetEase(Ease.InOutCubic).OnComplete(BonusMethod);
                    break;
                // Star cases give 1 score at once and fly to the star display instead of the score
                // display.
                case "ss":
                    GameScript.score++;
                    this.scoreStatusGO.transform.DOBlendableScaleBy(new Vector3(0.21f, 0.21f, 0f), 0.11f).SetLoops(2, LoopType.Yoyo);
                    featureAvailable = currentBasketNet.transform.parent.transform.Find("Star").gameObject;
                    featureAvailable.SetActive(false);
                    bonus = NewObjectPoolingScript.current.GetPooledStarObject();
                    bonus.transform.position = featureAvailable.transform.position;
                    bonus.SetActive(true);
                    bonus.transform.parent = currentBasketNet.transform.parent.transform;
                    bonus.transform.DOMove(this.starStatusGO.transform.position, 1f).SetEase(Ease.InOutCubic).OnComplete(BonusMethod);
                    break;
                case "sb":
                    GameScript.score++;
                    this.scoreStatusGO.transform.DOBlendableScaleBy(new Vector3(0.21f, 0.21f, 0f), 0.11f).SetLoops(2, LoopType.Yoyo);
                    featureAvailable = currentBasketNet.transform.parent.transform.Find("StarBundle").gameObject;
                    featureAvailable.SetActive(false);
                    bonus = NewObjectPoolingScript.current.GetPooledStarsBundleObject();
                    bonus.transform.position = featureAvailable.transform.position;
                    bonus.SetActive(true);
                    bonus.transform.parent = currentBasketNet.transform.parent.transform;
                    bonus.transform.DOMove(this.starStatusGO.transform.position, 1f).SetEase(Ease.InOutCubic).OnComplete(BonusMethod);

                    break;
              
                case "ad":
                    // When a video is shown, nothing here starts BonusMethod or
                    // LevelCompletedRoutine. isCollided stays true unless AdReward is later called
                    // and runs the chain.
                    if (Platform.VideoAdIsReady().Contains("true")) {
                        Platform.reward = 10;
                        Platform.ShowVideo();
                    }
                    else
                    {
                        // Setting the name to "+5" makes BonusMethod add 5, while the Video icon
                        // is still the one hidden and later restored.
                        bonusName = "+5";
                        this.scoreStatusGO.transform.DOBlendableScaleBy(new Vector3(0.21f, 0.21f, 0f), 0.11f).SetLoops(2, LoopType.Yoyo);
                        featureAvailable = currentBasketNet.transform.parent.transform.Find("Video").gameObject;
                        featureAvailable.SetActive(false);
                        bonus = NewObjectPoolingScript.current.GetPooledPlus5Object();
                        bonus.transform.position = featureAvailable.transform.position;
                        bonus.SetActive(true);
                        bonus.transform.parent = currentBasketNet.transform.parent.transform;
                        bonus.transform.DOMove(this.scoreStatusGO.transform.position, 1f).SetEase(Ease.InOutCubic).OnComplete(BonusMethod);
                    }
                    break;
                // Any other suffix, including "er", gives 1 point with no bonus object, so
                // featureAvailable keeps its previous value.
                default:
                    GameScript.score++;
                    this.scoreStatusGO.transform.DOBlendableScaleBy(new Vector3(0.21f, 0.21f, 0f), 0.11f).SetLoops(2, LoopType.Yoyo);
                    if (isPerfectHit)
                    {
                        SoundManagerScript.perfectAudioSource.Play();
                        selectComment = UnityEngine.Random.Range(0, 7);
                        commentsList[selectComment].SetActive(true);
                        commentsList[selectComment].transform.parent = currentBasketNet.transform.parent.transform;
                        // The comment sits 0.6 above the net because plain nets have no icon to
                        // anchor to.
                        commentsList[selectComment].transform.position = currentBasketNet.transform.position + new Vector3(0, 0.6f, 0);                                              
                        commentsList[selectComment].transform.DOPunchScale(new Vector3(0.25f, 0.25f, 0f), 0.5f, 5, 0.5f).OnComplete(ShowPerfectScoreMethod);
                    }
                    else
                    {
                        StartCoroutine("LevelCompletedRoutine");
                    }
                    break;
            }
            
        }
        if(col.gameObject.tag == "ground"){
            // The counter can reach -1. Only values 0 or above index ballsList.
            GameScript.totalBalls--;
            this.isPerfectHit = true;
            if ( GameScript.totalBalls >= 0 )
            {
                ballsList[GameScript.totalBalls].SetActive(false);  //Removed a ball
                // isCollided is not reset here, so it keeps whatever value the shot left.
                transform.position = startPoint.transform.position + new Vector3(0f, 0f, -90f);
            }
            
            else{
                // The game ends on the ground hit that pushes the count below zero, which is the
                // fourth one after Start.
                GameScript.isGameOver = true;
            }
        }

       
    }
    /// <summary>
    /// Star route for a rewarded video. bonusName is still "ad", so BonusMethod adds 10 stars and
    /// then continues the normal perfect or reset chain. It also places an m_Reward instance under
    /// m_Canvas.
    /// </summary>
    public void AdReward() {
        this.scoreStatusGO.transform.DOBlendableScaleBy(new Vector3(0.21f, 0.21f, 0f), 0.11f).SetLoops(2, LoopType.Yoyo);
        featureAvailable = currentBasketNet.transform.parent.transform.Find("Video").gameObject;
        featureAvailable.SetActive(false);
        bonus = NewObjectPoolingScript.current.GetVideoStarObject();
        bonus.transform.position = featureAvailable.transform.position;
        bonus.SetActive(true);
        bonus.transform.parent = currentBasketNet.transform.parent.transform;
        bonus.transform.DOMove(this.starStatusGO.transform.position, 1f).SetEase(Ease.InOutCubic).OnComplete(BonusMethod);
        Instantiate(m_Reward, m_Canvas.transform);
    }
}
