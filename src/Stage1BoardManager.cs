/*
 * Runs one timed stage of a jump-and-capture marble game on a 7x7 grid. Start fills a cross-shaped
 * layout of 32 marbles and hides the game-over panel. Each unpaused frame, Update scans the board
 * to see whether play has ended, refreshes the clock, enforces a two-minute limit and turns clicks
 * into cell indices. A first click selects a marble with SelectPiece; the next click goes to
 * TryMove, which either captures the jumped marble or snaps the selection back. Ending the stage
 * shows the result UI, records the score and, on success, awards sugar; gameOverCheck then freezes
 * the timer and input.
 */
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using System;
using GooglePlayGames;

public class Stage1BoardManager : MonoBehaviour
{
    /// <summary>
    /// Indexed [x, y], with x along world X and y along world Z; a null entry is an empty cell.
    /// Every board rule reads and writes this array.
    /// </summary>
    public Piece[,] pieces = new Piece[7, 7];

    /// <summary>
    /// Used together with pieceOffset by MovePiece to turn a cell into a world position, and
    /// subtracted in UpdateMouseOver to turn a hit point back into a cell, so changing it shifts
    /// both directions.
    /// </summary>
    private Vector3 boardoffset = new Vector3(-3.5f, 0, -2.7f);
    private Vector3 pieceOffset = new Vector3(0.5f, 0, 0.5f);

    public GameObject boardPieces;
    /// <summary>
    /// Cell under the cursor as whole-number indices, or (-1, -1) when the ray misses the board.
    /// </summary>
    private Vector2 mouseOver;
    private Piece selectedPiece;
    /// <summary>
    /// Cell of the currently selected marble; Update passes it to TryMove as the move's origin.
    /// </summary>
    private Vector2 startDrag;
    private Vector2 endDrag;
    /// <summary>
    /// Set by TryMove only when a capture happens and cleared in EndTurn; it decides whether the
    /// marble lands on the target or returns.
    /// </summary>
    private bool hasKilled;//for normal move without killing
    int score;
    /// <summary>
    /// Starts at 32 to match the generated layout and drops by one per capture.
    /// </summary>
    int piecesCount;
    GameObject gameOverObject;
    /// <summary>
    /// Remembers the last cell picked, even an empty one, so its highlight can be removed on the
    /// next selection.
    /// </summary>
    private Piece m_lastSelectedPiece;

    //jump
    public Transform target;

    /// <summary>
    /// Once true, Update stops the board scan, the clock and click handling.
    /// </summary>
    bool gameOverCheck = false;
    /// <summary>
    /// The warning second lasts many frames, so this flag keeps the sound to a single play.
    /// </summary>
    bool warningPlayed = false;
    int count;
    int i, j;
    /// <summary>
    /// Cursor fields for the CheckPieces scan, reset at the start of each scan.
    /// </summary>
    int xx;
    int yy;
    /// <summary>
    /// Static, so shared by every instance; GameTime recomputes them each frame from the level
    /// time.
    /// </summary>
    static int minute;
    static int second;
    static int millisecond;

    TextMeshProUGUI textClock;

    void Start()
    {
        // Update skips all work while timeScale is 0, so time is restored here before play starts.
        Time.timeScale = 1f;
        yy = 0;
        GenerateMindManagerBoard();
        score = 0;
        piecesCount = 32;
        count = 32;

        // FindGameObjectWithTag only finds active objects, so the panel must be active in the
        // scene; the reference is kept so it can be shown again later.
        gameOverObject = GameObject.FindGameObjectWithTag("gameOver");
        gameOverObject.SetActive(false);
        textClock = GetComponent<TextMeshProUGUI>();
    }

