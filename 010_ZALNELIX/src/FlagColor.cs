namespace evvoLin.Platform.Common
{
    /// <summary>
    /// The flag colours of doctors and regions. InquisitionMaster casts them to the entity Color, so each
    /// has the value of the entity colour of its name.
    /// </summary>
    public enum FlagColor
    {
        Green = (int)evvoLin.Platform.Entity.Color.Green,
        DarkGreen = (int)evvoLin.Platform.Entity.Color.DarkGreen,
        Red = (int)evvoLin.Platform.Entity.Color.Red,
        Yellow = (int)evvoLin.Platform.Entity.Color.Yellow,
        Gray = (int)evvoLin.Platform.Entity.Color.Gray,
        Orange = (int)evvoLin.Platform.Entity.Color.Orange
    }
}
