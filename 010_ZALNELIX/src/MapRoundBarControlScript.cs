/*
 * Drives a round bar through shader properties on a serialized child's material: up to five colour
 * and amount pairs from the element's items, with the view shown or hidden by the description
 * matching the current state.
 */
using System.Linq;
using Assets.Platform.Scripts.Core;
using evvoLin.Platform.Entity;
using UnityEngine;

/// <summary>
/// Круговая полоска, содержащая пять разноцветных секторов.
/// </summary>
public class MapRoundBarControlScript : ControlElementView<MapRoundBarControl>, IMapPlacerChild
{
    #region Fields

    [SerializeField]
    private GameObject RoundBar;
    private MapPointState mState;

    #endregion

    #region Methods

    protected override void OnSetupView(MapRoundBarControl element)
    {
        // Renderer.material gives this renderer its own material instance, so other bars sharing
        // the material are not changed.
        var roundMat = RoundBar.GetComponent<Renderer>().material;

        const int maxCount = 5;
        for (int i = 0; i < maxCount; i++)
        {
            // Items past the fifth are ignored; unused slots get amount 0 and keep their previous
            // colour.
            if (i < element.RoundBarItem.Count)
            {
                var item = element.RoundBarItem[i];
                roundMat.SetColor("_Color" + i, item.ColorARGB.ToColor());
                roundMat.SetFloat("_Amount" + i, item.Value);
            }
            else roundMat.SetFloat("_Amount" + i, 0f);
        }

        ApplyState(mState);
    }

    protected override void ArrangeOverride(Vector3 size)
    {
        base.ArrangeOverride(size);

        // After the base layout the bar is realigned, centred in x and z and on the bottom of the
        // new box.
        RoundBar.AlignToBounds(new Bounds(ActualSize / 2, ActualSize),
                               true, AlignType.Center, AlignType.Bottom, AlignType.Center);
    }

    public void SetState(MapPointState state)
    {
        this.mState = state;
        ApplyState(this.mState);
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

    private void ApplyParameters(MapRoundBarControlStateDescription param)
    {
        // A matching description's Visible is used only when VisibleSpecified is set; otherwise
        // the default decides.
        gameObject.SetActive(param != null && param.VisibleSpecified ? param.Visible : Element.DefaultDescription.Visible);
    }

    /// <summary>
    /// The round bar ignores arrangement requests.
    /// </summary>
    public void SetArrangeMethod(MapArrangeMethod arrangeMethod)
    {
    }

    #endregion
}
