/*
 * Plain data holders for a launchpad: side items with id, caption, mesh name and click event, and
 * cell items addressed by column and row id with colour, height and click event.
 */
using evvoLin.Platform.Entity;
using System.Collections.Generic;
using UnityEngine;
using Color = UnityEngine.Color;

public class LaunchpadData {

    public class LaunchpadSideItem
    {
        public string Id;
        public string Caption;
        public string MeshName;
        public evvoLin.Platform.Entity.Event SideClick;
    }

    public class LaunchpadCellItem
    {
        public string ColumnId;
        public string RowId;
        public Color Colour;
        public float Height;
        public evvoLin.Platform.Entity.Event CellItemClick;
    }


    public List<LaunchpadSideItem> ColumnItems;
    public List<LaunchpadSideItem> RowItems;
    public List<LaunchpadCellItem> CellItems;
}
