/*
 * Shows or hides a dish's graph image on show and hide commands. On show, it passes the bound
 * element's graph data to the GraphImage component, fits the image inside the control at the
 * graph's default aspect ratio, and registers a click handler that raises the graph's event. The
 * handler is unregistered again on destroy.
 */
using evvoLin.Platform.Entity;
using System.Linq;
using UnityEngine;
using Assets.Platform.Scripts.Core;

/// <summary>
/// Скрипт для управления миниатюрным графиком для блюда
/// </summary>
public class DishSingleGraphControlScript : ControlElementView<DishSingleGraphControl>
{
    public GameObject graphImage;

    public override void Command(evvoLin.Platform.Entity.Command command)
    {
        switch (command.Name)
        {
            case StrHide:
                graphImage.SetActive(false);
                break;
            case StrShow:
                ShowGraphImage();
                break;
        }
        base.Command(command);
    }

    private void ShowGraphImage()
    {
        graphImage.SetActive(true);
        GraphImage g = graphImage.GetComponent<GraphImage>();
        g.ColumnsData = Element.DishGraph;

        // Largest box of the default aspect that fits the control: for ActualSize (4, 1) and
        // aspect 2, width = min(4, 1*2) = 2 and height = min(1, 4/2) = 1.
        Vector3 imgSize = new Vector3(Mathf.Min(ActualSize.x, ActualSize.y * GraphImage.DefaultAspect), Mathf.Min(ActualSize.y, ActualSize.x / GraphImage.DefaultAspect), ActualSize.z);
        graphImage.AlignToBounds(new Bounds(ActualSize / 2, imgSize), false, AlignType.Stretch, AlignType.Stretch, AlignType.Center);

        // Removing first keeps repeated Show commands from stacking duplicate handlers on one
        // collider.
        InputMaster.Instance.RemovePointUpHandler(graphImage.GetComponent<MeshCollider>());
        InputMaster.Instance.AddPointUpEventHandler(graphImage.GetComponent<MeshCollider>(), OnGraphClick);
    }

    protected override void OnSetupView(DishSingleGraphControl bindingElement)
    {
    }

    private void OnGraphClick(Collider col, InputMaster.PointerUpArgs args)
    {
        // Clicks do nothing while no graph data is bound.
        if (Element.DishGraph != null)
        {
            Raise(Element.DishGraph.Event);
        }
    }

    void OnDestroy()
    {
        InputMaster.Instance.RemovePointUpHandler(graphImage.GetComponent<MeshCollider>());
    }
}
