/*
 * Plays a 32-marble jumping solitaire stage on a 7x7 grid with a one-minute clock. Start lays out
 * the cross-shaped board. Each unpaused frame, Update runs the end-of-game scan, advances the
 * clock and maps the mouse ray to a cell. A click goes to SelectPiece, or to TryMove once a marble
 * is held in selectedPiece and startDrag. A successful jump clears the middle cell, drops a loose
 * marble at target, and moves score and piecesCount in step. The end scan decides win or loss,
 * saves the score for whichever account is logged in, and sets gameOverCheck, which stops clicks,
 * scans and the clock.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System;
using UnityEngine.UI;
using TMPro;

public class Stage5BoardManager : MonoBehaviour
{
    /// <summary>
    /// Whatever SelectPiece last read from the grid, possibly null; the next SelectPiece call
    /// unselects it first, so picking a new marble clears the old highlight.
    /// </summary>
    Piece m_lastSelectedPiece;
    //Board
    public GameObject boardPieces;

    /// <summary>
    /// Indexed [column, row] with both in 0..6; null marks an empty hole. TryMove and CheckPieces
    /// read and write this grid directly.
    /// </summary>
    public Piece[,] pieces = new Piece[7, 7];

    /// <summary>
    /// MovePiece adds this and pieceOffset to a cell index, so cell (0,0) sits at world (-3.0, 0,
    /// -2.2) and cell (3,3) at (0, 0, 0.8). UpdateMouseOver subtracts only this offset and
    /// truncates, so that centre point maps back to (int)3.5 = 3.
    /// </summary>
    private Vector3 boardoffset = new Vector3(-3.5f, 0, -2.7f);
    private Vector3 pieceOffset = new Vector3(0.5f, 0, 0.5f);

    //Marble solitaire
    private Vector2 mouseOver;
    /// <summary>
    /// Non-null means the next in-board click is treated as a move attempt rather than a selection.
    /// </summary>
    private Piece selectedPiece;
    /// <summary>
    /// Cell of the held marble, stored as floats and cast back to int when Update calls TryMove;
    /// reset to zero when a move ends or is abandoned.
    /// </summary>
    private Vector2 startDrag;
    private Vector2 endDrag;
    /// <summary>
    /// Score and piecesCount change together on every capture, so score + piecesCount stays 32.
    /// </summary>
    private int score = 0;
    private int piecesCount;

    /// <summary>
    /// Found in Start while still active, then hidden and kept so the end-of-game code can show it
    /// again.
    /// </summary>
    private GameObject gameOverObject;
    public Transform target;

    private int count;
    private int i;
    private int j;
    /// <summary>
    /// Used as the column and row loop counters of CheckPieces.
    /// </summary>
    private int xx;
    private int yy;
    /// <summary>
    /// Set by a capture in TryMove and cleared in EndTurn; it decides whether the held marble lands
    /// on the target cell or snaps back.
    /// </summary>
    private bool hasKilled = false;
    private bool gameOverCheck = false;
    /// <summary>
    /// Makes the clock warning sound play once per stage instead of on every frame of second 49.
    /// </summary>
    private bool warningPlayed = false;
    /// <summary>
    /// Static, so these keep their values across scene loads until GameTime first writes them in a
    /// stage.
    /// </summary>
    private static int minute;
    private static int second;
    private static int millisecond;

    /// <summary>
    /// Replaced by the Timer object's text component on every GameTime call.
    /// </summary>
    TextMeshProUGUI textClock;
    private void Start()
    {
        yy = 0;
        // The board is filled before the counters are set; 32 matches the cells
        // GenerateMindManagerBoard fills.
        GenerateMindManagerBoard();
        score = 0;
        piecesCount = 32;
        count = 32;
        // Looked up before being hidden because FindGameObjectWithTag skips inactive objects; once
        // hidden it can only be reached through this field.
        gameOverObject = GameObject.FindGameObjectWithTag("gameOver");
        gameOverObject.SetActive(false);
        textClock = GetComponent<TextMeshProUGUI>();
    }

    // Update is called once per frame
    void Update()
    {
        // A time scale of zero acts as a pause: no scan, clock or click handling runs.
        if (Time.timeScale != 0)
        {
            if (!gameOverCheck)
            {
                // Runs before GameTime, so its second <= 59 check sees the value from the previous
                // frame.
                CheckPieces();

                /*Timer*/
                GameTime();
                // Example: at 49.3 s since level load, second is 49 and the Timer sound plays;
                // warningPlayed stops it repeating on the following frames of that second.
                if (second == 49 && !warningPlayed)
                {
                    GameObject.Find("Timer").GetComponent<AudioSource>().Play();
                    warningPlayed = true;
                }

                // minute reaches 1 at 60 s since level load, so the stage is lost unless the scan
                // has already ended it.
                if (minute == 1)
                {
                    GameOverOverTime();
                }
            }
            

            // mouseOver is refreshed every frame, even after game over, but a click is acted on
            // only while the game runs and the cell is inside 0..6 on both axes.
            UpdateMouseOver();
            int x = (int)mouseOver.x;
            int y = (int)mouseOver.y;
            if (Input.GetMouseButtonDown(0) && !gameOverCheck && x >= 0 && y >= 0 && x <= 6 && y <= 6)
            {
                // The first click picks a marble; the next click tries to move it from the stored
                // startDrag cell to the clicked cell.
                if (selectedPiece == null)
                    SelectPiece(x, y);
                else
                    TryMove((int)startDrag.x, (int)startDrag.y, x, y);
            }
        }
             
    }
    /// <summary>
    /// Returns 3 when cells (2,0), (3,0) and (4,0) are all occupied and 0 otherwise; nothing else
    /// on the board affects the result.
    /// </summary>
    public int CheckBorderPieces(Piece[,] board)
    {
        if (board[2, 0] != null && board[3, 0] != null && board[4, 0] != null)
        {
            return 3;
        }
        else
        {
            return 0;
        }
    }

    /// <summary>
    /// Scans every cell row by row, asking each marble for its neighbour count via
    /// CheckNearByPieces and collecting the edge and diagonal values. At the final cell (6,6) it
    /// decides whether the game has ended. Ending shows the game-over panel, picks the win or loss
    /// buttons and text, and writes the score; a win also unlocks the next stage and grants sugar.
    /// </summary>
    private void CheckPieces()
    {
        int isolated_pieces = 0;
        int not_empty_pieces = 0;
        int row0 = 0, row6 = 0, column0 = 0, column6 = 0, diagonal1 = 0, diagonal2 = 0;
        
        for (yy = 0; yy < 7; yy ++)
        {
            for (xx = 0; xx < 7; xx ++)
            {
                
                if (pieces[xx,yy] != null)
                {
                    // This local count hides the field of the same name; only this neighbour
                    // result feeds the tallies below.
                    int count = pieces[xx, yy].CheckNearByPieces(pieces, xx, yy);
                    // Each occupied cell overwrites these six values, so at (6,6) they hold what
                    // the last occupied cell in scan order returned.
                    row0 = pieces[xx, yy].CheckRow0(pieces);
                    row6 = pieces[xx, yy].CheckRow6(pieces);
                    column0 = pieces[xx, yy].CheckColumn0(pieces);
                    column6 = pieces[xx, yy].CheckColumn6(pieces);
                    diagonal1 = pieces[xx, yy].CheckDiagonal1(pieces);
                    diagonal2 = pieces[xx, yy].CheckDiagonal2(pieces);

                    // A piece with count 1 is added to both tallies, so isolated_pieces can never
                    // exceed not_empty_pieces.
                    if (count == 1) isolated_pieces++; 
                        
                    if (count == 1 || count == 2) not_empty_pieces++; 
                   
                }
                
                // Checked inside the loop at the very last cell, after all tallies are complete.
                if (yy == 6 && xx == 6)
                {
                    // Ends the game when every counted piece is isolated, or when the isolated
                    // tally equals the counted tally minus the six edge and diagonal values.
                    // Example: 3 counted, 1 isolated and the six values summing to 2 gives 3 - 2 =
                    // 1, which matches.
                    if (isolated_pieces == not_empty_pieces || isolated_pieces == not_empty_pieces - row0 - row6 - column0 - column6 - diagonal1 - diagonal2)
                    {
                        // At most one counted piece left is a win; any other end state takes the
                        // loss branch.
                        if (not_empty_pieces <= 1 && second <= 59)
                        {
                            // The panel is activated before the lookups below because
                            // GameObject.Find and FindGameObjectWithTag only return active
                            // objects.
                            gameOverObject.SetActive(true);
                            GameObject.Find("NextStage").SetActive(true);
                            GameObject.Find("PlayAgain").SetActive(false);
                            Singleton<UIAudioManager>.s_Instance.GameOverSound();
                            gameOverCheck = true;
                            // Follows the pattern StageController reads, where key StageN holding
                            // N unlocks stage N.
                            PlayerPrefs.SetInt("Stage6", 6);
                            GameObject.FindGameObjectWithTag("UnSuccessfulGameOverLogo").SetActive(false);
                            GameObject.FindGameObjectWithTag("StageInfo").GetComponent<TextMeshProUGUI>().text = "Congratulations, you have cleared stage 5 and winning 1000 sugar award.";

                            // The Facebook id is preferred when both logins are active; with
                            // neither, no score is written.
                            if (DatabaseManager.sharedInstance.fbLoggedIn)
                            {
                                DatabaseManager.sharedInstance.WriteNewScore(FBManager.Instance.FBId, score, piecesCount);
                            }
                            else if (DatabaseManager.sharedInstance.googleLoggedIn)
                            {
                                DatabaseManager.sharedInstance.WriteNewScore(Social.localUser.id, score, piecesCount);

                            }
                            // Only the win branch adds sugar.
                            GameSugar.Instance.AddSugar(1000);
                        }
                        else
                        {
                            // Loss branch: the same panel with PlayAgain instead of NextStage and
                            // the score still saved, but no unlock and no sugar.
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
                        
                        // Leaves the inner loop; since this is the (6,6) cell, the outer loop also
                        // ends.
                        break;
                    }
                    
                }
            }
        }
    }

    /// <summary>
    /// Shows the loss panel with the time-out text; unlike the scan's loss branch, it plays no
    /// sound and writes no score.
    /// </summary>
    private void GameOverOverTime()
    {
        gameOverObject.SetActive(true);
        GameObject.Find("NextStage").SetActive(false);
        GameObject.Find("PlayAgain").SetActive(true);
        gameOverCheck = true;
        GameObject.FindGameObjectWithTag("SuccessfulGameOverLogo").SetActive(false);
        GameObject.FindGameObjectWithTag("StageInfo").GetComponent<TextMeshProUGUI>().text = "Time's Up \n Unfortunately, you did not clear the stage";
    }
    /// <summary>
    /// Pads to two digits: 5 becomes "05", 12 stays "12" and 123 stays "123".
    /// </summary>
    private string LeadingZero(int n)
    {
        return n.ToString().PadLeft(2, '0');
    }

    /// <summary>
    /// Splits Time.timeSinceLevelLoad into whole minutes, seconds and milliseconds and writes them
    /// to the Timer text. Example: 75.25 s gives minute 1, second 15 and millisecond 250, shown as
    /// 01:15:250. Milliseconds are not padded, so a value of 5 prints as 5.
    /// </summary>
    private void GameTime()
    {
        // Looks up the Timer object on every call, replacing the textClock set in Start.
        GameObject result = GameObject.Find("Timer");
        textClock = result.GetComponent<TextMeshProUGUI>();

        minute = (int)(Time.timeSinceLevelLoad/60);
        second = (int)(Time.timeSinceLevelLoad%60);
        millisecond = (int)(Time.timeSinceLevelLoad*1000)%1000;
        textClock.text = "Timer\n" + LeadingZero(minute) + ":" + LeadingZero(second) + ":" + millisecond;
    }

    #region Game Play Code
    /// <summary>
    /// Called with the held marble's cell and the clicked cell. A move is committed only if
    /// ValidMove accepts it, the step passes the distance checks and a marble sits in the
    /// jumped-over cell. Otherwise the held marble snaps back to its cell, and a target that
    /// ValidMove refuses is passed on to SelectPiece so that click can pick a new marble.
    /// </summary>
    private void TryMove(int x1, int y1, int x2, int y2)
    {
        // The old start piece position 
        startDrag = new Vector2(x1, y1);

        // The destination 
        endDrag = new Vector2(x2, y2);

        // get the piece
        selectedPiece = pieces[x1, y1];

        // if drag outside the board
        if (x2 < 0 || x2 >= 7 || y2 < 0 || y2 >= 7)
        {
            // Snaps the marble back to its cell and drops the selection.
            if (selectedPiece != null)
                MovePiece(selectedPiece, x1, y1);

            startDrag = Vector2.zero;
            selectedPiece = null;
            return;
        }
        // Move 
        if (selectedPiece != null)
        {
            // if double click on the same marble
            if (endDrag == startDrag)
            {
                // Clicking the held marble again drops the selection and leaves the board
                // unchanged.
                MovePiece(selectedPiece, x1, y1);
                startDrag = Vector2.zero;
                selectedPiece = null;
                return;
            }

            // Check moves validation
            if (selectedPiece.ValidMove(pieces, x1, y1, x2, y2))
            {
                // move diagonally
                if (Mathf.Abs(x1 - x2) == 2 || Mathf.Abs(x1 - x2) == 0)
                {
                    // Passes when the column change is 0 or 2 and the row change is not 1.
                    // Example: (2,3) to (4,3) gives 2 and 0 and passes; (2,3) to (4,4) gives 2 and
                    // 1 and is stopped here.
                    if (Mathf.Abs(y1 - y2) != 1) // To prevent horizontal movements
                    {
                        selectedPiece.Unselect();


                        // Take the marble out (kill it)
                        Piece p = pieces[(x1 + x2) / 2, (y1 + y2) / 2];
                        // The jumped-over cell is the integer midpoint, e.g. (2,3) to (4,3) gives
                        // (3,3); if it is empty, hasKilled stays false and the move is undone
                        // below.
                        if (p != null)
                        {
                            pieces[(x1 + x2) / 2, (y1 + y2) / 2] = null;
                            Destroy(p.gameObject);

                            // A fresh marble object is spawned to go to target in place of the
                            // destroyed one; it is not added to the grid.
                            GameObject result = Instantiate(boardPieces);
                            result.transform.SetParent(transform);


                            // Its body contains no yield, so it runs to the end right here; the
                            // returned value is not used.
                            MoveObject(result);

                            hasKilled = true;

                            Score();
                            PiecesLeft();
                            
                        }
                    }
                }

                // If we can't jump, then just go back to the same original position
                if (!hasKilled)
                {
                    // Undoes a move that captured nothing: the marble goes back to its start cell
                    // and the selection is dropped.
                    MovePiece(selectedPiece, x1, y1);
                    startDrag = Vector2.zero;
                    selectedPiece = null;
                    return;
                }



                // set the new position 
                pieces[x2, y2] = selectedPiece;

                // set the old position 
                pieces[x1, y1] = null;


                // set the transform to the new piece
                MovePiece(selectedPiece, x2, y2);

                // Must run after a capture so hasKilled is false again; otherwise the next
                // non-capturing move would be committed.
                EndTurn();
            }
            else
            {
                // ValidMove refused the move: the held marble goes back, and the clicked cell
                // becomes a new selection attempt.
                MovePiece(selectedPiece, x1, y1);
                startDrag = Vector2.zero;
                selectedPiece.Unselect();
                selectedPiece = null;
                SelectPiece(x2, y2);
                return;
            }
        }
    }

    /// <summary>
    /// Moves the spawned marble to target and attaches DonotGoThroughThings and AccelerometerInput.
    /// Because nothing in it yields, calling it runs the whole body at once.
    /// </summary>
    IEnumerator MoveObject(GameObject p)
    {
        // Lerp with t = 1 returns target.position exactly, so transform.position plays no part in
        // the result.
        p.transform.position = Vector3.Lerp(transform.position, target.position, 1f);

        /* Add Physics to the Marble */
        p.AddComponent<DonotGoThroughThings>();
        p.AddComponent<AccelerometerInput>();
        return null;
    }

    /// <summary>
    /// Decrements piecesCount and shows it; after the first capture the label reads 31.
    /// </summary>
    private void PiecesLeft()
    {
 
        piecesCount = piecesCount - 1;
        GameObject result = GameObject.FindGameObjectWithTag("piecesLeft");
        TextMeshProUGUI textNumPiecesLeft = result.GetComponent<TextMeshProUGUI>();
        textNumPiecesLeft.text = "Left\n" + piecesCount;

    }

    /// <summary>
    /// Adds one point per capture; after three captures the label shows 3.
    /// </summary>
    private void Score()
    {
        score = score + 1;
        GameObject result = GameObject.FindGameObjectWithTag("score");
        TextMeshProUGUI textnumScore = result.GetComponent<TextMeshProUGUI>();
        textnumScore.text = "Score\n" + score;
    }

    /// <summary>
    /// Clears the selection and the capture flag so the next click starts a fresh selection.
    /// </summary>
    private void EndTurn()
    {
        selectedPiece = null;
        startDrag = Vector2.zero;

        hasKilled = false;
    }

    // This function is for updating the mouse position
    private void UpdateMouseOver()
    {
        // Without a main camera, mouseOver keeps its previous value.
        if (!Camera.main)
        {
            return;
        }
        RaycastHit hit;
        // Project the mouse position to the 3D world and return the position of the object hitted by the ray and save it as hit
        if (Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out hit, 25.0f, LayerMask.GetMask("BoardPlane")))
        {
            // Truncation toward zero turns a hit at x = 0.0 into (int)3.5 = 3; a hit just left of
            // the board, such as x = -3.9, gives (int)(-0.4) = 0 and still counts as column 0.
            mouseOver.x = (int)(hit.point.x - boardoffset.x);
            mouseOver.y = (int)(hit.point.z - boardoffset.z);
        }
        else
        {
            // -1 on both axes makes the bounds test in Update ignore the click.
            mouseOver.x = -1;
            mouseOver.y = -1;
        }
    }
    /// <summary>
    /// Lifts the given marble one unit above the point where the mouse ray meets the board plane;
    /// with no camera or no hit, it leaves the marble where it is.
    /// </summary>
    private void UpdatePieceDrag(Piece p)
    {
        if (!Camera.main)
        {
            return;
        }
        RaycastHit hit;
        // Project the mouse position to the 3D world and return the position of the object hitted by the ray and save it as hit
        if (Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out hit, 25.0f, LayerMask.GetMask("BoardPlane")))
        {
            p.transform.position = hit.point + Vector3.up;
        }
    }

    /// <summary>
    /// Plays the tap sound, clears the previous highlight and holds the marble at (x, y) if there
    /// is one. Clicking an empty cell leaves selectedPiece null, so the next click is again a
    /// selection.
    /// </summary>
    private void SelectPiece(int x, int y)
    {
        Singleton<UIAudioManager>.s_Instance.MarbleTapSound();
        // if thier is any selected piece and a user want to click another piece, this will ensure that the last selected piece will be unselected
        if (m_lastSelectedPiece != null)
        {
            m_lastSelectedPiece.Unselect();
        }
        if (x < 0 || x > pieces.Length || y < 0 || y > pieces.Length)
        {
            return;
        }
        // Access the position of the x,y in the two-dimentional array
        Piece p = pieces[x, y];
        // if ther is a marble in that position 
        if (p != null)
        {
            selectedPiece = p;
            p.Select();
            // mouseOver was set this frame by UpdateMouseOver and equals the clicked cell, so
            // startDrag records where the held marble sits.
            startDrag = mouseOver;
        }
        // Stored even when null, so clicking an empty hole leaves nothing to unselect next time.
        m_lastSelectedPiece = p;
    }
