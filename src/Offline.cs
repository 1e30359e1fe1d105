/*
 * Runs a single-player peg-jumping board on a 7x7 grid of Piece components. The board is filled in
 * a cross shape with the centre left empty. Each frame, unless time is paused, the code checks for
 * game over, updates the clock and maps the pointer to a board cell by raycasting onto the
 * "BoardPlane" layer. A first click selects a piece. A second click is passed to TryMove, which
 * uses Piece.ValidMove, removes the jumped piece and updates the score and pieces-left labels. The
 * selection state is shared across frames, and so is a flag marking that a capture happened.
 */
using System.Collections;
using System.Collections.Generic;
using System;
using UnityEngine;
using TMPro;

public class Offline : MonoBehaviour
{
    /// <summary>
    /// Indexed [x, y], with x along world right and y along world forward; null means an empty
    /// hole, and the cells outside the cross are always null.
    /// </summary>
    public Piece[,] pieces = new Piece[7, 7];
    public GameObject boardPieces;
    /// <summary>
    /// Holds the cell under the pointer, or (-1, -1) when the raycast misses the board.
    /// </summary>
    private Vector2 mouseOver;
    private Piece selectedPiece;
    /// <summary>
    /// The cell of the currently selected piece, taken from mouseOver when the piece is selected.
    /// </summary>
    private Vector2 startDrag;
    private Vector2 endDrag;
    private Piece m_lastSelectedPiece;
    private int score;
    private int piecesCount;
    private GameObject gameOverObject;
    public Transform target;
    private int count;
    private int i = 0;
    private int j = 0;
    private int xx = 0;
    private int yy = 0;
    /// <summary>
    /// Set only when a jump removed a piece; TryMove commits the move only when it is true, and
    /// EndTurn clears it again.
    /// </summary>
    private bool hasKilled;
    /// <summary>
    /// Once set, Update stops running the game-over check and the clock and ignores further clicks.
    /// </summary>
    private bool gameOverCheck = false;
    /// <summary>
    /// The world offset of cell (0,0)'s corner; pieceOffset then centres a piece in its cell, e.g.
    /// cell (3,3) lands at x = 3 − 3.5 + 0.5 = 0, z = 3 − 2.7 + 0.5 = 0.8.
    /// </summary>
    private Vector3 boardoffset = new Vector3(-3.5f, 0, -2.7f);
    private Vector3 pieceOffset = new Vector3(0.5f, 0f, 0.5f);

    void Start()        //calls function for creating a board
    {
        yy = 0;
        GenerateMindManagerBoard();
        score = 0;
        // Matches the 32 pieces that GenerateMindManagerBoard creates.
        piecesCount = 32;
        count = 32;
        gameOverObject = GameObject.FindGameObjectWithTag("gameOver");
        // FindGameObjectWithTag only finds active objects, so the game-over panel must start
        // active; it is then hidden until CheckPieces shows it.
        gameOverObject.SetActive(false);
        textClock = GetComponent<TextMeshProUGUI>();
        Singleton<AdsManager>.s_Instance.ShowBannerAd();
        Singleton<AdsManager>.s_Instance.ShowBannerAdTop();
    }

    void Update()
    {
        // While a tutorial panel has the time scale at 0, everything below is skipped, including
        // input.
        if (Time.timeScale != 0)        //condition for stop time
        {
            if (!gameOverCheck)
            {
                CheckPieces();      //checks the pieces
                GameTime();     //performs the task of clock
            }
            UpdateMouseOver();
            // The casts truncate the cell coordinates, and the (-1, -1) miss value fails the range
            // check below.
            int x = (int)mouseOver.x;
            int y = (int)mouseOver.y;
            if (Input.GetMouseButtonDown(0) && !gameOverCheck)        //every mouse input on the board
            {
                Debug.Log("x: " + x + "y: " + y);
                if (x >= 0 && y >= 0 && x <= 6 && y <= 6)
                {
                    // The first click picks a piece and the second click is the target. Corner
                    // cells outside the cross are rejected later by ValidMove.
                    if (selectedPiece == null)
                    {
                        SelectPiece(x, y); //select the peice we want to move
                    }
                    else
                    {
                        // The source cell comes from startDrag rather than from the clicked cell,
                        // so the remembered selection is what moves.
                        TryMove((int)startDrag.x, (int)startDrag.y, x, y);      //move the selected piece
                    }
                }
            }
        }
    }

