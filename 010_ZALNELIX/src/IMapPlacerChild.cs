/*
 * Child contract that accepts a MapPointState and a MapArrangeMethod through its setters.
 */
using evvoLin.Platform.Entity;

public interface IMapPlacerChild
{
    void SetState(MapPointState state);
    void SetArrangeMethod(MapArrangeMethod arrangeMethod);
}
