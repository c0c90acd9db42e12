using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

// class implements the game tic-tac-toe
public class PanelTicTacToe : MonoBehaviour 
{	
	public ButtonCell[] cells;
	public Button buttonStart;
	public Text textButton;
	public Text textHeader;
	public Text textMessage;
	public Text textScoreKnight;
	public Text textScoreEnemy;
	public Text textScore1;
	public Text textScore2;
	public PanelEndGame panelEndGame;
	public PanelLoading panelLoading;
	public AdsAdMob adsAdMob;
	public TicTacToeSounds sound;
	
	// count of rounds won by the knight
	private int scoreKnight;
	// count of rounds won by the enemy
	private int scoreEnemy;
	
	// flag - knight whether carries out procedure
	private bool isKnightTurn;
	public bool IsKnightTurn 
	{
		get
		{
			return this.isKnightTurn;
		}
		set
		{
			this.isKnightTurn = value;
			if (this.IsEnd() == false)
			{
				if (this.isKnightTurn)
				{
					this.textMessage.text = Localisation.GetText("YourMove");
				}
				else 
				{
					this.textMessage.text = Localisation.GetText("EnemyMove");
					base.StopAllCoroutines();
					base.StartCoroutine(this.EnemyMove());
				}
			}
		}
	}
	
	public void Start()
	{
		this.panelLoading.Init();
		
		// add in the list of the unlocked achievements
		if (GameData.Slot.unlockedAchivments.ContainsKey("TicTacToe") == false)	
		{
			GameData.Slot.unlockedAchivments.Add("TicTacToe", 0);
		}
		
		for (int i = 0; i < this.cells.Length; i++)
		{
			this.cells[i].State = -2;
		}
		
		this.panelEndGame.Init();
		this.textScore1.text = Localisation.GetText("Score");
		this.textScore2.text = Localisation.GetText("Score");
		this.textHeader.text = Localisation.GetText("TicTacToeGame");
		this.textMessage.text = Localisation.GetText("PressStart") + "!";
		this.textButton.text = Localisation.GetText("Start");
		this.UpdateScore();
	}

	// update text with information of score
	public void UpdateScore()
	{
		this.textScoreKnight.text = this.scoreKnight.ToString();
		this.textScoreEnemy.text = this.scoreEnemy.ToString();
	}

	// check for the end round
	public bool IsEnd()
	{		
		bool isEnd = false;
		int isWin = 0;
		
		int[,] field = this.Get2DMatrix();
		
		// check rows
		int count = 0;
		for (int y = 0; y < field.GetLength(0); y++)
		{
			count = 0;
			for (int x = 0; x < field.GetLength(1); x++)
			{	
				count += field[y,x];
			}
			if (Mathf.Abs(count) == 3)
			{
				isEnd = true;
				isWin = count == 3 ? 1 : -1;
			}
		}	
		
		// check columns
		if (isEnd == false)
		{			
			for (int x = 0; x < field.GetLength(1); x++)
			{
				count = 0;
				for (int y = 0; y < field.GetLength(0); y++)
				{
					count += field[y,x];	
				}	
				if (Mathf.Abs(count) == 3)
				{
					isEnd = true;
					isWin = count == 3 ? 1 : -1;
				}
			}
				
			// check the diagonal
			if (isEnd == false)
			{	
				// diagonal
				count = 0;
				for (int i = 0; i < field.GetLength(1); i++)
				{	
					count += field[i, i];
					if (Mathf.Abs(count) == 3)
					{
						isEnd = true;
						isWin = count == 3 ? 1 : -1;
					}
				}		
				
				// reverse diagonal
				if (isEnd == false)
				{
					count = 0;
					int x = field.GetLength(0) - 1;
					for (int y = 0; y < field.GetLength(1); y++)
					{	
						count += field[x, y];
						x--;
						if (Mathf.Abs(count) == 3)
						{
							isEnd = true;
							isWin = count == 3 ? 1 : -1;
						}
					}		
				
					// check for the end round
					if (isEnd == false)
					{
						isEnd = true;
						isWin = 0;
						for (int y = 0; y < field.GetLength(0); y++)
						{
							for (x = 0; x < field.GetLength(1); x++)
							{
								if (field[y, x] == 0)
								{
									isEnd = false;
									break;
								}
							}
							if (isEnd == false)
							{
								break;
							}
						}
					}
				}
			}
		}	
		
		// end game
		if (isEnd)
		{
			this.EndRound(isWin);
		}
		
		return isEnd;
	}

	// end round
	public void EndRound(int isWin)
	{
		this.isKnightTurn = false;
		
		this.buttonStart.interactable = true;
		// won round
		if (isWin == 1)
		{
			this.sound.PlaySound(this.sound.audioWin);
			this.textMessage.text = Localisation.GetText("RoundWin") + "!";	
			this.scoreKnight++;
		}
		// drawn game
		else if (isWin == 0)
		{
			this.sound.PlaySound(this.sound.audioDrawnGame);
			this.textMessage.text = Localisation.GetText("DrawnGame") + "!";
		}
		// round loss
		else if (isWin == -1)
		{
			this.sound.PlaySound(this.sound.audioLose);
			this.textMessage.text = Localisation.GetText("RoundLose") + "!";
			this.scoreEnemy++;
		}
		
		// update score
		this.UpdateScore();
		
		// check to end game after winning three rounds
		base.StopAllCoroutines();
		if (this.scoreEnemy == 3) 
		{
			base.StartCoroutine(this.EndGame(isWin:false));
		}
		if (this.scoreKnight == 3)
		{
			base.StartCoroutine(this.EndGame(isWin:true));
		}
	}
	