    /// <summary>
    /// Returns 3 when the three middle cells of row 0 are all filled and 0 otherwise, the same test
    /// as Piece.CheckRow0.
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
    /// Declares game over when no jump seems possible. The scan counts isolated pieces
    /// (CheckNearByPieces returns 1) in totalPieces and every piece in totalNearByPieces. When the
    /// two counts are equal, every remaining piece is isolated, e.g. a single piece left gives 1 ==
    /// 1.
    /// </summary>
    private void CheckPieces()
    {
        int totalPieces = 0;
        int totalNearByPieces = 0;
        int pieces3Row0 = 0;
        int pieces3Row6 = 0;
        int pieces3Column0 = 0;
        int pieces3Column6 = 0;
        int piecesDiagonal1 = 0;
        int piecesDiagonal2 = 0;
        yy = 0;
        while (yy < 7)
        {
            xx = 0;
            while ( xx < 7)
            {
               if (pieces[xx,yy] != null)  //check pieces
               {
                   int isNearByPieces = pieces[xx, yy].CheckNearByPieces(pieces, xx, yy);
                   // These line checks read fixed cells of the whole board, so any piece returns
                   // the same value. They are only refreshed when the scan meets a piece.
                   pieces3Row0 = pieces[xx, yy].CheckRow0(pieces);
                   pieces3Row6 = pieces[xx, yy].CheckRow6(pieces);
                   pieces3Column0 = pieces[xx, yy].CheckColumn0(pieces);
                   pieces3Column6 = pieces[xx, yy].CheckColumn6(pieces);
                   piecesDiagonal1 = pieces[xx, yy].CheckDiagonal1(pieces);
                   piecesDiagonal2 = pieces[xx, yy].CheckDiagonal2(pieces);
                   if (isNearByPieces == 1)
                    {
                    totalPieces += 1;
                    }
                    if (isNearByPieces == 1 || isNearByPieces == 2 )
                    {
                        totalNearByPieces += 1;
                    }
                    
               }
                // The decision is made once, after the last cell (6,6), when both totals are
                // complete.
                if (yy == 6 && xx == 6) 
                {
                    // The second test subtracts 3 for each full edge or diagonal triple. For
                    // example, if only (2,0), (3,0) and (4,0) remain, totalPieces is 0 and
                    // totalNearByPieces is 3, and row 0 gives 0 == 3 − 3, so the game ends.
                    if (totalPieces == totalNearByPieces || totalPieces == totalNearByPieces - pieces3Row0 - pieces3Row6 - pieces3Column0 - pieces3Column6 - piecesDiagonal1 - piecesDiagonal2)
                    {
                        gameOverObject.SetActive(true);
                        Singleton<UIAudioManager>.s_Instance.GameOverSound();
                        gameOverCheck = true;
                    }
                }
                xx++;
            }
            yy++;
        }
    }

    /// <summary>
    /// Pads to at least two digits: 5 becomes "05", while 123 stays "123".
    /// </summary>
    private string LeadingZero(int n)
    {
        return n.ToString().PadLeft(2, '0');
    }

    /// <summary>
    /// Reads the time since the scene loaded and looks up the "Timer" object again on every call.
    /// For example, 125.25 s gives minute "02", second "05" and millisecond 125250 % 1000 = "250",
    /// which is not padded.
    /// </summary>
    private void GameTime()
    {
        GameObject timerObject = GameObject.Find("Timer");
        textClock = timerObject.GetComponent<TextMeshProUGUI>();
        minute = LeadingZero((int)(Time.timeSinceLevelLoad / 60));
        second = LeadingZero((int)(Time.timeSinceLevelLoad % 60));
        millisecond = (int)(Time.timeSinceLevelLoad * 1000) % 1000 + "";
        textClock.text = "Timer\n" + minute + ":" + second + ":" + millisecond;  //Show time on canvas
    }

