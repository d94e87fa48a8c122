/*
 * Lays out a horizontally scrolling strip of day columns from a CornData set and links days
 * through red and green marker nodes. SetData destroys the previous items and nodes, then AddItem
 * appends one item per grain under root at equal spacing and files each record with people into a
 * node shared by all records with the same target date. After Init registers the pointer handlers
 * on this object's collider, dragging feeds GraphMoveX, and Update moves root by a decaying delta
 * and, once the pointer is released, snaps it to a column. Clicks map the hit point to a column
 * and call SelectNodes.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class BabyWeekGraph : MonoBehaviour
{
    /// <summary>
    /// Passed unchanged to every item's Init, which writes it into the "_Rect" shader vector of the
    /// item's materials.
    /// </summary>
    public Vector4 rect;
    public Transform root;
    public Transform dragPoint;
    public Transform window;
    public Transform leftBorder;
    public Transform rightBorder;

    /// <summary>
    /// Width and height of the visible graph area in local units; the width is split into itemCount
    /// equal columns.
    /// </summary>
    public Vector2 size;

    public GameObject item;
    public GameObject itemNodeRed;
    public GameObject itemNodeGreen;

    /// <summary>
    /// Number of columns visible at once, so one column is size.x / itemCount wide.
    /// </summary>
    public int itemCount = 15;

    public List<BabyWeekItem> itemList;

    public List<BabyWeekNode> nodeRedList;
    public List<BabyWeekNode> nodeGreenList;

    /// <summary>
    /// Vector3.zero doubles as "no previous drag point", so GraphMoveX takes the next point as a
    /// fresh start.
    /// </summary>
    private Vector3 lastHitPoint = Vector3.zero;
    /// <summary>
    /// Horizontal shift added to root each frame; Update decays it toward zero, which keeps the
    /// strip gliding after a drag.
    /// </summary>
    private Vector3 delta = Vector3.zero;
    /// <summary>
    /// Starts false, so snapping in Update only begins after the first pointer release.
    /// </summary>
    private bool isMouseUp;

    public bool isLastTopNode = false;
    private bool isLastRedNode = false;
    private bool isLastGreenNode = false;

    /// <summary>
    /// Builds random sample data: between 7 and 84 consecutive days starting tomorrow, where every
    /// seventh day is a child day.
    /// </summary>
    public CornData GenerateData()
    {
        CornData data = new CornData();
        data.HasData=true;
        data.Grains = new List<CornData.CornGrainData>();
        
        // Range(8, 90) yields 8..89; the next line rounds down to whole weeks plus one, e.g. 20
        // gives 15, so the loop below creates 14 days.
        var daysCount = UnityEngine.Random.Range(8, 90);
        daysCount = (daysCount / 7) * 7 + 1;

        for (int i = 1; i < daysCount; i++)
        {
            var grain = new CornData.CornGrainData();

            var grainDate = DateTime.Now;

            grainDate=grainDate.AddDays(i);

            grain.GrainDate=grainDate;

            grain.IsChildDay = i % 7 == 0 ? true : false;

            grain.Records = new List<CornData.CornGrainData.RecordSet>();

            // Zero to three records per day, each with zero to two people and a random satisfied
            // state.
            var recordsCount = UnityEngine.Random.Range(0, 4);

            for (int j = 0; j < recordsCount; j++)
            {
                var record = new CornData.CornGrainData.RecordSet();
                record.PeopleCount = UnityEngine.Random.Range(0, 3);
                record.Satisfied =
                    (CornData.CornGrainData.RecordSet.CornSatisfiedState)(UnityEngine.Random.Range(0, 2) == 1 ? 1 : 0);

                var dateVal = DateTime.Now;

                
                // Target is i rounded down to a multiple of 7, plus one or two weeks, capped at
                // the last day; with 15 days and i = 10 both choices give min(14 or 21, 14) = 14,
                // so targets land on child days.
                dateVal=dateVal.AddDays((Mathf.Min(i / 7 * 7 + 7 * UnityEngine.Random.Range(1, 3), daysCount - 1)));
                record.TargetDate = dateVal;
                grain.Records.Add(record);
            }
            data.Grains.Add(grain);
        }

        return data;
    }

    /// <summary>
    /// Must be called before the graph reacts to input; all three handlers are tied to this
    /// object's collider through InputMaster.
    /// </summary>
    public void Init()
    {
        var collider = GetComponent<Collider>();

        InputMaster.Instance.AddPointDragEventHandler(collider, PointDragEvent);
        InputMaster.Instance.AddPointUpEventHandler(collider, PointUpEvent);
        InputMaster.Instance.AddPointClickEventHandler(collider, PointClickEvent);
    }

    /// <summary>
    /// Scrolls so the item whose date equals the parsed date sits in the rightmost column; a null
    /// or unmatched date leaves the position unchanged.
    /// </summary>
    public void SelectDate(string date)
    {
        if (date == null)
        {
            return;
        }
        var parsedDate = Helper.ParseRDate(date, "yyyy-MM-dd");

        foreach (var it in itemList)
        {
            if (parsedDate==it.date)
            {
                var tPos = root.localPosition;
                // With size.x = 15 and 15 columns, an item at local x 5.5 gives root x = 15 - 0.5
                // - 5.5 = 9, putting the item at 14.5, the centre of the last column.
                tPos.x = size.x - size.x/itemCount*0.5f - it.transform.localPosition.x;
                root.localPosition = tPos;
                break;
            }
        }
    }

    public void SetVisible(bool vis)
    {
        gameObject.SetActive(vis);
    }

    public void SelectNodes(DateTime date)
    {
        nodeGreenList.ForEach(
            arg =>
            {
                arg.ChangeVisibility(date == arg.targetDate);
            });
        nodeRedList.ForEach(
        arg =>
        {
            arg.ChangeVisibility(date == arg.targetDate);
        });

        itemList.ForEach(
            arg =>
            {
                // Selection turns on only if it was off, the date matches and the item is a child
                // day, so repeating the call for the same date turns it off again.
                arg.selection.SetActive(!arg.selection.activeSelf && arg.date == date && arg.isChildDay);
            });
    }

    private void PointDragEvent(Collider col, InputMaster.PointerDragArgs args)
    {
        isMouseUp = false;
        GraphMoveX(args.HitPoint);
    }

    private void PointUpEvent(Collider col, InputMaster.PointerUpArgs args)
    {
        isMouseUp = true;
        // Resetting to the sentinel keeps the next drag from jumping by the distance between the
        // old and new touch points.
        lastHitPoint = Vector3.zero;
    }

    private void PointClickEvent(Collider col, InputMaster.PointerClickArgs args)
    {
        var local = col.transform.InverseTransformPoint(args.HitPoint);

        var pos = local.x - root.localPosition.x;

        // With columns 1 wide, a collider-local x of 7.3 and root at -2 give pos 9.3 and index 9;
        // points before the first item or past the last are ignored below.
        var itemIndex = Mathf.FloorToInt(pos / (size.x / itemCount));

        if (itemIndex >= 0 && itemIndex < itemList.Count)
        {
            SelectNodes(itemList[itemIndex].date);
        }
    }

    private void Update()
    {
        UpdateVisible();
        var pos = root.localPosition;
        pos.x += delta.x;
        // Lerp with deltaTime * 5 removes about that fraction of the remaining shift each frame,
        // an exponential slow-down.
        delta.x = Mathf.Lerp(delta.x, 0f, Time.deltaTime * 5f);
        if (isMouseUp)
        {
            var coord = Mathf.RoundToInt(pos.x / (size.x / itemCount)) * (size.x / itemCount);
            // With 15 columns 1 wide and 28 items the range is [-13, 14]: at -13 the last item
            // (local 27.5) sits at 14.5, at 14 the first item (local 0.5) sits at 14.5.
            var clamped = Mathf.Clamp(coord, (size.x / itemCount) * (itemCount - itemList.Count), (size.x / itemCount) * (itemCount - 1));
            pos.x = Mathf.Lerp(pos.x, clamped, Time.deltaTime * 20f);
        }
        root.localPosition = pos;

    }

    /// <summary>
    /// Deactivates items whose column lies wholly outside the border markers and reactivates them
    /// when they scroll back; SetActive is only called when the state differs.
    /// </summary>
    private void UpdateVisible()
    {
        var itemSize = size.x / itemCount;

        for (int i = 0; i < itemList.Count; i++)
        {
            if (itemList[i].transform.position.x + itemSize * 0.5f < leftBorder.position.x || itemList[i].transform.position.x - itemSize * 0.5f > rightBorder.position.x)
            {
                if (itemList[i].gameObject.activeSelf)
                {
                    itemList[i].gameObject.SetActive(false);
                }
            }
            else
            {
                if (!itemList[i].gameObject.activeSelf)
                {
                    itemList[i].gameObject.SetActive(true);
                }
            }
        }
    }


    private void GraphMoveX(Vector3 point)
    {
        // The first point of a drag only seeds lastHitPoint and moves nothing; an unchanged point
        // later keeps the previous delta for Update to decay.
        if (lastHitPoint == Vector3.zero)
        {
            lastHitPoint = point;
        }
        if (point != lastHitPoint)
        {
            delta = point - lastHitPoint;
        }
        lastHitPoint = point;
    }

    /// <summary>
    /// All earlier items and nodes are destroyed first, so a null set or one without data leaves an
    /// empty graph.
    /// </summary>
    public void SetData(CornData cornData)
    {
        while (itemList.Count != 0)
        {
            Destroy(itemList[0].gameObject);
            itemList.RemoveAt(0);
        }

        while (nodeRedList.Count != 0)
        {
            Destroy(nodeRedList[0].gameObject);
            nodeRedList.RemoveAt(0);
        }

        while (nodeGreenList.Count != 0)
        {
            Destroy(nodeGreenList[0].gameObject);
            nodeGreenList.RemoveAt(0);
        }

        itemList.Clear();
        nodeGreenList.Clear();
        nodeGreenList.Clear();

        if (cornData == null)
        {
            return;
        }
        if (!cornData.HasData)
        {
            return;
        }

        var boxCollider = transform.GetComponent<BoxCollider>();
        // The collider spans from the pivot rightward and downward, matching item positions that
        // grow in x and sit at -size.y / 2.
        boxCollider.size = new Vector3(size.x, size.y, 1f);
        boxCollider.center = new Vector3(size.x * 0.5f, -size.y * 0.5f, 0);

        leftBorder.localPosition = new Vector3(0, 0, 0);
        rightBorder.localPosition = new Vector3(size.x, 0, 0);

        // Starts scrolled so the last grain fills the rightmost column: 28 grains in 15 columns 1
        // wide put root at -13, the lower snap limit in Update.
        root.transform.localPosition = new Vector3(size.x / itemCount * (-cornData.Grains.Count + itemCount), 0, 0);

        if (itemList == null)
        {
            itemList = new List<BabyWeekItem>();
        }

        while (itemList.Count != 0)
        {
            DestroyImmediate(itemList[0].gameObject);
            itemList.RemoveAt(0);
        }

        for (int i = 0; i < cornData.Grains.Count; i++)
        {
            var grain = cornData.Grains[i];
            AddItem(grain);
        }
        nodeGreenList.ForEach(
arg =>
{
    arg.ChangeVisibility(false);
});
        nodeRedList.ForEach(
        arg =>
        {
            arg.ChangeVisibility(false);
        });
    }

    /// <summary>
    /// Placement uses the current item count, so grains must be added in display order.
    /// </summary>
    public void AddItem(CornData.CornGrainData grain)
    {
        if (itemList == null)
        {
            itemList = new List<BabyWeekItem>();
        }

        var itemSize = size.x / itemCount;

        var go = Instantiate(item) as GameObject;
        go.transform.parent = root;
        go.MoveToLayer(root);
        go.transform.localRotation = Quaternion.identity;
        // Column n is centred at itemSize * (n + 0.5), vertically centred in the graph and set
        // back to z = 1.
        go.transform.localPosition = new Vector3(itemSize * 0.5f + itemList.Count * itemSize, -size.y * 0.5f, 1f);

        var component = go.GetComponent<BabyWeekItem>();

        var date = grain.GrainDate;
        var scale = new Vector3(itemSize, size.y, 1f);
        var isHighlight = grain.IsChildDay;
        if (isHighlight)
        {
            isLastTopNode = !isLastTopNode;
        }

        // Every record is copied into the item, but only records with at least one person create
        // or join a node.
        for (int k = 0; k < grain.Records.Count; k++)
        {
            var record = grain.Records[k];
            if (component.records == null)
            {
                component.records = new List<BabyWeekItem.RecordSet>();
            }
            var itemRecord = new BabyWeekItem.RecordSet();
            itemRecord.PeopleCount = record.PeopleCount;
            // The bad state stays bad and everything else becomes good.
            itemRecord.Satisfied = record.Satisfied == CornData.CornGrainData.RecordSet.CornSatisfiedState.BadAsSmthngBad ? BabyWeekItem.RecordSet.CornSatisfiedState.BadAsSmthngBad : BabyWeekItem.RecordSet.CornSatisfiedState.GoodAsPony;
            itemRecord.TargetDate = record.TargetDate;
            component.records.Add(itemRecord);

            if (record.Satisfied == CornData.CornGrainData.RecordSet.CornSatisfiedState.GoodAsPony && record.PeopleCount > 0)
            {
                bool isCreated = false;
                // Records targeting the same date share one node; the item and node each register
                // the other with the record's people count.
                foreach (var node in nodeGreenList)
                {
                    if (node.date == record.TargetDate)
                    {
                        node.Add(go, record.PeopleCount);
                        component.AddNode(node, record.PeopleCount);
                        isCreated = true;
                        break;
                    }
                }
                if (!isCreated)
                {
                    var node = CreateNode(itemNodeGreen, isLastGreenNode, record.TargetDate);
                    isLastGreenNode = !isLastGreenNode;
                    node.Add(go, record.PeopleCount);
                    component.AddNode(node, record.PeopleCount);
                }
            }
            else if (record.Satisfied == CornData.CornGrainData.RecordSet.CornSatisfiedState.BadAsSmthngBad && record.PeopleCount > 0)
            {
                bool isCreated = false;

                foreach (var node in nodeRedList)
                {
                    if (node.date == record.TargetDate)
                    {
                        node.Add(go, record.PeopleCount);
                        component.AddNode(node, record.PeopleCount);
                        isCreated = true;
                        break;
                    }
                }
                if (!isCreated)
                {
                    var node = CreateNode(itemNodeRed, isLastRedNode, record.TargetDate);
                    isLastRedNode = !isLastRedNode;
                    node.Add(go, record.PeopleCount);
                    component.AddNode(node, record.PeopleCount);
                }
            }
        }
        // On a child day, nodes already created for this date get this item's object as target;
        // nodes created later for the same date are not linked here.
        if (grain.IsChildDay)
        {
            for (int k2 = 0; k2 < nodeRedList.Count; k2++)
            {
                if (nodeRedList[k2].date == grain.GrainDate)
                {
                    nodeRedList[k2].targetGO = go;
                }
            }
            for (int k3 = 0; k3 < nodeGreenList.Count; k3++)
            {
                if (nodeGreenList[k3].date == grain.GrainDate)
                {
                    nodeGreenList[k3].targetGO = go;
                }
            }
        }

        // Init runs after all AddNode calls because it reads the red and green counts they
        // accumulate; the item joins itemList only afterwards, so the position above used the
        // earlier count.
        component.Init(date, scale, isHighlight, true, true, rect, this);
        itemList.Add(component);
    }

    /// <summary>
    /// Detaches the first item from every red and green node, then removes it from the list and
    /// destroys it at once.
    /// </summary>
    private void RemoveItem()
    {
        var component = itemList[0];

        foreach (var node in nodeRedList)
        {
            node.Remove(component.gameObject);
        }
        foreach (var node in nodeGreenList)
        {
            node.Remove(component.gameObject);
        }

        itemList.RemoveAt(0);
        DestroyImmediate(component.gameObject);
    }

    /// <summary>
    /// The node starts at root's origin with date and targetDate both set to the given date; the
    /// red prefab puts it in nodeRedList, any other prefab in nodeGreenList.
    /// </summary>
    private BabyWeekNode CreateNode(GameObject nodePrefab, bool isTopNode, System.DateTime date)
    {
        if (nodeGreenList == null)
        {
            nodeGreenList = new List<BabyWeekNode>();
        }

        if (nodeRedList == null)
        {
            nodeRedList = new List<BabyWeekNode>();
        }

        var go = Instantiate(nodePrefab) as GameObject;
        go.transform.parent = root;
        go.MoveToLayer(root);
        go.transform.localPosition = Vector3.zero;
        var component = go.GetComponent<BabyWeekNode>();
        component.date = date;
        component.graph = this;
        component.targetDate = date;

        if (nodePrefab == itemNodeRed)
        {
            nodeRedList.Add(component);
        }
        else
        {
            nodeGreenList.Add(component);
        }

        return component;
    }

    #region Strucsts

    /// <summary>
    /// Grains are laid out left to right in list order, and HasData false makes SetData stop right
    /// after clearing.
    /// </summary>
    public class CornData
    {
        public List<CornGrainData> Grains;

        public bool HasData;

        public class CornGrainData
        {
            public DateTime GrainDate;

            public bool IsChildDay;

            public List<RecordSet> Records;

            #region Nested type: RecordSet

            public class RecordSet
            {
                #region Satisfied enum

                public enum CornSatisfiedState
                {
                    GoodAsPony = 0,
                    BadAsSmthngBad = 1,
                }

                #endregion

                public DateTime TargetDate;

                public int PeopleCount;

                public CornSatisfiedState Satisfied;
            }

            #endregion
        }
    }

    #endregion
}