    void Update()
    {
        if (Time.timeScale != 0f)
        {
            if (gameOverCheck == false)
            {
                // CheckPieces runs before GameTime, so its minute test reads the value computed on
                // the previous frame.
                CheckPieces();
                GameTime();
                // Fires at 1:49, eleven seconds before the limit.
                if (minute == 1 && second == 49 && !warningPlayed)
                {
                    GameObject.Find("Timer").GetComponent<AudioSource>().Play();
                    warningPlayed = true;
                }
                // At 120 s of level time, minute becomes 2 and the stage ends as a timeout.
                if (minute >= 2)
                {
                    GameOverOverTime();
                }
            }
            // The cursor cell is still tracked after game over, but the click branch below ignores
            // it.
            UpdateMouseOver();

            int x = (int)mouseOver.x;
            int y = (int)mouseOver.y;

            if (Input.GetMouseButtonDown(0) && gameOverCheck == false)
            {
                if (x >= 0 && y >= 0 && x <= 6 && y <= 6)
                {
                    // No selection means this click picks a marble; otherwise it is the target of
                    // a move from startDrag.
                    if (selectedPiece == null)
                    {
                        SelectPiece(x, y);
                    }
                    else
                    {
                        TryMove((int)startDrag.x, (int)startDrag.y, x, y);
                    }
                }
            }
        }
    }

    // Check the first 3 pieces of row 0 are all on the board
    public int CheckBorderPieces(Piece[,] board)
    {

        // Returns 3 only when cells (2,0), (3,0) and (4,0) are all occupied, otherwise 0.
        if (board[2, 0] != null && board[3, 0] != null && board[4, 0] != null)
        {
            return 3;
        }
        return 0;
    }

    //check the pieces in the board
    private void CheckPieces()
    {
        // Each occupied cell reports a code from CheckNearByPieces: code 1 counts toward both
        // blankCount and available, code 2 only toward available.
        int blankCount = 0; // the blank spot
        int available = 0;
        int countR0 = 0;
        int countR6 = 0;
        int countC0 = 0;
        int countC6 = 0;
        int countD1 = 0;
        int countD2 = 0;
        yy = 0;
        while (yy < 7)
        {
            xx = 0;
            while (xx < 7)
            {
                if (pieces[xx, yy] != null)
                {
                    int result = pieces[xx, yy].CheckNearByPieces(pieces, xx, yy);
                    // These counters are reassigned, not summed, on each occupied cell, so the end
                    // check uses the values from the last occupied cell in scan order.
                    countR0 = pieces[xx, yy].CheckRow0(pieces);
                    countR6 = pieces[xx, yy].CheckRow6(pieces);
                    countC0 = pieces[xx, yy].CheckColumn0(pieces);
                    countC6 = pieces[xx, yy].CheckColumn6(pieces);
                    countD1 = pieces[xx, yy].CheckDiagonal1(pieces);
                    countD2 = pieces[xx, yy].CheckDiagonal2(pieces);
                    if (result == 1)
                    {
                        blankCount = blankCount + 1;
                    }
                    if (result == 1 || result == 2)
                    {
                        available = available + 1;
                    }
                }
                // The end test runs only on reaching (6,6), after every cell has been counted.
                if (yy == 6 && xx == 6)
                {
                    // Play ends when every available marble is also a blank, or when blanks equal
                    // available minus the six edge counts. Example: available 4, blankCount 2,
                    // countR0 2, others 0 gives 4 - 2 = 2, so the stage ends.
                    if (blankCount == available || blankCount == available - countR0 - countR6 - countC0 - countC6 - countD1 - countD2)
                    {
                        // Success needs at most 5 available marbles and a clock minute of at most
                        // 2; any other ending goes to the failure path.
                        if (available <= 5 && minute <= 2)
                        {
                            gameOverObject.SetActive(true);
                            GameObject.Find("NextStage").SetActive(true);
                            GameObject.Find("PlayAgain").SetActive(false);
                            gameOverCheck = true;
                            // Stores the stage-2 unlock in PlayerPrefs under key "Stage2".
                            PlayerPrefs.SetInt("Stage2", 2);
                            GameObject.FindGameObjectWithTag("UnSuccessfulGameOverLogo").SetActive(false);
                            GameObject.FindGameObjectWithTag("StageInfo").GetComponent<TextMeshProUGUI>().text = "Congratulations, you have cleared stage 1 and winning 200 sugar award. Now stage 2 is unlocked";
                            // The score goes under the Facebook id if that login is set, else the
                            // Social user id for Google; with neither, nothing is written.
                            if (DatabaseManager.sharedInstance.fbLoggedIn)
                            {
                                DatabaseManager.sharedInstance.WriteNewScore(FBManager.Instance.FBId, score, piecesCount);
                            }
                            else if (DatabaseManager.sharedInstance.googleLoggedIn)
                            {
                                DatabaseManager.sharedInstance.WriteNewScore(Social.localUser.id, score, piecesCount);
                            }
                            GameSugar.Instance.AddSugar(200);
                        }
                        else
                        {
                            GameOverUnSuccessfully();
                        }
                        // Leaves the inner loop at the last cell; yy then becomes 7 and the scan
                        // ends.
                        break;
                    }

                }
                xx++;
            }
            yy++;
        }
    }

