/*
 * Builds the isometric board from GameData's level grid and then answers board queries for the
 * game. GenerateLevel must run first: it fills field, which holds a Ground per cell or null for a
 * hole, and it places the tiles, spikes, coins and figures and sums the coins. GetGround maps a
 * world position, such as a click, to the tile under it. IsRightStep, IsCanStep and
 * GetEnemyFigures let the game validate moves and find opponents. ShowPosibleMove and
 * HidePosibleMove toggle each tile's move marker.
 */
using UnityEngine;
using System.Collections.Generic;
public class GameLevel : MonoBehaviour {
	public StoneGround stoneGroundPrefab;
	public BreakableGround GrassGroundPrefab;
	public PosibleMove posibleMovePrefab;
	public Coin coinPrefab;
	public SpikeLittle spikeLittlePrefab;
	public Spike spikePrefab1;
	public Spike spikePrefab2;
	public Spike spikePrefab3;
	public King kingPrefab;
	public Rook rookPrefab;
	public Bishop bishopPrefab;
	public Knight knight;
	public Game game;

	/// <summary>
	/// World width of one diamond tile. Layout steps and GetGround's hit diamond are fractions of
	/// it: 1.2 is half, 0.6 a quarter.
	/// </summary>
	float textureWidthInUnit = 2.4f;


	/// <summary>
	/// Indexed [row y, column x]; a null entry is a hole, written "_" in the level data.
	/// </summary>
	public Ground[,] field; //нужно для реализации дальнейшей работы игры


	/// <summary>
	/// Summed from each cell's coin digit while GenerateLevel builds the field.
	/// </summary>
	public int totalCoinCount; //Общее количество монет на уровне

	/// <summary>
	/// Returns the first tile, scanning row by row, whose diamond contains position, or null if
	/// none does. The diamond for a tile at (cx, cy) has its bottom at (cx, cy-0.3), its sides at
	/// cx±1.2 with y cy+0.3, and its top at (cx, cy+0.9).
	/// </summary>
	public Ground GetGround(Vector3 position){
		Ground ground = null; 
		for (int i = 0; i < field.GetLength (0); i++) {
			for (int j = 0; j < field.GetLength (1); j++) {
				if(field[i,j] != null){
					// A cheap bounding-box test comes first, so the cross products run only for
					// nearby tiles.
					if(position.x >= field[i,j].transform.position.x - textureWidthInUnit/2) {
						if(position.x < field[i,j].transform.transform.position.x+ textureWidthInUnit/2) {
							if(position.y >= field[i,j].transform.position.y - 0.3f) {
								if(position.y < field[i,j].transform.transform.position.y -0.3f+ textureWidthInUnit/2) {
									bool leftTop = false;
									bool rightTop = false;
									bool leftBottom = false;
									bool rightBottom = false;
									float x0 = field [i, j].transform.transform.position.x;
									float y0 = field [i, j].transform.transform.position.y - 0.3f+textureWidthInUnit / 2.0f;
									float x1 = field [i, j].transform.transform.position.x + textureWidthInUnit / 2;
									float y1 = field [i, j].transform.transform.position.y - 0.3f+textureWidthInUnit / 4.0f;
									float x2 = position.x;
									float y2 = position.y;
									// Each boolean checks which side of one diamond edge the point
									// lies on, using the sign of a 2D cross product. For a tile at
									// (0,0) the centre (0,0.3) gives 0.72 for this edge, so it
									// passes.
									leftTop = ( (x2 - x0)*(y1 - y0) - (y2 - y0)*(x1 - x0) >= 0 )? true : false;
									x0 = field [i, j].transform.transform.position.x;
									y0 = field [i, j].transform.transform.position.y - 0.3f;
									x1 = field [i, j].transform.transform.position.x + textureWidthInUnit / 2;
									y1 = field [i, j].transform.transform.position.y - 0.3f+textureWidthInUnit / 4.0f;
									rightTop = ( (x2 - x0)*(y1 - y0) - (y2 - y0)*(x1 - x0) <= 0 )? true : false;
									x0 = field [i, j].transform.transform.position.x - textureWidthInUnit / 2;
									y0 = field [i, j].transform.transform.position.y - 0.3f+textureWidthInUnit / 4.0f;
									x1 = field [i, j].transform.transform.position.x;
									y1 = field [i, j].transform.transform.position.y - 0.3f;
									leftBottom = ( (x2 - x0)*(y1 - y0) - (y2 - y0)*(x1 - x0) <= 0 )? true : false;
									x0 = field [i, j].transform.transform.position.x - textureWidthInUnit / 2;
									y0 = field [i, j].transform.transform.position.y - 0.3f+textureWidthInUnit / 4.0f;
									x1 = field [i, j].transform.transform.position.x;
									y1 = field [i, j].transform.transform.position.y - 0.3f+textureWidthInUnit / 2;
									rightBottom = ( (x2 - x0)*(y1 - y0) - (y2 - y0)*(x1 - x0) >= 0 )? true : false;			
									// A point on an edge passes, because the tests use >= and <=.
									if(leftTop && rightTop && leftBottom && rightBottom) {
										ground = field[i,j];
										break;
									} 
								}
							}
						}
					}							
				} 
			}
			// The break above leaves only the inner loop, so this one stops the outer scan.
			if(ground != null) {
				break;
			}
		}
		return ground;
	}

