/// <summary>
/// Data holders for one plank's colour shares and one item's figure, colour index and type.
/// </summary>
public class PlankData
{
    public double green;
    public double yellow;
    public double red;
    public double crimson;
    public double gray;
}

public class LpuData
{
    public int Figure;
    public int ColourIndex;
    public int VisualType;
} 