    /// <summary>
    /// Failure ending: shows the panel with Play Again, plays the game-over sound, stops play and
    /// records the score, with no sugar award.
    /// </summary>
    private void GameOverUnSuccessfully()
    {
        gameOverObject.SetActive(true);
        GameObject.Find("NextStage").SetActive(false);
        GameObject.Find("PlayAgain").SetActive(true);
        Singleton<UIAudioManager>.s_Instance.GameOverSound();
        gameOverCheck = true;
        GameObject.FindGameObjectWithTag("SuccessfulGameOverLogo").SetActive(false);
        GameObject.FindGameObjectWithTag("StageInfo").GetComponent<TextMeshProUGUI>().text = "Unfortunately, you did not clear the stage";
        if (DatabaseManager.sharedInstance.fbLoggedIn)
        {
            DatabaseManager.sharedInstance.WriteNewScore(FBManager.Instance.FBId, score, piecesCount);
        }
        else if (DatabaseManager.sharedInstance.googleLoggedIn)
        {
            DatabaseManager.sharedInstance.WriteNewScore(Social.localUser.id, score, piecesCount);
        }
    }

    /// <summary>
    /// Timeout ending: same panel and sound as a failure but with the time's-up text and no score
    /// write.
    /// </summary>
    private void GameOverOverTime()
    {
        gameOverObject.SetActive(true);
        GameObject.Find("NextStage").SetActive(false);
        GameObject.Find("PlayAgain").SetActive(true);
        Singleton<UIAudioManager>.s_Instance.GameOverSound();
        gameOverCheck = true;
        GameObject.FindGameObjectWithTag("SuccessfulGameOverLogo").SetActive(false);
        GameObject.FindGameObjectWithTag("StageInfo").GetComponent<TextMeshProUGUI>().text = "Time's Up \n Unfortunately, you did not clear the stage";
    }

    /// <summary>
    /// Pads to two digits: 7 gives "07", 12 stays "12", 125 stays "125".
    /// </summary>
    private string LeadingZero(int n)
    {
        return n.ToString().PadLeft(2, '0');
    }

    /// <summary>
    /// Example: 109.25 s gives minute 1, second 49, millisecond 250, shown as "01:49:250".
    /// Milliseconds are not padded, so 45 ms shows as "01:49:45".
    /// </summary>
    private void GameTime()
    {
        GameObject clockUI = GameObject.Find("Timer");
        textClock = clockUI.GetComponent<TextMeshProUGUI>();
        minute = (int)(Time.timeSinceLevelLoad / 60f);
        second = (int)(Time.timeSinceLevelLoad % 60f);
        millisecond = (int)(Time.timeSinceLevelLoad * 1000f) % 1000;
        textClock.text = "Timer\n" + LeadingZero(minute) + ":"
            + LeadingZero(second) + ":" + millisecond;
    }

