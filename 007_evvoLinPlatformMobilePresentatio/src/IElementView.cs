/*
 * Tree-node contract for rendered elements: each view wraps an element, knows its parent and
 * children, adds or deletes children, configures itself and sets visibility.
 */
using System.Collections.Generic;
using evvoLin.Platform.Entity;

namespace evvoLin.Platform.Mobile.Presentation
{
    public interface IElementView
    {
        IElement Element { get; }

        void Config();

        void InvalidateChildren();

        void Add(IElementView child);

        void Delete(IElementView child);

        IElementView Parent { get; }

        IEnumerable<IElementView> Children { get; }

        bool Visibility { set; }
    }
}
