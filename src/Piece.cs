/*
 * Holds the board rule checks and the colour feedback for one marble. CheckNearByPieces classifies
 * a cell by its eight neighbours. The Check* line methods test fixed three-cell lines on the whole
 * board and do not depend on the piece they are called on. ValidMove decides whether a jump is
 * allowed, and the colour methods tint the renderer's material.
 */
using UnityEngine;

public class Piece : MonoBehaviour {

    /// <summary>
    /// Scratch fields that are reset at the start of each CheckNearByPieces call and used only
    /// within it.
    /// </summary>
    private Piece p_top, p_bottom, p_left, p_right;
    private Piece p_topLeft, p_topRight, p_bottomRight, p_bottomLeft;

    /// <summary>
    /// Returns 0 for an empty cell, 1 for a piece with no neighbour in any of the eight directions,
    /// and 2 otherwise. For example, on the starting board (3,0) returns 2 because (3,1) is filled.
    /// </summary>
    public int CheckNearByPieces(Piece[,] board, int x, int y)
    {
        p_top = null;
        p_bottom = null;
        p_left = null;
        p_right = null;
        p_topLeft = null;
        p_topRight = null;
        p_bottomRight = null;
        p_bottomLeft = null;


        // Each guard keeps the neighbour index within 0–6, e.g. y <= 5 ensures y + 1 <= 6.
        if (y <= 5)
        {
            if (board[x, y + 1] != null)
            {
                p_top = board[x, y + 1];
            }
        }
        
        if (y >= 1)
        {
            if (board[x, y - 1] != null)
            {
                p_bottom = board[x, y - 1];
            }
        }

        if (x >= 1)
        {
            if (board[x-1, y] != null)
            {
                p_left = board[x - 1, y];
            }
        }

        if (x <= 5)
        {
            if (board[x + 1, y] != null)
            {
                p_right = board[x + 1, y];
            }
        }

        if (x >= 1 && y <= 5)
        {
            if (board[x - 1, y + 1] != null )
            {
                p_topLeft = board[x - 1, y + 1] ;
            }
        }

        if (x <= 5 && y <= 5)
        {
            if (board[x + 1, y + 1] != null)
            {
                 p_topRight = board[x + 1, y + 1];
            }
        }

        if (x <= 5 && y >= 1)
        {
            if (board[x + 1, y - 1] != null)
            {
                p_bottomRight = board[x + 1, y - 1] ;
            }
        }

        if (x >= 1 && y >= 1)
        {
            if (board[x - 1, y - 1] != null)
            {
                p_bottomLeft = board[x - 1, y - 1];
            }
        }

        Piece currentPiece = board[x, y];

        if (currentPiece != null)
        {
            if (p_top != null || p_bottom != null || p_left != null || p_right != null || p_topLeft != null
                   || p_topRight != null || p_bottomRight != null || p_bottomLeft != null)
            {
                return 2;
            }
            else
            {
                return 1;
            }
        }
        else
        {
            return 0;
        }
    }

    /// <summary>
    /// Returns 3 rather than a bool so CheckPieces can subtract the value from a piece count.
    /// </summary>
    public int CheckRow0(Piece[,] board)
    {
        if (board[2,0] != null && board[3,0] != null && board[4,0] != null)
		{
			return 3;
		}
		else
		{
			return 0;
		}
    }

    public int CheckRow6(Piece[,] board)
    {
        if (board[2, 6] != null && board[3, 6] != null && board[4, 6] != null)
		{
			return 3;
		}
		else
		{
			return 0;
		}
    }

    public int CheckColumn0(Piece[,] board)
    {
        if (board[0, 2] != null && board[0, 3] != null && board[0, 4] != null)
		{
			return 3;
		}
		else
		{
			return 0;
		}
    }

    public int CheckColumn6(Piece[,] board)
    {
        if (board[6, 2] != null && board[6, 3] != null && board[6, 4] != null)
		{
			return 3;
		}
		else
		{
			return 0;
		}
    }

    /// <summary>
    /// Tests the diagonal through the centre from (2,4) to (4,2); CheckDiagonal2 tests the other
    /// one, from (2,2) to (4,4).
    /// </summary>
    public int CheckDiagonal1(Piece[,] board)
    {
        if (board[2, 4] != null && board[3, 3] != null && board[4, 2] != null)
		{
			return 3;
		}
		else
		{
			return 0;
		}
    }

    public int CheckDiagonal2(Piece[,] board)
    {
        if (board[4, 4] != null && board[3, 3] != null && board[2, 2] != null)
		{
			return 3;
		}
		else
		{
			return 0;
		}
    }

    public bool ValidMove(Piece[,] board, int x1, int y1, int x2, int y2)       //function to check if the move is valid
    {
        // The landing cell must be empty.
        if (board[x2, y2] != null)      //if the head move is to a cell which is not empty
           return false;

        // Just a custom implementation for Mind Manager. 

        int dx = Mathf.Abs(x1 - x2);
        int dy = Mathf.Abs(y1 - y2);

        // The sixteen cells with both x and y in {0, 1, 5, 6} lie outside the cross, so a move
        // onto any of them is rejected.
        if (x2 == 0 && y2 == 0)
        {
            return false;
        }
        else if (x2 == 1 && y2 == 0)
        {
            return false;
        }
        else if (x2 == 0 && y2 == 1)
        {
            return false;
        }
        else if (x2 == 1 && y2 == 1)
        {
            return false;
        }
        else if (x2 == 5 && y2 == 0)
        {
            return false;
        }
        else if (x2 == 6 && y2 == 0)
        {
            return false;
        }
        else if (x2 == 5 && y2 == 1)
        {
            return false;
        }
        else if (x2 == 6 && y2 == 1)
        {
            return false;
        }
        else if (x2 == 0 && y2 == 5)
        {
            return false;
        }
        else if (x2 == 1 && y2 == 5)
        {
            return false;
        }
        else if (x2 == 0 && y2 == 6)
        {
            return false;
        }
        else if (x2 == 1 && y2 == 6)
        {
            return false;
        }
        else if (x2 == 5 && y2 == 5)
        {
            return false;
        }
        else if (x2 == 6 && y2 == 5)
        {
            return false;
        }
        else if (x2 == 5 && y2 == 6)
        {
            return false;
        }
        else if (x2 == 6 && y2 == 6)
        {
            return false;
        }
            // Accepts a move when one distance is 2 and neither distance is 1 or 3, so (2,3)→(4,3)
            // and the diagonal (2,2)→(4,4) both pass if the middle cell holds a piece.
            if (dx == 2 || dy == 2)         //if the move is 2 units towards up, bottom, left or right
            {

                if (dy != 1 && dx != 1 && dy != 3 && dx != 3)       //prevention for jumping in corners
                {
                    // The jumped cell is the integer midpoint of source and target.
                    Piece p = board[(x1 + x2) / 2, (y1 + y2) / 2];      //To find the position of a piece to be killed
                    if (p != null)      //if that cell is not empty then
                    {
                        return true;        //return true
                    }
                }
            }

        return false;
    }

    public void Select()
    {
        // Red marks the selected piece, and Unselect sets it back to white.
        GetComponent<Renderer>().material.color = Color.red;
    }

    public void SelectPieceColor ()
    {

        GetComponent<Renderer>().material.color = Color.yellow;             //color response when we select a cell to move
    }

    public void HighlightColor()                                            //You can select the pieces now
    {
        GetComponent<Renderer>().material.color = Color.green;
    }

    public void Unselect()
    {
        GetComponent<Renderer>().material.color = Color.white;
    }

}
