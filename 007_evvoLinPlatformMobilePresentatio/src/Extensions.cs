/*
 * Depth-first search that appends to the caller's list every descendant, not the element itself,
 * whose Control has the given ID, in pre-order.
 */
using System.Collections.Generic;
using evvoLin.Platform.Entity;

namespace evvoLin.Platform.Mobile.Presentation
{
    public static class Extensions
    {
        public static void FindControlByID(this IElementView element, string id, List<IElementView> result)
        {
            foreach (var child in element.Children)
            {
                var control = child.Element as Control;

                if (control != null && control.ID == id)
                {
                    result.Add(child);
                }

                FindControlByID(child, id, result);
            }
        }
    }
}
