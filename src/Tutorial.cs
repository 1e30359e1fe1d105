/*
 * Runs a fixed, step-by-step tutorial on a 7x7 cross-shaped board of 32 pieces whose centre cell
 * starts empty, where a piece captures by jumping over a neighbour. Start builds the board,
 * highlights the first piece and starts the hand animation. Update turns each click into a board
 * cell with a raycast and accepts only the one cell the current step expects. Steps alternate
 * between selecting a piece, which records its cell in startDrag, and choosing a landing cell,
 * which TryMove checks with the piece's own rules before removing the jumped piece, updating the
 * score and remaining-pieces texts and committing the move. The step counter tapCount, the pieces
 * grid and the selection fields are shared state that every click reads and advances, and after
 * the 25th move the Next and Restart images are shown.
 */
using UnityEngine;
using TMPro;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System.Text;

public class Tutorial : MonoBehaviour
{
    /// <summary>
    /// Piece that SelectPiece selected last, unselected at the start of the next SelectPiece call;
    /// it may be null when the previous click hit an empty cell.
    /// </summary>
    private Piece m_lastSelectedPiece;

    public GameObject boardPieces;
    /// <summary>
    /// Board grid indexed [x, y], where x runs along world X and y along world Z; a null entry is
    /// an empty cell, and every step of play reads and writes through it.
    /// </summary>
    public Piece[,] pieces = new Piece[7, 7];
    /// <summary>
    /// World offset of the grid's corner: MovePiece adds it to turn a cell into a position, and
    /// UpdateMouseOver subtracts it to turn a hit point back into a cell.
    /// </summary>
    private Vector3 boardoffset = new Vector3(-3.5f, 0.0f, -2.7f);
    /// <summary>
    /// Half-cell shift that places each piece at the centre of its cell rather than on its corner,
    /// so that centre truncates back to the same cell in UpdateMouseOver.
    /// </summary>
    private Vector3 pieceOffset = new Vector3(0.5f, 0, 0.5f);
    /// <summary>
    /// Cell under the pointer, refreshed every unpaused frame; both parts are -1 when the ray
    /// misses the board plane, which Update's bounds check rejects.
    /// </summary>
    private Vector2 mouseOver;
    /// <summary>
    /// Piece waiting for a landing cell; while it is null, Update treats a click as a selection,
    /// otherwise as a move target.
    /// </summary>
    private Piece selectedPiece;
    /// <summary>
    /// Cell of the selected piece, copied from mouseOver in SelectPiece and used as TryMove's
    /// source; reset to zero whenever a move ends or is cancelled.
    /// </summary>
    private Vector2 startDrag;
    private Vector2 endDrag;
    /// <summary>
    /// Capture count shown by Score; each successful jump adds one.
    /// </summary>
    private int score;
    /// <summary>
    /// Starts at 32 in Start, the number of pieces GenerateMindManagerBoard creates, and drops by
    /// one per capture.
    /// </summary>
    private int piecesCount;
    private GameObject gameOverObject;
    /// <summary>
    /// World point where MoveObject places the replacement object for each captured piece.
    /// </summary>
    public Transform target;
    private int count;
    private int i, j;
    /// <summary>
    /// Used as the loop counters of CheckPieces, so after each call both hold 7.
    /// </summary>
    private int xx, yy;
    /// <summary>
    /// Set by a capture inside TryMove and cleared by EndTurn; it decides whether the move is
    /// committed or the piece is put back.
    /// </summary>
    private bool hasKilled;
    private bool gameOverCheck;
    private bool restart;
    private static string minute, second, millisecond;
    private TextMeshProUGUI textClock;
    private int gamePlayed;

    /// <summary>
    /// Tutorial step, starting at 1. The selection part of step N runs while it equals N and then
    /// increments it, so the landing part of step N is matched against N + 1.
    /// </summary>
    private int tapCount = 1;

    /// <summary>
    /// Receives the triggers Step1 to Step25, whose names must match the parameters in its
    /// controller.
    /// </summary>
    [SerializeField]
    private Animator tutorialAnim;

    /// <summary>
    /// Hand pointer that is switched off while a tutorial move is made and switched on again before
    /// the next step's animation trigger.
    /// </summary>
    [SerializeField]
    private GameObject handImage;

    void Start()
    {
        yy = 0;
        // The grid must be filled here before the highlight below indexes pieces[5,3].
        GenerateMindManagerBoard();
        score = 0;
        // Both counters start at 32, matching the 12 + 14 + 6 pieces that GenerateMindManagerBoard
        // places.
        piecesCount = 32;
        count = 32;
        gameOverObject = GameObject.FindGameObjectWithTag("gameOver");
        // Looks up a TextMeshProUGUI on this object itself, not on a child.
        textClock = GetComponent<TextMeshProUGUI>();
        // Highlights the piece for step 1; (5,3) is filled because row 3 gets every column except
        // 3.
        pieces[5,3].SelectPieceColor();
        // Canvas/MessageText is looked up by child name each time it is used, here and in Update,
        // so renaming either child makes Find return null and the following GetComponent call
        // throw.
        gameObject.transform.Find("Canvas").transform.Find("MessageText").GetComponent<TextMeshProUGUI>().text = "tap on yellow ball to select";

        // Restart stores "yes" under this key before reloading the scene, so a reloaded tutorial
        // skips the new-game message.
        if (PlayerPrefs.GetString("GameRestart") == "yes")
        {
            // GameObject.Find only returns active objects, so NewGameMessage has to be active when
            // this runs.
            GameObject.Find("NewGameMessage").SetActive(false);
        }

        // Starts the hand animation for step 1; later steps fire their triggers after each
        // landing.
        tutorialAnim.SetTrigger("Step1");
    }

