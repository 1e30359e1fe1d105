using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TMPro;
using UnityEngine.SceneManagement;
using System;
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using UnityEngine.UI;


public class BoardManager : MonoBehaviour
{
    /*************************************
     * VARIABLE DECLARATION FOR 2D MATRIX
     *************************************/

    // Creating a 7 x 7 matrix for board game
    public Piece[,] pieces = new Piece[7, 7];

    // Board Game
    public GameObject boardPieces;

    // Mouse Over variables
    private Vector2 mouseOver;

    /*************************************
     * VARIABLE DECLARATION NEEDED TO CALCULATE ACTUAL
     * X-AXIS AND Y-AXIS ON THE BOARD
     *************************************/

    // board offset, since board is not place in (0,0,0) in world
    private Vector3 boardoffset = new Vector3(-3.5f, 0, -2.7f);

    // pieces need to be offset to actual position
    private Vector3 pieceOffset = new Vector3(0.5f, 0f, 0.5f);

    /*************************************
     * VARIABLE DECLARATION TO GET STARTING
     * POSITION ON BOARD
     *************************************/

    private Piece selectedPiece;

    private Vector2 startDrag;

    private Vector2 endDrag;

    /***********************************************
     * VARIABLE DECLARATION FOR GAME OVER AND TIMER
     **********************************************/
    int score;
    int piecesCount;
    GameObject gameOverObject;
    public Transform target;
    int count;
    int xx;
    int yy;
    bool hasKilled;
    bool gameOverCheck;
    private static string minute;
    private static string second;
    private static string millisecond;
    TextMeshProUGUI textClock;


    Piece m_lastSelectedPiece;
   
   

    // Start is called before the first frame update
    void Start()
    {
        yy = 0;
        //Generating 7x7 Board
        GenerateMindManagerBoard();

        // Initializing score
        score = 0;

        // Initializing piece count
        piecesCount = 32;
        count = 32;

        //Game Over Object
        gameOverObject = GameObject.FindGameObjectWithTag("gameOver");

        // Disabling Game Over screen
        gameOverObject.SetActive(false);

        // Initializing Game Timer
        textClock = GetComponent<TextMeshProUGUI>();
    
    }

