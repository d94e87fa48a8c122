/*
 * Shows one child at a time and steps to the next one, wrapping to the first, each time its toggle
 * button is pressed. Graph children are switched through VisibilityGraph and other children
 * through Visibility. Start shows the child at the stored index, which is 0 unless it was set
 * before.
 */
using UnityEngine;
using System.Linq;
using evvoLin.Platform.Mobile.Presentation;

public class GraphSwitchControlScript : ControlElementView<evvoLin.Platform.Entity.GraphSwitchControl>
{
    private NineButton mButtonToggle;
    private int IndexVisibleGraph;

    public override Vector3 MinimumSize
    {
        get
        {
            return new Vector3(886, 195, 1);
        }
    }

    protected override void OnSetupView(evvoLin.Platform.Entity.GraphSwitchControl bindingElement)
    {
        mButtonToggle = NineUI.CreateButton(new IntSize(63, 34), "ZALNELIX_constrictor_toggle", gameObject);
        mButtonToggle.Click += OnToggleClick;
        mButtonToggle.Position = new Vector3(ActualSize.x - 73, 10, -3);
    }
    
    private void OnToggleClick(NineButton btn)
    {
        // Wraps to the first child after the last: with 3 children, index 2 moves to 3 and then
        // resets to 0.
        int index = IndexVisibleGraph + 1;
        if(index == Children.Count())
        {
            index = 0;
        }

        SelectGraphControl(index);
    }

    void Start()
    {
        SelectGraphControl(IndexVisibleGraph);
    }
    
    private void SelectGraphControl(int selectIndexGraph)
    {
        IndexVisibleGraph = selectIndexGraph;
        
        foreach (IElementView child in this.Children)
        {
            GraphControlScript graphChild = child as GraphControlScript;
            if (graphChild != null)
            {
                // A child's position in Children is compared with the chosen index, so only one
                // child at that position stays visible.
                graphChild.VisibilityGraph(this.Children.ToList().IndexOf(graphChild) == selectIndexGraph);
            }
            else
            {
                child.Visibility = this.Children.ToList().IndexOf(child) == selectIndexGraph;
            }
        }
    }
}
