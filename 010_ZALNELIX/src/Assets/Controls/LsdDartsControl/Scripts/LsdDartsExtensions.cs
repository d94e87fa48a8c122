/*
 * Tests whether two time sector items overlap, treating each one as a half-open range from Start
 * up to but not including End.
 */
using evvoLin.Platform.Entity;

namespace Assets.Controls.LsdDartsControl.Scripts
{
    public static class LsdDartsExtensions
    {
        public static bool Intersects(this LsdTimeSectorItem item, LsdTimeSectorItem anotherItem)
        {
            return
                item.Start <= anotherItem.Start && anotherItem.Start < item.End ||
                anotherItem.Start <= item.Start && item.Start < anotherItem.End;
        }
    }
}