    // Try to move +selected pice when player try to move its pice
    private void TryMove(int x1, int y1, int x2, int y2)
    {
        // The origin marble is re-read from the grid at the origin cell.
        startDrag = new Vector2(x1, y1);
        endDrag = new Vector2(x2, y2);
        selectedPiece = pieces[x1, y1];

        // Update only passes targets in 0..6, so this branch guards the grid index below.
        if (x2 < 0 || x2 >= 7 || y2 < 0 || y2 >= 7)
        {
            if (selectedPiece != null)
            {
                MovePiece(selectedPiece, x1, y1);
            }
            startDrag = Vector2.zero; //nothing move
            selectedPiece = null;
            return;
        }
        //we r not allow to select anything when no pice selected 
        if (selectedPiece != null)
        {
            // Clicking the selected cell again puts the marble back and clears the selection.
            if (endDrag == startDrag)
            {
                MovePiece(selectedPiece, x1, y1);
                startDrag = Vector2.zero;
                selectedPiece = null;
                return;
            }

            // initialize a valid move
            if (selectedPiece.ValidMove(pieces, x1, y1, x2, y2))
            {
                // Horizontal and vertical move
                if (Mathf.Abs(x1 - x2) == 2 || Mathf.Abs(x1 - x2) == 0)
                {
                    // After ValidMove passes, a jump is |dx| of 2 or 0 with |dy| not 1, and
                    // integer halving gives the jumped cell: (1,3)->(3,3) jumps (2,3),
                    // (3,1)->(3,3) jumps (3,2), (2,2)->(4,4) jumps (3,3).
                    if (Mathf.Abs(y1 - y2) != 1)
                    {
                        selectedPiece.Unselect();
                        Piece otherPiece = pieces[(x1 + x2) / 2, (y1 + y2) / 2];

                        if (otherPiece != null)
                        {
                            // then kill and remove
                            pieces[(x1 + x2) / 2, (y1 + y2) / 2] = null;
                            // The grid cell is cleared first, so later scans no longer count the
                            // captured marble.
                            Destroy(otherPiece.gameObject);
                            // A fresh marble is spawned outside the grid and never stored in
                            // pieces.
                            GameObject marble = Instantiate(boardPieces);
                            marble.transform.SetParent(transform);
                            // MoveObject has no yield, so it is an ordinary method and this call
                            // runs its body at once, with no coroutine.
                            MoveObject(marble);
                            hasKilled = true;
                            Score();
                            PiecesLeft();
                        }
                    }
                }

                // No capture happened, so the marble returns to its origin and the selection
                // clears; hasKilled is already false.
                if (!hasKilled)
                {
                    MovePiece(selectedPiece, x1, y1); // it can not kill so we can keep it on selected position
                    startDrag = Vector2.zero;
                    selectedPiece = null;
                    return;
                }
                // The grid is updated before the world position, then EndTurn clears the selection
                // and hasKilled for the next move.
                pieces[x2, y2] = selectedPiece;
                pieces[x1, y1] = null;
                MovePiece(selectedPiece, x2, y2);
                EndTurn();
            }
            else
            {
                //if player move pice to wrong position replace it to the previous position
                MovePiece(selectedPiece, x1, y1);
                startDrag = Vector2.zero;
                selectedPiece.Unselect();
                selectedPiece = null;
                // The rejected target is treated as a new selection, so clicking another marble
                // switches to it in one click.
                SelectPiece(x2, y2);
            }

        }
    }

    /// <summary>
    /// Lerp with t = 1 returns exactly target.position, so the marble is placed at target before
    /// the two components are added.
    /// </summary>
    IEnumerator MoveObject(GameObject p)
    {
        p.transform.position = Vector3.Lerp(transform.position, target.position, 1);
        p.AddComponent<DonotGoThroughThings>();
        p.AddComponent<AccelerometerInput>();
        return null;
    }

    //update the number of pieces left
    private void PiecesLeft()
    {
        // Lowers the remaining count by one capture and shows it as "Left" followed by the number.
        piecesCount = piecesCount - 1;
        GameObject piecesLeftObject = GameObject.FindGameObjectWithTag("piecesLeft");
        TextMeshProUGUI text = piecesLeftObject.GetComponent<TextMeshProUGUI>();
        text.text = "Left\n" + piecesCount;
    }
    //update the score
    private void Score()
    {
        // One point per capture.
        score = score + 1;
        GameObject scoreGameObject = GameObject.FindGameObjectWithTag("score");
        TextMeshProUGUI text = scoreGameObject.GetComponent<TextMeshProUGUI>();
        text.text = "Score\n" + score;
    }

    //end up turn
    private void EndTurn()
    {
        // Resets the per-move state so the next click starts a new selection.
        selectedPiece = null; //empty selectedPiece
        startDrag = Vector2.zero;
        hasKilled = false;
    }

