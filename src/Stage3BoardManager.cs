using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using TMPro;
using System;
using Firebase.Database;

public class Stage3BoardManager : MonoBehaviour
{
    private Piece m_lastSelectedPiece = null;

    public GameObject boardPieces;
    private Vector2 mouseOver;
    private Piece selectedPiece;
    private Vector2 startDrag;
    private Vector2 endDrag;

    private int score;
    private int piecesCount;
    private GameObject gameOverObject;

    public Piece[,] pieces = new Piece[7, 7];
    private Vector3 boardoffset = new Vector3(-3.5f, 0, -2.7f);
    private Vector3 pieceOffset = new Vector3(0.5f, 0, 0.5f);
    public Transform target;
    private int count;
    private int i;
    private int j;
    private int xx;
    private int yy;
    private bool hasKilled = false;//checking if a piece has been killed on a turn
    private bool gameOverCheck = false;
    private bool warningPlayed = false;

    private static int minute;
    private static int second;
    private static int millisecond;
    private TextMeshProUGUI textClock;


    void Start()
    {
        yy = 0;
        GenerateMindManagerBoard();
        score = 0;
        piecesCount = 32;
        count = 32;
        gameOverObject = GameObject.FindGameObjectWithTag("gameOver");
        gameOverObject.SetActive(false);
        textClock = GetComponent<TextMeshProUGUI>();
    }

    void Update()
    {
        //if not paused
        if (Time.timeScale != 0)
        {
            // check pieces on the board for game over
            if (gameOverCheck == false)
            {
                CheckPieces();
                GameTime();
                if (minute == 1 && second == 9 && !warningPlayed)
                {
                    GameObject.Find("Timer").GetComponent<AudioSource>().Play();
                    warningPlayed = true;
                }
                if (minute == 1 && second > 20)
                {
                    GameOverOverTime();
                }
            }

            UpdateMouseOver();
            int x = (int)mouseOver.x;
            int y = (int)mouseOver.y;


            if (Input.GetMouseButtonDown(0) && gameOverCheck == false)
            {
                if (x < 0 || x > 6 || y < 0 || y > 6)
                {
                    //return here is invalid
                }
                else
                {
                    //move the selected piece
                    if (selectedPiece == null)
                        SelectPiece(x, y);
                    else
                        TryMove((int)startDrag.x, (int)startDrag.y, x, y);

                }
            }
        }
    }

    //checking to see if the game is over, no more moves so game is over. (not too sure about if there are 3 pieces that are in this specific position )
    public int CheckBorderPieces(Piece[,] board)
    {
        //this is if the game is over when there are still 3 pieces in a particular index
        if (board[2, 0] != null && board[3, 0] != null && board[4, 0] != null)
        {
            return 3;
        }
        return 0;
    }

