/*
 * Lays out a column of selectable contingent rows, each paired with a ZaborLPUUnit row beside it,
 * and draws connector lines from the selected contingent to its units. Recreate destroys the old
 * rows, builds new ones from names and selects index 0. SetData then gives each contingent its
 * chart and colour bar data and stores a table indexed as lpuItems[contingent][unit].
 * SelectContingent moves the highlight, reloads every unit from the selected table row, restacks
 * the rows and redraws the lines. The static instance set in Awake lets clicked items call
 * ContingetSelected, which raises onContingentChanged and then selects.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class ModuleZabor : MonoBehaviour {
    public static ModuleZabor instance;
    private List<ZaborContingentItem> contingents = new List<ZaborContingentItem>();
    private List<ZaborLPUUnit> lpus = new List<ZaborLPUUnit>();
    private List<Line> lines = new List<Line>();
    public OnContingentChanged onContingentChanged;

    public GameObject Root;

    public Line line;

    public ZaborLPUUnit lpuPrefab;

    public ZaborContingentItem contPrefab;

    private int selectedIndex;

    private List<List<LpuData>> m_lpuItems;

    void Awake() {
        instance = this;
    }

    public void Recreate(List<string> names) {
        // The table is dropped so that selection before the next SetData skips unit data and line
        // drawing.
        m_lpuItems = null;
        selectedIndex = 0;

        foreach (ZaborContingentItem item in contingents) {
            Destroy(item.gameObject);
        }
        foreach (ZaborLPUUnit item in lpus) {
            Destroy(item.gameObject);
        }

        contingents.Clear();
        lpus.Clear();

        foreach (string text in names) {
            ZaborContingentItem cont = (Instantiate(contPrefab.gameObject) as GameObject).GetComponent<ZaborContingentItem>();
            cont.transform.parent = Root.transform;
            cont.transform.MoveToLayer(Root);
            cont.transform.localScale = Vector3.one;
            // Rows are placed by the first index of their text, so duplicate names share one
            // position and one index.
            cont.transform.localPosition = new Vector3(0, -names.IndexOf(text)*cont.background.transform.localScale.y, 0);
            
            cont.Init(text, names.IndexOf(text));
            cont.SetSelected(false);
            cont.gameObject.SetActive(true);
            contingents.Add(cont);

            ZaborLPUUnit lpu = (Instantiate(lpuPrefab.gameObject) as GameObject).GetComponent<ZaborLPUUnit>();
            lpu.transform.parent = Root.transform;
            lpu.gameObject.MoveToLayer(Root);
            lpu.transform.localScale = Vector3.one;
            // Units sit at x 265 beside their contingent, on the same row height.
            lpu.transform.localPosition = new Vector3(265, -names.IndexOf(text) * cont.background.transform.localScale.y, 0);
            
            lpu.Init(text);
            lpu.gameObject.SetActive(true);
            lpus.Add(lpu);
        }
        // At least one name is needed, since index 0 is selected right after the rows are built.
        contingents[selectedIndex].SetSelected(true);
    }

    public void SetData(List<PlankData> planks, List<ColumnsData> graphItems, List<List<LpuData>> lpuItems)
    {
        m_lpuItems = lpuItems;

        //запускаем запись данных в диаграммы и колор-бары контенджентов
        for (int i = 0; i < contingents.Count; i++)
        {
            // graphItems and planks must hold at least one entry per contingent, and
            // lpuItems[selectedIndex] one entry per unit.
            contingents[i].SetDiagrammValues(graphItems[i]);
            contingents[i].SetColorBar(planks[i]);
        }
        for (int i = 0; i < lpus.Count; i++)
        {
            lpus[i].SetData(lpuItems[selectedIndex][i]);
        }

        // Reselecting the current index swaps the highlight off and back on, so its 0.1 depth
        // nudges cancel; it also restacks the rows and redraws the lines for the new data.
        SelectContingent(selectedIndex);
    }

    public void SelectContingent(int index) {
        if (index >= 0 && index < contingents.Count) {
            contingents[selectedIndex].SetSelected(false);
            selectedIndex = index;
            contingents[selectedIndex].SetSelected(true);
            //далее получаем данные о ЛПУ
            foreach (ZaborLPUUnit item in lpus) {
                if(m_lpuItems != null)
                    item.SetData(m_lpuItems[selectedIndex][lpus.IndexOf(item)]);
            }
            Reposition();
            DrawArrows();
        }
    }

    //internal use
    public void ContingetSelected(int index) {
        // Listeners are told before the selection is applied.
        if (onContingentChanged != null) onContingentChanged.Invoke(index);
        SelectContingent(index);
    }

    private void DrawArrows() {
        foreach (Line item in lines) {
            Destroy(item.gameObject);
        }
        lines.Clear();
        //начало
        Vector3 start = contingents[selectedIndex].LineDummy + contingents[selectedIndex].transform.localPosition;
        //конец н ЛПУ
        foreach (ZaborLPUUnit item in lpus)
        {
            if (m_lpuItems != null)
            {
                // Only units whose entry has a nonzero VisualType and a ColourIndex other than -1
                // get a connector line.
                if (m_lpuItems[selectedIndex][lpus.IndexOf(item)].VisualType != 0 && m_lpuItems[selectedIndex][lpus.IndexOf(item)].ColourIndex != -1)
                {
                    Line newline = (Instantiate(line.gameObject) as GameObject).GetComponent<Line>();
                    newline.transform.parent = Root.transform;
                    newline.transform.MoveToLayer(Root);
                    newline.transform.localScale = Vector3.one;
                    newline.Draw(start, item.LineDummy + item.transform.localPosition);
                    newline.gameObject.SetActive(true);
                    lines.Add(newline);

                    if (m_lpuItems[selectedIndex][lpus.IndexOf(item)].VisualType == 2)
                    {
                        // Type-2 lines move 0.001 towards -z so they draw over the others, and
                        // each part gets its own material copy before the cyan tint, so other
                        // lines keep their colour.
                        newline.transform.Translate(0, 0, -0.001f);
                        newline.vertical.material = new Material(newline.vertical.material);
                        (newline.horizintal_1).material = new Material(newline.horizintal_1.material);
                        (newline.horizintal_2).material = new Material(newline.horizintal_2.material);
                        (newline.lineEnd).material = new Material(newline.lineEnd.material);
                        (newline.vertical).material.color = Color.cyan;
                        (newline.horizintal_1).material.color = Color.cyan;
                        (newline.horizintal_2).material.color = Color.cyan;
                        (newline.lineEnd).material.color = Color.cyan;
                    }

                    // Queue 3200 is above Unity's transparent queue of 3000, so line parts draw
                    // after ordinary transparent geometry.
                    newline.horizintal_1.material.renderQueue = 3200;
                    newline.horizintal_2.material.renderQueue = 3200;
                    newline.vertical.material.renderQueue = 3200;
                    newline.lineEnd.material.renderQueue = 3200;
                }
            }
        }
        
    }

    //REPOSITION
    private void Reposition() {
        ZaborContingentItem prev = null;
        foreach (ZaborContingentItem item in contingents) {
            // Rows are stacked downward with edges touching: y = -(own half height) - (previous
            // half height - previous y), where half height is background scale y / 2 times the
            // row's scale y. With heights 2 and 3 the first row sits at -1 and the second at -1.5
            // - (1 + 1) = -3.5, so both edges meet at -2.
            item.transform.localPosition = new Vector3(0, -((item.background.transform.localScale.y / 2) * item.transform.localScale.y) - ((prev != null) ? ((prev.background.transform.localScale.y / 2) * prev.transform.localScale.y) - prev.transform.localPosition.y : 0), 0);
            // Each unit keeps its own x and follows its contingent's new y.
            lpus[contingents.IndexOf(item)].transform.localPosition = new Vector3(lpus[contingents.IndexOf(item)].transform.localPosition.x, item.transform.localPosition.y, 0);
            prev = item;
        }
    }
}