    /// <summary>
    /// Drives the tutorial from clicks: each mouse press inside the grid is matched against the one
    /// cell expected by the current tapCount, and any other click is ignored without feedback.
    /// </summary>
    void Update()
    {
        // A time scale of zero freezes all input handling here, not just motion.
        if (Time.timeScale != 0)
        {
            // Rescans the whole board every frame while gameOverCheck is false.
            if (!gameOverCheck)
            {
                CheckPieces();
            }
            // The raycast runs first so that x and y below describe the cell under the pointer in
            // this frame.
            UpdateMouseOver();

            // mouseOver already holds whole numbers or -1, so these casts do no further rounding.
            int x = (int)mouseOver.x;
            int y = (int)mouseOver.y;
            // Logs the hovered cell every unpaused frame, including (-1, -1) when the pointer is
            // off the board.
            Debug.Log("x: " + x + " y: " + y);

            // Off-board clicks give (-1, -1) and fail the 0..6 test here, so they never reach the
            // grid indexing below.
            if (Input.GetMouseButtonDown(0) && x >= 0 && y >= 0 && x <= 6 && y <= 6)
            {
                // Selection phase: the accepted cell depends only on tapCount, and clicks on any
                // other cell, even ones holding pieces, leave the state unchanged.
                if (selectedPiece == null)
                {
                    // Step 1: SelectPiece records (5,3) in startDrag, the message and the tap1
                    // marker appear, and tapCount becomes 2, so the move branch next waits for
                    // (3,3).
                    if(tapCount == 1)
                    {
                        if(x == 5 && y == 3)
                        {
                            SelectPiece(x, y);
                            gameObject.transform.Find("Canvas").transform.Find("MessageText").GetComponent<TextMeshProUGUI>().text = "tap on green area to move piece";
                            // Canvas must have children named tap1 to tap25, each holding an
                            // Image; the marker for a step is switched off again when that step's
                            // move lands.
                            gameObject.transform.Find("Canvas").Find("tap1").GetComponent<Image>().enabled = true;
                            tapCount++;
                        }
                    }
                    // These are separate if statements rather than else-if, so after an increment
                    // the next block tests the same click; because no two consecutive steps use
                    // the same cell, one click still advances at most one step.
                    if (tapCount == 2)
                    {
                        if (x == 2 && y == 3)
                        {
                            SelectPiece(x, y);
                            gameObject.transform.Find("Canvas").transform.Find("MessageText").GetComponent<TextMeshProUGUI>().text = "tap on green area to move piece";
                            gameObject.transform.Find("Canvas").Find("tap2").GetComponent<Image>().enabled = true;
                            tapCount++;
                        }
                    }
                    if(tapCount == 3)
                    {
                        if (x == 3 && y == 1)
                        {
                            SelectPiece(x, y);
                            gameObject.transform.Find("Canvas").transform.Find("MessageText").GetComponent<TextMeshProUGUI>().text = "tap on green area to move piece";
                            gameObject.transform.Find("Canvas").Find("tap3").GetComponent<Image>().enabled = true;
                            tapCount++;
                        }
                    }
                    if(tapCount == 4)
                    {
                        if (x == 3 && y == 4)
                        {
                            SelectPiece(x, y);
                            gameObject.transform.Find("Canvas").transform.Find("MessageText").GetComponent<TextMeshProUGUI>().text = "tap on green area to move piece";
                            gameObject.transform.Find("Canvas").Find("tap4").GetComponent<Image>().enabled = true;
                            tapCount++;
                        }
                    }
                    if (tapCount == 5)
                    {
                        if (x == 4 && y == 1)
                        {
                            SelectPiece(x, y);
                            gameObject.transform.Find("Canvas").transform.Find("MessageText").GetComponent<TextMeshProUGUI>().text = "tap on green area to move piece";
                            gameObject.transform.Find("Canvas").Find("tap5").GetComponent<Image>().enabled = true;
                            tapCount++;
                        }
                    }
                    if (tapCount == 6)
                    {
                        if (x == 1 && y == 4)
                        {
                            SelectPiece(x, y);
                            gameObject.transform.Find("Canvas").transform.Find("MessageText").GetComponent<TextMeshProUGUI>().text = "tap on green area to move piece";
                            gameObject.transform.Find("Canvas").Find("tap6").GetComponent<Image>().enabled = true;
                            tapCount++;
                        }
                    }
                    if (tapCount == 7)
                    {
                        if (x == 6 && y == 3)
                        {
                            SelectPiece(x, y);
                            gameObject.transform.Find("Canvas").transform.Find("MessageText").GetComponent<TextMeshProUGUI>().text = "tap on green area to move piece";
                            gameObject.transform.Find("Canvas").Find("tap7").GetComponent<Image>().enabled = true;
                            tapCount++;
                        }
                    }
                    if (tapCount == 8)
                    {
                        if (x == 3 && y == 0)
                        {
                            SelectPiece(x, y);
                            gameObject.transform.Find("Canvas").transform.Find("MessageText").GetComponent<TextMeshProUGUI>().text = "tap on green area to move piece";
                            gameObject.transform.Find("Canvas").Find("tap8").GetComponent<Image>().enabled = true;
                            tapCount++;
                        }
                    }
                    if (tapCount == 9)
                    {
                        if (x == 2 && y == 1)
                        {
                            SelectPiece(x, y);
                            gameObject.transform.Find("Canvas").transform.Find("MessageText").GetComponent<TextMeshProUGUI>().text = "tap on green area to move piece";
                            gameObject.transform.Find("Canvas").Find("tap9").GetComponent<Image>().enabled = true;
                            tapCount++;
                        }
                    }
                    if (tapCount == 10)
                    {
                        if (x == 2 && y == 4)
                        {
                            SelectPiece(x, y);
                            gameObject.transform.Find("Canvas").transform.Find("MessageText").GetComponent<TextMeshProUGUI>().text = "tap on green area to move piece";
                            gameObject.transform.Find("Canvas").Find("tap10").GetComponent<Image>().enabled = true;
                            tapCount++;
                        }
                    }
                    if (tapCount == 11)
                    {
                        if (x == 1 && y == 3)
                        {
                            SelectPiece(x, y);
                            gameObject.transform.Find("Canvas").transform.Find("MessageText").GetComponent<TextMeshProUGUI>().text = "tap on green area to move piece";
                            gameObject.transform.Find("Canvas").Find("tap11").GetComponent<Image>().enabled = true;
                            tapCount++;
                        }
                    }
                    if (tapCount == 12)
                    {
                        if (x == 4 && y == 0)
                        {
                            SelectPiece(x, y);
                            gameObject.transform.Find("Canvas").transform.Find("MessageText").GetComponent<TextMeshProUGUI>().text = "tap on green area to move piece";
                            gameObject.transform.Find("Canvas").Find("tap12").GetComponent<Image>().enabled = true;
                            tapCount++;
                        }
                    }
                    if (tapCount == 13)
                    {
                        if (x == 2 && y == 6)
                        {
                            SelectPiece(x, y);
                            gameObject.transform.Find("Canvas").transform.Find("MessageText").GetComponent<TextMeshProUGUI>().text = "tap on green area to move piece";
                            gameObject.transform.Find("Canvas").Find("tap13").GetComponent<Image>().enabled = true;
                            tapCount++;
                        }
                    }
                    if (tapCount == 14)
                    {
                        if (x == 3 && y == 6)
                        {
                            SelectPiece(x, y);
                            gameObject.transform.Find("Canvas").transform.Find("MessageText").GetComponent<TextMeshProUGUI>().text = "tap on green area to move piece";
                            gameObject.transform.Find("Canvas").Find("tap14").GetComponent<Image>().enabled = true;
                            tapCount++;
                        }
                    }
                    // Step 15 picks (3,4), the cell where step 14's piece has just landed, so a
                    // piece can be moved twice in a row.
                    if (tapCount == 15)
                    {
                        if (x == 3 && y == 4)
                        {
                            SelectPiece(x, y);
                            gameObject.transform.Find("Canvas").transform.Find("MessageText").GetComponent<TextMeshProUGUI>().text = "tap on green area to move piece";
                            gameObject.transform.Find("Canvas").Find("tap15").GetComponent<Image>().enabled = true;
                            tapCount++;
                        }
                    }
                    if (tapCount == 16)
                    {
                        if (x == 0 && y == 4)
                        {
                            SelectPiece(x, y);
                            gameObject.transform.Find("Canvas").transform.Find("MessageText").GetComponent<TextMeshProUGUI>().text = "tap on green area to move piece";
                            gameObject.transform.Find("Canvas").Find("tap16").GetComponent<Image>().enabled = true;
                            tapCount++;
                        }
                    }
                    if (tapCount == 17)
                    {
                        if (x == 0 && y == 2)
                        {
                            SelectPiece(x, y);
                            gameObject.transform.Find("Canvas").transform.Find("MessageText").GetComponent<TextMeshProUGUI>().text = "tap on green area to move piece";
                            gameObject.transform.Find("Canvas").Find("tap17").GetComponent<Image>().enabled = true;
                            tapCount++;
                        }
                    }
                    if (tapCount == 18)
                    {
                        if (x == 2 && y == 2)
                        {
                            SelectPiece(x, y);
                            gameObject.transform.Find("Canvas").transform.Find("MessageText").GetComponent<TextMeshProUGUI>().text = "tap on green area to move piece";
                            gameObject.transform.Find("Canvas").Find("tap18").GetComponent<Image>().enabled = true;
                            tapCount++;
                        }
                    }
                    if (tapCount == 19)
                    {
                        if (x == 4 && y == 2)
                        {
                            SelectPiece(x, y);
                            gameObject.transform.Find("Canvas").transform.Find("MessageText").GetComponent<TextMeshProUGUI>().text = "tap on green area to move piece";
                            gameObject.transform.Find("Canvas").Find("tap19").GetComponent<Image>().enabled = true;
                            tapCount++;
                        }
                    }
                    if (tapCount == 20)
                    {
                        if (x == 4 && y == 4)
                        {
                            SelectPiece(x, y);
                            gameObject.transform.Find("Canvas").transform.Find("MessageText").GetComponent<TextMeshProUGUI>().text = "tap on green area to move piece";
                            gameObject.transform.Find("Canvas").Find("tap20").GetComponent<Image>().enabled = true;
                            tapCount++;
                        }
                    }
                    if (tapCount == 21)
                    {
                        if (x == 5 && y == 2)
                        {
                            SelectPiece(x, y);
                            gameObject.transform.Find("Canvas").transform.Find("MessageText").GetComponent<TextMeshProUGUI>().text = "tap on green area to move piece";
                            gameObject.transform.Find("Canvas").Find("tap21").GetComponent<Image>().enabled = true;
                            tapCount++;
                        }
                    }
                    // Step 22 picks (2,2), the cell where step 19's jump landed.
                    if (tapCount == 22)
                    {
                        if (x == 2 && y == 2)
                        {
                            SelectPiece(x, y);
                            gameObject.transform.Find("Canvas").transform.Find("MessageText").GetComponent<TextMeshProUGUI>().text = "tap on green area to move piece";
                            gameObject.transform.Find("Canvas").Find("tap22").GetComponent<Image>().enabled = true;
                            tapCount++;
                        }
                    }
                    if (tapCount == 23)
                    {
                        if (x == 4 && y == 6)
                        {
                            SelectPiece(x, y);
                            gameObject.transform.Find("Canvas").transform.Find("MessageText").GetComponent<TextMeshProUGUI>().text = "tap on green area to move piece";
                            gameObject.transform.Find("Canvas").Find("tap23").GetComponent<Image>().enabled = true;
                            tapCount++;
                        }
                    }
                    if (tapCount == 24)
                    {
                        if (x == 5 && y == 4)
                        {
                            SelectPiece(x, y);
                            gameObject.transform.Find("Canvas").transform.Find("MessageText").GetComponent<TextMeshProUGUI>().text = "tap on green area to move piece";
                            gameObject.transform.Find("Canvas").Find("tap24").GetComponent<Image>().enabled = true;
                            tapCount++;
                        }
                    }
                    // Step 25 is the last selection; its landing at (4,4) is handled under
                    // tapCount 26, after which no selection block matches and further clicks do
                    // nothing.
                    if (tapCount == 25)
                    {
                        if (x == 2 && y == 4)
                        {
                            SelectPiece(x, y);
                            gameObject.transform.Find("Canvas").transform.Find("MessageText").GetComponent<TextMeshProUGUI>().text = "tap on green area to move piece";
                            gameObject.transform.Find("Canvas").Find("tap25").GetComponent<Image>().enabled = true;
                            tapCount++;
                        }
                    }
                }
                else
                {
                    // Move phase: tapCount is one past the step being played, and only that step's
                    // landing cell triggers TryMove from the stored startDrag.
                    if (tapCount == 2)
                    {
                        // Step 1's landing: (5,3) to (3,3) jumps over (4,3), which TryMove removes
                        // as ((5+3)/2, (3+3)/2).
                        if (x == 3 && y == 3)
                        {
                            // The hand is switched off for the move and switched on again before
                            // the next trigger, so it ends this block active.
                            handImage.SetActive(false);
                            TryMove((int)startDrag.x, (int)startDrag.y, x, y);
                            // Highlights the piece for step 2, which the selection branch will
                            // accept only at (2,3).
                            pieces[2, 3].SelectPieceColor();
                            // Hides step 1's marker now that its move is done, and the message
                            // goes back to prompting a selection.
                            gameObject.transform.Find("Canvas").Find("tap1").GetComponent<Image>().enabled = false;
                            gameObject.transform.Find("Canvas").transform.Find("MessageText").GetComponent<TextMeshProUGUI>().text = "tap on yellow ball to select";
                            handImage.SetActive(true);
                            // Each landing fires the trigger of the following step, so Step2
                            // follows the first move.
                            tutorialAnim.SetTrigger("Step2");
                        }
                    }
                    else if(tapCount == 3)
                    {
                        if (x == 4 && y == 3)
                        {
                            handImage.SetActive(false);
                            TryMove((int)startDrag.x, (int)startDrag.y, x, y);
                            pieces[3, 1].SelectPieceColor();
                            gameObject.transform.Find("Canvas").Find("tap2").GetComponent<Image>().enabled = false;
                            gameObject.transform.Find("Canvas").transform.Find("MessageText").GetComponent<TextMeshProUGUI>().text = "tap on yellow ball to select";
                            handImage.SetActive(true);
                            tutorialAnim.SetTrigger("Step3");
                        }
                    }
                    else if (tapCount == 4)
                    {
                        if (x == 3 && y == 3)
                        {
                            handImage.SetActive(false);
                            TryMove((int)startDrag.x, (int)startDrag.y, x, y);
                            pieces[3, 4].SelectPieceColor();
                            gameObject.transform.Find("Canvas").Find("tap3").GetComponent<Image>().enabled = false;
                            gameObject.transform.Find("Canvas").transform.Find("MessageText").GetComponent<TextMeshProUGUI>().text = "tap on yellow ball to select";
                            handImage.SetActive(true);
                            tutorialAnim.SetTrigger("Step4");
                        }
                    }
                    else if (tapCount == 5)
                    {
                        // Step 4: (3,4) to (3,2) jumps vertically over (3,3); in TryMove the x
                        // difference is 0 and the y difference 2, which passes the capture-shape
                        // test.
                        if (x == 3 && y == 2)
                        {
                            handImage.SetActive(false);
                            TryMove((int)startDrag.x, (int)startDrag.y, x, y);
                            pieces[4, 1].SelectPieceColor();
                            gameObject.transform.Find("Canvas").Find("tap4").GetComponent<Image>().enabled = false;
                            gameObject.transform.Find("Canvas").transform.Find("MessageText").GetComponent<TextMeshProUGUI>().text = "tap on yellow ball to select";
                            handImage.SetActive(true);
                            tutorialAnim.SetTrigger("Step5");
                        }
                    }
                    else if (tapCount == 6)
                    {
                        // Step 5: (4,1) to (2,3) changes both coordinates by 2, a diagonal jump
                        // whose middle cell is (3,2), provided ValidMove accepts it.
                        if (x == 2 && y == 3)
                        {
                            handImage.SetActive(false);
                            TryMove((int)startDrag.x, (int)startDrag.y, x, y);
                            pieces[1, 4].SelectPieceColor();
                            gameObject.transform.Find("Canvas").Find("tap5").GetComponent<Image>().enabled = false;
                            gameObject.transform.Find("Canvas").transform.Find("MessageText").GetComponent<TextMeshProUGUI>().text = "tap on yellow ball to select";
                            handImage.SetActive(true);
                            tutorialAnim.SetTrigger("Step6");
                        }
                    }
                    else if (tapCount == 7)
                    {
                        if (x == 3 && y == 2)
                        {
                            handImage.SetActive(false);
                            TryMove((int)startDrag.x, (int)startDrag.y, x, y);
                            pieces[6, 3].SelectPieceColor();
                            gameObject.transform.Find("Canvas").Find("tap6").GetComponent<Image>().enabled = false;
                            gameObject.transform.Find("Canvas").transform.Find("MessageText").GetComponent<TextMeshProUGUI>().text = "tap on yellow ball to select";
                            handImage.SetActive(true);
                            tutorialAnim.SetTrigger("Step7");
                        }
                    }
                    else if (tapCount == 8)
                    {
                        if (x == 4 && y == 1)
                        {
                            handImage.SetActive(false);
                            TryMove((int)startDrag.x, (int)startDrag.y, x, y);
                            pieces[3, 0].SelectPieceColor();
                            gameObject.transform.Find("Canvas").Find("tap7").GetComponent<Image>().enabled = false;
                            gameObject.transform.Find("Canvas").transform.Find("MessageText").GetComponent<TextMeshProUGUI>().text = "tap on yellow ball to select";
                            handImage.SetActive(true);
                            tutorialAnim.SetTrigger("Step8");
                        }
                    }
                    else if (tapCount == 9)
                    {
                        if (x == 5 && y == 2)
                        {
                            handImage.SetActive(false);
                            TryMove((int)startDrag.x, (int)startDrag.y, x, y);
                            pieces[2, 1].SelectPieceColor();
                            gameObject.transform.Find("Canvas").Find("tap8").GetComponent<Image>().enabled = false;
                            // From step 8's landing onward the prompt is cleared instead of reset,
                            // leaving the markers, highlight and hand as guidance; the selection
                            // blocks still write their own prompt.
                            gameObject.transform.Find("Canvas").transform.Find("MessageText").GetComponent<TextMeshProUGUI>().text = string.Empty;
                            handImage.SetActive(true);
                            tutorialAnim.SetTrigger("Step9");
                        }
                    }
                    else if (tapCount == 10)
                    {
                        if (x == 2 && y == 3)
                        {
                            handImage.SetActive(false);
                            TryMove((int)startDrag.x, (int)startDrag.y, x, y);
                            pieces[2, 4].SelectPieceColor();
                            gameObject.transform.Find("Canvas").Find("tap9").GetComponent<Image>().enabled = false;
                            gameObject.transform.Find("Canvas").transform.Find("MessageText").GetComponent<TextMeshProUGUI>().text = string.Empty;
                            handImage.SetActive(true);
                            tutorialAnim.SetTrigger("Step10");
                        }
                    }
                    else if (tapCount == 11)
                    {
                        if (x == 2 && y == 2)
                        {
                            handImage.SetActive(false);
                            TryMove((int)startDrag.x, (int)startDrag.y, x, y);
                            pieces[1, 3].SelectPieceColor();
                            gameObject.transform.Find("Canvas").Find("tap10").GetComponent<Image>().enabled = false;
                            gameObject.transform.Find("Canvas").transform.Find("MessageText").GetComponent<TextMeshProUGUI>().text = string.Empty;
                            handImage.SetActive(true);
                            tutorialAnim.SetTrigger("Step11");
                        }
                    }
                    else if (tapCount == 12)
                    {
                        if (x == 3 && y == 1)
                        {
                            handImage.SetActive(false);
                            TryMove((int)startDrag.x, (int)startDrag.y, x, y);
                            pieces[4, 0].SelectPieceColor();
                            gameObject.transform.Find("Canvas").Find("tap11").GetComponent<Image>().enabled = false;
                            gameObject.transform.Find("Canvas").transform.Find("MessageText").GetComponent<TextMeshProUGUI>().text = string.Empty;
                            handImage.SetActive(true);
                            tutorialAnim.SetTrigger("Step12");
                        }
                    }
                    else if (tapCount == 13)
                    {
                        if (x == 2 && y == 2)
                        {
                            handImage.SetActive(false);
                            TryMove((int)startDrag.x, (int)startDrag.y, x, y);
                            pieces[2, 6].SelectPieceColor();
                            gameObject.transform.Find("Canvas").Find("tap12").GetComponent<Image>().enabled = false;
                            gameObject.transform.Find("Canvas").transform.Find("MessageText").GetComponent<TextMeshProUGUI>().text = string.Empty;
                            handImage.SetActive(true);
                            tutorialAnim.SetTrigger("Step13");
                        }
                    }
                    else if (tapCount == 14)
                    {
                        if (x == 2 && y == 4)
                        {
                            handImage.SetActive(false);
                            TryMove((int)startDrag.x, (int)startDrag.y, x, y);
                            pieces[3, 6].SelectPieceColor();
                            gameObject.transform.Find("Canvas").Find("tap13").GetComponent<Image>().enabled = false;
                            gameObject.transform.Find("Canvas").transform.Find("MessageText").GetComponent<TextMeshProUGUI>().text = string.Empty;
                            handImage.SetActive(true);
                            tutorialAnim.SetTrigger("Step14");
                        }
                    }
                    else if (tapCount == 15)
                    {
                        if (x == 3 && y == 4)
                        {
                            handImage.SetActive(false);
                            TryMove((int)startDrag.x, (int)startDrag.y, x, y);
                            pieces[3, 4].SelectPieceColor();
                            gameObject.transform.Find("Canvas").Find("tap14").GetComponent<Image>().enabled = false;
                            gameObject.transform.Find("Canvas").transform.Find("MessageText").GetComponent<TextMeshProUGUI>().text = string.Empty;
                            handImage.SetActive(true);
                            tutorialAnim.SetTrigger("Step15");
                        }
                    }
                    else if (tapCount == 16)
                    {
                        if (x == 1 && y == 4)
                        {
                            handImage.SetActive(false);
                            TryMove((int)startDrag.x, (int)startDrag.y, x, y);
                            pieces[0, 4].SelectPieceColor();
                            gameObject.transform.Find("Canvas").Find("tap15").GetComponent<Image>().enabled = false;
                            gameObject.transform.Find("Canvas").transform.Find("MessageText").GetComponent<TextMeshProUGUI>().text = string.Empty;
                            handImage.SetActive(true);
                            tutorialAnim.SetTrigger("Step16");
                        }
                    }
                    else if (tapCount == 17)
                    {
                        if (x == 2 && y == 4)
                        {
                            handImage.SetActive(false);
                            TryMove((int)startDrag.x, (int)startDrag.y, x, y);
                            pieces[0, 2].SelectPieceColor();
                            gameObject.transform.Find("Canvas").Find("tap16").GetComponent<Image>().enabled = false;
                            gameObject.transform.Find("Canvas").transform.Find("MessageText").GetComponent<TextMeshProUGUI>().text = string.Empty;
                            handImage.SetActive(true);
                            tutorialAnim.SetTrigger("Step17");
                        }
                    }
                    else if (tapCount == 18)
                    {
                        if (x == 0 && y == 4)
                        {
                            handImage.SetActive(false);
                            TryMove((int)startDrag.x, (int)startDrag.y, x, y);
                            pieces[2, 2].SelectPieceColor();
                            gameObject.transform.Find("Canvas").Find("tap17").GetComponent<Image>().enabled = false;
                            gameObject.transform.Find("Canvas").transform.Find("MessageText").GetComponent<TextMeshProUGUI>().text = string.Empty;
                            handImage.SetActive(true);
                            tutorialAnim.SetTrigger("Step18");
                        }
                    }
                    else if (tapCount == 19)
                    {
                        if (x == 0 && y == 2)
                        {
                            handImage.SetActive(false);
                            TryMove((int)startDrag.x, (int)startDrag.y, x, y);
                            pieces[4, 2].SelectPieceColor();
                            gameObject.transform.Find("Canvas").Find("tap18").GetComponent<Image>().enabled = false;
                            gameObject.transform.Find("Canvas").transform.Find("MessageText").GetComponent<TextMeshProUGUI>().text = string.Empty;
                            handImage.SetActive(true);
                            tutorialAnim.SetTrigger("Step19");
                        }
                    }
                    else if (tapCount == 20)
                    {
                        if (x == 2 && y == 2)
                        {
                            handImage.SetActive(false);
                            TryMove((int)startDrag.x, (int)startDrag.y, x, y);
                            pieces[4, 4].SelectPieceColor();
                            gameObject.transform.Find("Canvas").Find("tap19").GetComponent<Image>().enabled = false;
                            gameObject.transform.Find("Canvas").transform.Find("MessageText").GetComponent<TextMeshProUGUI>().text = string.Empty;
                            handImage.SetActive(true);
                            tutorialAnim.SetTrigger("Step20");
                        }
                    }
                    else if (tapCount == 21)
                    {
                        if (x == 4 && y == 2)
                        {
                            handImage.SetActive(false);
                            TryMove((int)startDrag.x, (int)startDrag.y, x, y);
                            pieces[5, 2].SelectPieceColor();
                            gameObject.transform.Find("Canvas").Find("tap20").GetComponent<Image>().enabled = false;
                            gameObject.transform.Find("Canvas").transform.Find("MessageText").GetComponent<TextMeshProUGUI>().text = string.Empty;
                            handImage.SetActive(true);
                            tutorialAnim.SetTrigger("Step21");
                        }
                    }
                    else if (tapCount == 22)
                    {
                        if (x == 3 && y == 2)
                        {
                            handImage.SetActive(false);
                            TryMove((int)startDrag.x, (int)startDrag.y, x, y);
                            pieces[2, 2].SelectPieceColor();
                            gameObject.transform.Find("Canvas").Find("tap21").GetComponent<Image>().enabled = false;
                            gameObject.transform.Find("Canvas").transform.Find("MessageText").GetComponent<TextMeshProUGUI>().text = string.Empty;
                            handImage.SetActive(true);
                            tutorialAnim.SetTrigger("Step22");
                        }
                    }
                    else if (tapCount == 23)
                    {
                        if (x == 4 && y == 2)
                        {
                            handImage.SetActive(false);
                            TryMove((int)startDrag.x, (int)startDrag.y, x, y);
                            pieces[4, 6].SelectPieceColor();
                            gameObject.transform.Find("Canvas").Find("tap22").GetComponent<Image>().enabled = false;
                            gameObject.transform.Find("Canvas").transform.Find("MessageText").GetComponent<TextMeshProUGUI>().text = string.Empty;
                            handImage.SetActive(true);
                            tutorialAnim.SetTrigger("Step23");
                        }
                    }
                    else if (tapCount == 24)
                    {
                        if (x == 4 && y == 4)
                        {
                            handImage.SetActive(false);
                            TryMove((int)startDrag.x, (int)startDrag.y, x, y);
                            pieces[5, 4].SelectPieceColor();
                            gameObject.transform.Find("Canvas").Find("tap23").GetComponent<Image>().enabled = false;
                            gameObject.transform.Find("Canvas").transform.Find("MessageText").GetComponent<TextMeshProUGUI>().text = string.Empty;
                            handImage.SetActive(true);
                            tutorialAnim.SetTrigger("Step24");
                        }
                    }
                    else if (tapCount == 25)
                    {
                        if (x == 3 && y == 4)
                        {
                            handImage.SetActive(false);
                            TryMove((int)startDrag.x, (int)startDrag.y, x, y);
                            pieces[2, 4].SelectPieceColor();
                            gameObject.transform.Find("Canvas").Find("tap24").GetComponent<Image>().enabled = false;
                            gameObject.transform.Find("Canvas").transform.Find("MessageText").GetComponent<TextMeshProUGUI>().text = string.Empty;
                            handImage.SetActive(true);
                            tutorialAnim.SetTrigger("Step25");
                        }
                    }
                    else if (tapCount == 26)
                    {
                        // Last landing: (2,4) to (4,4) over (3,4); no piece is highlighted
                        // afterwards, and tapCount stays at 26.
                        if (x == 4 && y == 4)
                        {
                            handImage.SetActive(false);
                            TryMove((int)startDrag.x, (int)startDrag.y, x, y);
                            gameObject.transform.Find("Canvas").Find("tap25").GetComponent<Image>().enabled = false;
                            gameObject.transform.Find("Canvas").transform.Find("MessageText").GetComponent<TextMeshProUGUI>().text = string.Empty;
                            // Enables the Image components of Canvas children named Next and
                            // Restart, which must exist under those names.
                            gameObject.transform.Find("Canvas").transform.Find("Next").GetComponent<Image>().enabled = true;
                            gameObject.transform.Find("Canvas").transform.Find("Restart").GetComponent<Image>().enabled = true;
                        }
                    }
                }
            }
        }
    }


