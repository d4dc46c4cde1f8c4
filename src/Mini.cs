/*
 * Runs a one-button climbing minigame: each tap picks a side, the character jumps upward and the
 * twig column scrolls down, and a tap on the side opposite the next twig ends the round. Awake
 * wires pointer and button input, builds ten twig views and resets through Init and Replace.
 * Replace turns gameState into panel visibility and Time.timeScale. Update drains energy while the
 * state is Start. OnButtonDown queues taps for the MoveObjects coroutine, which plays one jump per
 * queued tap and then redraws the twigs through DrawTwig from the twigDir list.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class Mini : MonoBehaviour
{
    /// <summary>
    /// Replace maps each state to the UI: Ready shows the start panel, End shows the retry panel,
    /// and only Start runs time.
    /// </summary>
    private enum GameState
    {
        Ready,
        Start,
        End,
    }

    #region Variables

    /// <summary>
    /// Upper bound for remainEnergy; the gauge shows remainEnergy divided by this value.
    /// </summary>
    private const float fullEnergy = 1000f;
	
    public RectTransform twigClt;
    public RectTransform woodClt;
    public RectTransform Object;
    public RectTransform rectTwig;
    public GameObject character;

    private CharacterMovement movement;

    public float intervalTime = 0.3f;
    public int twigInterval = 400;
    private float twigFloorGap = 50f;
    private int horizontalHalf = 200;
    private float characFloorGap = 180f;
    public int intervalObjectHeight = 240;
    
    public float aniSpeed = 4f;

    private int gamePoint;
    private float remainEnergy;
    private float dropEnergy;

    /// <summary>
    /// One side flag per twig slot, where index 0 is the twig beside the character and true draws
    /// the twig on the left at -horizontalHalf. It holds ten entries to match twigObjects.
    /// </summary>
    private List<bool> twigDir = new List<bool>();
    private List<RectTransform> twigObjects = new List<RectTransform>();

    /// <summary>
    /// Pending taps, where true means left. The front entry is the jump in progress and is dequeued
    /// only after that jump finishes.
    /// </summary>
    private Queue<bool> touchs = new Queue<bool>();

    private GameState gameState;

    [Header("UI")]
    public GaugeBar gaugeBar;
    public GameObject objStart;
    public Button btnStart;
    public Text txtRemainCount;
    public Text txtGamePoint;
    public GameObject objRetry;
    public Button btnRetry;
    public Text txtRecord;

    #endregion
    
    private void Awake()
    {
        #region Twig Touch Down

        // Pointer-down anywhere on this object feeds OnButtonDown, which ignores the event unless
        // the game is in the Start state.
        EventTrigger trigger = gameObject.AddComponent<EventTrigger>();
        EventTrigger.Entry entry = new EventTrigger.Entry();
        entry.callback.AddListener(OnButtonDown);
        entry.eventID = EventTriggerType.PointerDown;
        trigger.triggers.Add(entry);
        
        btnStart.onClick.AddListener(StartGame);
        btnRetry.onClick.AddListener(ReadyGame);
        
        #endregion

        movement = Instantiate(character).GetComponent<CharacterMovement>();
        movement.MyTransform.SetParent(Object);
        movement.MyTransform.localPosition = Vector2.zero;
        movement.MyTransform.localRotation = Quaternion.identity;
        movement.MyTransform.localScale = new Vector2(100, 100);

        // DrawTwig indexes twigObjects by the positions in twigDir, so this count must not fall
        // below twigDir's ten entries.
        for (int i = 0; i < 10; i++)
        {
            RectTransform twig = Instantiate(rectTwig);
            twig.SetParent(twigClt);
            twig.anchorMax = new Vector2(0.5f, 0f);
            twig.anchorMin = new Vector2(0.5f, 0f);
            twig.pivot = new Vector2(0.5f, 0f);
            twig.localScale = Vector2.one;
            twig.localRotation = Quaternion.identity;

            twigObjects.Add(twig);
        }

        // gameState still holds its default, Ready, so Replace shows the start panel and freezes
        // time until StartGame.
        Init();
        Replace();
    }

    private void Replace()
    {
        if (gameState == GameState.Ready)
        {
            objStart.SetActive(true);

            txtRemainCount.text = "얼마 남았음";
        }
        else
        {
            objStart.SetActive(false);
            txtRemainCount.text = string.Empty;
        }

        objRetry.SetActive(gameState == GameState.End);
        // At a time scale of 0, Time.deltaTime is 0, so a jump already in MoveObjects stops
        // advancing until time runs again.
        Time.timeScale = (gameState == GameState.Start) ? 1 : 0;
    }

    private void Init()
    {
        gamePoint = 0;
        dropEnergy = 0;
        remainEnergy = fullEnergy;
        txtGamePoint.text = string.Empty;

        touchs.Clear();
        twigDir.Clear();
        // The first slot is true because DrawTwig(true) places the character on the left, beside
        // the bottom twig.
        twigDir.Add(true);

        for (int i = 0; i < 9; i++)
            PushTwigDir();

        DrawTwig(true);
    }

    private void PushTwigDir()
    {
        twigDir.Add(Random.Range(0, 2) == 0);
    }

    private void PopTwigDir()
    {
        twigDir.RemoveAt(0);
    }

    private bool PeekTwigDir()
    {
        // Index 1 is the twig one step above the character, so a jump must land on the side this
        // returns.
        return twigDir[1];
    }

    private void AddRemainTime(float change)
    {
        remainEnergy += change;
        remainEnergy = Mathf.Clamp(remainEnergy, 0, fullEnergy);
    }

    private void ReadyGame()
    {
        gameState = GameState.Ready;
        Replace();
    }

    public void StartGame()
    {
        // Halts any jump left from the last round before Init clears the queue it reads.
        StopAllCoroutines();
        gameState = GameState.Start;
        Init();
        Replace();
    }

    private void EndGame()
    {
        movement.AMTSetValue(Animator.StringToHash("FristJump"), false);
        
        gameState = GameState.End;
        Replace();
        btnRetry.interactable = false;
    }

    public float maxDropEnergy = 300f;

    private void Update()
    {
        if (gameState != GameState.Start)
            return;

        // The drain rises by 0.5 per second and is taken off whole each frame, without scaling by
        // deltaTime. After 4 seconds dropEnergy is 2, so each frame costs 2 energy, up to
        // maxDropEnergy per frame.
        dropEnergy += Time.deltaTime * 0.5f;
        if (dropEnergy > maxDropEnergy)
            dropEnergy = maxDropEnergy;
        
        AddRemainTime(-dropEnergy);

        float percent = remainEnergy / fullEnergy;
        gaugeBar.SetGauge(percent);

        // An exact compare works here because AddRemainTime clamps remainEnergy to 0.
        if (percent == 0)
            EndGame();
    }

    private void OnButtonDown(BaseEventData Data)
    {
        if (gameState != GameState.Start)
            return;

        Vector2 pos = ((PointerEventData)Data).position;
        // Up to three taps are buffered. A tap whose screen y is below 360 pixels counts as left.
        if (touchs.Count < 3)
            touchs.Enqueue(pos.y < 360f);

        // Only the tap that fills an empty queue starts the coroutine, and that coroutine then
        // works through every later tap.
        if (touchs.Count == 1)
            StartCoroutine(MoveObjects());
    }

    private System.Collections.IEnumerator MoveObjects()
    {
        while (touchs.Count > 0)
        {
            AddRemainTime(100f);
            
            movement.AMTSetValue(Animator.StringToHash("FristJump"), true);
            movement.AMTSetPlay(Animator.StringToHash("Base Layer.DoubleJump"));
            movement.AMTSetSpeed(aniSpeed);

            float moveTime = 0f;
            float sqrtObjectHeight = Mathf.Sqrt(intervalObjectHeight);
            bool Left = touchs.Peek();

            // A wrong side still plays the full jump. Because the state is no longer Start, Update
            // stops draining and taps are ignored, while time keeps running until EndGame.
            if (PeekTwigDir() != Left)
                gameState = GameState.End;
            
            float startHorizontal = Object.anchoredPosition.x;
            float moveHorizontal = (Left ? -horizontalHalf : horizontalHalf) - startHorizontal;

            while (true)
            {
                moveTime += Time.deltaTime;
                float percent = moveTime / intervalTime;

                // The whole twig column slides down one twigInterval over the jump. DrawTwig then
                // snaps it back after twigDir shifts.
                twigClt.anchoredPosition = new Vector2(0f, twigFloorGap - twigInterval * percent);

                float woodCltPosY = woodClt.anchoredPosition.y - (twigInterval * (Time.deltaTime / intervalTime));
                // The wood background wraps by 830 units, so it scrolls without end.
                if (woodCltPosY < -830)
                    woodCltPosY += 830;
                woodClt.anchoredPosition = new Vector2(0f, woodCltPosY);

                // The height follows a parabola with s = sqrt(intervalObjectHeight). At percent 0
                // and 1 the squared term equals intervalObjectHeight, so y = characFloorGap. At
                // 0.5 it is 0, so with the defaults the peak is 180 + 240 = 420.
                Object.anchoredPosition = new Vector2(startHorizontal + moveHorizontal * percent, characFloorGap - Mathf.Pow((percent * 2 * sqrtObjectHeight) - sqrtObjectHeight, 2f) + intervalObjectHeight);

                if (moveTime > intervalTime)
                    break;

                yield return null;
            }

            // Removing the front and appending a random side keeps ten entries. After redrawing,
            // each twig shows the side that was one slot higher, which matches the column having
            // moved down one interval.
            PopTwigDir();
            PushTwigDir();
            DrawTwig(Left);

            // Dequeuing only after the jump keeps Count at 1 or more while it runs, so
            // OnButtonDown never starts a second coroutine.
            touchs.Dequeue();

            movement.AMTSetValue(Animator.StringToHash("FristJump"), false);
            movement.AMTSetSpeed(1);
            
            // The failing jump also adds a point before the round ends.
            gamePoint++;
            txtGamePoint.text = gamePoint.ToString();
            
            if (gameState == GameState.End)
            {
                // The same curve continues with percent running from about 1 to 2, so the
                // character drops below the floor. At 2 the squared term is
                // 9·intervalObjectHeight, giving y = 180 + 240 − 2160 = −1740.
                while (true)
                {
                    moveTime += Time.deltaTime;
                    float percent = moveTime / intervalTime;

                    Object.anchoredPosition = new Vector2(Object.anchoredPosition.x, characFloorGap - Mathf.Pow((percent * 2 * sqrtObjectHeight) - sqrtObjectHeight, 2f) + intervalObjectHeight);

                    if (moveTime > intervalTime * 2)
                        break;

                    yield return null;
                }

                EndGame();
                // Any taps still queued are dropped here; Init clears them at the next StartGame.
                break;
            }
        }
    }

    private void DrawTwig(bool Left)
    {
        // Resets the column to its resting offset and puts the character at floor height on the
        // side it just chose.
        twigClt.anchoredPosition = new Vector2(0, twigFloorGap);
        Object.anchoredPosition = new Vector2(Left ? -horizontalHalf : horizontalHalf, characFloorGap);

        for (int i = 0; i < twigDir.Count; i++)
        {
            RectTransform twig = twigObjects[i];
            twig.anchoredPosition = new Vector2(twigDir[i] ? -horizontalHalf : horizontalHalf, i * twigInterval);
        }
    }
}