	/// <summary>
	/// Linear search; a point's X is matched against the tile's column and its Y against the tile's
	/// row.
	/// </summary>
	public bool IsRightStep(Ground clickGround, List<MyPoint> posibleMoves) {
		bool answer = false;
		for(int k = 0; k < posibleMoves.Count; k++) {
			if(posibleMoves[k].X == clickGround.x) {
				if(posibleMoves[k].Y == clickGround.y) {
					answer = true;
					break;
				}
			}
		}
		return answer;
	}

	public bool IsCanStep(int x, int y) {
		bool answer = false;
		// x is checked against dimension 1 and y against dimension 0, matching the [y, x]
		// indexing; holes and barriers are refused.
		if(x >= 0 && y >= 0 && x < field.GetLength (1) && y < field.GetLength (0) && field [y, x] != null && !field [y, x].IsBarrier()) {
			answer = true;
		}
		return answer;
	}

	/// <summary>
	/// isFigure reports an occupant only when the cell can be stepped on; otherwise it stays false.
	/// </summary>
	public bool IsCanStep(int x, int y, out bool isFigure) {
		isFigure = false;
		var answer = IsCanStep (x, y);
		if (answer) {
			isFigure = field [y, x].figure != null;
		}
		return answer;
	}
	//Осмотреть всю карту на наличие фигур оппонента
	public List<Figure> GetEnemyFigures(){
		List<Figure> list = new List<Figure> ();
		for (int i = 0; i < field.GetLength (0); i++) {
			for (int j = 0; j < field.GetLength (1); j++) {
				// Every figure except the Knight is returned, in row-by-row order.
				if (field [i, j] != null && field [i, j].figure != null && !(field [i, j].figure is Knight)) {
					list.Add (field [i, j].figure);
				}
			}
		}		
		return list;
	}

	public void ShowPosibleMove(List<MyPoint> mpl, bool isEnemy) {
		// Orange-red markers for enemy moves, yellow-green for the player's own.
		Color c = isEnemy ? new Color (1, 0.33f, 0, 1) : new Color(0.5f, 1, 0, 1);
		for (int k = 0; k < mpl.Count; k++) {			
			// The points must lie inside the field, since they index it directly with no bounds
			// check.
			if(field[mpl[k].Y, mpl[k].X] != null) {
				if(field[mpl[k].Y, mpl[k].X].posibleMove != null) {
					field[mpl[k].Y, mpl[k].X].posibleMove.Show(c);
				}
			}
		}		
	}

	public void HidePosibleMove() {
		for (int i = 0; i < field.GetLength (0); i++) {
			for (int j = 0; j < field.GetLength (1); j++) {
				if(field[i, j] != null && field[i, j].posibleMove != null) {
					field[i, j].posibleMove.Hide();
				}
			}
		}		
	}
	
