/*
 * Builds and runs a 3D grid chart. Init places one fact graph per fact along local z and one
 * column button per column along x, then adds two corner pieces, a glass cube and a back quad
 * sized to the grid, and finally hides the facts flagged invisible. Toggle packs the visible fact
 * graphs together and moves the buttons and corners to match. Both sort methods compute one column
 * order and apply it to every graph, to the buttons and to the slot-indexed id and event lists.
 * The Select methods share four selection keys; each clears the others and deselects when the same
 * target is chosen twice. Init must run before any other call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using evvoLin.Platform.Entity;
using UnityEngine;
using Transform = UnityEngine.Transform;
using Event = evvoLin.Platform.Entity.Event;

/// <summary>
/// The grid step is FactGraphPrefab.ColumnSize plus ColumnPadding; columns sit along x and fact
/// rows along z at multiples of it.
/// </summary>
public class RastabladeController : MonoBehaviour
{
    /// <summary>
    /// Id of the column chosen in SelectLpu; an empty string means none.
    /// </summary>
    private string mSelectedLpuKey = string.Empty;
    private string mSelectedFactKey = string.Empty;
    /// <summary>
    /// Column and fact ids of the single cell chosen in SelectItem; they are compared before being
    /// overwritten, so selecting the same cell again deselects it.
    /// </summary>
    private string mSelectedItemLpuKey = string.Empty;
    private string mSelectedItemFactKey = string.Empty;

    public GameObject LeftCorner;
    public GameObject RightCorner;
    public LSDButton ButtonPrefab;
    public RastabladeFactGraph FactGraphPrefab;
    public float GlassDepth;
    public Material GlassMaterial;
    public Material BackMaterial;

    private Transform mGraphRoot;
    private Dictionary<string, RastabladeFactGraph> mFactGraphs;
    private Dictionary<string, LSDButton> mButtons;
    private Dictionary<string, int> mIdDictionary;
    /// <summary>
    /// Column ids and click events in Init order; they are never reordered, so the indices returned
    /// by a sort refer to these lists.
    /// </summary>
    private List<string> mOrigIds;
    /// <summary>
    /// Column ids and events by current display slot; the sorts rewrite them so that clicks follow
    /// the sorted layout.
    /// </summary>
    private List<string> mIds;
    private List<List<Event>> mOrigItemEvents;
    private List<List<Event>> mItemEvents;
    /// <summary>
    /// Total grid width along x: the step times the column count, e.g. size 1 and padding 0.2 with
    /// 5 columns gives 6.
    /// </summary>
    private float mLength;
    private float mItemCount;
    private float mPrevX;
    private int mColumnCount;
    private Action<Event> mRaiser;
    private bool mIsSorted;
    private Transform mGlass;
    private Transform mBack;
    private Transform mLeftCorner;
    private Transform mRightCorner;
    private RastaponControl mData;

    /// <summary>
    /// Gathers the selected checkers of every fact graph and returns their keys.
    /// </summary>
    public List<string> GetSelectedSubfactKeys()
    {
        List<RastagunButton> checkers = new List<RastagunButton>();
        
        mFactGraphs.ForEach(p => checkers.AddRange(p.Value.GetSelectedCheckers()));
        return checkers.Select(v => v.Key).ToList();
    }


    public void Init(RastaponControl data, Action<Event> raiser)
    {
        mRaiser = raiser;
        mData = data;
        mColumnCount = data.RastagunColumn.Count; 

        GameObject graphRootGo = new GameObject("graph_root");
        graphRootGo.SetParent(gameObject);
        graphRootGo.transform.localPosition = Vector3.zero;
        graphRootGo.transform.localScale = Vector3.one;
        graphRootGo.transform.localRotation = Quaternion.identity;
        mGraphRoot = graphRootGo.transform;

        mLength = (FactGraphPrefab.ColumnPadding + FactGraphPrefab.ColumnSize) * mColumnCount;

        mItemCount = data.RastagunColumn.Count;

        mFactGraphs = new Dictionary<string, RastabladeFactGraph>();

        mButtons = new Dictionary<string, LSDButton>();

        mOrigItemEvents = new List<List<Event>>();

        mOrigIds = new List<string>();

        mIdDictionary = new Dictionary<string, int>();

        // Set when any fact axis starts below zero; this doubles the glass and back height further
        // down.
        bool minFound = false;
        int counter = 0;
        foreach (var rastagunFact in data.RastagunFact)
        {
            if (rastagunFact.Axis.FromValue < 0)
            {
                minFound = true;
            }

            RastabladeFactGraph graph = Instantiate(FactGraphPrefab);
            graph.gameObject.SetParent(mGraphRoot);
            // Fact rows are stacked along z one step apart, in the order of data.RastagunFact.
            graph.transform.localPosition = new Vector3(0, 0, counter * (graph.ColumnSize + graph.ColumnPadding));
            graph.ColumnCount = mColumnCount;
            graph.Init(rastagunFact, raiser, counter, data.RastagunFact.Count * 0.5f);
            mFactGraphs.Add(rastagunFact.ID, graph);
            counter++;
        }
        counter = 0;
        foreach (var lpu in data.RastagunColumn)
        {
            // Every fact graph gets a column for this entry, so all graphs share the same column
            // indices.
            mFactGraphs.ForEach(v => v.Value.AddItem(lpu, lpu.ID, data));
            mOrigItemEvents.Add(lpu.ColumnClick);
            mOrigIds.Add(lpu.ID);
            mIdDictionary.Add(lpu.ID, counter);

            string title = lpu.Title ?? string.Empty;
            // Turns the two-character sequence backslash-n in titles into real line breaks.
            title = title.Replace("\\n", Environment.NewLine);

            LSDButton button = Instantiate(ButtonPrefab);
            button.gameObject.SetParent(gameObject);
            // Centers the button in its column, e.g. the third column with step 1.2 sits at x =
            // 2.5 * 1.2 = 3.0.
            button.transform.localPosition = new Vector3((counter + 0.5f) * (FactGraphPrefab.ColumnSize + FactGraphPrefab.ColumnPadding), 0, 0);
            button.transform.localRotation = Quaternion.AngleAxis(180, Vector3.up);
            button.transform.localScale = Vector3.one * FactGraphPrefab.ColumnSize;
            // Even columns are white and odd columns gray; a button keeps only the first click
            // event of its column.
            button.Init(title, counter % 2 == 0 ? LSDCell.CellColor.White : LSDCell.CellColor.Gray, lpu.ColumnClick.FirstOrDefault(), raiser, lpu.ID, string.Empty, string.Empty);

            // RowSelect spans every fact row, its width being the step times the fact count minus
            // one padding, and its center is moved back by half that width.
            button.RowSelect.transform.localPosition = new Vector3(0, 0, -((FactGraphPrefab.ColumnSize + FactGraphPrefab.ColumnPadding) * data.RastagunFact.Count - FactGraphPrefab.ColumnPadding) * 0.5f);
            button.RowSelect.transform.localScale = new Vector3((FactGraphPrefab.ColumnSize + FactGraphPrefab.ColumnPadding) * data.RastagunFact.Count - FactGraphPrefab.ColumnPadding, 1, 1);

            mButtons.Add(lpu.ID, button);
            counter++;
        }

        GameObject leftCornerGO = (GameObject)Instantiate(LeftCorner);
        leftCornerGO.SetParent(this.gameObject);
        leftCornerGO.transform.localPosition = new Vector3(0, 0, 0);
        leftCornerGO.transform.localRotation = Quaternion.AngleAxis(-90, Vector3.up);
        leftCornerGO.transform.localScale = Vector3.one * FactGraphPrefab.ColumnSize;
        mLeftCorner = leftCornerGO.transform;

        GameObject rightCornerGO = (GameObject)Instantiate(RightCorner);
        rightCornerGO.SetParent(this.gameObject);
        // The right corner sits at the far edge of the last column, at x = mLength.
        rightCornerGO.transform.localPosition = new Vector3(mItemCount * (FactGraphPrefab.ColumnSize + FactGraphPrefab.ColumnPadding), 0, 0);
        rightCornerGO.transform.localRotation = Quaternion.AngleAxis(-90, Vector3.up);
        rightCornerGO.transform.localScale = Vector3.one * FactGraphPrefab.ColumnSize;
        mRightCorner = rightCornerGO.transform;

        // The display-order lists start as copies of the Init order.
        mIds = new List<string>(mOrigIds);
        mItemEvents = new List<List<Event>>(mOrigItemEvents);

        // стекло
        GameObject glassGo = GameObject.CreatePrimitive(PrimitiveType.Cube);
        // The glass is centered on the grid width, and its front face starts right behind the last
        // fact row. Without negative axes it spans 0 to Height on y; with them it spans 0 to 2 *
        // Height.
        glassGo.transform.localPosition = new Vector3(mLength * 0.5f, minFound ? FactGraphPrefab.Height * 1f : FactGraphPrefab.Height * 0.5f, GlassDepth * 0.5f + (FactGraphPrefab.ColumnSize + FactGraphPrefab.ColumnPadding) * data.RastagunFact.Count - FactGraphPrefab.ColumnPadding);
        glassGo.transform.localScale = new Vector3(mLength - FactGraphPrefab.ColumnPadding, minFound ? FactGraphPrefab.Height * 2f : FactGraphPrefab.Height, GlassDepth);
        glassGo.SetParent(graphRootGo);
        glassGo.GetComponent<Renderer>().sharedMaterial = GlassMaterial;
        Destroy(glassGo.GetComponent<Collider>());
        mGlass = glassGo.transform;
        
        // фон стекла
        GameObject backGo = GameObject.CreatePrimitive(PrimitiveType.Quad);
        // The back quad sits 0.1 * GlassDepth beyond the glass back face and is given the same
        // width and height.
        backGo.transform.localPosition = new Vector3(mLength * 0.5f, minFound ? FactGraphPrefab.Height * 1f : FactGraphPrefab.Height * 0.5f, GlassDepth * 1.1f + (FactGraphPrefab.ColumnSize + FactGraphPrefab.ColumnPadding) * data.RastagunFact.Count - FactGraphPrefab.ColumnPadding);
        backGo.transform.localScale = new Vector3(mLength - FactGraphPrefab.ColumnPadding, minFound ? FactGraphPrefab.Height * 2f : FactGraphPrefab.Height, 1);
        backGo.SetParent(graphRootGo);
        backGo.GetComponent<Renderer>().sharedMaterial = BackMaterial;
        Destroy(backGo.GetComponent<Collider>());
        mBack = backGo.transform;
        // Hidden facts are toggled only here, because Toggle moves the buttons and corners that
        // exist only once the steps above have run.
        foreach (var rastagunFact in data.RastagunFact)
        {
            if (rastagunFact.Visible == false)
            {
                Toggle(rastagunFact.ID);
            }
        }
    }

    public void UpdateHeight(float height)
    {
        // hf and hm are equal, so the glass becomes 2 * hf tall and is centered at hf; e.g. a
        // height of 5 gives hf = 2, a glass 4 tall and a center at y = 2.
        float min = 2.5f;
        float hf = height / min;
        float hm = hf;
        foreach (KeyValuePair<string, RastabladeFactGraph> p in mFactGraphs)
            p.Value.UpdateHeight(hf, hm);

        mGlass.transform.localPosition = new Vector3(mLength * 0.5f, (hm + hf)*0.5f, GlassDepth * 0.5f + (FactGraphPrefab.ColumnSize + FactGraphPrefab.ColumnPadding) * mFactGraphs.Count - FactGraphPrefab.ColumnPadding);
        mGlass.transform.localScale = new Vector3(mLength - FactGraphPrefab.ColumnPadding, hm + hf, GlassDepth);
        mBack.transform.localPosition = new Vector3(mLength * 0.5f, (hm + hf) * 0.5f, GlassDepth * 1.1f + (FactGraphPrefab.ColumnSize + FactGraphPrefab.ColumnPadding) * mFactGraphs.Count - FactGraphPrefab.ColumnPadding);
        mBack.transform.localScale = new Vector3(mLength - FactGraphPrefab.ColumnPadding, hm + hf, 1);
    }

    public void DeselectAll()
    {
        // Switches every graph on before the resets below; the loop at the end then turns every
        // graph off, whatever its earlier state.
        foreach (var pair in mFactGraphs)
        {
            mFactGraphs[pair.Key].gameObject.SetActive(true);
        }

        mButtons.ForEach(v => v.Value.Clicked = false);
        mFactGraphs.ForEach(v =>
        {
            v.Value.Deselect();
            v.Value.SetActivePlatform(true);
        });

        mSelectedItemFactKey = string.Empty;
        mSelectedItemLpuKey = string.Empty;
        mSelectedFactKey = string.Empty;
        mSelectedLpuKey = string.Empty;

        foreach (var pair in mFactGraphs)
        {
            mFactGraphs[pair.Key].gameObject.SetActive(false);
        }
    }

    public string GetSelectedColumns()
    {
        return mSelectedLpuKey;
    }

    /// <summary>
    /// Flips the visibility of one fact graph, then lays out all graphs, buttons and corners again
    /// from the new count of hidden graphs.
    /// </summary>
    public void Toggle(string factKey)
    {
        RastabladeFactGraph graph = mFactGraphs[factKey];
        graph.gameObject.SetActive((graph.gameObject.activeSelf == false));

        int invisibleCount = 0;
        mFactGraphs.ForEach(v => invisibleCount += v.Value.gameObject.activeSelf ? 0 : 1);

        float maxValue = 0;

        int counter = 0;
        foreach (var pair in mFactGraphs)
        {
            var factGraph = pair.Value;
            // Visible graphs are packed from slot invisibleCount upward; e.g. with 4 facts and the
            // second one hidden, the visible graphs take slots 1, 2 and 3.
            factGraph.transform.localPosition = new Vector3(0, 0, (counter + invisibleCount) * (factGraph.ColumnSize + factGraph.ColumnPadding));

            if (factGraph.gameObject.activeSelf)
            {
                // The value returned by one visible graph is passed to the next, so checker
                // positions run on across graphs. The offset is half the visible count minus the
                // graph's visible index, times the step: for 3 visible graphs that is 1.5, 0.5 and
                // -0.5 steps.
                maxValue = factGraph.UpdateCheckerPositions(maxValue, ((mFactGraphs.Count - invisibleCount) * 0.5f - counter) * (FactGraphPrefab.ColumnSize + FactGraphPrefab.ColumnPadding));
                // Extra gap between graphs when CheckSpacing is above 1; zero otherwise.
                maxValue += Mathf.Max(0, mData.CheckSpacing - 1) * factGraph.RightFrameSize;
                ++counter;
            }
        }

        counter = 0;
        foreach (var pair in mButtons)
        {
            // Buttons keep their x and move in z to the front of the visible rows; RowSelect is
            // narrowed to span only the visible rows.
            pair.Value.transform.localPosition = new Vector3(pair.Value.transform.localPosition.x, 0, invisibleCount * (FactGraphPrefab.ColumnSize + FactGraphPrefab.ColumnPadding) - FactGraphPrefab.ColumnPadding);
            pair.Value.RowSelect.transform.localPosition = new Vector3(0, 0, -((FactGraphPrefab.ColumnSize + FactGraphPrefab.ColumnPadding) * (mFactGraphs.Count - invisibleCount) - FactGraphPrefab.ColumnPadding) * 0.5f);
            pair.Value.RowSelect.transform.localScale = new Vector3((FactGraphPrefab.ColumnSize + FactGraphPrefab.ColumnPadding) * (mFactGraphs.Count - invisibleCount) - FactGraphPrefab.ColumnPadding, 1, 1);
            ++counter;
        }
        mLeftCorner.transform.localPosition = new Vector3(0, 0, invisibleCount * (FactGraphPrefab.ColumnSize + FactGraphPrefab.ColumnPadding) - FactGraphPrefab.ColumnPadding);
        mRightCorner.transform.localPosition = new Vector3(mItemCount * (FactGraphPrefab.ColumnSize + FactGraphPrefab.ColumnPadding), 0, invisibleCount * (FactGraphPrefab.ColumnSize + FactGraphPrefab.ColumnPadding) - FactGraphPrefab.ColumnPadding);
    }

    /// <summary>
    /// The first graph that has settings for the key answers; false if no graph has them.
    /// </summary>
    public bool GetSubfactState(string key)
    {
        foreach (KeyValuePair<string, RastabladeFactGraph> p in mFactGraphs)
        {
            var orig = p.Value.GetSubfactSettings(key);
            if (orig != null)
                return p.Value.GetSubfactState(key);
        }
        return false;
    }

    public void SetActiveAllSubfacts(bool active)
    {
        foreach (KeyValuePair<string, RastabladeFactGraph> p in mFactGraphs)
            p.Value.Checkers.ForEach(v => p.Value.SetActiveSubfact(v.Key, active));
    }

    /// <summary>
    /// Only the first graph that has settings for the key is changed.
    /// </summary>
    public void SetActiveSubfact(string key, bool active)
    {
        foreach (KeyValuePair<string, RastabladeFactGraph> p in mFactGraphs)
        {
            var orig = p.Value.GetSubfactSettings(key);
            if (orig != null)
            {
                p.Value.SetActiveSubfact(key, active);
                break;
            }
        }
    }

    public void SetActiveLegends(bool active)
    {
        mFactGraphs.ForEach(p => p.Value.SetActiveLegend(active));
    }

    /// <summary>
    /// A null or unknown fact key does nothing, and so does a graph with no columns.
    /// </summary>
    public void SortByVisibleFactParts(string factKey, bool reversed = false)
    {
        if (factKey != null && mFactGraphs.ContainsKey(factKey))
        {
            var columns = mFactGraphs[factKey].Columns;
            if (columns.Count == 0)
                return;

            // The comparer checks the second pair against the first, which gives descending order
            // by visible value; reversed turns that into ascending.
            var indices = columns.SortedIndices(column => column.GetVisibleValue(), (pair1, pair2) => pair2.Key.CompareTo(pair1.Key)).ToList();
            if (reversed)
            {
                indices.Reverse();
            }

            // Every graph gets the same order, so the columns stay aligned across fact rows.
            mFactGraphs.ForEach(g => g.Value.ApplyOrder(indices));

            // индекс, начиная с которого столбцы видны
            int invisibleCount = 0;
            mFactGraphs.ForEach(v => invisibleCount += v.Value.gameObject.activeSelf ? 0 : 1);

            // i is an original column index and j its new display slot.
            indices.ForEach((i, j) =>
            {
                mButtons[mOrigIds[i]].transform.localPosition = new Vector3((j + 0.5f) * (FactGraphPrefab.ColumnSize + FactGraphPrefab.ColumnPadding), 0, invisibleCount * (FactGraphPrefab.ColumnSize + FactGraphPrefab.ColumnPadding) - FactGraphPrefab.ColumnPadding);
                // The stripe material is chosen by the new slot, so white and gray keep
                // alternating after sorting.
                mButtons[mOrigIds[i]].Base.GetComponent<Renderer>().sharedMaterial = mButtons[mOrigIds[i]].Materials[j % 2 == 0 ? 0 : 1];
                // Updates the slot lists so that OnMouseClickEvent and any lookup by slot follow
                // the new order.
                mItemEvents[j] = mOrigItemEvents[i];
                mIds[j] = mOrigIds[i];
            });
        }
    }

    /// <summary>
    /// Sorts in descending order by the value of one subfact, using the columns of the graph that
    /// owns it.
    /// </summary>
    public void Sort(string key)
    {
        List<RastabladeColumn> columns = new List<RastabladeColumn>();
        foreach (KeyValuePair<string, RastabladeFactGraph> p in mFactGraphs)
        {
            var orig = p.Value.GetSubfactSettings(key);
            if (orig != null)
            {
                columns = p.Value.Columns;
                break;
            }
        }
        // If no graph owns the key, the list stays empty and nothing is sorted.
        if (columns.Count == 0)
            return;

        var indices = columns.SortedIndices(column => column.GetValue(key), (pair1, pair2) => pair2.Key.CompareTo(pair1.Key)).ToList();
        mFactGraphs.ForEach(g => g.Value.ApplyOrder(indices));

        // индекс, начиная с которого столбцы видны
        int invisibleCount = 0;
        mFactGraphs.ForEach(v => invisibleCount += v.Value.gameObject.activeSelf ? 0 : 1);

        indices.ForEach((i, j) =>
        {
            mButtons[mOrigIds[i]].transform.localPosition = new Vector3((j + 0.5f) * (FactGraphPrefab.ColumnSize + FactGraphPrefab.ColumnPadding), 0, invisibleCount * (FactGraphPrefab.ColumnSize + FactGraphPrefab.ColumnPadding) - FactGraphPrefab.ColumnPadding);
            mButtons[mOrigIds[i]].Base.GetComponent<Renderer>().sharedMaterial = mButtons[mOrigIds[i]].Materials[j % 2 == 0 ? 0 : 1];
            mItemEvents[j] = mOrigItemEvents[i];
            mIds[j] = mOrigIds[i];
        });
    }

    /// <summary>
    /// Clears every selection, then selects one cell of one fact graph, or only deselects it if
    /// that same cell was already selected.
    /// </summary>
    public void SelectItem(string factKey, string lpuID)
    {
        mFactGraphs.ForEach(f =>
        {
            f.Value.Deselect();
            f.Value.SetActivePlatform(true);
        });
        mButtons.ForEach(v => v.Value.Clicked = false);
        mSelectedFactKey = string.Empty;
        mSelectedLpuKey = string.Empty;

        // The item keys are not reset above, so this check can still see the previous selection.
        if (mSelectedItemFactKey == factKey && mSelectedItemLpuKey == lpuID)
        {
            mSelectedItemFactKey = string.Empty;
            mSelectedItemLpuKey = string.Empty;
        }
        else
        {
            mFactGraphs[factKey].SelectItem(lpuID);
            
            mSelectedItemFactKey = factKey;
            mSelectedItemLpuKey = lpuID;
        }
    }

    /// <summary>
    /// The chosen fact is the only one shown: every graph's columns and platform are hidden, then
    /// the chosen graph is shown again with its column descriptions. Choosing the same fact twice
    /// only clears it.
    /// </summary>
    public void SelectFact(string key)
    {
        mButtons.ForEach(v => v.Value.Clicked = false);

        mFactGraphs.ForEach(v =>
        {
            v.Value.Deselect();
            v.Value.SetActivePlatform(true);
        });

        mSelectedItemFactKey = string.Empty;
        mSelectedItemLpuKey = string.Empty;
        mSelectedLpuKey = string.Empty;

        if (mSelectedFactKey == key)
        {
            mSelectedFactKey = string.Empty;
            return;
        }

        mFactGraphs.ForEach(v =>
        {
            v.Value.Columns.ForEach(c => c.Hide = true);
            v.Value.SetActivePlatform(false);
        });

        // Marks both the fact's button and its connected button as clicked; a key that is not in
        // the dictionary throws.
        mFactGraphs[key].Button.Clicked = true;
        mFactGraphs[key].Button.ConnectedButton.Clicked = true;
        mFactGraphs[key].SetActivePlatform(true);
        mFactGraphs[key].Columns.ForEach(c =>
        {
            c.SetActiveDescription(true);
            c.Hide = false;
        });

        mSelectedFactKey = key;
    }

    /// <summary>
    /// Highlights one column's button and asks every fact graph to select that column; choosing the
    /// same column twice only clears it.
    /// </summary>
    public void SelectLpu(string key)
    {
        mButtons.ForEach(v => v.Value.Clicked = false);

        mFactGraphs.ForEach(f =>
        {
            f.Value.Deselect();
            f.Value.SetActivePlatform(true);
        });

        mSelectedItemFactKey = string.Empty;
        mSelectedItemLpuKey = string.Empty;
        mSelectedFactKey = string.Empty;

        if (mSelectedLpuKey == key)
        {
            mSelectedLpuKey = string.Empty;
            return;
        }

        mButtons[key].Clicked = true;
        mFactGraphs.ForEach(f => f.Value.Select(key));

        mSelectedLpuKey = key;
    }

    /// <summary>
    /// Maps the hit point into graph-root space and divides its x by the grid width to get a
    /// fraction from 0 to 1 across the columns.
    /// </summary>
    private void OnMouseClickEvent(Collider col, InputMaster.PointerClickArgs args)
    {
        Vector3 pt = args.HitPoint;
        pt = mGraphRoot.InverseTransformPoint(pt);
        float x = pt.x;
        x /= mLength;

        int columnCount = this.mColumnCount;
        // round(x * n - 0.5) gives the slot; e.g. with 4 columns, a hit at 1.3 steps gives x =
        // 0.325 and round(0.8) = 1. The index is used directly, so the hit must lie inside the
        // column span.
        int columnIndex = Mathf.RoundToInt(((x - (0.5f / columnCount)) * columnCount));
        // Raises every event of the clicked display slot, which follows the current sort order.
        mItemEvents[columnIndex].ForEach(ev => mRaiser(ev));
    }
}
