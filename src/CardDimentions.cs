/*
 * Computes, once in Awake, the world-space layout of 3 by 3 and 4 by 4 card grids, then answers
 * position and step queries based on the grid size held in the sibling LevelControl's logicData.
 * CalculateValues derives each card height from its width and the height-to-width ratio. It then
 * sets a bottom-left card center and center-to-center steps chosen so the grid is centered on the
 * origin. Queries read these cached values and levelControl, so they must come after Awake has
 * run.
 */
using UnityEngine;

public class CardDimentions : MonoBehaviour 
{
	//this class forms card dimentions by itself and returns positions
	LevelControl levelControl;
	
	float cardHeightToWidthRatio = 1.426f; 
	float screenWidthInWorldPoints = 3.3f;
	
	//card dimentions for 3 * 3 grid
	float cardWidthFor_3_3_Cards = 1f;
	float cardHeightFor_3_3_Cards;
	float bottomLeftXCoordinateFor_3_3_Cards;
	float bottomLeftYCoordinateFor_3_3_Cards;
	float XdistanceBetweenCardCentersFor_3_3_Cards;   
	float YdistanceBetweenCardCentersFor_3_3_Cards;

	//card dimentions for 4 * 4 grid
	float cardWidthFor_4_4_Cards = 0.75f;
	float cardHeightFor_4_4_Cards;
	float bottomLeftXCoordinateFor_4_4_Cards;
	float bottomLeftYCoordinateFor_4_4_Cards;
	float XdistanceBetweenCardCentersFor_4_4_Cards;	
	float YdistanceBetweenCardCentersFor_4_4_Cards;

	float gapBetweenCardsFor_3_3_Cards = 0.05f;
	float gapBetweenCardsFor_4_4_Cards = 0.0375f;

	void Awake()
	{
		levelControl = GetComponent<LevelControl>();
		CalculateValues();
	}

	/// <summary>
	/// Each bottom-left center sits half the grid span left of and below the origin. For 3 by 3
	/// that is one card plus one gap (x -1.05, y -1.476); for 4 by 4 it is one and a half of each
	/// (x -1.18125). Steps are card size plus gap, so 3 by 3 columns land at -1.05, 0 and 1.05, and
	/// 4 by 4 columns at -1.18125, -0.39375, 0.39375 and 1.18125.
	/// </summary>
	void CalculateValues()
	{
		//3 * 3
		cardHeightFor_3_3_Cards = cardWidthFor_3_3_Cards * cardHeightToWidthRatio;
		bottomLeftXCoordinateFor_3_3_Cards = 	0f	- cardWidthFor_3_3_Cards - gapBetweenCardsFor_3_3_Cards;
		bottomLeftYCoordinateFor_3_3_Cards = 	0f  - cardHeightFor_3_3_Cards - gapBetweenCardsFor_3_3_Cards;
		XdistanceBetweenCardCentersFor_3_3_Cards = cardWidthFor_3_3_Cards + gapBetweenCardsFor_3_3_Cards;
		YdistanceBetweenCardCentersFor_3_3_Cards = cardHeightFor_3_3_Cards + gapBetweenCardsFor_3_3_Cards;

		//4 * 4 
		cardHeightFor_4_4_Cards = cardWidthFor_4_4_Cards * cardHeightToWidthRatio;
		bottomLeftXCoordinateFor_4_4_Cards = 	0f - 1.5f * cardWidthFor_4_4_Cards - 1.5f * gapBetweenCardsFor_4_4_Cards;
		bottomLeftYCoordinateFor_4_4_Cards = 	0f  - 1.5f * cardHeightFor_4_4_Cards - 1.5f * gapBetweenCardsFor_4_4_Cards;;
		XdistanceBetweenCardCentersFor_4_4_Cards = cardWidthFor_4_4_Cards + gapBetweenCardsFor_4_4_Cards;
		YdistanceBetweenCardCentersFor_4_4_Cards = cardHeightFor_4_4_Cards + gapBetweenCardsFor_4_4_Cards;
	}
	

	/// <summary>
	/// Row 0 and column 0 are the bottom-left card, and rows grow upward in y. Every card sits at z
	/// -0.5, and any grid size other than 3 by 3 or 4 by 4 falls through to the zero vector.
	/// </summary>
	public Vector3 GetCardPositionDependingOnRowAndColumn(int row, int column)
	{
		Vector3 position = new Vector3(0,0,0);

		int rows = levelControl.logicData.rowWidth;
		int columns = levelControl.logicData.columnWidth;
		if (rows == 3 && columns == 3)
		{
			position = new Vector3(bottomLeftXCoordinateFor_3_3_Cards + XdistanceBetweenCardCentersFor_3_3_Cards * column, 
									bottomLeftYCoordinateFor_3_3_Cards + YdistanceBetweenCardCentersFor_3_3_Cards * row, -0.5f);		
		}
		if (rows == 4 && columns == 4)
		{
			position = new Vector3(bottomLeftXCoordinateFor_4_4_Cards + XdistanceBetweenCardCentersFor_4_4_Cards * column, 
									bottomLeftYCoordinateFor_4_4_Cards + YdistanceBetweenCardCentersFor_4_4_Cards * row, -0.5f);		
		}

		return position;
	}
	
	/// <summary>
	/// Returns the horizontal step between neighboring card centers, such as 1.05 for 3 by 3, so a
	/// move by it lands exactly on the next column; an unsupported grid size gives 0.
	/// </summary>
	public float GetMoveXDistance()
	{
		int rows = levelControl.logicData.rowWidth;
		int columns = levelControl.logicData.columnWidth;
		
		if (rows == 3 && columns == 3)
		{
			return this.XdistanceBetweenCardCentersFor_3_3_Cards;
		}
		if (rows == 4 && columns == 4)
		{
			return this.XdistanceBetweenCardCentersFor_4_4_Cards;
		}
		
		return 0f;
			
	}

	/// <summary>
	/// Vertical counterpart of GetMoveXDistance: 1.476 for 3 by 3, about 1.107 for 4 by 4, and 0
	/// otherwise.
	/// </summary>
	public float GetMoveYDistance()
	{
		int rows = levelControl.logicData.rowWidth;
		int columns = levelControl.logicData.columnWidth;
		
		if (rows == 3 && columns == 3)
		{
			return this.YdistanceBetweenCardCentersFor_3_3_Cards;
		}
		if (rows == 4 && columns == 4)
		{
			return this.YdistanceBetweenCardCentersFor_4_4_Cards;
		}
		
		return 0f;
			
	}
}
