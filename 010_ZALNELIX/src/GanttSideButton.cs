/*
 * Lays out a side button for the Gantt chart whose width is split by weight into a button column,
 * a separator and a children column. Child elements are stacked downward in the children column.
 * GanttDummy fillers are placed last and share whatever height the other children leave. The
 * button panel is clipped to the crop rectangle, kept at least mMinSize tall, and its bones are
 * moved so the button stretches to that height. Changing any width weight marks measure and
 * arrange as invalid, and a new crop rectangle re-arranges the button and text at once.
 */
using Assets.Platform.Scripts.Core;
using evvoLin.Platform.Entity;
using evvoLin.Platform.Mobile.Presentation;
using System.Linq;
using UnityEngine;
using Color = UnityEngine.Color;

/// <summary>
/// Боковая кнопка для графика Ганта
/// </summary>
class GanttSideButton : GanttBaseButton
{
    /// <summary>
    /// These are relative weights, and only their ratios to TotalWidth matter. With weights 1, 0.2
    /// and 3.8 the button gets 20% of the arranged width.
    /// </summary>
    float mButtonWidth, mChildrenWidth, mSeparatorWidth;
    /// <summary>
    /// The smallest height, in local units, that the clipped button panel may shrink to.
    /// </summary>
    float mMinSize = 2;

    public GameObject TopBone;
    public GameObject BottomBone;

    /// <summary>
    /// Each width setter flags measure and arrange as invalid, so the next layout pass picks up the
    /// new split.
    /// </summary>
    public float SeparatorWidth
    {
        get
        {
            return mSeparatorWidth;
        }
        set
        {
            mSeparatorWidth = value;
            mInvalidMeasure = true;
            mInvalidArrange = true;
        }
    }

    public float ButtonWidth
    {
        get
        {
            return mButtonWidth;
        }
        set
        {
            mButtonWidth = value;
            mInvalidMeasure = true;
            mInvalidArrange = true;
        }
    }

    public float ChildrenWidth 
    {
        get
        {
            return mChildrenWidth;
        }
        set
        {
            mChildrenWidth = value;
            mInvalidMeasure = true;
            mInvalidArrange = true;
        }
    }

    public float TotalWidth
    {
        get
        {
            return ButtonWidth + SeparatorWidth + ChildrenWidth;
        }
    }

    public override float TextSize
    {
        get
        {
            return ClickCollider.size.x;
        }
    }

    public override float TextScale
    {
        get
        {
            // The text scale is the smaller of two limits, so the text fits both the panel width
            // and the distance between the bones.
            return Mathf.Min(Panel.transform.localScale.x / 2.5f, (TopBone.transform.localPosition.y - BottomBone.transform.localPosition.y) / 3);
        }
    }

    public override Color CropBounds
    {
        set
        {
            base.CropBounds = value;
            ArrangeButton();
            ArrangeText();
        }
    }

    public float MinHeight { get; set; }

    protected override void MeasureOverride(Vector3 size)
    {
        // Пересчитать размер размещения дочерних элементов
        var childrenWidth = ChildrenWidth / TotalWidth;
        // Children are measured only with the children column's share of the width.
        var childSize = new Vector3(size.x * childrenWidth, size.y, size.z);

        // Измерить все дочерние элементы
        var measuredSize = mChildren.Aggregate(Vector3.zero, (Vector3 totalSize, GanttElement element) =>
        {
            // Измерить слой детей
            element.Measure(childSize);
            
            // Посчитать размер снизу
            var childrenActualSize = element.Size;
            totalSize.x = Mathf.Max(totalSize.x, childrenActualSize.x);
            // Heights add up while width and depth take the maximum, which makes the children a
            // vertical stack.
            totalSize.y += childrenActualSize.y;
            totalSize.z = Mathf.Max(totalSize.z, childrenActualSize.z);

            return totalSize;
        });

        // The button keeps the whole offered width, and its height never drops below MinHeight.
        Size = new Vector3(size.x, Mathf.Max(measuredSize.y, MinHeight), size.z);
    }

