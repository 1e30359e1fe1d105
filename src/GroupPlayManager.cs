/*
 * Runs a peg-solitaire style board on a 7x7 grid: it builds 32 pieces in a cross shape, turns
 * mouse clicks into cell coordinates, and removes a piece when another jumps over it. Each frame
 * Update checks for game over and refreshes the timer, then maps the cursor to a cell with a
 * raycast. The first click selects a piece and the second tries to move it there. pieces holds the
 * board state, indexed [x, y], and must stay in step with the piece objects' positions, which
 * MovePiece derives from those indexes. Each capture spawns a loose marble at target and updates
 * the score and pieces-left texts.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GroupPlayManager : MonoBehaviour {
    public GameObject boardPieces;
    /// <summary>
    /// Null cells are empty squares or the corners outside the cross.
    /// </summary>
    public Piece[,] pieces = new Piece[7, 7];
    Piece m_lastSelectedPiece;
    Vector2 mouseOver;
    /// <summary>
    /// Turns cell indexes into world positions; UpdateMouseOver subtracts it again to map ray hits
    /// back to cells.
    /// </summary>
    Vector3 boardoffset = new Vector3(-3.5f, 0, -2.7f);
    Vector3 pieceOffset = new Vector3(0.5f, 0, 0.5f);
    Piece selectedPiece;
    /// <summary>
    /// Cell of the selected piece; it is reset to Vector2.zero whenever the selection is cleared.
    /// </summary>
    Vector2 startDrag;
    Vector2 endDrag;
    int score;
    int piecesCount;
    GameObject gameOverObject;
    public Transform target;
    int count;
    /// <summary>
    /// Loop counters for CheckPieces, kept as fields.
    /// </summary>
    private int xx;
    private int yy;
    /// <summary>
    /// Set by a capture in TryMove and cleared by EndTurn; a valid move that captures nothing is
    /// undone.
    /// </summary>
    bool hasKilled;
    bool gameOverCheck;
    static string minute;
    static string second;
    static string millisecond;
    Text textClock;

	// Use this for initialization
	void Start () {
        yy = 0;

        GenerateMindManagerBoard();
        score = 0;
        // 32 is the number of pieces GenerateMindManagerBoard places.
        piecesCount = 32;
        count = 32;

        gameOverObject = GameObject.FindGameObjectWithTag("gameOver");
        gameOverObject.SetActive(false);
        
        textClock = GetComponent<Text>();
    }
	
	// Update is called once per frame
	void Update () {
		// After game over the checks and the clock stop, but cursor tracking goes on.
		if(!gameOverCheck)
        {
            CheckPieces();
            GameTime();

        }
        
        UpdateMouseOver();
        int x = (int)mouseOver.x;
        int y = (int)mouseOver.y;

        // A click that misses the board plane gives -1 from UpdateMouseOver and is ignored here.
        if (Input.GetMouseButtonDown(0) && !gameOverCheck && x >= 0 && y >= 0 && x <= 6 && y <= 6)
        {
            Debug.Log(selectedPiece);
            if (selectedPiece == null)
            {
                SelectPiece(x, y);
            }
            else
            {
                // startDrag holds the selected piece's cell, set by SelectPiece.
                TryMove((int)startDrag.x, (int)startDrag.y, x, y);
            }
        }
	}

    /// <summary>
    /// Returns 3 when cells (2,0), (3,0) and (4,0) are all occupied, otherwise 0.
    /// </summary>
    public int CheckBorderPieces(Piece[,] board)
    {
        if (board[2,0] != null && board[3,0] != null && board[4,0] != null )
            return 3;
        return 0;
    }
    /// <summary>
    /// Scans every cell each frame. Pieces for which CheckNearByPieces returns 1 count toward
    /// leftPieces, and those returning 1 or 2 count toward piecesOnBoard.
    /// </summary>
    private void CheckPieces()
    {
        int leftPieces = 0;
        int piecesOnBoard = 0;
        int row0 = 0;
        int row6 = 0;
        int column0 = 0;
        int column6 = 0;
        int diagonal1 = 0;
        int diagonal2 = 0;
        yy = 0;
        while (yy < 7)
        {
            xx = 0;
            while (xx < 7)
            {
                if (pieces[xx, yy] != null)
                {
                    int nearByPieces = pieces[xx, yy].CheckNearByPieces(pieces, xx, yy);
                    // These six values are overwritten at each occupied cell, so the final test
                    // uses the values from the last occupied cell visited.
                    row0 = pieces[xx, yy].CheckRow0(pieces);
                    row6 = pieces[xx, yy].CheckRow6(pieces);
                    column0 = pieces[xx, yy].CheckColumn0(pieces);
                    column6 = pieces[xx, yy].CheckColumn6(pieces);
                    diagonal1 = pieces[xx, yy].CheckDiagonal1(pieces);
                    diagonal2 = pieces[xx, yy].CheckDiagonal2(pieces);
                    if (nearByPieces == 1)
                    {
                        leftPieces++;
                    }
                    if (nearByPieces == 1 || nearByPieces == 2)
                    {
                        piecesOnBoard += 1;
                    }
                }
                // The test runs once per scan, at the last cell, after every piece has been
                // counted; a scan that counts nothing gives 0 == 0 and also ends the game.
                if (yy == 6 && xx == 6)
                {
                    if (leftPieces == piecesOnBoard || leftPieces == (piecesOnBoard - row0 - row6 -column0 - column6 -diagonal1- diagonal2))
                    {
                        gameOverObject.SetActive(true);
                        GameObject gameOverMessage = GameObject.FindGameObjectWithTag("GameOverMessage");
                        // Both placeholders are {0}, so piecesCount fills both.
                        gameOverMessage.GetComponent<Text>().text = string.Format("You have {0} pieces left so you have mind level of {0}",piecesCount);
                        gameOverCheck = true;
                        
                    }
                    return;
                }
                xx++;
            }
            yy++;
        }
    }
    string LeadingZero(int n)
    {
        return n.ToString().PadLeft(2, '0');
    }
    /// <summary>
    /// Example: 125.5 seconds since load gives minute 125/60 = "02", second 125%60 = "05", and
    /// 125500%1000 = "500", shown as "Timer\n02:05:500".
    /// </summary>
    private void GameTime()
    {
        GameObject clock = GameObject.Find("Timer");
        textClock = clock.GetComponent<Text>();
        minute = LeadingZero((int)Time.timeSinceLevelLoad / 60);
        second = LeadingZero((int)Time.timeSinceLevelLoad % 60);
        millisecond = ((int)(Time.timeSinceLevelLoad * 1000) % 1000).ToString().PadLeft(3, '0');
        textClock.text = "Timer" + "\n" + minute + ":" + second + ":" + millisecond;
    }
    /// <summary>
    /// A move succeeds only when ValidMove accepts it and it jumps over an occupied cell. In that
    /// case the jumped piece is removed and the mover takes the target cell; in every other case
    /// the piece snaps back to its old cell.
    /// </summary>
    private void TryMove(int x1, int y1, int x2, int y2)
    {
        startDrag = new Vector2(x1, y1);
        endDrag = new Vector2(x2, y2);
        selectedPiece = pieces[x1, y1];
        // A target off the grid returns the piece to its cell and clears the selection.
        if (x2 < 0 || x2 >= 7 || y2 < 0 || y2 >= 7)
        {
            if (selectedPiece != null)
                MovePiece(selectedPiece, x1, y1);
            startDrag = Vector2.zero;
            selectedPiece = null;
            return;
        }
        if (selectedPiece != null)
        {
            // Clicking the selected piece again deselects it.
            if (endDrag == startDrag)
            {
                MovePiece(selectedPiece, x1, y1);
                startDrag = Vector2.zero;
                selectedPiece = null;
                return;
            }
            if (selectedPiece.ValidMove(pieces, x1, y1, x2, y2) == true)
            {
                // A jump moves two cells in a straight or diagonal line: (2,3) to (4,3) removes
                // (3,3), (2,3) to (2,5) removes (2,4), and (2,2) to (4,4) removes (3,3).
                if (Mathf.Abs(x1 - x2) == 2 || Mathf.Abs(x1 - x2) == 0)
                {
                    if(Mathf.Abs(y1-y2)!=1)
                    {
                        selectedPiece.Unselect();
                        Piece pieceToKill = pieces[(x1 + x2) / 2, (y1 + y2) / 2];
                        if (pieceToKill != null)
                        {
                            pieces[(x1 + x2) / 2, (y1 + y2) / 2] = null;
                            Destroy(pieceToKill.gameObject);
                            // The captured piece is replaced by a free marble that gets
                            // accelerometer and collision components instead of a board cell.
                            GameObject marble = Instantiate(boardPieces);
                            marble.transform.SetParent(transform);
                            MoveObject(marble);
                            hasKilled = true;
                            Score();
                            PiecesLeft();
                        }
                    }
                }
                // Without a capture the board array is left unchanged and the piece is drawn back
                // at its start cell.
                if (hasKilled == false)
                {
                    MovePiece(selectedPiece, x1, y1);
                    startDrag = Vector2.zero;
                    selectedPiece = null;
                    return;
                }
                // The array is updated before MovePiece so the board and the piece's position
                // agree.
                pieces[x2, y2] = selectedPiece;
                pieces[x1, y1] = null;
                MovePiece(selectedPiece, x2, y2);
                EndTurn();
            }
            else
            {
                // An invalid target becomes a new selection, so clicking another piece switches to
                // it.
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
    /// The method has no yield, so calling it runs the body at once without a coroutine; a Lerp
    /// with t = 1 returns target.position.
    /// </summary>
    IEnumerator MoveObject(GameObject p)
    {
        p.transform.position = Vector3.Lerp(transform.position, target.position, 1);
        p.AddComponent<DonotGoThroughThings>();
        p.AddComponent<AccelerometerInput>();
        return null;
    }
    private void PiecesLeft()
    {
        piecesCount--;
        GameObject piece = GameObject.FindGameObjectWithTag("piecesLeft");
        Text txtPiece = piece.GetComponent<Text>();
        txtPiece.text = "Left" + "\n" + piecesCount;
    }
    private void Score()
    {
        score++;
        GameObject scoreObject = GameObject.FindGameObjectWithTag("score");
        Text txtScore = scoreObject.GetComponent<Text>();
        txtScore.text = "Score" + "\n" + score;
    }
    private void EndTurn()
    {
        selectedPiece = null;
        startDrag = Vector2.zero;
        hasKilled = false;
    }
    /// <summary>
    /// Example: a hit at x = 0.2, z = -2.0 gives (int)(0.2 + 3.5) = 3 and (int)(-2.0 + 2.7) = 0,
    /// which is cell (3, 0).
    /// </summary>
    private void UpdateMouseOver()
    {
        if (!Camera.main)
        {
            return;
        }
        RaycastHit hit;
        if (Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out hit, 25.0f, LayerMask.GetMask("BoardPlane")))
        {
            mouseOver.x = (int)(hit.point.x - boardoffset.x);
            mouseOver.y = (int)(hit.point.z - boardoffset.z);
        }
        else
        {
            mouseOver.x = -1;
            mouseOver.y = -1;
        }
    }
    /// <summary>
    /// Keeps a piece one unit above the point where the cursor ray meets the board plane.
    /// </summary>
    private void UpdatePieceDrag(Piece p)
    {
        if (!Camera.main)
        {
            return;
        }
        RaycastHit hit;
        if (Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out hit, 25, LayerMask.GetMask("BoardPlane")))
        {
            p.transform.position = hit.point + Vector3.up;
        }
    }
    /// <summary>
    /// Any earlier selection is always unselected, and m_lastSelectedPiece is set even when the
    /// clicked cell is empty.
    /// </summary>
    private void SelectPiece(int x, int y)
    {
        if (m_lastSelectedPiece != null)
        {
            m_lastSelectedPiece.Unselect();
        }
        if (x < 0 || x > pieces.Length || y < 0 || y > pieces.Length)
            return;
        Piece p = pieces[x, y];
        if (p != null)
        {
            selectedPiece = p;
            p.Select();
            startDrag = mouseOver;
        }
        m_lastSelectedPiece = p;
    }
    private void GeneratePiece(int x, int y)
    {
        GameObject go = Instantiate(boardPieces);
        go.transform.SetParent(transform);
        Piece p = go.GetComponent<Piece>();
        pieces[x, y] = p;
        MovePiece(p, x, y);
    }
    /// <summary>
    /// Example: cell (3,3) goes to (3 - 3.5 + 0.5, 0, 3 - 2.7 + 0.5) = (0, 0, 0.8).
    /// </summary>
    private void MovePiece(Piece p, int x, int y)
    {
        Vector3 pos = Vector3.right * x + Vector3.forward * y + boardoffset + pieceOffset;
        p.transform.position = pos;
    }
    /// <summary>
    /// Rows 0, 1, 5 and 6 get columns 2 to 4 (12 pieces), rows 2 and 4 get all seven (14), and row
    /// 3 gets every column but the centre (6), 32 in all.
    /// </summary>
    private void GenerateMindManagerBoard()
    {
        for (int i = 0; i < 7; i++)
        {
            if (i == 0 || i == 1 || i == 5 || i == 6)
            {
                for (int j = 2; j < 5; j++)
                {
                    GeneratePiece(j, i);
                }
            }
            else if (i == 3)
            {
                for (int j = 0; j < 7; j++)
                {
                    if (j != 3)
                    {
                        GeneratePiece(j, i);
                    }
                }
            }
            else
            {
                for (int j = 0; j < 7; j++)
                {
                    GeneratePiece(j, i);
                }
            }
        }
    }
}