    /// <summary>
    /// Opens the level loader before asking it to load the Login scene, both through the
    /// LevelLoader.Instance singleton.
    /// </summary>
    public void OpenLogin()
    {
        LevelLoader.Instance.OpenLevelLoader();
        LevelLoader.Instance.LoadLevel("Login");
    }

    /// <summary>
    /// Sets the GameRestart flag read by Start and reloads the active scene by name, which rebuilds
    /// the board and starts the tutorial again from tapCount 1.
    /// </summary>
    public void Restart()
    {
        PlayerPrefs.SetString("GameRestart", "yes");
        SceneManager.LoadScene(SceneManager.GetActiveScene().name);
    }

    /// <summary>
    /// Returns 3 only when (2,0), (3,0) and (4,0) are all occupied, which on this board is the
    /// whole of row 0, and returns 0 otherwise.
    /// </summary>
    public int CheckBorderPieces (Piece[,] board)
    {
        if (board [2, 0] != null && board [3, 0] != null && board [4, 0] != null)
        {
            return 3;
        }

        return 0;
    }

    /// <summary>
    /// Scans every cell row by row with the fields xx and yy and, for each occupied one, asks the
    /// piece for its neighbour and line checks; the counts stay in locals of this method.
    /// </summary>
    void CheckPieces()
    {
        int nearbyPieces = 0;
        int totalPieces = 0;
        int row0 = 0;
        int row6 = 0;
        int column0 = 0;
        int column6 = 0;
        int diagonal1 = 0;
        int diagonal2 = 0;

        for (yy = 0; yy < 7; yy++)
            for (xx = 0; xx < 7; xx++)
            {
                if (pieces[xx, yy] != null)
                {
                    // CheckNearByPieces gets the piece's own cell, while the row, column and
                    // diagonal checks are given only the grid.
                    int check = pieces[xx, yy].CheckNearByPieces(pieces, xx, yy);
                    // These locals are overwritten for every occupied cell, so after the scan they
                    // hold the results for the last occupied cell found.
                    row0 = pieces[xx, yy].CheckRow0(pieces);
                    row6 = pieces[xx, yy].CheckRow6(pieces);
                    column0 = pieces[xx, yy].CheckColumn0(pieces);
                    column6 = pieces[xx, yy].CheckColumn6(pieces);
                    diagonal1 = pieces[xx, yy].CheckDiagonal1(pieces);
                    diagonal2 = pieces[xx, yy].CheckDiagonal2(pieces);
                    // nearbyPieces counts pieces whose check is 1, while totalPieces counts those
                    // whose check is 1 or 2.
                    if (check == 1)
                    {
                        nearbyPieces++;
                    }

                    if (check == 1 || check == 2)
                    {
                        totalPieces++;
                    }
                }
            }
    }