    // check for pieces on the board to determine whether it is game over or not
    private void CheckPieces()
    {
        int pieceCount = 0;
        int piece = 0;
        int row0 = 0;
        int row6 = 0;
        int column0 = 0;
        int column6 = 0;
        int diagonal1 = 0;
        int diagonal2 = 0;

        // start at top 0 row
        yy = 0;
        while (yy < 7)
        {
            xx = 0;
            while (xx < 7)
            {

                if (pieces[xx, yy] != null)
                {
                    int nearPieces = pieces[xx, yy].CheckNearByPieces(pieces, xx, yy);

                    // get whether there are any pieces on row 0 for board cells [2,0], [3,0],[4,0]
                    row0 = pieces[xx, yy].CheckRow0(pieces);
                    // get whether there are any pieces on row 6 for board cells [2,6], [3,6],[4,6]
                    row6 = pieces[xx, yy].CheckRow6(pieces);

                    // get whether there are any pieces on board cells [0,2], [0,3],[0,4] on column 0
                    column0 = pieces[xx, yy].CheckColumn0(pieces);

                    // get whether there are any pieces on board cells [0, 2], [0,3],[0,4] on column 6
                    column6 = pieces[xx, yy].CheckColumn6(pieces);

                    // get whether there are any pieces in diagonal 1 which is from top left [0,0] to bottom right
                    diagonal1 = pieces[xx, yy].CheckDiagonal1(pieces);

                    // get whether there are any pieces in diagonal 2 which is from top right [6,0] to bottom left
                    diagonal2 = pieces[xx, yy].CheckDiagonal2(pieces);

                    // if point is 1 which means has two pieces on top and bottom, left and right, add on to pieceCount
                    // otherwise if point is 2 which means only one of the side has two pieces (top and bottom, or left and right), add to piece
                    if (nearPieces == 1)
                    {
                        pieceCount++;
                    }

                    if (nearPieces == 1 || nearPieces == 2)
                    {
                        piece++;
                    }

                    
                }

                if (yy == 6 && xx == 6)
                {
                    // if pieceCount is the same as piece count then there must be no available movements on the board
                    // there is also a condition where pieceCount is the same as piece - (all the pieces on the borders)  
                    // there is also a condition where pieceCount is the same as piece - (all the pieces on the borders) - (any of the pieces identified in the 
                    // examples in CheckDiagonal1 and CheckDiagonal2

                    if (pieceCount == piece || pieceCount == piece - row0 - row6 - column0 - column6 - diagonal1 - diagonal2)
                    {
                        if (piece <= 3)
                        {
                            // check for both time and piece to win stage
                            if (minute < 1 || ((minute >= 1) && second <= 20))
                            {
                                // enable game over text
                                gameOverObject.SetActive(true);

                                //enable the next stage button
                                GameObject.Find("NextStage").SetActive(true);

                                GameObject.Find("PlayAgain").SetActive(false);
                                Singleton<UIAudioManager>.s_Instance.GameOverSound();
                                gameOverCheck = true;
                                
                                // save on game over
                                PlayerPrefs.SetInt("Stage4", 4);

                                // disable the sad emoticon for game over
                                GameObject.FindGameObjectWithTag("UnSuccessfulGameOverLogo").SetActive(false);

                                // display corresponding game over related information
                                GameObject.FindGameObjectWithTag("StageInfo").GetComponent<TextMeshProUGUI>().text = "Congratulations, you have cleared stage 3 and winning 600 sugar award. Now stage 4 is unlocked";

                                // save score into the database
                                if (DatabaseManager.sharedInstance.fbLoggedIn==true)
                                {
                                    DatabaseManager.sharedInstance.WriteNewScore(FBManager.Instance.FBId, score, piecesCount);
                                }
                                else if (DatabaseManager.sharedInstance.googleLoggedIn==true)
                                {
                                    DatabaseManager.sharedInstance.WriteNewScore(Social.localUser.id, score, piecesCount);
                                }
                               
                                GameSugar.Instance.AddSugar(600);
                                break;
                            }
                        }

                        // enable game over text
                        gameOverObject.SetActive(true);

                        //enable the play again button
                        GameObject.Find("NextStage").SetActive(false);

                        GameObject.Find("PlayAgain").SetActive(true);
                        Singleton<UIAudioManager>.s_Instance.GameOverSound();
                        gameOverCheck = true;

                        // disable the smile emoticon for game over
                        GameObject.FindGameObjectWithTag("SuccessfulGameOverLogo").SetActive(false);

                        // display corresponding game over related information
                        GameObject.FindGameObjectWithTag("StageInfo").GetComponent<TextMeshProUGUI>().text = "Unfortunately, you did not clear the stage";

                        // save score into the database
                        if (DatabaseManager.sharedInstance.fbLoggedIn == true)
                        {
                            DatabaseManager.sharedInstance.WriteNewScore(FBManager.Instance.FBId, score, piecesCount);
                        }

                        if (DatabaseManager.sharedInstance.googleLoggedIn == true)
                        {
                            DatabaseManager.sharedInstance.WriteNewScore(Social.localUser.id, score, piecesCount);
                        }

                        break;
                    }
                }
            
                xx++;
            }
            yy++;
        }
    }

    // this is when game is over because time is over
    private void GameOverOverTime()
    {
        // enable game over text
        gameOverObject.SetActive(true);

        //enable the play again button
        GameObject.Find("NextStage").SetActive(false);

        GameObject.Find("PlayAgain").SetActive(true);
        gameOverCheck = true;

        // disable the smile emoticon for game over
        GameObject.FindGameObjectWithTag("SuccessfulGameOverLogo").SetActive(false);

        // display corresponding game over related information
        GameObject.FindGameObjectWithTag("StageInfo").GetComponent<TextMeshProUGUI>().text = "Time's Up \n Unfortunately, you did not clear the stage";

    }

    // for time to look like something 
    private string LeadingZero(int n)
    {

        return n.ToString().PadLeft(2, '0');
    }

    // game time defination
    private void GameTime()
    {
        GameObject obj = GameObject.Find("Timer");

        textClock = obj.GetComponent<TextMeshProUGUI>();


        minute = (int)Time.timeSinceLevelLoad / 60;
        second = (int)Time.timeSinceLevelLoad % 60;
        millisecond = (int)(Time.timeSinceLevelLoad * 1000) % 1000;


        textClock.text = "Timer\n" + LeadingZero(minute) + ":" + LeadingZero(second) + ":" + millisecond;
    }