#endregion

    /// <summary>
    /// Creates one marble from the boardPieces prefab under this object, registers its Piece in the
    /// grid and places it at the cell.
    /// </summary>
    private void GeneratePiece(int x, int y)
    {
        GameObject result = Instantiate(boardPieces);
        result.transform.SetParent(transform);

        Piece p = result.GetComponent<Piece>();
        pieces[x, y] = p;
        MovePiece(p, x, y);
    }
    /// <summary>
    /// Turns a cell index into a world position: x along world right, y along world forward, plus
    /// both offsets.
    /// </summary>
    private void MovePiece(Piece p, int x, int y)
    {

        p.transform.position = (Vector3.right * x) + (Vector3.forward * y) + boardoffset + pieceOffset;
    }

    /// <summary>
    /// Fills rows 0, 1, 5 and 6 at columns 2 to 4, row 3 at every column but 3, and rows 2 and 4 at
    /// all seven columns. That gives 12 + 6 + 14 = 32 marbles with the centre (3,3) left empty.
    /// GeneratePiece receives (j, i), so i is the row.
    /// </summary>
    private void GenerateMindManagerBoard()
    {
        for (int i = 0; i < 7; i++)
        {
            if (i == 0 || i == 1)
            {
                for (int j = 2; j < 5; j++)
                {
                    GeneratePiece(j, i);
                }
            }
            else
            {
                if (i == 3)
                {
                    for (int j = 0; j < 7; j++)
                    {
                        if (j != 3)
                            GeneratePiece(j, i);
                    }
                }
                else
                {
                    if (i == 5 || i == 6)
                    {
                        for (int j = 2; j < 5; j++)
                        {
                            GeneratePiece(j, i);
                        }
                    }

                    else
                        for (int j = 0; j < 7; j++)
                        {
                            GeneratePiece(j, i);
                        }

                }
            }

        }
    }
}