    /// <summary>
    /// Pads to at least two digits: 5 gives "05", 12 stays "12" and 123 stays "123".
    /// </summary>
    string LeadingZero(int n)
    {
        return n.ToString().PadLeft(2, '0');
    }

    /// <summary>
    /// Tries to move the piece at (x1, y1) to (x2, y2), recording both cells in startDrag and
    /// endDrag first; it commits only when a capture happens and otherwise puts the piece back.
    /// </summary>
    void TryMove(int x1, int y1, int x2, int y2)
    {
        startDrag = new Vector2(x1, y1);
        endDrag = new Vector2(x2, y2);
        selectedPiece = pieces[x1, y1];

        // A target outside the grid cancels the attempt: the piece is redrawn at its source and
        // the selection is cleared.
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

            // Choosing the source cell again also cancels, leaving the grid unchanged.
            if (endDrag == startDrag)
            {
                MovePiece(selectedPiece, x1, y1);
                startDrag = Vector2.zero;
                selectedPiece = null;
                return;
            }

            // Piece.ValidMove decides legality; the capture test then accepts x distances of 0 or
            // 2 with any y distance except 1, so (5,3) to (3,3) qualifies with dx 2 and dy 0.
            if (selectedPiece.ValidMove(pieces, x1, y1, x2, y2))
            {
                //did killed
                if (Mathf.Abs(x1 - x2) == 2 || Mathf.Abs(x1 - x2) == 0)
                    if (Mathf.Abs(y1 - y2) != 1)
                    {
                        selectedPiece.Unselect();
                        // Integer halves give the jumped cell: from (5,3) to (3,3) it is (4,3),
                        // and from (4,1) to (2,3) it is (3,2).
                        Piece p = pieces[(x1 + x2) / 2, (y1 + y2) / 2];

                        // An empty middle cell means no capture, so hasKilled stays false and the
                        // move is undone below.
                        if (p != null)
                        {
                            // The grid entry is cleared at once, because Destroy only removes the
                            // object at the end of the frame.
                            pieces[(x1 + x2) / 2, (y1 + y2) / 2] = null;
                            Destroy(p.gameObject);
                            // A fresh instance of the piece prefab is created for each capture and
                            // moved to target, outside the board grid.
                            GameObject g = Instantiate(boardPieces);
                            g.transform.SetParent(transform);
                            // MoveObject contains no yield, so this call runs its body immediately
                            // as an ordinary method, and its returned null is discarded.
                            MoveObject(g);
                            hasKilled = true;
                            // Score and the remaining count are updated only here, once per
                            // removed piece.
                            Score();
                            PiecesLeft();
                        }
                    }

                // Without a capture, the piece is redrawn at its source and the selection is
                // dropped; the grid is left as it was.
                if (!hasKilled)
                {
                    MovePiece(selectedPiece, x1, y1);
                    startDrag = Vector2.zero;
                    selectedPiece = null;
                    return;
                }

                // Commit: the piece takes the landing cell and its source becomes empty before it
                // is redrawn there.
                pieces[x2, y2] = selectedPiece;
                pieces[x1, y1] = null;
                MovePiece(selectedPiece, x2, y2);

                // Clears the selection and hasKilled so the next click starts a new selection.
                EndTurn();
            }
            else
            {
                // Illegal move: the piece returns to its source and is unselected, then the
                // clicked target cell is handled as a new selection, which selects nothing if that
                // cell is empty.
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
    /// Places an object at target and attaches DonotGoThroughThings and AccelerometerInput
    /// components to it; it runs in full when called because it has no yield.
    /// </summary>
    IEnumerator MoveObject(GameObject p)
    {
        // Lerp with t = 1 returns its end value, so the object lands exactly on target.position.
        p.transform.position = Vector3.Lerp(transform.position, target.position, 1f);
        p.AddComponent<DonotGoThroughThings>();
        p.AddComponent<AccelerometerInput>();
        return null;
    }

    /// <summary>
    /// Decrements piecesCount and writes it to the object tagged piecesLeft, which must carry a
    /// TextMeshProUGUI; after the first capture it shows "Left" and 31 on two lines.
    /// </summary>
    void PiecesLeft()
    {
        piecesCount -= 1;
        GameObject scoreObject = GameObject.FindGameObjectWithTag("piecesLeft");
        TextMeshProUGUI scoreText = scoreObject.GetComponent<TextMeshProUGUI>();
        scoreText.text = "Left\n" + piecesCount;
    }

    /// <summary>
    /// Adds one capture and writes it to the object tagged score, showing for example "Score" above
    /// 1 after the first jump.
    /// </summary>
    void Score()
    {
        score += 1;
        GameObject scoreObject = GameObject.FindGameObjectWithTag("score");
        TextMeshProUGUI scoreText = scoreObject.GetComponent<TextMeshProUGUI>();
        scoreText.text = "Score\n" + score;
    }

    /// <summary>
    /// Resets the three pieces of per-move state after a committed move.
    /// </summary>
    private void EndTurn()
    {
        selectedPiece = null;
        startDrag = Vector2.zero;
        hasKilled = false;
    }

    /// <summary>
    /// Maps the pointer to a cell by casting a ray from the main camera, up to 25 units, against
    /// the BoardPlane layer only.
    /// </summary>
    private void UpdateMouseOver()
    {
        // With no camera tagged MainCamera, the previous mouseOver value is kept.
        if (!Camera.main)
        {
            return;
        }
        RaycastHit hitMouseOver;
        if (Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out hitMouseOver, 25.0f, LayerMask.GetMask("BoardPlane")))
        {

            // Casting truncates toward zero: a hit at x 0.2, z 1.0 gives 0.2 + 3.5 = 3.7 and 1.0 +
            // 2.7 = 3.7, so cell (3,3); a hit at x -3.9 gives -0.4, which also truncates to column
            // 0.
            mouseOver.x = (int)(hitMouseOver.point.x - boardoffset.x);
            mouseOver.y = (int)(hitMouseOver.point.z - boardoffset.z);
        }
        else
        {
            // Off the board plane the cell becomes (-1, -1), which Update's bounds check rejects.
            mouseOver.x = -1;
            mouseOver.y = -1;
        }
    }

    /// <summary>
    /// Moves a piece to follow the pointer, one unit above where the ray meets the board plane; it
    /// does nothing when the ray misses.
    /// </summary>
    private void UpdatePieceDrag(Piece p)
    {
        if (!Camera.main)
        {
            return;
        }

        RaycastHit hit;
        if (Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out hit, 25.0f, LayerMask.GetMask("BoardPlane")))
        {
            p.transform.position = hit.point + Vector3.up;
        }
    }

