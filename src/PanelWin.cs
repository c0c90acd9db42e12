/*
 * Shows the level-complete results as a paced sequence. Show stores the numbers, zeroes the labels
 * and slides the panel up. From then on every step ends by calling Queue, which advances state and
 * starts the next step. Coins and saved hearts count up, the three stars light or darken, the coin
 * reward counts up, and the bonus coins and score appear last. Update fires fireworks while at
 * least one star was earned, and the buttons show an ad before loading the menu, a replay, the
 * next level or the final scene, or hand over to the rewarded-ad panel.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using UnityEngine.SceneManagement;

public class PanelWin : PanelMoveable
{
    public Image star1;
    public Image star2;
    public Image star3;
    
    public Text textMessage;
    public Text textCoinCollect;
    public Text textCoinReward;
    public Text textCoinPlus;
    public Text textHeartCount;
    public Image imageCoinPlus;
    public Text textCollected;
    public Text textReward;
    public Text textHeartSave;
    public Text textScoreTitle;
    public Text textScore;
    public Button buttonNext;

    public AudioSource audioSource;
    public GameSound gameSound;
    public AdsAdMob adsAdMob;
    public Ads ads;

    public Particle[] salut;

    /// <summary>
    /// Holds the step Queue will run next, not the one under way; Show resets it to coinCollect.
    /// </summary>
    private PanelWinState state;

    private int starCount;

    private int coinTotal;
    private int coinCollect;
    private int heartTotal;
    private int heartSave;
    private int coinReward;
    private int coinPlus;

    public PanelAdsReward panelAdsReward;

    /// <summary>
    /// salutTime and pause pace the fireworks by wall-clock time: pause 0 lets the first burst fire
    /// at once, after which it stays at 1 second.
    /// </summary>
    private System.DateTime salutTime;
    private float pause;

    public override void Init()
    {
        base.Init();
        star1.gameObject.SetActive(false);
        star2.gameObject.SetActive(false);
        star3.gameObject.SetActive(false);
        textCoinPlus.gameObject.SetActive(false);
        imageCoinPlus.gameObject.SetActive(false);
        textScoreTitle.gameObject.SetActive(false);
        textScore.gameObject.SetActive(false);
        textScoreTitle.text = Localisation.GetText("Score2") + ":";
        textCollected.text = Localisation.GetText("Collected") + ": ";
        textReward.text = Localisation.GetText("Reward") + ": ";
        textHeartSave.text = Localisation.GetText("HeartSave") + ": ";
    }

    /// <summary>
    /// Resets every counter label to zero before MoveUp, e.g. coinTotal 25 shows "0/25". The level
    /// number is shown one-based, so levelSelected 4 reads as Level 5.
    /// </summary>
    public void Show(int starCount, int coinTotal, int coinCollect, int heartTotal,
        int heartSave, int coinReward, int coinPlus, int score)
    {
        this.starCount = starCount;
        this.coinTotal = coinTotal;
        this.coinCollect = coinCollect;
        this.heartTotal = heartTotal;
        this.heartSave = heartSave;
        this.coinReward = coinReward;
        this.coinPlus = coinPlus;
        textMessage.text = Localisation.GetText("Level") + " " + (GameData.levelSelected + 1).ToString() + " " + Localisation.GetText("Completed") +"!";
        state = PanelWinState.coinCollect;
        textCoinCollect.text = "0/" + coinTotal.ToString();
        textHeartCount.text = "0/" + heartTotal.ToString();
        textCoinReward.text = "0";
        textCoinPlus.text = "+" + coinPlus.ToString();
        textScore.text = "+" + score.ToString();
        
        salutTime = System.DateTime.Now;
        pause = 0;

        // Update skips emitters already marked as emitted: 2 stars leaves salut[0] and salut[1]
        // usable, 1 star only salut[0].
        if (starCount < 3)
        {
            salut[2].isEmited = true;
            if (starCount < 2)
                salut[1].isEmited = true;
        }

        // Next is disabled when the following level has a star limit above the slot's stars, e.g.
        // 12 against 10; levels with no entry stay open.
        if (GameData.levelLimit.ContainsKey((GameData.levelSelected + 1)) &&
            (GameData.levelLimit[GameData.levelSelected + 1] > GameData.Slot.StarsCount))
        {
            buttonNext.interactable = false;
        }
        gameObject.SetActive(true);

        if (GameData.save.soundOn == true)
        {
            audioSource.Play();
        }
        // Stops coroutines left from an earlier showing, so an old counter cannot call Queue into
        // this sequence.
        StopAllCoroutines();
        StartCoroutine(MoveUp());
        
    }
    
    /// <summary>
    /// Each case sets the following state before starting its step, because that step finishes by
    /// calling Queue again. The order is coinCollect, heartSave, star1, star2, star3, coinReward,
    /// coinPlus, end; in state end nothing happens.
    /// </summary>
    public void Queue()
    {
        switch(state)
        {
            case PanelWinState.coinCollect:
                state = PanelWinState.heartSave;
                StartCoroutine(Counter(textCoinCollect, coinCollect, "/" + coinTotal.ToString()));
                break;
            case PanelWinState.heartSave:
                state = PanelWinState.star1;
                StartCoroutine(Counter(textHeartCount, heartSave, "/" + heartTotal.ToString()));
                break;
            case PanelWinState.star1:
                state = PanelWinState.star2;
                ShowStar1();
                break;
            case PanelWinState.star2:
                state = PanelWinState.star3;
                ShowStar2();
                break;
            case PanelWinState.star3:
                state = PanelWinState.coinReward;
                ShowStar3();
                break;
            case PanelWinState.coinReward:
                state = PanelWinState.coinPlus;
                StartCoroutine(Counter(textCoinReward, coinReward, string.Empty));
                break;
            case PanelWinState.coinPlus:
                state = PanelWinState.end;
                textCoinPlus.gameObject.SetActive(true);
                imageCoinPlus.gameObject.SetActive(true);
                textScoreTitle.gameObject.SetActive(true);
                textScore.gameObject.SetActive(true);
                gameSound.PlaySound(gameSound.audioStarDrop);
                break;
        }
    }
    

    public override void EndMoveUp()
    {
        Queue();
    }

    /// <summary>
    /// A missing star is darkened and Queue runs at once. With starCount 1, stars two and three
    /// darken back to back and the reward counter starts immediately.
    /// </summary>
    public void ShowStar1()
    {
        star1.gameObject.SetActive(true);
        if (starCount > 0)
            StartCoroutine(ShowStar(star1, 2f, 0.75f, 1));
        else
        {
            star1.color = new Color(0.1f, 0.1f, 0.1f);
            Queue();
        }
    }

    public void ShowStar2()
    {
        star2.gameObject.SetActive(true);
        if (starCount > 1)
            StartCoroutine(ShowStar(star2, 2.5f, 1.2f, 2));
        else
        {
            star2.color = new Color(0.1f, 0.1f, 0.1f);
            Queue();
        }
    }

    public void ShowStar3()
    {
        star3.gameObject.SetActive(true);
        if (starCount > 2)
            StartCoroutine(ShowStar(star3, 2f, 0.75f, 3));
        else
        {
            star3.color = new Color(0.1f, 0.1f, 0.1f);
            Queue();
        }
    }

    /// <summary>
    /// Shrinks both axes at 3.5 per second, e.g. from 2 to 0.75 in about 0.36 s. It then snaps to
    /// the exact target because the last frame overshoots, plays the drop sound and waits 0.5 s
    /// before calling Queue.
    /// </summary>
    private IEnumerator ShowStar(Image star, float startScale, float scale, int starNum)
    {
        float speed = 3.5f;
        star.color = new Color(1.0f, 1.0f, 1.0f);
        star.transform.localScale = new Vector3(startScale, startScale, 1.0f);
        while (star.transform.localScale.y > scale)
        {
            star.transform.localScale = new Vector3(star.transform.localScale.x - speed * Time.deltaTime,
                star.transform.localScale.y - speed * Time.deltaTime, 1.0f);
            yield return new WaitForEndOfFrame();
        }
        star.transform.localScale = new Vector3(scale, scale, 1.0f);
        gameSound.PlaySound(gameSound.audioStarDrop);

        yield return new WaitForSeconds(0.5f);

        Queue();
    }

    

    /// <summary>
    /// Shows 1 up to count at 0.02 s intervals, clicking on even numbers, then waits 0.5 s and
    /// calls Queue. Count 10 gives ten updates and five clicks; count 0 leaves the zero text and
    /// only waits.
    /// </summary>
    private IEnumerator Counter(Text text, int count, string addString)
    {
        int i = 0;
        while (i != count)
        {
            i++;
            text.text = i.ToString() + addString;
            if (i % 2 == 0)
            {
                gameSound.PlaySound(gameSound.audioClick);
            }
            yield return new WaitForSeconds(0.02f);
        }
        yield return new WaitForSeconds(0.5f);
        Queue();
    }
    #region
    /// <summary>
    /// On the last level, where levelSelected + 1 equals the level count, the final scene loads
    /// instead and no ad is shown.
    /// </summary>
    public void ButtonMenu_Click()
    {
        gameSound.PlaySound(gameSound.audioClick);

        
        if (GameData.levelSelected + 1 < GameData.levels.Length)
        {
            ShowAds();
            PanelLoading.Instance.gameObject.SetActive(true);
            SceneManager.LoadScene("MenuLevel");
        }
        else
        {
            Final();
        }
    }

    public void ButtonReply_Click()
    {
        gameSound.PlaySound(gameSound.audioClick);

        ShowAds();

        GameData.Slot.EventOccur(GameEventType.replay, 1);
        
        GameData.SaveGame();

        PanelLoading.Instance.gameObject.SetActive(true);
        SceneManager.LoadScene("Game");
    }

    /// <summary>
    /// If a rewarded ad is ready, bonus coins exist and the level is no tutorial, the panel slides
    /// down and EndMoveDown opens the reward offer; levelSelected is not advanced in that branch.
    /// Otherwise an ad shows, levelSelected advances and the game scene reloads.
    /// </summary>
    public void ButtonNext_Click()
    {
        gameSound.PlaySound(gameSound.audioClick);
        
        if (GameData.levelSelected + 1 < GameData.levels.Length)
        {
            if (ads.IsReadyRewarded() && coinPlus > 0 &&
                IsNotTutorial())
            {
                speed = 2000;
                StopAllCoroutines();
                StartCoroutine(MoveDown());
            }
            else
            {
                ShowAds();
                GameData.levelSelected++;
                PanelLoading.Instance.gameObject.SetActive(true);
                SceneManager.LoadScene("Game");
            }
        }
        else
        {
            Final();
        }
    }

    public void Final()
    {
        PanelLoading.Instance.gameObject.SetActive(true);
        SceneManager.LoadScene("Final");
    }
    
    /// <summary>
    /// Fires at most once per pause and only when a star was earned. It emits 30 to 49 particles
    /// from the first emitter not marked as emitted; the integer Random.Range excludes its maximum.
    /// </summary>
    public void Update()
    {
        if ((((System.DateTime.Now - salutTime).TotalSeconds > pause) && (starCount > 0)))
        {

            salutTime = System.DateTime.Now;
            pause = 1;

            if (!salut[0].isEmited)
            {
                salut[0].Emit(UnityEngine.Random.Range(30, 50));
            }
            else if (!salut[1].isEmited)
            {
                salut[1].Emit(UnityEngine.Random.Range(30, 50));
            }
            else if (!salut[2].isEmited)
            {
                salut[2].Emit(UnityEngine.Random.Range(30, 50));
            }
        }
    }
    #endregion

    #region
    /// <summary>
    /// Follows the MoveDown started by ButtonNext_Click and opens the rewarded-ad panel.
    /// </summary>
    public override void EndMoveDown()
    {
        base.EndMoveDown();

        panelAdsReward.Show();

    }
    /// <summary>
    /// Compares the level name with eleven fixed tutorial names; ads and the reward offer are
    /// skipped for these levels.
    /// </summary>
    private bool IsNotTutorial()
    {
        return 	GameData.Level.name != "nTutorial0" &&
            GameData.Level.name != "nTutorial1" &&
            GameData.Level.name != "nTutorialLittleSpike" &&
            GameData.Level.name != "nTutorialSpike" &&
            GameData.Level.name != "nTutorialBonus" &&
            GameData.Level.name != "nTutorialKing" &&
            GameData.Level.name != "nTutorialBishop" &&
            GameData.Level.name != "nTutorialRook" &&
            GameData.Level.name != "nTutorial5Q" &&
            GameData.Level.name != "nTutorial5W" &&
            GameData.Level.name != "nTutorial5B";
    }

    private void ShowAds()
    {
        if(IsNotTutorial())
        {
            // With music and sound both off, the AdMob interstitial is always used.
            if (GameData.save.musicOn == false && GameData.save.soundOn == false)
            {
                adsAdMob.ShowInterstitialAd();
            }
            else
            {
                // Range(1, 100) yields 1 to 99, so 51 to 99 (49 values) go to Unity Ads and 1 to
                // 50 (50 values) go to AdMob.
                int rand = UnityEngine.Random.Range(1, 100);

                if (rand > 50)
                {
                    ads.ShowAd();
                }
                else
                {
                    adsAdMob.ShowInterstitialAd();
                }
            }
        }
    }
    #endregion
}
