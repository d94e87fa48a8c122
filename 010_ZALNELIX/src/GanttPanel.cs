using Assets.Platform.Scripts.Core;
using evvoLin.Platform.Entity;
using System;
using System.Linq;
using UnityEngine;
using Color = UnityEngine.Color;

/// <summary>
/// Описывает графическую панель
/// </summary>
class GanttPanel : MonoBehaviour
{
    bool mIsHorizontal;

    /// <summary>
    /// Признак, что графическая панель является горизонтальной
    /// </summary>
    public bool IsHorizontal 
    {
        get
        {
            return mIsHorizontal;
        }
        set
        {
            mIsHorizontal = value;
        }
    }

    /// <summary>
    /// Графический объект прямоугольника
    /// </summary>
    public GameObject Quad;

    /// <summary>
    /// Корневой объект прямоугольника
    /// </summary>
    public GameObject QuadRoot;

    /// <summary>
    /// Графический объект линии
    /// </summary>
    public GameObject Line;

    /// <summary>
    /// Корневой объект линии
    /// </summary>
    public GameObject LineRoot;

    /// <summary>
    /// Задать границы обрезки рисунка панели
    /// </summary>
    /// <param name="cropBounds"></param>
    public void SetCropBounds(Color cropBounds)
    {
        Quad.GetComponent<Renderer>().material.SetColor("_CropBounds", cropBounds);
        Line.GetComponent<Renderer>().material.SetColor("_CropBounds", cropBounds);
    }

    /// <summary>
    /// Разместить объект визуально
    /// </summary>
    /// <param name="position">Позиция левого верхнего угла объекта в локальных координатах</param>
    /// <param name="scale">Размер объекта</param>
    public void Arrange(Vector3 position, Vector3 scale)
    {
        transform.localPosition = position;

        QuadRoot.transform.localScale = scale;
        // The line keeps only the extent along the panel's main direction; its thickness axis
        // stays at unit scale.
        if (IsHorizontal)
            scale.y = 1;
        else
            scale.x = 1;
        LineRoot.transform.localScale = scale;
    }

    /// <summary>
    /// Задать цвет прямоугольника
    /// </summary>
    /// <param name="color"></param>
    public void SetColor(Color color)
    {
        Quad.GetComponent<Renderer>().material.SetColor("_Color0", color);
    }

    /// <summary>
    /// Задать цвет линии
    /// </summary>
    /// <param name="color"></param>
    public void SetLineColor(Color color)
    {
        Line.GetComponent<Renderer>().material.SetColor("_Color0", color);
    }
}

/// <summary>
/// Группа, которая вставляет дочерние элементы друг за другом
/// </summary>
class GanttStackPanel : GanttElement
{
    bool mIsHorizontal;

    public virtual bool IsHorizontal
    {
        get { return mIsHorizontal; }
        set { mIsHorizontal = value; }
    }

    protected override void MeasureOverride(Vector3 size)
    {
        var childSize = new Vector3(size.x, size.y, size.z);

        // Пройти по всем детям
        var measuredSize = mChildren.Aggregate(Vector3.zero, (Vector3 totalSize, GanttElement element) =>
        {
            // Измерить измерить фактический размер дитя
            element.Measure(childSize);
            var childrenActualSize = element.Size;

            if (IsHorizontal)
            {
                totalSize.x += childrenActualSize.x;
                totalSize.y = Mathf.Max(totalSize.y, childrenActualSize.y);
            }
            else
            {
                totalSize.x = Mathf.Max(totalSize.x, childrenActualSize.x);
                totalSize.y += childrenActualSize.y;
            }

            totalSize.z = Mathf.Max(totalSize.z, childrenActualSize.z);
            return totalSize;
        });

        // Along the stacking axis the measured sum is used; the other axes take the available
        // size.
        if (IsHorizontal)
            Size = new Vector3(measuredSize.x, size.y, size.z);
        else
            Size = new Vector3(size.x, measuredSize.y, size.z);
    }

    protected override void ArrangeOverride(Vector3 position, Vector3 size)
    {
        // Начальная позиция первого дитя
        var childPosition = new Vector3(0, 0, 0);

        // Пройти по всем детям и разместить их
        foreach (var child in mChildren)
        {
            // Children are arranged at their measured size, so Measure must run before Arrange.
            child.Arrange(childPosition, child.Size);

            // Сместить позицию
            if (IsHorizontal)
                childPosition.x += child.Size.x;
            else
                childPosition.y -= child.Size.y;
        }

        // Вызвать метод расширения
        base.ArrangeOverride(position, size);
    }
}

/// <summary>
/// Описывает графическую группу панели
/// </summary>
class GanttGraphPanel : GanttStackPanel
{
    GanttPanel Panel;

    public GantService GantService { get; set; }

    public override Color CropBounds
    {
        set
        {
            base.CropBounds = value;
            Panel.SetCropBounds(value);
        }
    }

    /// <summary>
    /// Признак, что группа является горизоонтальной
    /// </summary>
    public override bool IsHorizontal
    {
        get { return base.IsHorizontal; }
        set
        {
            base.IsHorizontal = value;

            // Создать графическую пенель
            Panel = (GanttPanel) UnityEngine.Object.Instantiate(Resources.Load<GanttPanel>(value ? "Prefabs/GanttCropPanel" : "Prefabs/GanttPanel"));
            Panel.gameObject.SetParent(this.gameObject, true);

            // Панель меняется на противоположную
            Panel.IsHorizontal = !value;
        }
    }

    public float MinHeight { get; set; }

    protected override void MeasureOverride(Vector3 size)
    {
        base.MeasureOverride(size);

        // Привести размер к минимальной высоте
        var actualSize = Size;
        // The height never drops below MinHeight, even with no children.
        actualSize.y = Mathf.Max(MinHeight, actualSize.y);
        Size = actualSize;
    }

    protected override void ArrangeOverride(Vector3 position, Vector3 size)
    {
        base.ArrangeOverride(position, size);

        // Расположить панель
        Panel.Arrange(new Vector3(0, -size.y, size.z), size);
    }

    #region API

    /// <summary>
    /// Задать цвет графиков
    /// </summary>
    /// <param name="color"></param>
    public void SetColor(Color32 color)
    {
        Panel.SetColor(color);
    }

    /// <summary>
    /// Задать цвет линии
    /// </summary>
    /// <param name="color"></param>
    public void SetLineColor(Color32 color)
    {
        Panel.SetLineColor(color);
    }

    #endregion
}