    /// <summary>
    /// The arguments overwrite startDrag and selectedPiece, so the source cell decides which piece
    /// moves.
    /// </summary>
    private void TryMove(int x1, int y1, int x2, int y2)    //Function to move pieces
    {
        startDrag = new Vector2(x1, y1);
        endDrag = new Vector2(x2, y2);
        selectedPiece = pieces[x1, y1];
        if ( x2 < 0 || x2 >= 7 || y2 < 0 || y2 >= 7)    // Check if the piece is out of the board
        {
            if (selectedPiece != null)
            {
                MovePiece(selectedPiece, x1, y1);       // Take the piece back to initial place
            }
            startDrag = Vector2.zero;       
            selectedPiece = null;
            return;
        }

        if (selectedPiece != null)      //if a piece is selected and we want to move that piece
        {
            // Clicking the selected cell again cancels the selection.
            if (endDrag == startDrag)   // if the selection is cancelled
            {
                MovePiece(selectedPiece, x1, y1);
                startDrag = Vector2.zero;
                selectedPiece = null;
                return;
            }
            if (selectedPiece.ValidMove(pieces, x1, y1, x2, y2))    //condition for valid move
            {
                
                // A capture is only taken for a horizontal distance of 2 or 0 and a vertical
                // distance other than 1. The jumped cell is the integer midpoint, e.g. (2,3)→(4,3)
                // removes (3,3).
                if (Mathf.Abs(x1 - x2) == 2 || Mathf.Abs(x1 - x2) == 0)
                {
                    if (Mathf.Abs(y1 - y2) != 1)
                    {
                        selectedPiece.Unselect();
                        Piece p = pieces[(x1 + x2) / 2, (y1 + y2) / 2];
                        if (p != null)      // To check if the piece to be killed is not null
                        {
                            // The cell is cleared before the object is destroyed, so later scans
                            // of the array never reach the destroyed piece.
                            pieces[(x1 + x2) / 2, (y1 + y2) / 2] = null;
                            Destroy(p.gameObject);       //Destroy the piece that has been killed by destroying the gameobject
                            GameObject marble = Instantiate(boardPieces);      //Instantiate a copy of the captured marble
                            marble.transform.SetParent(transform);
                            // MoveObject has no yield, so calling it runs its body at once and
                            // returns null, without a coroutine.
                            MoveObject(marble);
                            hasKilled = true;
                            Score();
                            PiecesLeft();
                        }
                    }
                }
                    // Only a move that removed a piece is committed; otherwise the piece snaps
                    // back and the selection is cleared.
                    if (!hasKilled)
                    {
                        MovePiece(selectedPiece, x1, y1);
                        startDrag = Vector2.zero;
                        selectedPiece = null;
                        return;
                    }
               
 
                // The array is updated before EndTurn resets the selection state, so the next
                // CheckPieces sees the new layout.
                pieces[x2, y2] = selectedPiece;     //the head to which the piece has to move
                pieces[x1, y1] = null;      //the initial cell from where the piece to be moved
                MovePiece(selectedPiece, x2, y2);
                EndTurn();      // Popular implementation, end the turn after making a move
            }
            else        //If the move is invalid
            {
                // On an invalid move the clicked target is tried as a new selection, so clicking
                // another piece switches to it, while an empty cell leaves nothing selected.
                MovePiece(selectedPiece, x1, y1);
                startDrag = Vector2.zero;
                selectedPiece.Unselect();
                selectedPiece = null;
                SelectPiece(x2, y2);
                return;
            }
        }
    }

    IEnumerator MoveObject(GameObject p)        // Function to give effect to the killed piece
    {
        // Lerp with t = 1 returns target.position exactly, so the marble is placed at the target.
        p.transform.position = Vector3.Lerp(transform.position, target.position, 1.0f);
        p.AddComponent<DonotGoThroughThings>();
        p.AddComponent<AccelerometerInput>();
        return null;
    }

    private void PiecesLeft()       //shows total pieces left on the game canvas
    {
        // Decrements before the label is written, e.g. the first capture shows "Left" and 31 on
        // two lines, since '\n' joins the strings as a newline.
        piecesCount--;
        GameObject left = GameObject.FindGameObjectWithTag("piecesLeft");
        TextMeshProUGUI textPiecesLeft = left.GetComponent<TextMeshProUGUI>();
        textPiecesLeft.text = "Left" + '\n' + piecesCount;
    }