	// end game
	public IEnumerator EndGame(bool isWin)
	{
		// lock play button
		this.buttonStart.interactable = false;
		
		yield return new WaitForSeconds(1.5f);
		this.panelEndGame.Show(isWin);
	}

	// enemy move
	public IEnumerator EnemyMove()
	{
		bool isFirstMove = true;
		// check for the first move
		for (int i = 0; i < this.cells.Length; i++)
		{		
			if (this.cells[i].State != 0)
			{
				isFirstMove = false;
				break;
			}
		}
		yield return new WaitForSeconds(isFirstMove ? 0 : 0.5f);
		
		// select next move
		List<int> avialableMoves = new List<int> ();
		int nextIndex = this.NextMove();
		if (nextIndex == -1)
		{
			for (int i = 0; i < this.cells.Length; i++)
			{
				if (this.cells[i].State == 0)
				{
					avialableMoves.Add(i);
				}
			}	
			if (avialableMoves.Count > 0)
			{
				nextIndex = avialableMoves[UnityEngine.Random.Range(0, avialableMoves.Count)];
			}
		}
		if (nextIndex != -1)
		{
			this.sound.PlaySound(this.sound.audioFigureBeat);
			this.cells[nextIndex].State = -1;
			this.IsKnightTurn = true;
		}
	}



	// int[,] matrix of cell states.
	// -1 - zero
	//  0 - empty
	//  1 - cross
	// n - index
	
	// 0 1 2 
	// 3 4 5 
	// 6 7 8
	// get a matrix of a playing field
	public int[,] Get2DMatrix()
	{
		int[,] matrix2D = new int[3, 3];
		int x = 0;
		int y = 0;
		for (int i = 0; i < this.cells.Length; i++)
		{
			matrix2D[y, x] = this.cells[i].State;
			x++;
			if (x > 2)
			{
				y++;
				x = 0;
			}
		}
		return matrix2D;
	}

	// get the cell index of the enemy's next move or -1
	public int NextMove()
	{	
		int X = 0;
		int Y = 0;
		
		int[,] field = this.Get2DMatrix();
		
		this.CheckRow(-1, field, out Y, out X); // are the cases close to the row win step knight
		if (X == -1)
		this.CheckCol(-1, field, out Y, out X); // are the cases close to the column winning knight step
		if (X == -1)
		this.CheckDiag(-1, field, out Y, out X); //are the cases close to the diagonal winning knight step
			
		if (X == -1)
		this.CheckRow(1, field, out Y, out X); //are the cases close to the row winning enemy step
		if (X == -1)
		this.CheckCol(1, field, out Y, out X); // close to the column winning enemy step
		if (X == -1)
		this.CheckDiag(1, field, out Y, out X); //are the cases close to the row winning enemy step
			
		return X == -1 ? -1 : Y * field.GetLength(1) + X;
	}

	// find the empty cell completing a row of two, or -1
	public void CheckRow(int state, int[,] field, out int Y, out int X)
	{
		X = -1;
		Y = -1;
			
		int count;
		for (int i = 0; i < field.GetLength(0); i++)
		{
			count = 0;
			X = -1;
			for (int y = 0; y < field.GetLength(1); y++)
			{	
				count += field[i, y];
				if (field[i, y] == 0)
				{
					X = y;
				}
			}
			if (count == 2 * state && X != -1)
			{
				Y = i;
				break;
			}
			else
			{
				X = -1;
				Y = -1;
			}
		}
	}

	// find the empty cell completing a column of two, or -1
	public void CheckCol(int state, int[,] field, out int Y, out int X)
	{	
		X = -1;
		Y = -1;
			
		int count;
		for (int i = 0; i < field.GetLength(1); i++)
		{
			count = 0;
			Y = -1;
			for (int y = 0; y < field.GetLength(0); y++)
			{	
				count += field[y, i];
				if (field[y, i] == 0)
				{
					Y = y;
				}
			}
			if (count == 2 * state && Y != -1)
			{
				X = i;
				break;
			}
			else
			{
				X = -1;
				Y = -1;
			}
		}
	}

	// find the empty cell completing a diagonal of two, or -1
	public void CheckDiag(int state, int[,] field, out int Y, out int X)
	{	
		X = -1;
		Y = -1;
			
		int count = 0;
		for (int i = 0; i < field.GetLength(1); i++)
		{
			count += field[i, i];
			if (field[i, i] == 0)
			{
				Y = i;
				X = i;
			}
		}
		if (count != 2 * state || Y == -1)
		{
			X = -1;
			Y = -1;
		}
			
		if (X == -1)
		{
			count = 0;
			int x = field.GetLength(0) - 1;
			for (int y = 0; y < field.GetLength(1); y++)
			{
				count += field[x, y];
				if (field[x, y] == 0)
				{
					Y = x;
					X = y;
				}
				x--;
			}
			if (count != 2 * state || Y == -1)
			{
				X = -1;
				Y = -1;
			}
		}
	}

	// button start click
	public void ButtonStart_Click()
	{
		this.sound.PlaySound(this.sound.audioClick);
		for (int i = 0; i < this.cells.Length; i++)
		{
			// clear cell
			this.cells[i].State = 0;
		}
		this.UpdateScore();
		this.IsKnightTurn = UnityEngine.Random.Range(0, 2) != 0; 
		this.buttonStart.interactable = false;
	}

	// menu button
	public void ButtonMenu_Click()
	{
		this.sound.PlaySound(this.sound.audioClick);
		// show ads if lose
		if (this.scoreEnemy != 0)
		{
			this.adsAdMob.ShowInterstitialAd();
		}
		this.panelLoading.gameObject.SetActive(true);
		SceneManager.LoadScene("MenuLevel");
	}
}
