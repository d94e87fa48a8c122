/*
 * Holds chess cell scripts in the order they were added and finds them by row and column ids,
 * compared as exact strings.
 */
using System.Collections.Generic;
using System.Linq;

namespace ChessBoard
{
    public class CellsConteiner
    {
        private List<ChessCellControlScript> mCells;
        public CellsConteiner()
        {
            mCells = new List<ChessCellControlScript>();
        }

        public IEnumerable<ChessCellControlScript> Cells
        {
            get { return mCells; }
        }

        public void AddCell(ChessCellControlScript cellItem)
        {
            mCells.Add(cellItem);
        }

        /// <summary>
        /// Returns the first added cell matching both ids, or null when none matches; later
        /// duplicates are never returned.
        /// </summary>
        public ChessCellControlScript GetCell(string rowId, string columnId)
        {
            return mCells.FirstOrDefault(cell => cell.RowId == rowId && cell.ColumnId == columnId);
        }

        /// <summary>
        /// A null id matches any value, so GetCells() yields every cell and GetCells(rowId: "3")
        /// yields that row; the filter is lazy and reruns on each enumeration.
        /// </summary>
        public IEnumerable<ChessCellControlScript> GetCells(string rowId = null, string columnId = null)
        {
            return mCells.Where(cell => (rowId == null || cell.RowId == rowId) && (columnId == null || cell.ColumnId == columnId));
        }
    }
}
