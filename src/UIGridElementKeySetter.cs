using UnityEngine;

/// <summary>
/// Runs in edit mode so ticking reassignNow in the Inspector relinks the grid without entering play
/// mode.
/// </summary>
[AddComponentMenu("NGUI/Extensions/UIGridElementKeySetter")]
[ExecuteInEditMode]
public class UIGridElementKeySetter : MonoBehaviour
{
	// USAGE: Check 'reassignNow' in the Inspector when you want the whole grid to update

	// used to set the button values in a uigrid list
	
	public bool reassignNow;						// check this in the editor to trigger a reset
	public UIButtonKeys selectOnLeftFromLeft;		// If filled, every element on the left will set this object - not wrap around
	public UIButtonKeys selectOnRightFromRight;		// If filled, every elemnt on the right will set this object to continue right (when using a controller instead of mouse)
	public UIButtonKeys selectOnUpFromTop;			// If filled, every elemnt on the top will set this object to continue up (when using a controller instead of mouse)
	public UIButtonKeys selectOnDownFromBottom;		// If filled, every elemnt on the bottom will set this object to continue down (when using a controller instead of mouse)
	public bool selectSelfOnClick = true;			// This will set every item to set ITSELF when it is hovered over with the mouse
	public bool wrapAroundRowEnds = true;			// Should a giggle on the right end of a row send you to the left end of the next row?
													// (if selectOnLeftFromLeft or selectOnRightFromRight is set, this will not do anything on the perimeter of the grid)
	
	protected int numRows;									// Used to calculate grid on update - (recalc can fire in play mode)
	protected int numCols;
	protected UIButtonKeys[,] itemKeys;
	
	void Update() {
		
		if(reassignNow) {
			
			ReassignUIButtonKeysWithinGrid();
			// The flag is cleared after one pass, so the relink runs once per tick of the box.
			reassignNow = false;
			
		}
	}

	public void ReassignUIButtonKeysWithinGrid() {
		
		Transform t = transform;
		int cellIndexCol = 0;
		int cellIndexRow = 0;
		UIGrid grid = GetComponent<UIGrid>();
		int numItems = t.childCount;
		
		if(grid.maxPerLine != 0) {
			numCols = grid.maxPerLine;
		} else {
			numCols = Mathf.Max(numItems, 1);
		}
		
		// For example, 7 children with maxPerLine 3 give 3 columns and 3 rows, with the last row
		// holding one item. A maxPerLine of 0 means a single row. The count includes inactive
		// children, so trailing cells can stay null.
		numRows = Mathf.CeilToInt(numItems/(float)numCols);
		
		// Fill the grid with the children; ignores inactive children
		itemKeys = new UIButtonKeys[numRows, numCols];
		
		// Cells are filled in the same order UIGrid lays out its children, so the key links match
		// what is on screen.
		if(grid.sorted) {
			
			// Sorted alphabetically - copied from UIGrid
			
			var list = new System.Collections.Generic.List<Transform>();
			for (int i = 0; i < t.childCount; ++i) list.Add(t.GetChild(i));
			list.Sort(UIGrid.SortByName);

			for (int i = 0, imax = list.Count; i < imax; ++i)
			{
				Transform child = list[i];
				if (!child.gameObject.active && grid.hideInactive) continue;
				
				itemKeys[cellIndexRow, cellIndexCol] = child.GetComponent<UIButtonKeys>();
				
				// Cells fill row by row, so any empty cells left by the count are at the end of
				// the grid.
				if (++cellIndexCol >= numCols && numCols > 0)
				{
					cellIndexCol = 0;
					cellIndexRow++;
				}
			}
		} else {
		
			// Unsorted
			for (int i = 0; i < t.childCount; ++i) {
				
				Transform child = t.GetChild(i);
				if (!child.gameObject.active && grid.hideInactive) continue;
				
				itemKeys[cellIndexRow, cellIndexCol] = child.GetComponent<UIButtonKeys>();
				
				if (++cellIndexCol >= numCols && numCols > 0)
				{
					cellIndexCol = 0;
					cellIndexRow++;
				}
			}
		}
		
		// Run through all controls and link each one to its neighbours
		for(int r = 0; r < numRows; r++) {
			for(int c = 0; c < numCols; c++) {
				// Empty cells get no links, and the edge checks treat them as absent.
				if(itemKeys[r,c] != null) {
					
					// UP
					if(!CellIsTopMost(r, c)) {
						itemKeys[r,c].selectOnUp = itemKeys[r-1,c];
					} else if(selectOnUpFromTop != null) {
						itemKeys[r,c].selectOnUp = selectOnUpFromTop;
					}
					
					// LEFT
					if(!CellIsLeftMost(r, c)) {
						itemKeys[r,c].selectOnLeft = itemKeys[r,c-1];
					} else if(selectOnLeftFromLeft != null) {
						itemKeys[r,c].selectOnLeft = selectOnLeftFromLeft;
					} else if(wrapAroundRowEnds && r>0) {
						// With wrapping, leaving the left end of a row goes to the last column of
						// the row above.
						itemKeys[r,c].selectOnLeft = itemKeys[r-1,numCols-1];
					}
					
					// DOWN
					if(!CellIsBottomMost(r, c) && itemKeys[r+1,c] != null) {
						itemKeys[r,c].selectOnDown = itemKeys[r+1,c];
					} else if(selectOnDownFromBottom != null) {
						itemKeys[r,c].selectOnDown = selectOnDownFromBottom;
					}
					
					// RIGHT
					if(!CellIsRightMost(r, c) && itemKeys[r,c+1] != null) {
						itemKeys[r,c].selectOnRight = itemKeys[r,c+1];
					} else if(selectOnRightFromRight != null) {
						itemKeys[r,c].selectOnRight = selectOnRightFromRight;
					} else if(wrapAroundRowEnds && r<(numRows-1)) {
						// With wrapping, leaving the right end of a row goes to the first cell of
						// the next row. The last row never wraps.
						itemKeys[r,c].selectOnRight = itemKeys[r+1,0];
					}

					// CLICK
					if(selectSelfOnClick) {
						itemKeys[r,c].selectOnClick = itemKeys[r,c];
					}
					
				}
			}
		}
	}
	
	/// <summary>
	/// A cell is topmost when no filled cell sits above it in its column. An empty cell is never
	/// topmost. The other three checks follow the same rule in their own direction.
	/// </summary>
	private bool CellIsTopMost(int r, int c) {
		for(int i = 0; i < r; i++) {
			if(itemKeys[i,c] != null)
				return false;
		}
		if(itemKeys[r,c] != null)
			return true;
		
		return false;
	}

	private bool CellIsBottomMost(int r, int c) {
		for(int i = r+1; i < numRows; i++) {
			if(itemKeys[i,c] != null)
				return false;
		}
		if(itemKeys[r,c] != null)
			return true;
		
		return false;
	}

	private bool CellIsLeftMost(int r, int c) {
		for(int i = 0; i < c; i++) {
			if(itemKeys[r,i] != null)
				return false;
		}
		if(itemKeys[r,c] != null)
			return true;
		
		return false;
	}

	private bool CellIsRightMost(int r, int c) {
		for(int i = c+1; i < numCols; i++) {
			if(itemKeys[r,i] != null)
				return false;
		}
		if(itemKeys[r,c] != null)
			return true;
		
		return false;
	}
}
