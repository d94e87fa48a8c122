/*
 * Renders one row of RastaBox columns plus a floor quad and a back quad inside the plot root.
 * SetValues rebuilds all of them and places the k-th point's box at x=k/ColumnCount. Boxes past
 * x=1 come into view as the Move setter shifts the whole graph along x. The same setter
 * counter-shifts the floor and back so they stay fixed. Select, Deselect and SetColorEnabled
 * forward to the stored boxes.
 */
#region

using System.Collections.Generic;
using UnityEngine;

#endregion

public partial class RastaGraph : MonoBehaviour
{
    // Информация о коллекции колонок.
    private List<RastaBox> mBoxes; //хранилище колонок

    //Моушн
    private Transform mTransform;

    /// <summary>
    /// Both quads stay null until SetValues first runs, and they are always replaced together.
    /// </summary>
    private Transform mFloor;
    private Transform mBack;

    public RastaBox Box;
    /// <summary>
    /// The visible column count, which sets each column's width to 1/ColumnCount in local units.
    /// </summary>
    public int ColumnCount;
    public Material FloorMaterial;
    public Material BackMaterial;

    // СВОЙСТВА
    //Сдвиг по оси X 
    public float Move
    {
        set
        {
            if (mTransform == null)
            {
                mTransform = transform;
            }
            var pos = mTransform.localPosition;
            pos.x = value;
            mTransform.localPosition = pos;

            if (mFloor != null)
            {
                var fpos = mFloor.transform.localPosition;
                // This offsets the graph's own shift, so the quad stays centered at 0.5 in the
                // parent. For example, with Move=-0.6 it sits at local 1.1.
                fpos.x = -value + 0.5f;
                mFloor.transform.localPosition = fpos;
            }

            if (mBack != null)
            {
                var fpos = mBack.transform.localPosition;
                fpos.x = -value + 0.5f;
                mBack.transform.localPosition = fpos;
            }
        }
    }
    // МЕТОДЫ

    // Сброс масштабов
    public void ResetScale()
    {
        float board = 1.0f/ColumnCount;

        for (int i = 0; i < mBoxes.Count; i++)
        {
            var loalPosition = new Vector3(i*board, 0, 0);
            // Gives each box the inverse of the plot root's scale. For a root scale of
            // (9.2,3.2,9.2) that is about (0.109,0.3125,0.109).
            var localScale = new Vector3(1.0f/transform.parent.localScale.x, 1.0f/transform.parent.localScale.y,
                1.0f/transform.parent.localScale.z);

            mBoxes[i].transform.localPosition = loalPosition;
            mBoxes[i].transform.localScale = localScale;
        }
    }

    //Выбрать колонку по индексу
    public void Select(int index)
    {
        // An out-of-range index is clamped to the first or last box.
        int validIndex = Mathf.Clamp(index, 0, mBoxes.Count - 1);
        mBoxes[validIndex].Select();
    }

    //Отменить выбор колонки по индексу
    public void Deselect(int index)
    {
        int validIndex = Mathf.Clamp(index, 0, mBoxes.Count - 1);
        mBoxes[validIndex].Deselect();
    }
	
	public void SetColorEnabled(string colorKey, bool enabled)
	{
        foreach (var box in mBoxes)
        {
            box.SetColorEnabled(colorKey, enabled);
        }
	}


    /// <summary>
    /// A null data argument leaves everything unchanged. Boxes, floor and back quads are rebuilt.
    /// </summary>
    public void SetValues(List<GraphPoint> data, float minValue, float maxValue)
    {
        if (data != null)
        {
            if (mTransform == null)
            {
                mTransform = transform;
            }
            if (mBoxes == null)
            {
                mBoxes = new List<RastaBox>();
            }
            else
            {
                // The previous boxes are destroyed before the new set is built.
                while (mBoxes.Count > 0)
                {
                    Destroy(mBoxes[0].gameObject);
                    mBoxes.RemoveAt(0);
                }
            }

            var board = 1.0f/ColumnCount;
            var k = 0;
            foreach (var point in data)
            {
                var box = (RastaBox) Instantiate(Box);
                var boxTransform = box.transform;
                boxTransform.gameObject.SetParent(transform.gameObject);
                boxTransform.localPosition = new Vector3(k*board, 0, 0);
                boxTransform.localScale = Vector3.one;
                boxTransform.localRotation = Quaternion.identity;
                box.SetData(point, board, minValue, maxValue);
                mBoxes.Add(box);
                k++;
            }

            if (mFloor != null)
            {
                Destroy(mFloor.gameObject);
                Destroy(mBack.gameObject);
            }

            var floor = GameObject.CreatePrimitive(PrimitiveType.Quad);
            Destroy(floor.GetComponent<Collider>());
            floor.SetParent(mTransform.gameObject);
            // The floor lies flat, centered across the unit width, one column deep and set half a
            // column back.
            floor.transform.localPosition = new Vector3(0.5f, 0, -board*0.5f);
            floor.transform.localScale = new Vector3(1, board, 1);
            floor.transform.localRotation = Quaternion.AngleAxis(90, Vector3.right);
            floor.GetComponent<Renderer>().sharedMaterial = FloorMaterial;
            // The floor and the back each get their own material copy, drawn one step earlier in
            // the render queue.
            floor.GetComponent<Renderer>().material.renderQueue--;
            mFloor = floor.transform;

            // The back covers only the positive side, scaled by the largest magnitude and never by
            // less than 1. With min -50 and max 100 its height is 1, and with min -200 it is 0.5.
            var abiggest = Mathf.Max(new[] {Mathf.Abs(minValue), Mathf.Abs(maxValue), 1f});
            var back = GameObject.CreatePrimitive(PrimitiveType.Quad);
            Destroy(back.GetComponent<Collider>());
            back.SetParent(mTransform.gameObject);
            back.transform.localPosition = new Vector3(0.5f, 0.5f * maxValue / abiggest, 0);
            back.transform.localScale = new Vector3(1, maxValue / abiggest, 1);
            back.transform.localRotation = Quaternion.AngleAxis(0, Vector3.right);
            back.GetComponent<Renderer>().sharedMaterial = BackMaterial;
            back.GetComponent<Renderer>().material.renderQueue--;
            mBack = back.transform;
        }
    }
}
