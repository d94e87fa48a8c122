using System.Collections.Generic;
using System.Linq;
using Assets.Platform.Scripts.Core;
using evvoLin.Platform.Entity;
using evvoLin.Platform.Mobile.Presentation;
using UnityEngine;
using Object = UnityEngine.Object;

/// <summary>
/// Иконки, расположенные по кругу
/// </summary>
public class MapIconCircleControlScript : ControlElementView<MapIconCircleControl>, IMapPlacerChild
{
    #region Ссылки на объекты

    /// <summary>
    /// Корневой объект
    /// </summary>
    [SerializeField]
    private GameObject mRoot;
    /// <summary>
    /// Круг
    /// </summary>
    [SerializeField]
    private GameObject mCircle;
    /// <summary>
    /// Иконка 
    /// </summary>
    [SerializeField]
    private GameObject mIcon;
    /// <summary>
    /// Текст 
    /// </summary>
    [SerializeField]
    private GameObject mText;

    #endregion

    /// <summary>
    /// Состояние отображения
    /// </summary>
    private MapPointState mState;
    /// <summary>
    /// Стратегия размещения иконок в круге
    /// </summary>
    private MapArrangeMethod mArrangeMethod;

    /// <summary>
    /// Иконки, расположенные по кругу.
    /// </summary>
    private List<GameObject> mIcons = new List<GameObject>();

    /// <summary>
    /// See <see cref="ControlElementView.OnSetupView" />
    /// </summary>
    protected override void OnSetupView(MapIconCircleControl element)
    {
        // Убиваем старые иконки, если есть
        mIcons.ForEach(Object.DestroyImmediate);
        // The old icons are destroyed before the list is cleared, so repeated setup never
        // accumulates icons.
        mIcons.Clear();

        // mIcon is only a template for clones and stays hidden itself.
        mIcon.SetActive(false);
        
        mRoot.AlignToBounds(new Bounds(ActualSize / 2, ActualSize), true,
            AlignType.Center,
            AlignType.Top,
            AlignType.Center);

        for (int i = 0, l = element.IconBox.IconBoxItem.Count; i < l; ++i)
        {
            GameObject iconObject = (GameObject)Object.Instantiate(mIcon);
            iconObject.SetParent(mRoot, true);
            iconObject.SetActive(true);
            // The texture is loaded from Resources/Textures by the item's image name; a missing
            // file yields a null texture.
            iconObject.GetComponent<Renderer>().material.mainTexture =
                Resources.Load("Textures/" + element.IconBox.IconBoxItem[i].Image,
                               typeof(Texture2D)) as Texture;

            mIcons.Add(iconObject);

            if (!string.IsNullOrEmpty(element.IconBox.IconBoxItem[i].Text))
            {
                var textMesh = iconObject.GetComponentInChildren<TextMesh>();
                textMesh.text = element.IconBox.IconBoxItem[i].Text;
            }
            else
            {
                // Icons without text hide their label instead of showing the template text.
                iconObject.GetComponentInChildren<TextMesh>().gameObject.SetActive(false);
            }
        }

        // Arrangement and state are reapplied because they may have been set before the icons
        // existed.
        ApplyArrangeMethod(mArrangeMethod);
        ApplyState(mState);
    }

    /// <summary>
    /// См. <see cref="IMapPlacerChild.SetState" />.
    /// </summary>
    public void SetState(MapPointState state)
    {
        mState = state;
        ApplyState(mState);
    }

    /// <summary>
    /// Применить состояние
    /// </summary>
    private void ApplyState(MapPointState state)
    {
        if (Element.StateDescription != null)
        {
            ApplyParameters(Element.StateDescription.FirstOrDefault(sd => sd.State == state));
        }
        else
        {
            ApplyParameters(null);
        }
    }

    /// <summary>
    /// Применить параметры
    /// </summary>
    private void ApplyParameters(MapIconCircleControlStateDescription param)
    {
        // A state entry only overrides visibility when VisibleSpecified is set; otherwise the
        // default description decides.
        gameObject.SetActive(param != null && param.VisibleSpecified ? param.Visible : Element.DefaultDescription.Visible);
    }

    /// <summary>
    /// См. <see cref="IMapPlacerChild.SetArrangeMethod" />.
    /// </summary>
    public void SetArrangeMethod(MapArrangeMethod arrangeMethod)
    {
        mArrangeMethod = arrangeMethod;
        ApplyArrangeMethod(mArrangeMethod);
    }

    /// <summary>
    /// Применить метод расположения к индивидуальному MapIcon.
    /// </summary>
    private void ApplyArrangeMethod(MapArrangeMethod arrangeMethod)
    {
        int count = mIcons.Count;
        // The template's local position is the radius vector that gets rotated for each icon.
        Vector3 offset = mIcon.transform.localPosition;

        float angleDelta = 0;
        float leftOffsetAngle = 0;

        switch (arrangeMethod)
        {
            case MapArrangeMethod.Normal:
                // Normal spreads icons over the full circle: 4 icons end up 90 degrees apart.
                angleDelta = 360.0f / count;
                leftOffsetAngle = 0;
                break;
            case MapArrangeMethod.Bottom:
                // Bottom and Top spread icons over a half circle including both ends, so 3 icons
                // sit 90 degrees apart; a single icon stays at the start angle.
                angleDelta = count > 1 ? 180.0f / (count - 1) : 0;
                leftOffsetAngle = 90;
                break;
            case MapArrangeMethod.Top:
                angleDelta = count > 1 ? 180.0f / (count - 1) : 0;
                leftOffsetAngle = -90;
                break;
        }

        for (int i = 0; i < mIcons.Count; ++i)
        {
            // Будет поворачивать вектор-смещение вокруг оси
            Vector3 rotatedOffset = Quaternion.Euler(0.0f, angleDelta * i + leftOffsetAngle, 0) * offset;
            mIcons[i].transform.localPosition = rotatedOffset;
        }
    }
}
