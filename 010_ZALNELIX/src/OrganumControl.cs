/*
 * Builds a horizontally scrollable chart from an OrganControl data object: one stacked row graph
 * per fact, an axis of column titles, a caption, frames and a selection marker. Init must run
 * first, since it creates every child, fills each graph and the axis with one item per data
 * column, and registers pointer handlers on a box collider added to the graph root. Dragging moves
 * a target horizontal offset, releasing snaps it to whole columns, and Update eases the shown
 * offset toward it and pushes it to each graph, the selection and the axis. Sort reorders columns
 * across all parts and rebuilds the display-order id and event lists that clicks and Select read.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using evvoLin.Platform.Entity;
using Event = evvoLin.Platform.Entity.Event;
using Transform = UnityEngine.Transform;
using TextAnchor = UnityEngine.TextAnchor;
using TextAlignment = UnityEngine.TextAlignment;

public class OrganumControl : MonoBehaviour {
  public OrganumSelection SelectionPrefab;
  public OrganumFactGraph FactGraphPrefab;
  public OrganumAxle AxlePrefab;
  public float Smoothing;
  public float Angle;

  private   Transform mGraphRoot;
  private Transform mCaption;
  private Transform mBox;
  private Dictionary<string, OrganumFactGraph> mFactGraphs;
  private Dictionary<string, int> mIdDictionary;
  private List<string> mOrigIds;
  private List<string> mIds;
  private OrganumSelection mSelection;
  private OrganumAxle mAxle;
  private List<Event> mOrigItemEvents;
  private List<Event> mItemEvents;
  /// <summary>
  /// Width of the visible window: (padding + size) per column times the visible column count, e.g.
  /// (0.1 + 0.9) * 5 = 5.0.
  /// </summary>
  private float mLength;
  private float mItemCount;
  /// <summary>
  /// Horizontal scroll offsets: 0 shows the first column at the left edge, and negative values
  /// scroll toward later columns.
  /// </summary>
  private float mTargetMove;
  private float mCurrentMove;
  /// <summary>
  /// Last drag x in graph-root space; 0 marks that no drag is in progress.
  /// </summary>
  private float mPrevX;
  private int mColumnCount;
  private string mSelectedKey = String.Empty;
  private Action<Event> mRaiser;
  /// <summary>
  /// Sort toggle state; a second press of the same button restores the original order.
  /// </summary>
  private bool mIsSorted;
  private OrganumPushButton mLastPushButton;

  public void Init(OrganControl data, Action<Event> raiser) {
    mRaiser = raiser;
    mColumnCount = data.ColumnCount;
    var graphRoot = new GameObject("graph_root");
    graphRoot.SetParent(gameObject);
    graphRoot.transform.localPosition = Vector3.zero;
    graphRoot.transform.localScale = Vector3.one;
    graphRoot.transform.localRotation = Quaternion.identity;
    mGraphRoot = graphRoot.transform;
    mLength = (FactGraphPrefab.ColumnPadding + FactGraphPrefab.ColumnSize) * mColumnCount;
    mItemCount = data.OrganColumn.Count;
    mFactGraphs = new Dictionary<string, OrganumFactGraph>();
    mOrigItemEvents = new List<Event>();
    mOrigIds = new List<string>();
    mIdDictionary = new Dictionary<string, int>();
    int spacingIndex = 0;
    foreach (var fact in data.OrganFact) {
      var factGraph = Instantiate(FactGraphPrefab) as OrganumFactGraph;
      factGraph.gameObject.SetParent(mGraphRoot);
      factGraph.transform.localPosition = new Vector3(0.0f, spacingIndex * (factGraph.Height + factGraph.CaptionSize),
                                                      0.0f);
      factGraph.ColumnCount = mColumnCount;
      factGraph.Init(fact, this);
      // Fact keys must be unique, because Dictionary.Add throws on a duplicate.
      mFactGraphs.Add(fact.Key, factGraph);
      spacingIndex++;
    }
    mAxle = Instantiate(AxlePrefab) as OrganumAxle;
    mAxle.gameObject.SetParent(gameObject);
    mAxle.transform.localPosition = new Vector3(0.0f, -FactGraphPrefab.CaptionSize * 0.5f, -FactGraphPrefab.CaptionSize);
    mAxle.Init(mColumnCount, FactGraphPrefab.CaptionSize, mLength, mRaiser);

    spacingIndex = 0;
    foreach (var benefit in data.OrganColumn) {
      // A column with no values still adds an empty item to every graph, so all graphs keep the
      // same column count as the axis.
      if(benefit.OrganValue == null || benefit.OrganValue.Count == 0) {
        mFactGraphs.ForEach(arg=>arg.Value.AddItem(null,benefit.ID));

      } else {
        foreach (var value in benefit.OrganValue) {
          // Each value's Key must name a fact, or the indexer throws KeyNotFoundException.
          mFactGraphs[value.Key].AddItem(value, benefit.ID);
        }
      }
      mAxle.AddItem(benefit.Title, benefit.Event);
      mOrigItemEvents.Add(benefit.Event);
      mOrigIds.Add(benefit.ID);
      // Maps each id to its original data position, which sorting never changes; duplicate ids
      // throw here.
      mIdDictionary.Add(benefit.ID, spacingIndex);
      spacingIndex++;
    }
    // Working copies that Sort rewrites into display order; the originals stay in data order.
    mIds = new List<string>(mOrigIds);
    mItemEvents = new List<Event>(mOrigItemEvents);

    var textOptions = new TextOptions2D();
    textOptions.Alignment = TextAlignment.Center;
    textOptions.Color = FactGraphPrefab.FontColor;
    textOptions.LineSpacing = 0.67f;
    textOptions.Anchor = TextAnchor.MiddleCenter;
    textOptions.Size = FactGraphPrefab.CaptionSize * 0.67f;
    var caption = TextFactory.GetText(data.Title, Vector3.zero, Quaternion.identity, textOptions);
    caption.SetParent(gameObject);
    mCaption = caption.transform;
    // Centers the caption above the stacked rows, e.g. Height 2, CaptionSize 0.5 and 3 facts give
    // y = 2.5 * 3 - 0.25 = 7.25.
    mCaption.localPosition = new Vector3(mLength * 0.5f,
        (FactGraphPrefab.Height + FactGraphPrefab.CaptionSize) * mFactGraphs.Count - FactGraphPrefab.CaptionSize * 0.5f,
        FactGraphPrefab.FontOffset);

    var frame = GameObject.CreatePrimitive(PrimitiveType.Cube);
    // The colliders are removed from the decorative cubes so they do not catch pointer hits meant
    // for the graph root collider.
    Destroy(frame.GetComponent<BoxCollider>());
    frame.SetParent(gameObject);
    frame.GetComponent<Renderer>().sharedMaterial = FactGraphPrefab.FrameMaterial;
    mBox = frame.transform;
    mBox.localPosition = new Vector3(
            (mLength - FactGraphPrefab.LeftFrameSize + FactGraphPrefab.RightFrameSize) * 0.5f,
            (FactGraphPrefab.Height + FactGraphPrefab.CaptionSize) * mFactGraphs.Count - FactGraphPrefab.CaptionSize * 0.5f,
            FactGraphPrefab.ColumnSize * 0.5f);
    mBox.localScale = new Vector3((mLength + FactGraphPrefab.LeftFrameSize + FactGraphPrefab.RightFrameSize),
                                  FactGraphPrefab.CaptionSize, FactGraphPrefab.ColumnSize);
    var colTitle = TextFactory.GetText(data.ColumnTitle, Vector3.zero, Quaternion.identity, textOptions);
    colTitle.SetParent(gameObject);
    colTitle.transform.localPosition = new Vector3(
        (mLength - FactGraphPrefab.LeftFrameSize + FactGraphPrefab.RightFrameSize) * 0.5f,
        -FactGraphPrefab.CaptionSize * 1.1f + FactGraphPrefab.FontOffset, -FactGraphPrefab.CaptionSize * 0.5f);
    colTitle.transform.localRotation = Quaternion.AngleAxis(Angle, Vector3.right);
    var sortFrame = GameObject.CreatePrimitive(PrimitiveType.Cube);
    Destroy(sortFrame.GetComponent<BoxCollider>());
    sortFrame.SetParent(gameObject);
    sortFrame.GetComponent<Renderer>().sharedMaterial = FactGraphPrefab.FrameMaterial;
    sortFrame.transform.localPosition = new Vector3(
        (mLength - FactGraphPrefab.LeftFrameSize + FactGraphPrefab.RightFrameSize) * 0.5f,
        -FactGraphPrefab.CaptionSize * 1.1f - FactGraphPrefab.CaptionSize * 0.125f, -FactGraphPrefab.CaptionSize * 0.5f);
    sortFrame.transform.localRotation = Quaternion.AngleAxis(Angle, Vector3.right);
    sortFrame.transform.localScale = new Vector3((mLength + FactGraphPrefab.LeftFrameSize + FactGraphPrefab.RightFrameSize),
                                                 FactGraphPrefab.CaptionSize * 1.25f,
                                                 FactGraphPrefab.CaptionSize * 0.125f);

    var collider = graphRoot.AddComponent<BoxCollider>();
    collider.size =
        new Vector3(mLength, (FactGraphPrefab.Height + FactGraphPrefab.CaptionSize) * mFactGraphs.Count
                             + FactGraphPrefab.CaptionSize * 2, FactGraphPrefab.ColumnSize);
    collider.center = new Vector3(mLength * 0.5f,
                                  ((FactGraphPrefab.Height + FactGraphPrefab.CaptionSize) * mFactGraphs.Count
                                   - FactGraphPrefab.CaptionSize * 2) * 0.5f, FactGraphPrefab.ColumnSize * 0.5f);
    // Dragging is wired only when there are more columns than fit in the window; otherwise the
    // chart cannot scroll.
    if(data.OrganColumn.Count > mColumnCount) {
      InputMaster.Instance.AddPointDragEventHandler(mGraphRoot.GetComponent<Collider>(), OnMouseDragEvent);
    }

    InputMaster.Instance.AddPointUpEventHandler(mGraphRoot.GetComponent<Collider>(), OnMouseUpEvent);
    InputMaster.Instance.AddPointClickEventHandler(mGraphRoot.GetComponent<Collider>(), OnMouseClickEvent);

    mSelection = Instantiate(SelectionPrefab) as OrganumSelection;
    mSelection.gameObject.SetParent(gameObject);
    // The selection marker is one column wide and as tall as the stacked rows minus one caption
    // band.
    mSelection.Init(FactGraphPrefab.ColumnPadding + FactGraphPrefab.ColumnSize,
                    (FactGraphPrefab.Height + FactGraphPrefab.CaptionSize) * mFactGraphs.Count
                    - FactGraphPrefab.CaptionSize, mLength,
                    FactGraphPrefab.ColumnPadding + FactGraphPrefab.ColumnSize);
    mSelection.AlignCenter = 0;
  }

  public void DeselectAll() {
    // Only hides the graphs; the collider, caption and selection height keep their previous sizes.
    foreach (var fact in mFactGraphs) {
      mFactGraphs[fact.Key].gameObject.SetActive(false);
    }
  }

  public void Toggle(string factKey) {
    var factGraph = mFactGraphs[factKey];
    mFactGraphs[factKey].gameObject.SetActive(!factGraph.gameObject.activeSelf);
    var index = 0;
    // Re-stacks the rows: a hidden graph takes the current slot without advancing it, so the
    // visible ones stay contiguous from the bottom.
    foreach (var fact in mFactGraphs) {
      var graph = fact.Value;
      graph.transform.localPosition = new Vector3(0.0f, index * (graph.Height + graph.CaptionSize), 0.0f);
      if(graph.gameObject.activeSelf) index++;
    }
    // The collider, selection, caption and frame are resized from the visible row count.
    var collider = mGraphRoot.GetComponent<BoxCollider>();
    collider.size = new Vector3(mLength, (FactGraphPrefab.Height + FactGraphPrefab.CaptionSize) * index
                                         + FactGraphPrefab.CaptionSize * 2, FactGraphPrefab.ColumnSize);
    collider.center = new Vector3(mLength * 0.5f, ((FactGraphPrefab.Height + FactGraphPrefab.CaptionSize) * index
                                                   - FactGraphPrefab.CaptionSize * 2) * 0.5f,
                                  FactGraphPrefab.ColumnSize * 0.5f);
    mSelection.Height = (FactGraphPrefab.Height + FactGraphPrefab.CaptionSize) * index - FactGraphPrefab.CaptionSize;
    var pos = mCaption.localPosition;
    var bPos = mBox.localPosition;
    pos.y = (FactGraphPrefab.Height + FactGraphPrefab.CaptionSize) * index - FactGraphPrefab.CaptionSize * 0.5f;
    bPos.y = pos.y;
    mCaption.localPosition = pos;
    mBox.localPosition = bPos;
  }

  public void Select(string key) {
    if(String.IsNullOrEmpty(key)) return;
    var found = false;
    var index = 0;
    // Finds the key's position in display order for the selection marker, while the axis gets the
    // original index from mIdDictionary.
    foreach (var item in mIds) {
      if(key == item) {
        found = true;
        break;
      }
      index++;
    }
    if(found) {
      mSelection.Select(index);
      mAxle.Select(mIdDictionary[key]);
      mSelectedKey = key;
      var colPos = mFactGraphs.First().Value.Columns[mIdDictionary[key]].transform.localPosition.x;
      // Scrolls only when the column lies outside the visible window that runs from -mTargetMove
      // across mColumnCount columns.
      if(colPos < -mTargetMove || colPos > -mTargetMove + (FactGraphPrefab.ColumnSize + FactGraphPrefab.ColumnPadding) * mColumnCount) {
        mTargetMove = -colPos + (FactGraphPrefab.ColumnSize + FactGraphPrefab.ColumnPadding) * 0.5f;
        // Keeps the offset between the last full page and the start, e.g. unit columns, 5 visible
        // and 12 items give the range -7 to 0.
        mTargetMove = Mathf.Clamp(mTargetMove, -(mLength / mColumnCount) * (mItemCount - mColumnCount), 0);
        // Setting the current offset too makes the jump immediate instead of eased.
        mCurrentMove = mTargetMove;
      }
    }
  }

  public void Sort(bool ascendingSort, string factKey, OrganumPushButton button) {
    mFactGraphs.ForEach(g=>g.Value.DeselectSortButtons());
    var columns = mFactGraphs[factKey].Columns;
    var indices = new List<int>();
    // Pressing a different button clears the toggle, so its sort is applied rather than undone.
    if(mLastPushButton != button) mIsSorted = false;
    if(mIsSorted) {
      // The identity order restores the data order.
      for (int i = 0; i < columns.Count; i++) {
        indices.Add(i);
      }
      mIsSorted = false;
      button.IsPushed = false;
    } else {
      // Orders column indices by each column's Value, with the comparator on pair keys flipped for
      // descending order.
      indices = columns.SortedIndices(column => column.Value, (pair1, pair2) => ascendingSort ? pair1.Key.CompareTo(pair2.Key) : pair2.Key.CompareTo(pair1.Key)).ToList();
      mIsSorted = true;
      button.IsPushed = true;
    }
    mFactGraphs.ForEach(g=>g.Value.ApplyOrder(indices));
    mAxle.ApplyOrder(indices);
    // Position j now shows original column i, so the event and id at j are copied from the
    // originals at i.
    indices.ForEach((i, j) => {
      mItemEvents[j] = mOrigItemEvents[i];
      mIds[j] = mOrigIds[i];
    });
    // Sorting returns the view to the start, and then reselecting scrolls back to the selected
    // column if it is now out of view.
    mTargetMove = 0;
    mCurrentMove = 0;
    if(mSelectedKey != String.Empty) Select(mSelectedKey);
    // Calling Update directly pushes the new offset to all parts before the next frame.
    Update();
    mLastPushButton = button;
  }

  private void OnMouseClickEvent(Collider col, InputMaster.PointerClickArgs args) {
    var pos = args.HitPoint;
    pos = mGraphRoot.InverseTransformPoint(pos);
    var norm = pos.x;
    norm -= mCurrentMove;
    norm /= mLength;
    // Turns the hit x into a display column index by removing the scroll offset, scaling to
    // columns and dropping half a column, e.g. mLength 5, 5 columns, offset -2 and x 1.5 give (3.5
    // / 5 - 0.1) * 5 = 3.
    var columnIndex = Mathf.RoundToInt((norm - 1.0f / 2 / mColumnCount) * mColumnCount);
    if(columnIndex >= 0 && columnIndex < mItemEvents.Count) {
      // mItemEvents is in display order, so after a sort the clicked column raises its own event.
      mRaiser(mItemEvents[columnIndex]);
    }
  }

  private void OnMouseDragEvent(Collider col, InputMaster.PointerDragArgs args) {
    var pos = Vector3.zero;
    // With a hit point but no delta, the point is recomputed by casting the screen ray onto a
    // plane through the root, tilted along (0, 1, -1) in root space; if the cast misses, pos stays
    // at the origin.
    if(args.HitPoint != Vector3.zero && args.HitPointDelta == Vector3.zero) {
      var plane = new Plane(mGraphRoot.TransformDirection(new Vector3(0,1,-1).normalized), mGraphRoot.position);
      var ray = InputMaster.Instance.CurrentCamera.ScreenPointToRay(args.ScreenPosition);
      var dist = 0f;
      if(plane.Raycast(ray, out dist)) {
        pos = ray.GetPoint(dist);
      }
    } else {
       pos = args.HitPoint;
    }
    pos = mGraphRoot.InverseTransformPoint(pos);
    // The first drag sample only seeds the previous x, so it moves nothing.
    if(mPrevX == 0) mPrevX = pos.x;
    var dx = (pos.x - mPrevX);
    mTargetMove += dx;
    // Lets the drag overshoot by 0.266 of a column at either end; the snap on release rounds that
    // back to the nearest whole-column bound.
    mTargetMove = Mathf.Clamp(mTargetMove, -(mLength / mColumnCount) * (mItemCount - mColumnCount+0.266f), 0.266f* mLength / mColumnCount);
    mPrevX = pos.x;
  }

  private void OnMouseUpEvent(Collider col, InputMaster.PointerUpArgs args) {
    mPrevX = 0;
    // Snaps to the nearest whole column, e.g. column width 1 and target -2.6 become -3.
    mTargetMove = Mathf.RoundToInt(mTargetMove / (mLength / mColumnCount));
    mTargetMove = mTargetMove * (mLength / mColumnCount);
  }

  private void Update() {
    // Moves a fraction deltaTime / Smoothing of the remaining gap per frame, e.g. Smoothing 0.1 at
    // 60 fps closes about a sixth; Lerp clamps fractions above 1, so the offset then jumps
    // straight to the target.
    mCurrentMove = Mathf.Lerp(mCurrentMove, mTargetMove, Time.deltaTime / Smoothing);
    mFactGraphs.ForEach(g=>g.Value.Move = mCurrentMove);
    mSelection.Move = mCurrentMove;
    mAxle.Move = mCurrentMove;
  }
}