    protected override void ArrangeOverride(Vector3 position, Vector3 size)
    {
        // Вычислить размер закладки заголовка
        var childPosition = new Vector3(size.x * (ButtonWidth + SeparatorWidth) / TotalWidth, 0, 0);

        // На какое количество дожерних элементов плотность рубленная, уже размещенная
        var dummyFields = 0;

        // Общая высота уже размещенных "реальных" объектов
        var realHeight = 0f;

        // Real children are placed top-down from an x offset equal to the button and separator
        // share. An arranged width of 10 with weights 1, 0.2 and 3.8 gives an offset of 2.4.
        foreach (var child in mChildren)
        {
            // Проверить на рубленность - она зависит от цвета размещается в конце
            if (child is GanttDummy)
            {
                dummyFields++;
                continue;
            }
            
            // Разместить дитя
            child.Arrange(childPosition, child.Size);

            // Переместить следующую позицию дитя
            childPosition.y -= child.Size.y;
            realHeight += child.Size.y;
        }

        // The height left by real children is split equally among the fillers. For example, a
        // height of 10, real children totalling 6 and 2 fillers give each filler 2, placed below
        // the real children.
        var dummySize = new Vector3(size.x * ChildrenWidth / TotalWidth, (size.y - realHeight) / dummyFields, size.z);
        foreach (var filler in mChildren.OfType<GanttDummy>())
        {
            filler.Arrange(childPosition, dummySize);
            childPosition.y -= dummySize.y;
        }

        // Расположить кнопку
        ArrangeButton();

        // Вызвать метод расширения
        base.ArrangeOverride(position, size);
    }

    /// <summary>
    /// Reads mPrevArrangeSize, so the size from the last arrange pass sets the button box. It can
    /// be called again whenever only the crop rectangle changes.
    /// </summary>
    private void ArrangeButton()
    {
        // Создать границы обрезки
        var bounds = new Bounds();
        // Unpacks the crop rectangle from the colour channels: r and g give the minimum, b and a
        // the maximum.
        bounds.SetMinMax(new Vector3(mCropBounds.r, mCropBounds.g, 0), new Vector3(mCropBounds.b, mCropBounds.a, 0));

        // Перевести в локальное пространство
        var localBounds = ExtensionHelpers.BoundsToLocal(gameObject, bounds);

        // Создать локальные границы для панели
        var buttonSize = new Vector3(mPrevArrangeSize.x * ButtonWidth / TotalWidth, mPrevArrangeSize.y, mPrevArrangeSize.z * 0.9f);
        // The box is centred at half its width and half its depth, with y negative. This places
        // its top-left corner at the origin because the layout grows downward.
        var buttonPosition = new Vector3(mPrevArrangeSize.x * ButtonWidth / TotalWidth, -mPrevArrangeSize.y, mPrevArrangeSize.z) / 2;

        // Пересекнуть границы с границами поля
        var panelBounds = new Bounds(buttonPosition, buttonSize);
        panelBounds = ExtensionHelpers.Intersect(panelBounds, localBounds.Value, true, true, false);

        // Подогнать высоту под размер
        var panelSize = panelBounds.size;
        panelSize.y = Mathf.Max(panelSize.y, mMinSize);
        panelBounds.size = panelSize;

        // Присунуть нижнюю кость
        var panelCenter = panelBounds.center;
        // Keeps the box inside the button's vertical extent. With a height of 10 and mMinSize 2,
        // the centre stays between -9 and -1.
        panelCenter.y = Mathf.Clamp(panelCenter.y, -mPrevArrangeSize.y + mMinSize / 2, -mMinSize / 2);
        panelBounds.center = panelCenter;

        // Применить к панели и кнопке
        Panel.transform.localScale = new Vector3(panelBounds.size.x, panelBounds.size.x, panelBounds.size.z);
        // The panel is positioned at the box's minimum corner and scaled uniformly by the box
        // width.
        Panel.transform.localPosition = panelBounds.center - panelBounds.size / 2;

        // Height expressed in panel units; a zero width yields 0, which avoids dividing by zero.
        var heightScale = panelBounds.size.x == 0 ? 0 : panelBounds.size.y / panelBounds.size.x;

        // Because the panel is scaled by the width, stretching the button by heightScale and
        // raising TopBone to it brings both to the clipped height.
        Button.transform.localScale = new Vector3(1, heightScale, 1);
        TopBone.transform.localPosition = new Vector3(0, heightScale, 0);
    }

    public override void SetData(IElementView ganttControl, GantItem gantItem)
    {
        base.SetData(ganttControl, gantItem);

        // Текст боком
        Text.transform.localRotation = Quaternion.Euler(0, 0, 90);
    }

    protected override void OnClick(Collider col, InputMaster.PointerClickArgs args)
    {
        // Горизонтальный график Ганта, выделить этот итем
        if (mGanttControl is HorizontalGantControlScript)
            ((HorizontalGantControlScript)mGanttControl).SelectItem(Item.ID, Item.Level, false);

        base.OnClick(col, args);
    }

    public override GanttElement SelectItem(string id, string level)
    {
        var item = base.SelectItem(id, level);
        // In a horizontal chart, when the base returns an expand button, the pressed state moves
        // to this side button and this button is returned instead.
        if (mGanttControl is HorizontalGantControlScript && item is GanttExpandButton)
        {
            ((GanttExpandButton) item).SetPressed(false);
            SetPressed(true);
            item = this;
        }
        return item;
    }
}