    /// <summary>
    /// Makes the piece at (x, y) the selected one, or leaves nothing selected when the cell is
    /// empty; the tap sound and the unselect of the previous piece happen either way.
    /// </summary>
    private void SelectPiece(int x, int y)
    {
        // Reads Singleton<UIAudioManager>.s_Instance directly, so an instance must exist before
        // the first selection.
        Singleton<UIAudioManager>.s_Instance.MarbleTapSound();
        if (m_lastSelectedPiece != null)
            m_lastSelectedPiece.Unselect();

        // pieces.Length is the total element count, 49 for this 7x7 grid; callers in this class
        // already pass cells in 0..6.
        if (x < 0 || x > pieces.Length || y < 0 || y > pieces.Length)
        {
            return;
        }

        Piece p = pieces[x, y];
        if (p != null)
        {
            selectedPiece = p;
            p.Select();
            // startDrag is taken from mouseOver, not from x and y; the two agree because every
            // call here passes the clicked cell.
            startDrag = mouseOver;
        }

        // Remembered even when null, so the next call skips the unselect.
        m_lastSelectedPiece = p;
    }

    /// <summary>
    /// Instantiates the piece prefab under this object, stores its Piece component in the grid and
    /// positions it on its cell.
    /// </summary>
    void GeneratePiece(int x, int y)
    {
        GameObject go = Instantiate(boardPieces);
        go.transform.SetParent(transform);
        Piece p = go.GetComponent<Piece>();
        pieces[x, y] = p;
        MovePiece(p, x, y);
    }

