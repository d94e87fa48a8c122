/*
 * Keeps a list of Graph3DComposite instances and passes move, scale, selection and zoom to every
 * registered graph, so they act as one group. It also keeps a count of graphs treated as showing.
 * Add and IncreaseVisible raise the count, and Remove and DecreaseVisible lower it.
 * CheckAbleToHide uses the count to keep the last visible graph from being hidden. ResetVisibile
 * rebuilds the count from the collapse state of each graph's checker.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Linq;
namespace Graphing
{
    public class Graph3DSync : MonoBehaviour
    {

        public bool ArghDragState { get; set; }

        List<Graph3DComposite> mGraphs = null;
        /// <summary>
        /// Number of graphs treated as visible; changed by Add, Remove, IncreaseVisible and
        /// DecreaseVisible, and recomputed by ResetVisibile.
        /// </summary>
        int mGraphShowing;

        /// <summary>
        /// Returns false only when the count is exactly one. Any other value, including zero or a
        /// negative count, returns true.
        /// </summary>
        public bool CheckAbleToHide()
        {
            if (mGraphShowing == 1) return false;
            return true;
        }

        public void IncreaseVisible()
        {
            mGraphShowing++;
        }

        public void DecreaseVisible()
        {
            mGraphShowing--;
        }

        /// <summary>
        /// The list is created on the first Add, and each added graph also counts as showing.
        /// </summary>
        public void Add(Graph3DComposite graph)
        {
            if (mGraphs == null)
            {
                mGraphs = new List<Graph3DComposite>();
            }
            mGraphs.Add(graph);
            mGraphShowing++;
        }

        /// <summary>
        /// The list is also created here, so a Remove before any Add does not hit a null list; the
        /// count drops on every call.
        /// </summary>
        public void Remove(Graph3DComposite graph)
        {
            if (mGraphs == null)
            {
                mGraphs = new List<Graph3DComposite>();
            }
            mGraphs.Remove(graph);
            mGraphShowing--;
        }

        /// <summary>
        /// Counts the graphs whose checker is in collapse mode; if none are, all graphs count as
        /// visible and each checker's collapse state is reset. Example: with 3 graphs and 1
        /// collapsed the count is 1; with 0 collapsed it is 3.
        /// </summary>
        public void ResetVisibile()
        {
            mGraphShowing = mGraphs.Count(g => g.MainGraph.Checker.StateInCollapseMode);
            if(mGraphShowing == 0)
            {
                mGraphShowing = mGraphs.Count;
                foreach (var g in mGraphs)
                {
                    g.MainGraph.Checker.ResetCollapseVisibleState();
                }
            }
        }

        /// <summary>
        /// Only the list is replaced; the visible count keeps its value.
        /// </summary>
        public void Reset()
        {
            mGraphs = new List<Graph3DComposite>();
        }

        /// <summary>
        /// Write-only; the value is pushed to every registered graph.
        /// </summary>
        public float Move
        {
            set
            {
                foreach (var graph in mGraphs)
                {
                    graph.Move = value;
                }
            }
        }

        public float Scale
        {
            set
            {
                foreach (var graph in mGraphs)
                {
                    graph.Scale = value;
                }
            }
        }

        /// <summary>
        /// The same index is passed to each graph.
        /// </summary>
        public void Select(int index)
        {
            foreach (var graph in mGraphs)
            {
                graph.Select(index);
            }
        }

        public void ZoomIn()
        {
            foreach (var graph in mGraphs)
            {
                graph.ZoomIn();
            }
        }

        public void ZoomOut()
        {
            foreach (var graph in mGraphs)
            {
                graph.ZoomOut();
            }
        }
    }
}