	/// <summary>
	/// Each cell string is "_" for a hole or five characters: ground, spike, little spike, coin and
	/// figure, with "_" meaning none for the last four.
	/// </summary>
	public void GenerateLevel(){
		string[,] level = GameData.GetField(GameData.Level.fileName);
		field = new Ground[level.GetLength(0), level.GetLength(1)];
		// For a 3x3 grid, startY = 0.3*5 = 1.5 and startX = 0. Cell (x=2, y=2) then lands at (0,
		// 1.5-1.3-1.3) = (0, -1.1).
		float startY = textureWidthInUnit/8f * (field.GetLength(1) + field.GetLength(0) - 1);
		float startX = (field.GetLength(0) - field.GetLength(1)) * (textureWidthInUnit/4f);
		float posX = startX, posY = startY;
		// Flips per row and per cell to make a checkerboard: cell (0,0) is black, and its
		// neighbours are not.
		int rowFirstGround = 1;
		for (int y = 0; y < field.GetLength(0); y++) {
			int nextGround = rowFirstGround;
			for (int x = 0; x < field.GetLength(1); x++) {
				Ground ground = null;
				bool black = nextGround == 1;

				//Поле
				if (level [y, x] != "_")
				{
					// Substrings are needed because the switches below compare strings.
					string groundSymbol = level [y, x] [0].ToString ();
					string spikeSymbol = level [y, x] [1].ToString ();
					string spikeLittleSymbol = level [y, x] [2].ToString ();
					string coinSymbol = level [y, x] [3].ToString ();
					string figureSymbol = level [y, x] [4].ToString ();

					//Create object cell
					GameObject cell = new GameObject ("Cell x:" + x.ToString () + " y:" + y.ToString());
					cell.transform.position = new Vector3 (posX, posY);
					
					// G, P and B are grass tiles in normal, passed or broken state, and S is
					// stone, which is never black.
					switch (groundSymbol) {
					case "G":
					

							ground = Instantiate (GrassGroundPrefab);
							ground.IsBlack = black;
							((BreakableGround)ground).State = GroundState.normal;
						
						break;
					case "P":
					
							ground = Instantiate (GrassGroundPrefab);
							ground.IsBlack = black;
							((BreakableGround)ground).State = GroundState.passed;
					
						break;
					case "B":
					
							ground = Instantiate (GrassGroundPrefab);
							ground.IsBlack = black;
							((BreakableGround)ground).State = GroundState.broken;
					
						break;
					case "S":
						
							ground = Instantiate (stoneGroundPrefab);
							ground.IsBlack = false;
						break;

						

					}
					
					ground.x = x;
					ground.y = y;
					// Cells with a larger x+y sit lower on screen, so they draw on top.
					ground.spriteRenderer.sortingOrder = (x + y);
					ground.SetParent(cell.transform);
					

					PosibleMove posibleMove = Instantiate(posibleMovePrefab);
					// The move marker sits slightly lower on stone than on grass.
					posibleMove.offset = groundSymbol == "S" ? new Vector3(0, 0.26f) : new Vector3(0, 0.30f);
					ground.AddGroundObject(posibleMove);

					if(spikeSymbol != "_")
					{
						int c = int.Parse(spikeSymbol);
						Spike spike;
						// Digits 2 and 3 pick their own prefab; any other digit uses prefab 1.
						switch(c) {
						case 2:
							spike = Instantiate(spikePrefab2);
							break;
						case 3:
							spike = Instantiate(spikePrefab3);
							break;
						default:
							spike = Instantiate(spikePrefab1);
							break;
						}
						spike.offset = new Vector3 (0.07f, 0.45f);
						ground.AddGroundObject(spike);
					}
						
					if(spikeLittleSymbol != "_")
					{
						SpikeLittle spikeLittle = Instantiate(spikeLittlePrefab);
						// The digit is one less than the spike count, so "0" gives 1.
						spikeLittle.count = int.Parse(spikeLittleSymbol) + 1;

						spikeLittle.offset = new Vector3(0.07f, 0.4f);
						ground.AddGroundObject(spikeLittle);
					}

					if (coinSymbol != "_") {
						int c = int.Parse (coinSymbol);
						Coin coin = Instantiate(coinPrefab);
						coin.Count = c;
						coin.offset = new Vector3 (0, textureWidthInUnit/8);
						ground.AddGroundObject (coin);
						totalCoinCount += c;
					}

					Figure figure = null;
					if (figureSymbol != "_") {
						switch (figureSymbol) {
						// "P" reuses the Knight already in the scene instead of instantiating it,
						// and Init prepares it for this cell.
						case "P":
							figure = knight;
							knight.offset = new Vector3 (0, 0.07f);
							knight.Init();
							break;
						case "K": 
							figure = Instantiate(kingPrefab);
							figure.offset = new Vector3 (0, 0);
							break;
						case "R":
							figure = Instantiate(rookPrefab);
							figure.offset = new Vector3 (0, 0.05f);
							break;
						// In the figure position "B" is a bishop, while in the ground position it
						// means broken grass.
						case "B":
							figure = Instantiate(bishopPrefab);
							figure.offset = new Vector3 (0, 0.05f);
							break;
						}
					}
					
					if (figure != null) {
						// Figures need the level for board queries and the shared GameSound.
						figure.level = this;
						figure.gameSound = game.gameSound;
						ground.AddGroundObject (figure);
					}
				}
				// Stays null for "_" cells, which GetGround, IsCanStep and the marker methods then
				// skip.
				field [y, x] = ground;
				// Moving along a row shifts right by half a tile and down by 0.65.
				posX += textureWidthInUnit/2;
				posY -= 0.65f;
				nextGround = -nextGround;
			}


			// Each new row restarts half a tile further left and 0.65 lower than the previous
			// row's start.
			posX = startX - (y+1) * textureWidthInUnit / 2;
			posY = startY - (y+1) * 0.65f;

			rowFirstGround = -rowFirstGround;
		}
	}
}