    /// <summary>
    /// A cell maps to world position (x - 3.0, 0, y - 2.2): cell (3,3) lands at (0, 0, 0.8), which
    /// UpdateMouseOver maps back to (3,3).
    /// </summary>
    void MovePiece(Piece p, int x, int y)
    {
        Vector3 endPos = Vector3.right * x + Vector3.forward * y + boardoffset + pieceOffset;
        p.transform.position = endPos;
    }

    #region for level format 1
    /// <summary>
    /// Fills the cross-shaped layout: rows 0, 1, 5 and 6 get columns 2 to 4, rows 2 and 4 get all
    /// seven columns, and row 3 gets every column but the centre, giving 12 + 14 + 6 = 32 pieces
    /// with (3,3) empty.
    /// </summary>
    void GenerateMindManagerBoard()
    {
        for (int y = 0; y < 7; y++)
        {
            // The narrow arms of the cross, with three pieces per row.
            if (y == 0 || y == 1 || y == 5 || y == 6)
            {
                for (int x = 2; x < 5; x++)
                {
                    GeneratePiece(x, y);
                }
            }
            else if (y == 3)
            {
                // Row 3 skips x = 3, leaving the empty centre that the first jump lands on.
                for (int x = 0; x < 7; x++)
                {
                    if (x != 3)
                    {
                        GeneratePiece(x, y);
                    }
                }
            }
            else
            {
                // Rows 2 and 4 are the full-width rows.
                for (int x = 0; x < 7; x++)
                {
                    GeneratePiece(x, y);
                }
            }
        }
    }
    #endregion

}