    //calculate the board cell under the mouse
    private void UpdateMouseOver()
    {
        //when there is no main camera just return and do nothing
        if (!Camera.main)
        {
            return;
        }
        
        // Only colliders on the BoardPlane layer within 25 units are hit.
        RaycastHit hit;
        //here we pass onscreen mouse position to the camera then the ray passed from it
        if (Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition),
                out hit, 25.0f, LayerMask.GetMask("BoardPlane")))
        {
            // Example: hit (0.2, z 1.0) gives 3.7 and 3.7, truncated to cell (3,3). Truncation
            // goes toward zero, so x = -3.9 gives -0.4 and maps to 0, not -1.
            mouseOver.x = (int)(hit.point.x - boardoffset.x);//x position convert to the matrix index position
            mouseOver.y = (int)(hit.point.z - boardoffset.z);//z position convert to the matrix index position
        }
        else
        {
            // -1 falls outside Update's 0..6 check, so a click off the board does nothing.
            mouseOver.x = -1;
            mouseOver.y = -1;
        }

    }

    /// <summary>
    /// Lifts the marble one unit above the board point under the cursor; on a miss it keeps its
    /// position.
    /// </summary>
    private void UpdatePieceDrag(Piece p)
    {
        if (!Camera.main)
            return;

        RaycastHit hit;
        if (Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition),
                out hit, 25.0f, LayerMask.GetMask("BoardPlane")))
        {
            p.transform.position = hit.point + Vector3.up;
        }
    }

    //selectedPiece board pices from the board/ player usually select
    private void SelectPiece(int x, int y)
    {
        // The tap sound plays on every call, including clicks on empty cells.
        Singleton<UIAudioManager>.s_Instance.MarbleTapSound();
        if (m_lastSelectedPiece != null)
            m_lastSelectedPiece.Unselect();
        // out of bounds then fine we dont need any update so just return
        if (x < 0 || x > pieces.Length || y < 0 || y > pieces.Length)
            return;

        //error check - when player selectedPiece no pice this Piece datatype will be null and we dont need to setting its lighting 
        Piece p = pieces[x, y];
        // indentify which pice get selectedPiece 
        if (p != null)
        {
            // Only an occupied cell becomes the selection; startDrag takes the cursor cell so the
            // next click moves from here.
            selectedPiece = p;
            p.Select();
            startDrag = mouseOver;
        }
        // Stored even when null, so the next call's Unselect is skipped for empty cells.
        m_lastSelectedPiece = p;
    }

    /// <summary>
    /// Spawns a marble, parents it to the board and stores its Piece component at the cell; the
    /// prefab must carry a Piece.
    /// </summary>
    private void GeneratePiece(int x, int y)
    {
        GameObject marble = Instantiate(boardPieces);
        marble.transform.SetParent(transform);
        Piece p = marble.GetComponent<Piece>();
        pieces[x, y] = p;
        MovePiece(p, x, y);
    }

    /// <summary>
    /// Example: cell (3,3) gives (3, 0, 3) + (-3.5, 0, -2.7) + (0.5, 0, 0.5) = (0, 0, 0.8), which
    /// UpdateMouseOver maps back to (3,3).
    /// </summary>
    private void MovePiece(Piece p, int x, int y)
    {
        //here down multiplication just to convert matrix position to world position
        p.transform.position = (Vector3.right * x) + (Vector3.forward * y) + boardoffset + pieceOffset;
    }

    //mind manager board generation
    private void GenerateMindManagerBoard()
    {
        // Rows 0, 1, 5 and 6 get columns 2 to 4 (12 marbles), row 3 gets all but the centre (6),
        // and rows 2 and 4 are full (14), for 32 in all with (3,3) empty.
        for (int y = 0; y < 7; y++)
            if (y == 0 || y == 1 || y == 5 || y == 6)
            {
                for (int x = 2; x < 5; x++)
                {
                    GeneratePiece(x, y);
                }
            }
            else if (y == 3)
            {
                for (int x = 0; x < 7; x++)
                {
                    if (x != 3)
                        GeneratePiece(x, y);

                }
            }
            else
            {
                for (int x = 0; x < 7; x++)
                {
                    GeneratePiece(x, y);
                }
            }
    }
}
