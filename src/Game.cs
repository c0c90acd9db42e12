/*
 * Runs one level of a knight-on-a-grid puzzle. Start generates the level, sizes the camera and
 * builds the win, tutorial and loading panels, and Update turns taps, mouse releases, drags and
 * pinches into board clicks, camera pans and zoom. A board click either moves the knight through
 * level.knight.Action or highlights possible moves, and EndKnightTurn then picks death, an enemy
 * attack, a win, a no-moves loss or handing input back. Win and Lose settle rewards and
 * achievements into GameData.Slot and save, while isClickAllowed gates all board input.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Game : MonoBehaviour
{
    public GameLevel level;
    public PanelGameCoin panelCoin;
    public PanelGameHeart panelHeart;
    public GameObject panelShield;
    public Image[] shields;
    public PanelLose panelLose;
    public PanelGameSettings panelSettings;
    public PanelMessage panelMessage;
    public PanelWin panelWinPrefab = null;
    public PanelWinBonus panelWinBonusPrefab = null;
    public PanelTutorial panelTutorialPrefab = null;
    public PanelLoading panelLoadingPrefab = null;
    private PanelWin panelWin = null;
    private PanelWinBonus panelWinBonus = null;
    private PanelTutorial panelTutorial = null;

    public ButtonBonus buttonQueen;
    public ButtonBonus buttonWizard;
    public ButtonBonus buttonBottle;
    public ButtonTransparent buttonTransparent;
    public ButtonGlasses buttonGlasses;
    public ButtonFireEyes buttonFireEyes;

    public Cloud[] clouds;
    public GameSound gameSound;
    public Ads ads;
    public AdsAdMob adsAdMob;
    public AudioClip audioLevelMusic, audioLevelBonusMusic;
    
    /// <summary>
    /// Particle effects handed to whichever win panel is created.
    /// </summary>
    public Particle[] salut;
    public PanelAdsReward panelAdsReward;
    /// <summary>
    /// While true, Update ignores the current input frame and clears the flag, so one press is
    /// swallowed instead of reaching the board.
    /// </summary>
    public bool isButtonPressed = false;
    /// <summary>
    /// Both are raised in BonusUse: bonusUseCount lowers Win's points, and isBonusUse blocks the
    /// level achievements.
    /// </summary>
    public bool isBonusUse = false;
    public int bonusUseCount = 0;
    
    /// <summary>
    /// Cleared while the knight acts, a tutorial is open or settings are shown; board taps, drags
    /// and pinches are all ignored while it is false.
    /// </summary>
    public bool isClickAllowed = true;
    /// <summary>
    /// Scale pixel deltas: orthoZoomSpeed converts them into orthographic size, and cameraSpeed
    /// into world-unit camera movement.
    /// </summary>
    private float orthoZoomSpeed = 0.02f;
    private float cameraSpeed = 0.02f;
    private bool isTouchMoving = false;
    /// <summary>
    /// Camera x and y are each clamped to ±maxOffset, and SetMaxOffset derives this value from the
    /// orthographic size.
    /// </summary>
    private float maxOffset;
    /// <summary>
    /// Time of the previous knight move, or of Start, used for the NoMove achievement.
    /// </summary>
    private DateTime timeDontMove;
    /// <summary>
    /// Time of the last knight tap and the count of taps made less than two seconds apart, used for
    /// the Clicker achievement.
    /// </summary>
    private DateTime timeHorseClick;
    private int horseClick = 0;

    /// <summary>
    /// GenerateLevel must run first, because CameraResize reads level.field and the heart and coin
    /// panels read level.knight. The result of IsMoveLeft is discarded here; the call is made for
    /// its side effects, which log a deadEnd event or show the message panel when the knight starts
    /// without moves.
    /// </summary>
    void Start()
    {        
        // Keeps the screen awake while the level is open.
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        level.GenerateLevel();
        CameraResize();
        panelLose.Init();
        panelSettings.Init();
        panelMessage.Init();
        panelAdsReward.Init();
        panelHeart.UpdateHearts(level.knight.health);
        panelCoin.UpdateCoin(level.knight.coins);
        buttonQueen.UpdateValue();
        buttonWizard.UpdateValue();
        buttonBottle.UpdateValue();
        WinPanelsCreate();
        TutorialCreate();
        PanelLoadingCreate();
        IsMoveLeft();
        timeDontMove = System.DateTime.Now;
        if (GameData.IsBonusLevel)
        {
            Music.Instance.audioSource.clip = audioLevelBonusMusic;
        }
        else
        {
            Music.Instance.audioSource.clip = audioLevelMusic;
        }

        Dictionary<string, object> eventParam = new Dictionary<string, object>();
        eventParam.Add("name", GameData.Level.name);
        UnityEngine.Analytics.Analytics.CustomEvent("LevelStart", eventParam);
    }

    /// <summary>
    /// Exactly one win panel is instantiated, matching the level kind, so the other field stays
    /// null and SettingsButtonClick must null-check both. Each panel is parented under panelLose's
    /// parent at its position, and the scale is reset because SetParent keeps the world transform.
    /// </summary>
    private void WinPanelsCreate()
    {
        if (GameData.IsBonusLevel)
        {
            panelWinBonus = Instantiate(panelWinBonusPrefab);
            panelWinBonus.gameSound = gameSound;
            panelWinBonus.ads = ads;
            panelWinBonus.adsAdMob = adsAdMob;
            panelWinBonus.transform.SetParent(panelLose.transform.parent);
            panelWinBonus.transform.position = panelLose.transform.position;
            panelWinBonus.transform.localScale = new Vector3(1, 1, 1);
            panelWinBonus.salut = salut;
            panelWinBonus.Init();
        }
        else
        {
            panelWin = Instantiate(panelWinPrefab);
            panelWin.panelAdsReward = panelAdsReward;
            panelWin.gameSound = gameSound;
            panelWin.ads = ads;
            panelWin.adsAdMob = adsAdMob;
            panelWin.transform.SetParent(panelLose.transform.parent);
            panelWin.transform.position = panelLose.transform.position;
            panelWin.transform.localScale = new Vector3(1, 1, 1);
            panelWin.salut = salut;
            panelWin.Init();
        }        
    }

    /// <summary>
    /// Instantiates the tutorial panel only for the listed tutorial level names, hands it this
    /// Game, and locks board clicks before showing it.
    /// </summary>
    private void TutorialCreate()
    {
        if (GameData.Level.name == "nTutorial0" ||
            GameData.Level.name == "nTutorial1" ||
            GameData.Level.name == "nTutorialLittleSpike" ||
            GameData.Level.name == "nTutorialSpike" ||
            GameData.Level.name == "nTutorialBonus" ||
            GameData.Level.name == "nTutorialKing" ||
            GameData.Level.name == "nTutorialBishop" ||
            GameData.Level.name == "nTutorialRook" ||
            GameData.Level.name == "nTutorial5Q" ||
            GameData.Level.name == "nTutorial5W" ||
            GameData.Level.name == "nTutorial5B" ||
            GameData.Level.name == "nTutorial4")
        {
            panelTutorial = Instantiate(panelTutorialPrefab);
            panelTutorial.gameSound = gameSound;
            panelTutorial.transform.SetParent(panelLose.transform.parent);
            panelTutorial.transform.position = panelLose.transform.position;
            panelTutorial.transform.localScale = new Vector3(1, 1, 1);
            panelTutorial.speed = 1000;
            panelTutorial.game = this;
            panelTutorial.Init();
            isClickAllowed = false;
            panelTutorial.Show(GameData.Level.name);
        }
    }

    /// <summary>
    /// Creates and initialises the loading panel without keeping a reference to it.
    /// </summary>
    void PanelLoadingCreate()
    {
        PanelLoading panelLoading = Instantiate(panelLoadingPrefab);
        panelLoading.transform.SetParent(panelLose.transform.parent);
        panelLoading.transform.position = panelLose.transform.position;
        panelLoading.transform.localScale = new Vector3(1, 1, 1);
        panelLoading.Init();
    }

    /// <summary>
    /// Runs once per frame. Board clicks, drags and pinches are handled only when clicks are
    /// allowed and no button press is pending; otherwise the pending press flag is cleared. Escape
    /// opens settings regardless.
    /// </summary>
    void Update()
    {                
        Touch[] touches = Input.touches;   
        // A mouse release counts only when no touch is present, so a touch that Unity also reports
        // as mouse input is not handled twice.
        if (touches.Length > 0 || (Input.GetMouseButtonUp(0) && touches.Length == 0))
        {
            if (isClickAllowed && !isButtonPressed)
            {                
                if (Input.GetMouseButtonUp(0) && touches.Length == 0)
                {
                    Click(Camera.main.ScreenToWorldPoint(Input.mousePosition));
                }

                if (touches.Length == 1)
                {
                    if (touches[0].phase == TouchPhase.Ended)
                    {
                        // A lifted finger clicks only if no drag happened; lifting after a drag
                        // just ends the drag, so panning never moves the knight.
                        if (!isTouchMoving)
                        {
                            Click(Camera.main.ScreenToWorldPoint(new Vector3(touches[0].position.x, touches[0].position.y, 0)));
                        }
                        else
                        {
                            isTouchMoving = false;
                        }
                    }

                    if (touches[0].phase == TouchPhase.Moved)
                    {
                        // A move counts as a drag only if it shifts the camera by more than 0.03
                        // units, that is more than 1.5 pixels at cameraSpeed 0.02. A 10-pixel
                        // swipe moves the camera 0.2 units the opposite way, so the board follows
                        // the finger.
                        if (Mathf.Abs(touches[0].deltaPosition.x * cameraSpeed) > 0.03f || Mathf.Abs(touches[0].deltaPosition.y * cameraSpeed) > 0.03f)
                        {
                            isTouchMoving = true;
                            Camera.main.transform.Translate(new Vector3(-touches[0].deltaPosition.x * cameraSpeed, -touches[0].deltaPosition.y * cameraSpeed));

                            // Clamps each axis independently to the range -maxOffset..maxOffset.
                            if (Camera.main.transform.position.x > maxOffset)
                            {
                                Camera.main.transform.position = new Vector3(maxOffset, Camera.main.transform.position.y, Camera.main.transform.position.z);
                            }

                            if (Camera.main.transform.position.x < -maxOffset)
                            {
                                Camera.main.transform.position = new Vector3(-maxOffset, Camera.main.transform.position.y, Camera.main.transform.position.z);
                            }

                            if (Camera.main.transform.position.y > maxOffset)
                            {
                                Camera.main.transform.position = new Vector3(Camera.main.transform.position.x, maxOffset, Camera.main.transform.position.z);
                            }

                            if (Camera.main.transform.position.y < -maxOffset)
                            {
                                Camera.main.transform.position = new Vector3(Camera.main.transform.position.x, -maxOffset, Camera.main.transform.position.z);
                            }
                        }
                    }
                }

                if (touches.Length == 2)
                {
                    Touch touchZero = Input.GetTouch(0);
                    Touch touchOne = Input.GetTouch(1);

                    // Rebuilds the previous finger positions from this frame's deltas so the old
                    // and new pinch distances can be compared.
                    Vector2 touchZeroPrevPos = touchZero.position - touchZero.deltaPosition;
                    Vector2 touchOnePrevPos = touchOne.position - touchOne.deltaPosition;

                    float prevMagnitude = (touchZeroPrevPos - touchOnePrevPos).magnitude;
                    float currentMagnitude = (touchZero.position - touchOne.position).magnitude;

                    // Spreading the fingers gives a negative difference and a smaller orthographic
                    // size, which zooms in: going from 300 to 350 pixels apart lowers the size by
                    // 50 × 0.02 = 1.
                    float difference = prevMagnitude - currentMagnitude;
                    
                    Camera.main.orthographicSize += difference * orthoZoomSpeed;

                    // Zoom is clamped to 4..7.5, and maxOffset is recomputed so the panning limits
                    // follow the zoom.
                    if (Camera.main.orthographicSize > 7.5f)
                    {
                        Camera.main.orthographicSize = 7.5f;
                    }

                    if (Camera.main.orthographicSize < 4)
                    {
                        Camera.main.orthographicSize = 4;
                    }

                    SetMaxOffset();
                }
            }
            else
            {
                isButtonPressed = false;
            }
        }
        else
        {
            isButtonPressed = false;
        }

        // Escape, which is also the Android back button, goes through the same panel checks in
        // SettingsButtonClick.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            SettingsButtonClick();
        }
    }

    /// <summary>
    /// Routes a world-space click. Off the board it goes to the cloud check. On a square in the
    /// knight's move list it locks input and starts the knight's action. On an enemy figure it
    /// highlights that figure's moves. On the knight or any other square it highlights the knight's
    /// moves, and a knight tap also counts toward Clicker. Old highlights are hidden first in every
    /// case.
    /// </summary>
    private void Click(Vector3 clickPosition )
    {
        level.HidePosibleMove();
        Ground clickGround = level.GetGround(clickPosition);

        if ((clickGround != null))
        {
            List<MyPoint> posibleKnightMove = level.knight.GetPosibleMove();
            if (level.IsRightStep(clickGround, posibleKnightMove))
            {
                panelMessage.Show(false);
                isClickAllowed = false;
                level.knight.Action(clickGround);
                CheckForNoMove();                           
            }
            else if (clickGround.figure != null && !(clickGround.figure is Knight))
            {
                level.ShowPosibleMove(clickGround.figure.GetPosibleMove(), true);
            }
            else
            {
                if(clickGround.figure != null && clickGround.figure is Knight)
                {
                    KnightClick();
                }
                level.ShowPosibleMove(posibleKnightMove, false);
            }

        }
        else
        {
            CheckForClouds(clickPosition);
        }
    }
    
    /// <summary>
    /// Unlocks NoMove when more than unlockValue seconds have passed since the previous move (or
    /// since Start). The timestamp resets on every move, so only a single long pause counts, not
    /// total idle time.
    /// </summary>
    public void CheckForNoMove()
    {
        if (!GameData.Slot.unlockedAchivments.ContainsKey("NoMove"))
        {
            TimeSpan span = System.DateTime.Now - timeDontMove;
            timeDontMove = System.DateTime.Now;
            if (span.TotalSeconds > GameData.GetAchivment("NoMove").unlockValue)
            {
                GameData.Slot.unlockedAchivments.Add("NoMove", 0);
            }
        }
    }

    /// <summary>
    /// Each cloud has a 1×1 hit box centred on its position, and only the first cloud hit is
    /// clicked. Clouds unlocks when the clicked cloud has at least three clicks and every other
    /// cloud is inactive: with three clouds and two already fallen, the third cloud's third click
    /// unlocks it.
    /// </summary>
    public void CheckForClouds(Vector3 clickPosition)
    {
        if (!GameData.Slot.unlockedAchivments.ContainsKey("Clouds"))
        {
            for (int i = 0; i < clouds.Length; i++)
            {
                if (clickPosition.x > clouds[i].transform.position.x - 0.5f)
                {
                    if (clickPosition.x < clouds[i].transform.position.x + 0.5f)
                    {
                        if (clickPosition.y > clouds[i].transform.position.y - 0.5f)
                        {
                            if (clickPosition.y < clouds[i].transform.position.y + 0.5f)
                            {
                                clouds[i].Click();

                                bool isClouds = (clouds[i].clicks >= 3);
                                if (isClouds)
                                {
                                    for (int j = 0; j < clouds.Length; j++)
                                    {
                                        if (j != i)
                                        {
                                            if (clouds[j].gameObject.activeSelf)
                                            {
                                                isClouds = false;
                                                break;
                                            }
                                        }
                                    }
                                }
                                
                                if (isClouds)
                                {
                                    gameSound.PlaySound(gameSound.audioStarDrop);
                                    GameData.Slot.unlockedAchivments.Add("Clouds", 0);
                                }
                                break;
                            }
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Taps less than two seconds apart raise horseClick, and a slower tap resets it to 0, so the
    /// first tap of a burst starts the count at 0. If unlockValue were 10, the eleventh rapid tap
    /// would unlock Clicker; the other rapid taps play the horse sound.
    /// </summary>
    public void KnightClick()
    {
        if(!GameData.Slot.unlockedAchivments.ContainsKey("Clicker"))
        {
            if((System.DateTime.Now - timeHorseClick).TotalSeconds < 2)
            {
                horseClick++;
                if (horseClick == GameData.GetAchivment("Clicker").unlockValue)
                {
                    gameSound.PlaySound(gameSound.audioStarDrop);
                    GameData.Slot.unlockedAchivments.Add("Clicker", 0);
                }
                else
                {
                    gameSound.PlaySound(gameSound.audioHorse);
                }
            }
            else
            {
                horseClick = 0;
            }
            timeHorseClick = System.DateTime.Now;
        }
    }
    
    /// <summary>
    /// Resolves the end of the knight's turn in priority order: zero health loses, an enemy that
    /// can reach the knight's square moves there, a board with no coins left wins, no remaining
    /// options loses, and otherwise input is handed back. The attack check comes before the win
    /// check, so a knight on an attacked square is attacked even after taking the last coin.
    /// </summary>
    public void EndKnightTurn()
    {
        if (buttonQueen.isBlinking)
        {
            buttonQueen.StopBlinking();
        }

        if (buttonWizard.isBlinking)
        {
            buttonWizard.StopBlinking();
        }

        if (level.knight.health == 0)
        {
            Lose("Died");            
        }        
        else if (EnemyAttack() != null)
        {
            // EnemyAttack is evaluated again here; with unchanged state it returns the same first
            // attacker.
            EnemyAttack().Motion(level.knight.ground, true);
        }
        else if (IsLevelPassed())
        {
            Win();
        }
        else if(!IsMoveLeft())
        {
            Lose("NoMoves");
        }
        else
        {
            isClickAllowed = true;
        }
    }

    /// <summary>
    /// Returns false only when the knight has no ordinary move and no rescue is possible. Outside
    /// the three listed tutorials, that means no queen or wizard items and no active fire eyes, or
    /// a queen option (from an item or nTutorial5Q) whose moves are also empty. When a wizard, fire
    /// eyes, the tutorial exception or a usable queen move exists, the message panel is shown and
    /// true is returned. A knight that has moves returns true with no message.
    /// </summary>
    public bool IsMoveLeft()
    {
        bool isMovesLeft = true;
        List<MyPoint> posibleKnightMove = level.knight.GetPosibleMove();

        // Every dead end outside those tutorials is logged, even when a bonus will rescue the
        // knight.
        if(posibleKnightMove.Count == 0 && GameData.Level.name != "nTutorialBonus" && GameData.Level.name != "nTutorial5Q" && GameData.Level.name != "nTutorial5W")
        {
            GameData.Slot.EventOccur(GameEventType.deadEnd, 1);
        }

        if (posibleKnightMove.Count == 0 && GameData.Slot.items[ItemType.queen] == 0 && GameData.Slot.items[ItemType.wizard] == 0 && !buttonFireEyes.IsActive && GameData.Level.name != "nTutorialBonus" && GameData.Level.name != "nTutorial5Q" && GameData.Level.name != "nTutorial5W")
        {
            isMovesLeft = false;
        }
        else if( posibleKnightMove.Count == 0 &&
            (GameData.Slot.items[ItemType.wizard] > 0 || GameData.Level.name == "nTutorialBonus" || GameData.Level.name == "nTutorial5W" || buttonFireEyes.IsActive))
        {
            panelMessage.Show(true);
        }
        else if (posibleKnightMove.Count == 0 && (GameData.Slot.items[ItemType.queen] > 0 || GameData.Level.name == "nTutorial5Q"))
        {
            // A throwaway QueenKnight behaviour tests whether a queen bonus would find any move
            // from the knight's square.
            KnightBehaviour newBehavior = new QueenKnight();
            if (newBehavior.GetPosibleMove(level.knight.ground, level).Count > 0)
            {
                panelMessage.Show(true);
            }
            else
            {
                isMovesLeft = false;
            }
        }
        return isMovesLeft;
    }

    /// <summary>
    /// Returns the first enemy figure whose move list contains the knight's square, or null when
    /// none can attack.
    /// </summary>
    private Figure EnemyAttack()
    {
        Figure figure = null;

        List<Figure> figures = level.GetEnemyFigures();                
        for (int i = 0; i < figures.Count; i++)
        {
            List<MyPoint> posibleFigureMove = figures[i].GetPosibleMove();
            if (level.IsRightStep(level.knight.ground, posibleFigureMove))
            {
                figure = figures[i];
                break;
            }
        }        
        return figure;
    }

    /// <summary>
    /// Counts a deadByFigure event before Lose saves, so the event is included in the save.
    /// </summary>
    public void EndEnemyAttack()
    {
        level.knight.gameObject.SetActive(false);
        GameData.Slot.EventOccur(GameEventType.deadByFigure, 1);
        Lose("Died");
    }

    /// <summary>
    /// Opens settings only when no loss, settings, win or tutorial panel is active, so Escape
    /// cannot stack panels. The win and tutorial panels are null-checked because only some of them
    /// are created.
    /// </summary>
    public void SettingsButtonClick()
    {
        bool yesClick = true;

        if (panelLose.gameObject.activeInHierarchy ||
            panelSettings.gameObject.activeInHierarchy ||
            (panelWin != null && panelWin.gameObject.activeInHierarchy) ||
            (panelWinBonus != null && panelWinBonus.gameObject.activeInHierarchy) ||
            (panelTutorial != null && panelTutorial.gameObject.activeInHierarchy))
        {
            yesClick = false;
        }

        if (yesClick)
        {
            gameSound.PlaySound(gameSound.audioClick);
            isClickAllowed = false;
            panelSettings.Show();
        }
    }

    /// <summary>
    /// The level is passed once no non-null square of level.field still holds a coin, and the
    /// double break stops at the first coin found. A field with no coins at all counts as passed.
    /// </summary>
    public bool IsLevelPassed()
    {
        bool isPassed = true;
        for (int i = 0; i < level.field.GetLength(0); i++)
        {
            for (int j = 0; j < level.field.GetLength(1); j++)
            {
                if ((level.field[i,j] != null) && (level.field[i, j].coin != null))
                {
                    isPassed = false;
                    break;
                }
            }
            if(!isPassed)
            {
                break;
            }
        }

        return isPassed;
    }

    /// <summary>
    /// Settles a win. It computes points, pays newly earned coins and stars into GameData.Slot,
    /// unlocks the next level or the horseshoe, grants achievements, shows the matching win panel
    /// and saves. Only improvements over the stored LevelState pay out, and the stored coins and
    /// stars are never lowered.
    /// </summary>
    public void Win()
    {
        Music.Instance.gameObject.SetActive(false);
        int totalReward = 0;
        // Base points are the square count divided by 5 in integer arithmetic before FloorToInt: a
        // 7×7 field gives 49 / 5 = 9.
        int points = Mathf.FloorToInt(level.field.GetLength(0) * level.field.GetLength(1) / 5);
        if(bonusUseCount > 0)
        {
            // Each bonus costs 1.5 points, floored over the total, so two bonuses cost 3 and three
            // cost 4; a run with no bonus earns 5 instead.
            points -= Mathf.FloorToInt(1.5f * bonusUseCount);
        }
        else
        {
            points += 5;
        }

        // The first clear of the level adds 100 points and marks the level passed.
        if(!GameData.Slot.openLevelState[GameData.Level.name].isPassed)
        {
            points += 100;
            GameData.Slot.openLevelState[GameData.Level.name].isPassed = true;
        }

        // Only coins above the level's stored best are paid: holding 8 against a stored 5 adds 3
        // coins to the wallet and 3 points.
        int coins = level.knight.coins - GameData.Slot.openLevelState[GameData.Level.name].coins;
        if (coins > 0)
        {
            GameData.Slot.openLevelState[GameData.Level.name].coins = level.knight.coins;
            GameData.Slot.items[ItemType.coin] += coins;
            totalReward += coins;
        }
        points += totalReward;

        // The two listed tutorials judge health against 3; other levels use the selected knight
        // type's full health.
        int healtGoal = (GameData.Level.name == "nTutorialBonus" || GameData.Level.name == "nTutorial5B") ? 3 : GameData.Slot.knightData[GameData.Slot.knightType].health;

        int healthRest = level.knight.health;

        if (GameData.IsBonusLevel)
        {
            bool isFullClear = true;
            // A bonus level counts as fully cleared only when every coin is taken and no health is
            // lost.
            if ((level.totalCoinCount - level.knight.coins) > 0 || (healtGoal - healthRest) > 0)
            {
                isFullClear = false;
            }

            // The horseshoe, its 30 points and the shoeCollect achievement check are granted only
            // on the first full clear.
            if(isFullClear && GameData.Slot.openLevelState[GameData.Level.name].horseShoeCount == 0)
            {
                if(GameData.Slot.openLevelState[GameData.Level.name].horseShoeCount == 0)
                {
                    points += 30;
                }

                GameData.Slot.openLevelState[GameData.Level.name].horseShoeCount = 1;
                GameData.Slot.items[ItemType.horseShoe] += 1;
                GameData.Slot.CheckForAchivments(GameEventType.shoeCollect);
            }

            // A win always scores at least 1 point, even after bonus penalties.
            if (points <= 0)
            {
                points = 1;
            }
            panelWinBonus.Show(isFullClear, level.totalCoinCount, level.knight.coins, healtGoal, healthRest, totalReward, points);
        }
        else
        {
            int star = 0;
            // Stars come from the summed fractions of health lost and coins missed. With a health
            // goal of 3 and 2 left (0.333) plus 9 of 10 coins (0.1), the sum 0.433 is not below
            // 0.43, so the result is 1 star.
            float healthPercent = (float)(healtGoal - healthRest) / healtGoal;
            float coinPercent = (float)(level.totalCoinCount - level.knight.coins) / level.totalCoinCount;
            if (healthPercent + coinPercent < 0.01f)
            {
                star = 3;
            }
            else if (healthPercent + coinPercent < 0.43f)
            {
                star = 2;
            }
            else if (healthPercent + coinPercent < 0.7f)
            {
                star = 1;
            }
            else
            {
                star = 0;
            }

            // Pays only the difference between the reward for the new star count and the reward
            // for the stored count. A lower or equal result pays nothing and leaves the stored
            // star count unchanged.
            int starRestReward = GameData.starReward[star] - GameData.starReward[GameData.Slot.openLevelState[GameData.Level.name].starsCount];
            if (starRestReward > 0)
            {
                GameData.Slot.openLevelState[GameData.Level.name].starsCount = star;
                GameData.Slot.items[ItemType.coin] += starRestReward;
                totalReward += starRestReward;
                points += starRestReward;
                GameData.Slot.CheckForAchivments(GameEventType.starsCollect);
            }

            // Opens the next level in GameData.levels by adding an empty LevelState, unless this
            // is the last level or the next one is already open.
            if (GameData.levelSelected + 1 < GameData.levels.Length && !GameData.Slot.openLevelState.ContainsKey(GameData.levels[(GameData.levelSelected + 1)].name))
            {
                GameData.Slot.openLevelState.Add(GameData.levels[(GameData.levelSelected + 1)].name, new LevelState());
            }

            if (points <= 0)
            {
                points = 1;
            }
            panelWin.Show(star, level.totalCoinCount, level.knight.coins, healtGoal, healthRest, GameData.starReward[star], totalReward, points);

            if(GameData.Level.name == "nTutorialRook" && !GameData.Slot.unlockedAchivments.ContainsKey("CompleteTutorial"))
            {
                GameData.Slot.unlockedAchivments.Add("CompleteTutorial", 0);
            }

            if (GameData.levelSelected == GameData.levels.Length - 1 && !GameData.Slot.unlockedAchivments.ContainsKey("Victory"))
            {
                GameData.Slot.unlockedAchivments.Add("Victory", 0);
            }

            // Level achievements require three stars with no bonus used.
            if (star == 3 && !isBonusUse)
            {
                CheckForAchivmentLevel();
            }

            CheckForGoogleAchievment();
        }

        // Score is accumulated only when GameData.Slot.eventData already has a score entry.
        if (GameData.Slot.eventData.ContainsKey(GameEventType.score))
        {
            GameData.Slot.eventData[GameEventType.score] += points;
        }
        GameData.SaveGame();        
    }

    /// <summary>
    /// Maps five specific level names to their achievements; other levels unlock nothing here.
    /// </summary>
    public void CheckForAchivmentLevel()
    {
        switch (GameData.Level.name)
        {
            case "nFishK7x7":
                if(!GameData.Slot.unlockedAchivments.ContainsKey("LevelFish"))
                {
                    GameData.Slot.unlockedAchivments.Add("LevelFish", 0);
                }
                break;
            case "nLongSpike3x7":
                if (!GameData.Slot.unlockedAchivments.ContainsKey("LevelLong"))
                {
                    GameData.Slot.unlockedAchivments.Add("LevelLong", 0);
                }
                break;
            case "nChess6x6":
                if (!GameData.Slot.unlockedAchivments.ContainsKey("LevelChess"))
                {
                    GameData.Slot.unlockedAchivments.Add("LevelChess", 0);
                }
                break;
            case "nCrossBroken7x7":
                if (!GameData.Slot.unlockedAchivments.ContainsKey("LevelCross"))
                {
                    GameData.Slot.unlockedAchivments.Add("LevelCross", 0);
                }
                break;
            case "nClassicQuad8x8":
                if (!GameData.Slot.unlockedAchivments.ContainsKey("LevelClassic"))
                {
                    GameData.Slot.unlockedAchivments.Add("LevelClassic", 0);
                }
                break;
        }
    }

    /// <summary>
    /// Turns the music object off, shows the loss panel with the reason ("Died" or "NoMoves" from
    /// this class) and saves.
    /// </summary>
    public void Lose(string message)
    {
        Music.Instance.gameObject.SetActive(false);
        panelLose.Show(message);
        GameData.SaveGame();
    }

    /// <summary>
    /// Consumes one item of the given type and records its use, but only when one is owned and the
    /// level is not one of four tutorials; in those tutorials nothing is consumed or counted. The
    /// save happens right away so the spent item persists.
    /// </summary>
    public void BonusUse(ItemType itemType)
    {
        if ( GameData.Slot.items[itemType] > 0 && GameData.Level.name != "nTutorialBonus" && GameData.Level.name != "nTutorial5Q" && GameData.Level.name != "nTutorial5W" && GameData.Level.name != "nTutorial5B")
        {
            isBonusUse = true;
            bonusUseCount++;
            GameData.Slot.items[itemType]--;
            switch (itemType)
            {
                case ItemType.queen:
                    buttonQueen.UpdateValue();
                    GameData.Slot.EventOccur(GameEventType.queenUsage, 1);
                    break;
                case ItemType.wizard:
                    buttonWizard.UpdateValue();
                    GameData.Slot.EventOccur(GameEventType.wizardUsage, 1);
                    break;
                case ItemType.bottle:
                    buttonBottle.UpdateValue();
                    GameData.Slot.EventOccur(GameEventType.bottleUsage, 1);
                    break;
            }
            GameData.SaveGame();
        }
    }
    public void CameraResize()
    {
        // Uses the average of the field's two dimensions in integer division. A 3×7 field averages
        // 5 and gets size 5.4, and an 8×8 field gets 6.8; at an average of 20 or more the size is
        // left as it was.
        int boundary = (level.field.GetLength(0) + level.field.GetLength(1)) / 2;
        if (boundary <= 5)
        {
            Camera.main.orthographicSize = 5.4f;
        }
        else if (boundary <= 7)
        {
            Camera.main.orthographicSize = 6f;
        }
        else if (boundary < 20)
        {
            Camera.main.orthographicSize = 6.8f;
        }
        SetMaxOffset();
    }

    /// <summary>
    /// A lower orthographic size, meaning closer zoom, allows wider panning: size 4 gives offset 3,
    /// and 7.5 gives 1.
    /// </summary>
    public void SetMaxOffset()
    {
        if (Camera.main.orthographicSize >= 6.8f)
        {
            maxOffset = 1;
        }
        else if (Camera.main.orthographicSize < 6.8f && Camera.main.orthographicSize >= 6)
        {
            maxOffset = 1.5f;
        }
        else if (Camera.main.orthographicSize < 6 && Camera.main.orthographicSize >= 5.4f)
        {
            maxOffset = 2;
        }
        else if (Camera.main.orthographicSize < 5.4f)
        {
            maxOffset = 3;
        }
    }

    /// <summary>
    /// When signed in to the social platform, reports full progress on every Google achievement
    /// whose threshold is below the slot's open level count. It runs on every regular win, and the
    /// result callback is ignored.
    /// </summary>
    public void CheckForGoogleAchievment()
    {
        if (Social.localUser.authenticated)
        {
            int levelCount = GameData.GetOpenLevelCount(GameData.slotSelected);
            foreach (var achiv in GameData.googleAchievements)
            {
                if (levelCount > achiv.Value)
                {                    
                    Social.ReportProgress(achiv.Key, 100.0f, (bool success) =>
                    {                        
                    });
                }
            }
        }
    }
}