    private void TryMove(int x1, int y1, int x2, int y2)
    {

        //Copying startDrag and endDrag
        startDrag = new Vector2(x1, y1);
        endDrag = new Vector2(x2, y2);

        selectedPiece = pieces[x1, y1];
        // if dragged out of index 0 - 6 then unselect the selected piece 
        if (x2 < 0 || x2 >= 7 || y2 < 0 || y2 >= 7)
        {
            if (selectedPiece != null)
            {
                MovePiece(selectedPiece, x1, y1);
            }
            startDrag = Vector2.zero;
            selectedPiece = null;
            return;
        }

        //if there is a selected piece
        if (selectedPiece != null)
        {
            //Check if it's the same position
            if (endDrag == startDrag)
            {

                MovePiece(selectedPiece, x1, y1);
                startDrag = Vector2.zero;
                selectedPiece = null;
                return;
            }

            //Check if its a valid move
            if (selectedPiece.ValidMove(pieces, x1, y1, x2, y2))
            {
                //Did a move to be killed (if its the outside x - the x direction of the moving pieces equals to 2, if coordinates is in same column)

                /*(x1 - x2) == 0 means that the start and end points in x axis is the same
                 * and (y1 - y2) !=1 means that the start and end points in y axis is not next to each other*/
                
                if (Mathf.Abs(x1 - x2) == 2 || (Mathf.Abs(x1 - x2) == 0))
                {
                    //new check to kill in the row11, row 5, only move diagonally in the y axis
                    if (Mathf.Abs(y1 - y2) != 1)
                    {

                        //Unselect the selectedPiece
                        selectedPiece.Unselect();

                        //Get your start and end Coordinates
                        Piece p = pieces[(x1 + x2) / 2, (y1 + y2) / 2];

                        //Already know that it can be killed, but just checking to make sure there is a selectedPiece
                        //which is being killed there
                        if (p != null)
                        {
                            pieces[(x1 + x2) / 2, (y1 + y2) / 2] = null;
                            Destroy(p.gameObject);

                            // this is where to instantiate marble
                            GameObject g = Instantiate(boardPieces);
                            g.transform.SetParent(transform);
                            MoveObject(g);

                            hasKilled = true;
                            Score();
                            PiecesLeft();
                        }
                    }
                }

                //if its not a kill put the piece back


                if (!hasKilled)
                {
                    MovePiece(selectedPiece, x1, y1);
                    startDrag = Vector2.zero;
                    selectedPiece = null;
                    return;
                }
                else
                {
                    // this is where the board with the piece is actually moved to its new position
                    pieces[x2, y2] = selectedPiece;
                    pieces[x1, y1] = null;
                    MovePiece(selectedPiece, x2, y2);


                    //End turn
                    EndTurn();
                }



            }
            else
            {
                MovePiece(selectedPiece, x1, y1);
                startDrag = Vector2.zero;
                selectedPiece.Unselect();
                selectedPiece = null;
                SelectPiece(x2, y2);
                return;
            }


        }


    }

    // piece animation 
    IEnumerator MoveObject(GameObject p)
    {
        p.transform.position = Vector3.Lerp(transform.position,
        target.position, 1f);

        p.AddComponent<DonotGoThroughThings>();
        p.AddComponent<AccelerometerInput>();
        return null;

    }

    private void PiecesLeft()
    {
        piecesCount = piecesCount - 1;
        GameObject obj = GameObject.FindGameObjectWithTag("piecesLeft");
        TextMeshProUGUI text_pieces = obj.GetComponent<TextMeshProUGUI>();
        text_pieces.text = "Left\n" + piecesCount;
    }

    private void Score()
    {
        score = score + 1;

        GameObject obj = GameObject.FindGameObjectWithTag("score");
        TextMeshProUGUI text_score = obj.GetComponent<TextMeshProUGUI>();
        text_score.text = "Score\n" + score;
    }

    private void EndTurn()
    {
        selectedPiece = null;
        startDrag = Vector2.zero;
        hasKilled = false;
    }


    //Finds the board cell under the mouse
    private void UpdateMouseOver()
    {
        // if there is no main camera
        if (!Camera.main)
        {
            return;
        }

        RaycastHit hit;

        // If the 2D cusrsor raycast coordinates of 3D objects (cursor moves anywhere characters can move) is the same as
        // mouse position from top down view
        if (Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out hit, 25.0f, LayerMask.GetMask("BoardPlane")))
        {
            mouseOver.x = (int)(hit.point.x - boardoffset.x);
            mouseOver.y = (int)(hit.point.z - boardoffset.z);
        }
        else
        {
            mouseOver.x = -1; //assign -1 to be off the board
            mouseOver.y = -1;
        }
    }

    //Update the pices positions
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

    private void SelectPiece(int x, int y)
    {
        Singleton<UIAudioManager>.s_Instance.MarbleTapSound();

      

        if (m_lastSelectedPiece != null)
        {
            m_lastSelectedPiece.Unselect();
        }

        // if x and y position is out of index then do nothing
        if (x < 0 || x > pieces.Length || y < 0 || y > pieces.Length)
            return; //Out of bounds

        // select the piece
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

    //Places the piece on the given board cell
    private void MovePiece(Piece p, int x, int y)
    {
        p.transform.position = Vector3.right * x + Vector3.forward * y + boardoffset + pieceOffset;
    }

    /* At beginning of the game, the pieces are instantiate here. The number of pieces are based on the number of pieces that should be present at the start of the game*/
    private void GenerateMindManagerBoard()
    {
        for (int y = 0; y < 7; y++)
        {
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
}