    // Update is called once per frame
    void Update()
    {
        // implements game logic only if game is not paused
        if (Time.timeScale != 0)
        {
            // game logic is implemented until game is not over so check whether game is over or not
            if (!gameOverCheck)
            {
                // If game is not over check pieces
                CheckPieces();
                // Start small game timer
                GameTime();
            }

            // implement game logic of chinese checkers
            UpdateMouseOver();


            int x = (int)mouseOver.x;
            int y = (int)mouseOver.y;

            if (Input.GetMouseButtonDown(0) && !gameOverCheck && x >= 0 && y >= 0 && x <= 6 && y <= 6)
            {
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

    /// <summary>
    /// Remaining piece logic
    /// </summary>
    /// <param name="board"></param>
    /// <returns></returns>
    public int CheckBorderPieces(Piece[,] board)
    {
        if (board[2, 0] != null)
        {
            if (board[3, 0] != null)
            {
                if (board[4, 0] != null)
                {
                    return 3;
                }
            }

        }
        return 0;
    }

    /// <summary>
    /// This method is used to check no moments of pieces left and 
    /// check when game will be over
    /// </summary>
    private void CheckPieces()
    {
      
         
        int count = 0, isolatedPieces = 0, piecesOnBoard = 0, row0 = 0, row6 = 0, column0 = 0, column6 = 0, diagonal1 = 0, diagonal2 = 0;
        yy = 0;
        
        while (yy < 7)
        {
            xx = 0;
            
            while (xx < 7)
            {
                if (pieces[xx, yy] != null)
                {
                    count = pieces[xx, yy].CheckNearByPieces(pieces, xx, yy);

                    row0 = pieces[xx, yy].CheckRow0(pieces);

                    row6 = pieces[xx, yy].CheckRow6(pieces);

                    column0 = pieces[xx, yy].CheckColumn0(pieces);

                    column6 = pieces[xx, yy].CheckColumn6(pieces);

                    diagonal1 = pieces[xx, yy].CheckDiagonal1(pieces);

                    diagonal2 = pieces[xx, yy].CheckDiagonal2(pieces);

                    if (count == 1)
                    {
                        isolatedPieces++;
                    }

                    if (count == 1 || count == 2)
                    {
                        piecesOnBoard++;
                    }
                }

                if(yy ==6 && xx == 6)
                {
                  

                    if (isolatedPieces == piecesOnBoard || isolatedPieces == piecesOnBoard - row0 - row6 - column0 - column6 - diagonal1 - diagonal2 )
                        {
                         
                            gameOverObject.SetActive(true);

                            Singleton<UIAudioManager>.s_Instance.GameOverSound();

                            gameOverCheck = true;

                            GameOverManager.Instance.GameOverPopUp(piecesCount, score);

                            // If the count of last piece left is greater than equals to 
                            // one then increment by the total count
                            if (piecesCount == 1)
                            {
                                if (DatabaseManager.sharedInstance.fbLoggedIn)
                                {
                                    DatabaseManager.sharedInstance.WriteOnePieceCount(FBManager.Instance.FBId, DatabaseManager.countOfOnePieceLeft = DatabaseManager.countOfOnePieceLeft + piecesCount);
                                }
                                else if (DatabaseManager.sharedInstance.googleLoggedIn)
                                {
                                    DatabaseManager.sharedInstance.WriteOnePieceCount(Social.localUser.id, DatabaseManager.countOfOnePieceLeft = DatabaseManager.countOfOnePieceLeft + piecesCount);
                                }
                            }
                            // Incremented the number of games played
                            if (DatabaseManager.sharedInstance.fbLoggedIn)
                            {
                                DatabaseManager.sharedInstance.WriteGamePlayed(FBManager.Instance.FBId, DatabaseManager.gamePlayed = DatabaseManager.gamePlayed + 1);
                            }
                            else if (DatabaseManager.sharedInstance.googleLoggedIn)
                            {
                                DatabaseManager.sharedInstance.WriteGamePlayed(Social.localUser.id, DatabaseManager.gamePlayed = DatabaseManager.gamePlayed + 1);
                            }

                        }
                   
                }

                xx++;
            }
            yy++;
        }
    }

    /// <summary>
    /// THIS METHOD IS USED TO PLACE THE 7 X 7 CHINESE
    /// CHECKER BOARD.
    /// </summary>
    void GenerateMindManagerBoard()
    {
        
        for(int i = 0; i < 7; i++)
        {
            if (i == 0 || i == 1 || i == 5 || i == 6)
            {
                for(int j = 2; j < 5; j++)
                {
                    GeneratePiece(j, i);
                }
            }
            else if(i == 3)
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

    /// <summary>
    /// THIS METHOD PADS A NUMBER WITH A LEADING ZERO FOR THE GAME TIMER.
    /// </summary>
    private string LeadingZero(int n)
    {
        return n.ToString().PadLeft(2, '0');
    }

    /// <summary>
    /// THIS METHOD CONTAINS THE FORMULA USED FOR COUNTING
    /// GAME TIMER.
    /// </summary>
    private void GameTime()
    {
        GameObject timer = GameObject.Find("Timer");
        textClock = timer.GetComponent<TextMeshProUGUI>();
        minute = LeadingZero((int)Time.timeSinceLevelLoad / 60);
        second = LeadingZero((int)Time.timeSinceLevelLoad % 60);
        millisecond = (int)(Time.timeSinceLevelLoad * 1000) % 1000 + "";
        textClock.text = "Timer\n" + minute + ":" + second + ":" + millisecond;
    }

    /// <summary>
    /// THIS METHOD IS USED TO MOVE COINS.
    /// IT CHECKS WHETHER MOVE IS VALID OR NOT.
    /// IF THERE IS A MOVE IT ALLOW TO COLLECT COINS.A
    /// </summary>
    private void TryMove(int x1, int y1, int x2, int y2)
    {
        startDrag = new Vector2(x1, y1);
        endDrag = new Vector2(x2, y2);
        selectedPiece = pieces[x1, y1];

        if (x2 < 0 || x2 >= 7 || y2 < 0 || y2 >= 7)
        {
            // CHECK IF SELECTED PIECE IS NOT NULL
            // IF IT m marbleIS NOT NULL MOVE THE MARBLE TO ITS OLD POSITION
            if (selectedPiece != null)
            {
                MovePiece(selectedPiece, x1, y1);
            }

            // NOW THE SELECTED PIECE IS READY TO BE 
            // MOVED TO AN OLD POSITION SO INITIALIZE
            // HOSE POSITIONSWITCH ZEROES
            startDrag = Vector2.zero;
            selectedPiece = null;

            return;
        }

        // CHECK IF SELECTED PIECE IS NOT NULL THEN CHECK IF VALID MOVE IS AVAILABLE oR NOT
        if (selectedPiece != null)
        {
            // IF START AND END POSITION ARE EQUAL THEN RETURN THE MARBLE TO PREVIOUS POSITION
            if (endDrag == startDrag)
            {
                MovePiece(selectedPiece, x1, y1);
                startDrag = Vector2.zero;
                selectedPiece = null;
                return;
            }

            // IF THERE IS A VALID MOVE LEFT THEN COLLECT COINS
            if (selectedPiece.ValidMove(pieces, x1, y1, x2, y2))
            {
                // IF MARBLE IS MOVING TWO STEPS AHEAD THEN COLLECT COINS
                if (Mathf.Abs(x1 - x2) == 2 || Mathf.Abs(x1 - x2) == 0)
                {
                    if (Mathf.Abs(y1 - y2) != 1)
                    {
                        // End Turn
                        selectedPiece.Unselect();
                        // Getting the list of Marbles we want to Kill
                        Piece p = pieces[(x1 + x2) / 2, (y1 + y2) / 2];
                        if (p != null)
                        {
                            // REMOVE FROM PIECES ARRAY AND DESTROY
                            pieces[(x1 + x2) / 2, (y1 + y2) / 2] = null;
                            Destroy(p.gameObject);

                            // PLACE DUPLICATE OF THE MARBLE IN ITS CURRENT LOCATION
                            GameObject marbleGo = Instantiate(boardPieces);
                            marbleGo.transform.SetParent(transform);

                            // MOVE MARBLE TO PLACE HOLE
                            MoveObject(marbleGo);

                            hasKilled = true;

                            // ADD TO SCORE
                            Score();

                            // DECREMENT GAME DISPLAYED PIECE COUNT
                            PiecesLeft();


                        }
                    }


                }

                // IF THERE IS NO MARBLE THEN RESET THE SELECTED PIECE
                // TO ITS PREVIOUS POSITION AND SET selectedPiece to ZERO
                if (!hasKilled)
                {
                    MovePiece(selectedPiece, x1, y1);
                    startDrag = Vector2.zero;
                    selectedPiece = null;
                    return;
                }






                // CHANGE POSITION IN ARRAY
                pieces[x2, y2] = selectedPiece;
                pieces[x1, y1] = null;
                MovePiece(selectedPiece, x2, y2);
                // End the turn
                EndTurn();

            }

            // IF THERE IS NO VALID MOVE LEFT RESET THE LOCATION OF SELECTED PIECE
            // TO ITS PREVIOUS LOCATION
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

    /// <summary>
    /// THIS METHOD IS CALLED FOR MOVING THE COIN TO MoveObject.
    /// </summary>
    /// <param name="p"></param>
    /// <returns></returns>
    private IEnumerator MoveObject(GameObject p)
    {
        //ITS A LINEAR MOVEMENT
        p.transform.position = Vector3.Lerp(transform.position, target.position, (1));
        p.AddComponent<DonotGoThroughThings>();

        p.AddComponent<AccelerometerInput>();
        
        return null;
        
    }

    /// <summary>
    /// THIS METHOD IS CALLED FOR KEEPING THE TRACK OF THE PIECES LEFT.
    /// </summary>
    private void PiecesLeft()
    {
        piecesCount--;

        GameObject pl = GameObject.FindGameObjectWithTag("piecesLeft");
        TextMeshProUGUI p = pl.GetComponent<TextMeshProUGUI>();
        p.text = "Left" + "\n" + piecesCount;
    }

    /// <summary>
    /// THIS METHOD IS CALLED FOR KEEPING THE TRACK OF THE SCORE.
    /// </summary>
    private void Score()
    {
        score++;
        GameObject go = GameObject.FindGameObjectWithTag("score");
        TextMeshProUGUI p = go.GetComponent<TextMeshProUGUI>();
        p.text = "Score" + "\n" + score;
    }

    /// <summary>
    /// THIS METHOD IS CALLED FOR ENDING THE TURN AND INITIALIZE ALL
    /// THE VARIABLES WITH DEFAULT VALUES.
    /// </summary>
    void EndTurn()
    {
        selectedPiece = null;
        startDrag = Vector2.zero;
        hasKilled = false;
    }

    /// <summary>
    /// THIS METHOD IS USED FOR UPDATING THE MOUSE OVER
    /// FIELDS WHEN A MOUSE IS OVER A PIECE ON THE CHINESE
    /// CHECKERS BOARD.
    /// </summary>
    void UpdateMouseOver()
    {
        // INITIALIZE MOUSE POSITION
        if (!Camera.main)
        {
            return;
        }

        // CHECK ON WHICH PIECE MOUSE IS HOVER ON THE CHINESE CHECKERS BOARD.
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
    /// THIS METHOD IS CALLED FOR UPDATING THE PIECE DRAG.
    /// </summary>
    /// <param name="p"></param>
    void UpdatePieceDrag(Piece p)
    {
        // IF NOT VALID MOUSE POINT THEN RETURN.
        if (!Camera.main)
        {
            return;
        }

        // INITIALIZE MOUSE POINT POSITION.
        RaycastHit hit;
        if (Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out hit, 25.0f, LayerMask.GetMask("BoardPlane")))
        {
            p.transform.position = hit.point + Vector3.up;
        }

    }

    /// <summary>
    /// THIS METHOD IS CALLED WHEN A PIECE HAS BEEN SELECTED.
    /// IT CHECKS WHETHER ITS A VALID TRIANGLE OR NOT.
    /// </summary>
    /// <param name="x"></param>
    /// <param name="y"></param>
    void SelectPiece(int x, int y)
    {

        Singleton<UIAudioManager>.s_Instance.MarbleTapSound();

        if (m_lastSelectedPiece != null)
        {
            m_lastSelectedPiece.Unselect();
        }
        if (x < 0 || x > pieces.Length || y < 0 || y > pieces.Length)
        {
            return;
        }

        Piece piece = pieces[x, y];

        if (piece != null)
        {
            selectedPiece = piece;
            piece.Select();
            startDrag = mouseOver;
        }

        m_lastSelectedPiece = piece;

    }

    /// <summary>
    /// THIS METHOD IS CALLED FOR GENERATING A PIECE.
    /// </summary>
    /// <param name="x"></param>
    /// <param name="y"></param>
    void GeneratePiece(int x, int y)
    {

        GameObject go = Instantiate(boardPieces);
        go.transform.SetParent(transform);
        Piece p = go.GetComponent<Piece>();
        pieces[x,y] = p;

        MovePiece(p, x, y);
    }

  

    /// <summary>
    /// THIS METHOD IS CALLED FOR MOVING THE MARBLE.
    /// </summary>
    void MovePiece(Piece p, int x, int y)
    {
        // Set Position of pieces on board
        Vector3 pos = Vector3.right * x + Vector3.forward * y + boardoffset + pieceOffset;

        p.transform.position = pos;

    }

   
}
