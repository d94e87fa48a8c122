#region

using System;
using System.Collections.Generic;
using UnityEngine;

#endregion

public partial class RastaGraph
{
    [Serializable]
    public class GraphPoint
    {
        /// <summary>
        /// key
        /// </summary>
        public string Tag; // ключ
        public string AxisTitle; //данные оси X
        public List<Column> Columns; //столбцы
        /// <summary>
        /// Stacked below the axis. Cell values are stored as magnitudes.
        /// </summary>
        public List<Column> NegativeColumns;

        [Serializable]
        public class Column
        {
            public List<Cell> Cells; //детальное распределение в рамках столбца
            /// <summary>
            /// Tag taken from the value whose key equals MeshValueKey.
            /// </summary>
            public string MeshKey;

            [Serializable]
            public class Cell
            {
                public string Key; //ключ
                public float Value; //данные оси Y
                public string Title;
            }
        }
    }
}
