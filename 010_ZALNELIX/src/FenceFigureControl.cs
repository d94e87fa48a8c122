/*
 * Builds one FenceFigure per plank from a prefab, parents it under this object and stacks the
 * figures one unit apart along local Z in input order. SetData then repaints them from integrity
 * data. Init must run before SetData, because SetData walks the list that Init creates. Each
 * SetData call clears every figure first, then reapplies the data matched by plank ID and flags
 * the figure whose ID equals the given id.
 */
using evvoLin.Platform.Entity;
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using Transform = UnityEngine.Transform;

/// <summary>
/// Контроллер заборов
/// </summary>
public class FenceFigureControl : MonoBehaviour
{
    public FenceFigure FigurePrefab;
    List<FenceFigure> mFigures;

    public List<FenceFigure> Figures
    {
        get { return mFigures; }
    }

    /// <summary>
    /// Инициализация
    /// </summary>
    /// <param name="data"></param>
    public void Init(List<evvoLin.Platform.Entity.FencePlank> data)
    {
        // Rebuilt on each call, so Figures holds only the figures made by the latest Init.
        mFigures = new List<FenceFigure>();
        int index = 0;
        foreach (evvoLin.Platform.Entity.FencePlank plank in data)
        {
            FenceFigure figure = (FenceFigure)Instantiate(FigurePrefab);
            figure.gameObject.SetParent(gameObject);
            figure.Init(plank);

            Transform figureTransform = figure.transform;
            // The plank's position in the input list becomes its Z offset: the third plank (index
            // 2) sits at local z = 2.
            figureTransform.localPosition = new Vector3(0, 0, index);
            figureTransform.localRotation = Quaternion.identity;
            figureTransform.localScale = Vector3.one;

            mFigures.Add(figure);
            ++index;
        }
    }

    /// <summary>
    /// Установка данных. 
    /// data - данные о целостности досок забора
    /// id - id выделенной доски
    /// </summary>
    /// <param name="data"></param>
    /// <param name="id"></param>
    public void SetData(List<FenceMeshFigureUnion> data, string id)
    {
        foreach (FenceFigure figure in mFigures)
        {
            // The local copy gives the lambda below its own variable for each iteration.
            FenceFigure f = figure;
            // Clearing comes first, so a plank with no matching entry ends up empty, and when data
            // is null every plank ends up empty.
            figure.Clear();
            if (data != null)
            {
                // The first entry with this PlankID wins, and later duplicates for the same plank
                // are ignored.
                FenceMeshFigureUnion d = data.FirstOrDefault(d1 => d1.PlankID == f.Id);
                if (d != null)
                {
                    f.SetFigure(d, d.PlankID == id);
                }
            }
        }
    }
}
