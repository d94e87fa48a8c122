using evvoLin.Platform.Entity;

/// <summary>
/// Блок IMapItem
/// </summary>
public class MapItemControlScript : ControlElementView<MapItemControl>
{
    /// <summary>
    /// Дочерний блок
    /// </summary>
    private IMapItem mChild;

    /// <summary>
    /// Стандартный обработчик <see cref="ControlElementView.OnAfterChildren" />.
    /// </summary>
    protected override void OnAfterChildren()
    {
        // Выбираем первый попавшийся IMapItem в дочерних элементах
        foreach (var view in Children)
        {
            // Only the first IMapItem child is kept; any later ones are ignored.
            if (view is IMapItem)
            {
                mChild = (IMapItem) view;
                break;
            }
        }
    }

    /// <summary>
    /// Ссылка на дочерний IMapItem
    /// </summary>
    public IMapItem MapItem { get { return mChild; } }

    /// <summary>
    /// ID блока
    /// </summary>
    public string ID { get { return Element.ID; } }
}
