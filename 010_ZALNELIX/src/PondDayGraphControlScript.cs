/*
 * Lays out a row of day columns for a PondDayGraphControl and rebuilds them each time the view is
 * set up. OnSetupView destroys the previous items, splits the width into itemCount + 1 equal slots
 * and places one column per day except the last. initializeRootItem turns that last entry into a
 * summary column with totals across all days. When the non-gray days reach back past the last day,
 * the shared linkLine is stretched toward the summary column. When only the last day has data, a
 * corner marker on the summary column is shown instead.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using evvoLin.Platform.Entity;
using Transform = UnityEngine.Transform;

public class PondDayGraphControlScript : ControlElementView<PondDayGraphControl>
{
    public int itemCount = 14;
	Vector2 size;
    Vector3 shiftPositionGraph;

    public GameObject item;
    public GameObject itemRoot;
    public Transform linkLine; // линия линка

    List <GameObject> itemList;
	NineRect mHeader;

    public void SetVisible (bool vis){
		this.gameObject.SetActive(vis);
	}
	
	public void Init(){
		
	}

    public override Vector3 MinimumSize{
		get{return new Vector3(886, 195, 1);}
	}
    
	public override void Command(Command command)
	{ 
		base.Command(command);	   
	}

	protected override void OnSetupView(PondDayGraphControl element)
    {
        // The graph uses 80% of the control's height, and item heights are based on this reduced
        // size.
        size = new Vector2(ActualSize.x, ActualSize.y * 0.8f);

        if (itemList == null)
        {
            itemList = new List<GameObject>();
        }

        // Previous columns are destroyed immediately, so a repeated setup does not leave old items
        // beside the new ones.
        while (itemList.Count != 0)
        {
            DestroyImmediate(itemList[0]);
            itemList.RemoveAt(0);
        }

        // переходим к графику
        float itemSize = size.x / (itemCount + 1); // плюс для root

        // Slots are size.x / (itemCount + 1) wide, for example 886 / 15 ≈ 59.07 for a width of 886
        // with itemCount 14. The half-slot shift centres each item in its slot.
        shiftPositionGraph = new Vector3(itemSize * 0.5f, 0, 0);

        initializeDayItems(element, itemSize);
        initializeRootItem(element, itemSize);
	}

	private void initializeDayItems(PondDayGraphControl element, float itemSize) {
		bool isHighlight = false;
		// Stops before the last entry, which initializeRootItem handles.
		for (int n = element.PondDayGraphItem.Count - 1, i = 0; i < n; i++)
		{
			initializeDayItem (element, itemSize, ref isHighlight, i);
		}
	}

	private void initializeDayItem (PondDayGraphControl element, float itemSize, ref bool isHighlight, int i)
	{
        // создаем новый элемент дня
        GameObject it = Instantiate(item) as GameObject;
        if (it == null)
        {
            return;
        }
        it.transform.localRotation = Quaternion.identity;
        it.transform.localScale = Vector3.one;
        it.transform.localPosition = new Vector3(
			i * itemSize + shiftPositionGraph.x, (ActualSize.y + shiftPositionGraph.y) * 0.5f, 1); itemList.Add(it);
		
		// добавляем значения
		ZALNELIX.PondDayItem pondDayItem = it.GetComponent<ZALNELIX.PondDayItem>();
		Vector3 itemSizeVector = new Vector3(itemSize, size.y + shiftPositionGraph.y, 1);
        isHighlight = element.PondDayGraphItem[i].IsHighlighted;
        string dateText = Helper.ParseRDate(element.PondDayGraphItem[i].Date, "yyyy-MM-dd").ToString("dd.MM");
        int label = element.PondDayGraphItem[i].GreenCount + element.PondDayGraphItem[i].RedCount;
		bool isNoEmptyLink = !element.PondDayGraphItem[i].IsGray;
        // This is the red share of the day's count: green 3 and red 1 give 0.25. Gray days and
        // days with no counts get -1.
        float labelOffset = isNoEmptyLink && (element.PondDayGraphItem[i].GreenCount + element.PondDayGraphItem[i].RedCount) != 0
            ? (float) element.PondDayGraphItem[i].RedCount/
              (element.PondDayGraphItem[i].GreenCount + element.PondDayGraphItem[i].RedCount) : -1;

		pondDayItem.Init(dateText, label,labelOffset, itemSizeVector, isHighlight, isNoEmptyLink, true, true, isNoEmptyLink);

		// добавляем в объект
		it.SetParent(this.transform, true);
    }
	
	private void initializeRootItem (PondDayGraphControl element, float itemSize) {
		int i = element.PondDayGraphItem.Count - 1;
		bool hasData = getHasData (element);
        bool hasOnlyData = getHasOnlyData(element);
        // The summary column takes the last slot and the last entry's highlight.
        bool isHighlight = (element.PondDayGraphItem[i].IsHighlighted);
		if (!hasData && !isHighlight) {
			// если нет данных и нет отметки - обычный день
			initializeDayItem (element, itemSize, ref isHighlight, i);
			return;
		}
        // создаем новый корневой элемент для общего количества
        GameObject it = Instantiate(itemRoot) as GameObject;
        if (it == null)
        {
            return;
        }
        it.transform.localRotation = Quaternion.identity;
        it.transform.localScale = Vector3.one;
	
		it.transform.localPosition = new Vector3(
			i * itemSize + shiftPositionGraph.x, (ActualSize.y + shiftPositionGraph.y) * 0.5f, 1); itemList.Add(it);
		
		// добавляем значения
		ZALNELIX.PondDayItem pondDayItem = it.GetComponent<ZALNELIX.PondDayItem>();
        // The summary column shows the control's own date and passes -1 instead of a count.
        string dateText = Helper.ParseRDate(element.Date, "yyyy-MM-dd").ToString("dd.MM");
		Vector3 itemSizeVector = new Vector3(itemSize, size.y + shiftPositionGraph.y, 1);
        int totalGreenCount = getTotalGreenCount (element);
		int totalRedCount = getTotalRedCount (element);
        // hasData means at least one non-gray day, but the green and red totals can still be zero,
        // in which case the offset is -1 as for an empty day.
        float labelOffset = hasData && (totalGreenCount + totalRedCount) != 0
            ? (float)totalRedCount / (totalGreenCount + totalRedCount) : -1;

		pondDayItem.Init (dateText, -1, labelOffset, itemSizeVector, isHighlight, false, true, true, hasData);

		// добавляем в объект
		it.SetParent(this.transform, true);

        // ставим нужный сдвиг линка
        int firstLink = getFirstLink (element) - 1;
		// Example with 15 entries and the first non-gray entry at index 3: firstLink is 2 and
		// lineLength is (14 - 2 - 1.5) * itemSize, or 10.5 slots. With size.x of 15 slots,
		// linkPositionX is 15 - 5.25 - 1 + 0.5 = 9.25 slots.
		float lineLength = (i - firstLink - 1.5f) * itemSize;
		float linkPositionX = size.x - (lineLength * 0.5f) - itemSize + shiftPositionGraph.x;

        // The corner marker shows only when the last day alone has data, and the link line shows
        // when there is data that is not confined to the last day. When every entry is gray,
        // hasData is false and the line stays hidden, so getFirstLink's fallback of 0 never places
        // it.
        pondDayItem.lineCornerGO.SetActive(hasOnlyData);

        // отображением линка
        if (hasData && !hasOnlyData) {
			linkLine.gameObject.SetActive (true);
			// добавляем в объект
			linkLine.gameObject.SetParent(this.transform, true);

            linkLine.localScale = new Vector3(lineLength, itemSize, 1);
			linkLine.localPosition = new Vector3(linkPositionX,
			                                     ActualSize.y * 0.5f + itemSize * pondDayItem.lineLinkGO.transform.localPosition.y, 0);
		} else {
			linkLine.gameObject.SetActive (false);
		}
	}

	private bool getHasData (PondDayGraphControl element)
	{
		return element.PondDayGraphItem.Any (t => !t.IsGray);
	}

    /// <summary>
    /// True only when every entry but the last is gray and the last is not. With a single entry
    /// this reduces to that entry being non-gray.
    /// </summary>
    private bool getHasOnlyData(PondDayGraphControl element)
    {
        bool isOnlyData = true;
        for (int i = 0; i < element.PondDayGraphItem.Count - 1; i++)
        {
            if (!element.PondDayGraphItem[i].IsGray)
            {
                isOnlyData = false;
            }
        }
        return isOnlyData && !element.PondDayGraphItem[element.PondDayGraphItem.Count - 1].IsGray;
    }

    /// <summary>
    /// Returns the index of the first non-gray entry, or 0 when all are gray.
    /// </summary>
    private int getFirstLink (PondDayGraphControl element)
	{
		for (int i = 0; i < element.PondDayGraphItem.Count; i++) {
			if (!element.PondDayGraphItem[i].IsGray) {
				return i;
			}
		}
		return 0;
	}

	/// <summary>
	/// Sums across every entry, including the last, so the summary total covers the whole range.
	/// </summary>
	private int getTotalGreenCount (PondDayGraphControl element)
	{
		return element.PondDayGraphItem.Select (pondDayGraphItem => pondDayGraphItem.GreenCount).Sum ();
	}

	private int getTotalRedCount (PondDayGraphControl element)
	{
		return element.PondDayGraphItem.Select (pondDayGraphItem => pondDayGraphItem.RedCount).Sum ();
	}
}
