/*
 * Lays out a Rows by Columns grid of equal cells, centred in ContainerSize and anchored top-left,
 * with y decreasing downward. Positions, cell rectangles and sizes are all derived from Origin and
 * CellPosDelta. Subgrids copy this grid and re-anchor the copy at a chosen block of cells.
 */
using System;
using UnityEngine;

namespace CyleBex.UI
{
    public struct LayoutGrid
    {
        public const AnchorType Anchor = AnchorType.TopLeft;
        public int Rows;
        public int Columns;
        public Vector2 ContainerSize;
        public Vector2 CellSize;
        public Vector2 CellSpacing;
        public Vector2 OriginOffset;

        public Vector2 Size => SizeOf(Rows, Columns);
        /// <summary>
        /// Half the leftover space on each axis, which centres the grid. For example, a 100-wide
        /// container with a 70-wide grid gives an offset of 15.
        /// </summary>
        public Vector2 Offset => (ContainerSize - Size) / 2;
        /// <summary>
        /// Origin is the centre of cell (0,0). Example: cell 20x10, offset (5,5) gives (15,-10) with
        /// no OriginOffset.
        /// </summary>
        public Vector2 Origin => new Vector2(CellSize.x, -CellSize.y) / 2 + new Vector2(Offset.x, -Offset.y) + OriginOffset;
        /// <summary>
        /// The step from one cell centre to the next. Its y is negative, so higher row numbers sit
        /// lower on screen.
        /// </summary>
        public Vector2 CellPosDelta => new Vector2(CellSize.x + CellSpacing.x, -CellSize.y - CellSpacing.y);

        public Vector2 GetPos(int row, int column)
        {
            if (row > Rows || column > Columns) throw new IndexOutOfRangeException();
            return Origin + new Vector2(column * CellPosDelta.x, row * CellPosDelta.y);
        }

        public Rect GetRect()
        {
            return GetRect(0, 0, Rows - 1, Columns - 1);
        }

        public Rect GetRect(int row, int column)
        {
            return GetRect(row, column, row, column);
        }

        public Vector2 SizeOf(int rows, int columns)
        {
            if (rows > Rows || columns > Columns) throw new IndexOutOfRangeException();
            // Adds one step per cell, then subtracts the trailing spacing. For example, 3 columns
            // of width 20 with spacing 5 give 3*25-5 = 70.
            return new Vector2(columns * CellPosDelta.x, rows * -CellPosDelta.y) - CellSpacing;
        }

        public Rect GetRect(int startRow, int startColumn, int endRow, int endColumn)
        {
            return new Rect
            {
                size = SizeOf(endRow - startRow + 1, endColumn - startColumn + 1),
                position = GetPos(endRow, startColumn) - CellSize / 2
            };
        }

        public Rect GetHorizontalRect(int row)
        {
            return GetHorizontalRect(row, row);
        }

        public Rect GetHorizontalRect(int startRow, int endRow)
        {
            return GetRect(startRow, 0, endRow, Columns - 1);
        }

        public Rect GetVerticalRect(int column)
        {
            return GetVerticalRect(column, column);
        }

        public Rect GetVerticalRect(int startColumn, int endColumn)
        {
            return GetRect(0, startColumn, Rows - 1, endColumn);
        }

        public LayoutGrid Subgrid(int startRow, int startColumn, int endRow, int endColumn)
        {
            // Copies the struct, so the original grid is untouched.
            var grid = this;
            grid.Columns = endColumn - startColumn + 1;
            grid.Rows = endRow - startRow + 1;
            // Measured on the original grid, so the block keeps its place in the parent layout.
            var rect = GetRect(startRow, startColumn, endRow, endColumn);
            // The block's top-left corner. The copy's ContainerSize equals its Size, so its Offset
            // is zero and its Origin lands on the centre of the block's first cell.
            grid.OriginOffset = new Vector2(rect.xMin, rect.yMax);
            grid.ContainerSize = rect.size;
            return grid;
        }

        public LayoutGrid SubgridRow(int row)
        {
            return Subgrid(row, 0, row, Columns - 1);
        }

        public LayoutGrid SubgridColumn(int col)
        {
            return Subgrid(0, col, Rows - 1, col);
        }
    }
}
