/*
 * Shows the bonus-level results with the same Queue-driven chain as the ordinary win panel, only
 * shorter. Coins count up, then saved hearts, then the horseshoe appears lit or dark, and last the
 * bonus coins and score are revealed. Fireworks play only when the horseshoe was won, and the
 * replay and menu buttons always show an ad before loading their scene.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using UnityEngine.SceneManagement;


public class PanelWinBonus : PanelMoveable
{
    public Image imageHorseShoe;
    public Text textMessage;
    public Text textCoinCollect;
    public Text textCoinPlus;
    public Image imageCoinPlus;
    public Text textHeartCount;
    public Text textCollected;
    public Text textHeartSave;
    public Text textScoreTitle;
    public Text textScore;
    public AudioSource audioSource;
    public GameSound gameSound;

    public Ads ads;
    public AdsAdMob adsAdMob;

    public Particle[] salut;

    /// <summary>
    /// Reuses PanelWinState; here star1 stands for the horseshoe step and leads straight to
    /// coinPlus.
    /// </summary>
    private PanelWinState state;
    
    private int coinTotal;
    private int coinCollect;
    private int heartTotal;
    private int heartSave;
    private bool isHorseShoe;
    
    private System.DateTime salutTime;
    private float pause;
    
    public override void Init()
    {
        base.Init();
        imageHorseShoe.gameObject.SetActive(false);
        textCoinPlus.gameObject.SetActive(false);
        imageCoinPlus.gameObject.SetActive(false);
        textScoreTitle.gameObject.SetActive(false);
        textScore.gameObject.SetActive(false);
        textScoreTitle.text = Localisation.GetText("Score2") + ":";
        textCollected.text = Localisation.GetText("Collected") + ": ";
        textHeartSave.text = Localisation.GetText("HeartSave") + ": ";
    }

    /// <summary>
    /// Unlike the ordinary panel, coinPlus only fills its label and is not stored, and no emitters
    /// are pre-marked.
    /// </summary>
    public void Show(bool isHorseShoe, int coinTotal, int coinCollect, int heartTotal,
        int heartSave, int coinPlus, int score)
    {
        this.coinTotal = coinTotal;
        this.coinCollect = coinCollect;
        this.heartTotal = heartTotal;
        this.heartSave = heartSave;
        this.isHorseShoe = isHorseShoe;
        textMessage.text = Localisation.GetText("BonusLevel") + "\n" +
            Localisation.GetText("Completed") + "!";
        textCoinCollect.text = "0/" + coinTotal.ToString();
        textHeartCount.text = "0/" + heartTotal.ToString();
        textCoinPlus.text = "+" + coinPlus.ToString();
        textScore.text = "+" + score.ToString();
        state = PanelWinState.coinCollect;
        gameObject.SetActive(true);
        if (GameData.save.soundOn == true)
        {
            audioSource.Play();
        }
        StopAllCoroutines();
        StartCoroutine(MoveUp());
    }

    /// <summary>
    /// The order is coinCollect, heartSave, star1 (the horseshoe), coinPlus, end. Each step calls
    /// Queue when done, and state end does nothing.
    /// </summary>
    public void Queue()
    {
        switch (state)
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
                state = PanelWinState.coinPlus;
                StartCoroutine(ShowHorseShoe());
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
    /// Waits one frame, then either shrinks a won horseshoe from 2.5 to 1 at 3 per second with the
    /// drop sound, about half a second, or darkens it. Queue follows either way with no extra
    /// pause.
    /// </summary>
    private IEnumerator ShowHorseShoe()
    {
        yield return new WaitForEndOfFrame();
        imageHorseShoe.gameObject.SetActive(true);
        if (isHorseShoe == true)
        {
            float speed = 3.0f;
            imageHorseShoe.color = new Color(1.0f, 1.0f, 1.0f);
            imageHorseShoe.transform.localScale = new Vector3(2.5f, 2.5f, 1.0f);
            while (imageHorseShoe.transform.localScale.y > 1.0f)
            {
                imageHorseShoe.transform.localScale = new Vector3(imageHorseShoe.transform.localScale.x
                    - speed * Time.deltaTime,
                    imageHorseShoe.transform.localScale.y - speed * Time.deltaTime, 1.0f);
                
                yield return new WaitForEndOfFrame();
            }
            // Snaps to exactly 1 because the last frame overshoots.
            imageHorseShoe.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
            gameSound.PlaySound(gameSound.audioStarDrop);
        }
        else
            imageHorseShoe.color = new Color(0.1f, 0.1f, 0.1f);
        Queue();
    }
    

    /// <summary>
    /// Advances one step per frame, so 30 coins take 30 frames, then waits a full second before
    /// calling Queue; count 0 only waits.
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
            yield return new WaitForEndOfFrame();
        }
        yield return new WaitForSeconds(1.0f);
        Queue();
    }

    /// <summary>
    /// Always loads the level menu; no last-level or tutorial check is made here.
    /// </summary>
    public void ButtonMenu_Click()
    {
        gameSound.PlaySound(gameSound.audioClick);
        ShowAds();
        PanelLoading.Instance.gameObject.SetActive(true);
        SceneManager.LoadScene("MenuLevel");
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
    /// Uses the same once-per-pause pacing as the ordinary panel, but is gated by isHorseShoe.
    /// salutTime is only set here, so its default value lets the first burst fire at once.
    /// </summary>
    public void Update()
    {
        if ((((System.DateTime.Now - salutTime).TotalSeconds > pause) && (isHorseShoe)))
        {

            salutTime = System.DateTime.Now;
            pause = 1;

            if (!salut[0].isEmited)
            {
                salut[0].Emit(Random.Range(30, 50));
            }
            else if (!salut[1].isEmited)
            {
                salut[1].Emit(Random.Range(30, 50));
            }
            else if (!salut[2].isEmited)
            {
                salut[2].Emit(Random.Range(30, 50));
            }
        }
    }

    /// <summary>
    /// There is no tutorial check here; otherwise the split is the same: AdMob when music and sound
    /// are both off, else 49 of the 99 draws go to Unity Ads.
    /// </summary>
    public void ShowAds()
    {
        if (GameData.save.musicOn == false && GameData.save.soundOn == false)
        {
            adsAdMob.ShowInterstitialAd();
        }
        else
        {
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