    private void Score()        //Score ticker on the game canvas
    {
        // One point per capture, so score plus piecesCount stays 32.
        score++;
        GameObject Score = GameObject.FindGameObjectWithTag("score");
        TextMeshProUGUI textScore = Score.GetComponent<TextMeshProUGUI>();
        textScore.text = "Score" + '\n' + score;
    }

    private void EndTurn()      //Marks the end of turn
    {

        selectedPiece = null;
        startDrag = Vector2.zero;
        hasKilled = false;
    }

    /// <summary>
    /// Casts a ray from the main camera through the pointer, up to 25 units long, and only against
    /// the BoardPlane layer.
    /// </summary>
    private void UpdateMouseOver()
    {
        // overall camera view
        if (!Camera.main)
        {
            return;
        }
        RaycastHit info;
        if (Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out info, 25.0f,
            LayerMask.GetMask("BoardPlane")))
        {
            // Converts the hit point to a cell, e.g. x = 0.2, z = 1.1 gives (int)3.7 = 3 and
            // (int)3.8 = 3; truncation toward zero also maps values between −1 and 0 to cell 0.
            mouseOver.x = (int)(info.point.x - boardoffset.x);
            mouseOver.y = (int)(info.point.z - boardoffset.z);
        }
        else
        {
            mouseOver.x = -1;
            mouseOver.y = -1;
        }
    }

    private void UpdatePieceDrag(Piece p)
    {
        if (!Camera.main)
        {
            return;
        }
        RaycastHit info;
        if (Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out info, 25.0f,
            LayerMask.GetMask("BoardPlane")))
        {
            // Lifts the piece one unit above the board point under the pointer.
            p.transform.position = info.point + Vector3.up;
        }
    }

    private void SelectPiece(int x, int y)      //function to select the desired cell
    {
        // The tap sound and the clearing of the previous highlight happen even when the clicked
        // cell is empty.
        Singleton<UIAudioManager>.s_Instance.MarbleTapSound();
        if (m_lastSelectedPiece != null)
            m_lastSelectedPiece.Unselect();

        if (x < 0 || x > pieces.Length || y < 0 || y > pieces.Length)
            return;
 
        Piece p = pieces[x, y];   //select the desired piece
 
        if (p != null)
        {
            selectedPiece = p;
            p.Select();         //triggers the function to select a piece
            // In both callers mouseOver holds the clicked cell, so startDrag equals (x, y).
            startDrag = mouseOver;
        }
 
        // Is also set to null when the cell is empty, so the next call has nothing to unselect.
        m_lastSelectedPiece = p;
        
    }

    private void GeneratePiece(int x, int y)    //create the piece
    {
        // The boardPieces prefab must carry a Piece component, otherwise the array stores null.
        GameObject p = Instantiate(boardPieces);  //instantiate how much pieces are required
        p.transform.SetParent(transform);
        Piece piece = p.GetComponent<Piece>();
        pieces[x, y] = piece;
        MovePiece(piece, x, y);        //move the piece to its default position
    }

    private void MovePiece(Piece p, int x, int y)   //function to move the pieces
    {
        Vector3 position = (Vector3.right * x) + (Vector3.forward * y) + boardoffset + pieceOffset;
        p.transform.position = position;
    }

    /// <summary>
    /// Rows 0, 1, 5 and 6 get columns 2–4 (12 pieces), rows 2 and 4 get all 7 (14), and row 3 gets
    /// all but the centre (6). That makes 32 pieces, with (3,3) left as the one empty hole.
    /// </summary>
    private void GenerateMindManagerBoard()     //function to create the mind manager board
    {
        for (int j= 0; j < 7; j++)
        {
            if (j == 0 || j == 1 || j == 5 || j == 6)
            {
                for (int i = 2; i < 5; i++)
                {
                    GeneratePiece(i, j);
                }
            }
            else if (j == 3)
            {
                for (int i = 0; i < 7; i++)
                {
                    if (i != 3)
                    {
                        GeneratePiece(i, j);
                    }
                }
            }
            else
            {
                for (int i = 0; i < 7; i++)
                {
                    GeneratePiece(i, j);
                }
            }
        }
    }


    /// <summary>
    /// These are static, so the clock strings are shared by every instance of this component.
    /// </summary>
    private static string minute, second, millisecond;
    private TextMeshProUGUI textClock;
    private int gamePlayed;
}
