/*
 * Sizes and centres the view's first child transform from the actual size, and shows or hides the
 * view according to the current map point state.
 */
using System.Linq;
using evvoLin.Platform.Entity;
using UnityEngine;

/// <summary>
/// Кольцо со стрелками.
/// </summary>
public class MapSectoredRingMarkerControlScript : ControlElementView<MapSectoredRingMarkerControl>, IMapPlacerChild
{
    #region Fields

    private MapPointState mState;

    #endregion

    #region Methods

    protected override void OnSetupView(MapSectoredRingMarkerControl element)
    {
        var innerContainer = transform.GetChild(0);
        // Centre of the footprint in x and z.
        innerContainer.localPosition = new Vector3(ActualSize.x * 0.5f, 0, ActualSize.z * 0.5f);
        // The child's Y takes the depth and its Z the height, all times 10: a size of 1, 2, 3 (x,
        // y, z) gives scale 10, 30, 20.
        innerContainer.localScale = new Vector3(ActualSize.x, ActualSize.z, ActualSize.y) * 10f;

        ApplyState(mState);
    }

    public void SetState(MapPointState state)
    {
        this.mState = state;
        ApplyState(mState);
    }

    private void ApplyState(MapPointState state)
    {
        if (Element.StateDescription != null)
        {
            ApplyParameters(Element.StateDescription.FirstOrDefault(sd => sd.State == state));
        }
        else
        {
            ApplyParameters(null);
        }
    }

    private void ApplyParameters(MapSectoredRingMarkerControlStateDescription param)
    {
        // A matching description's Visible is used only when VisibleSpecified is set; otherwise
        // DefaultDescription.Visible decides.
        gameObject.SetActive(param != null && param.VisibleSpecified ? param.Visible : Element.DefaultDescription.Visible);
    }

    public void SetArrangeMethod(MapArrangeMethod arrangeMethod)
    {
    }

    #endregion
}
