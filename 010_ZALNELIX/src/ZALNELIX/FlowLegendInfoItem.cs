namespace ZALNELIX
{
    using System.Collections.Generic;
    using System.Linq;

    using UnityEngine;

    /// <summary>
    ///    Компонент описывает элемент легенды диаграммы "поток".
    /// </summary>
    public class FlowLegendInfoItem : FlowLegendInfoBaseItem
    {
        #region Fields

        /// <summary>
        ///    Контейнер разметки текста заголовка.
        /// </summary>
        public GameObject CaptionPlace;

        /// <summary>
        ///    Контейнер компонента куба легенды.
        /// </summary>
        public GameObject Box;
        
        /// <summary>
        ///    Контейнер разметки текста значения.
        /// </summary>
        public GameObject ValuePlace;

        #endregion

        #region Properties

        /// <summary>
        ///    Получает/устанавливает заголовок элемента.
        /// </summary>
        /// <value>
        ///    Заголовок.
        /// </value>
        public string Caption { get; set; }

        /// <summary>
        ///    Получает/устанавливает значение заголовка.
        /// </summary>
        /// <value>
        ///    Значение заголовка.
        /// </value>
        public string Value { get; set; }

        /// <summary>
        ///    Получает/устанавливает цвета сегментов куба.
        /// </summary>
        /// <value>
        ///    Цвета сегментов куба.
        /// </value>
        public List<Color> RectColors { get; set; }

        /// <summary>
        ///    Получает/устанавливает признак однострочного выода заголовка,
        ///    который не обязательно выводить смещенным относительно значения.
        /// </summary>
        /// <value>
        ///    Признак однострочного вывода заголовка.
        /// </value>
        public bool IsSingleLineCaption { get; set; }

        /// <summary>
        ///    Получает/устанавливает цвет заголовка.
        /// </summary>
        /// <value>
        ///    Цвет заголовка.
        /// </value>
        public Color CaptionColor { get; set; }

        /// <summary>
        ///    Получает/устанавливает цвет значения.
        /// </summary>
        /// <value>
        ///    Цвет значения.
        /// </value>
        public Color ValueColor { get; set; }

        /// <summary>
        ///    Получает/устанавливает действие по клику по заголовку.
        /// </summary>
        /// <value>
        ///    Действие.
        /// </value>
        public InputMaster.PointClickEventHandler CaptionClick { get; set; }

        /// <summary>
        ///    Получает/устанавливает действие по клику по значению.
        /// </summary>
        /// <value>
        ///    Действие.
        /// </value>
        public InputMaster.PointClickEventHandler ValueClick { get; set; }

        #endregion

        #region Document interface

        /// <summary>
        ///    Формирует внешний вид элемента.
        /// </summary>
        public override void Rebuild( )
        {
            // Caption and value are sized from the item height: a single-line caption gets half of
            // it, a wrapped one 0.4 so two lines fit. With Size.y = 1 that gives 0.5 or 0.4, and
            // the value always gets 0.5.
            GameObject captionGo = FlyingText.GetObject(
                this.Caption,
                Vector3.zero,
                Quaternion.identity,
                this.Size.y * ( this.IsSingleLineCaption ? 0.5f : 0.4f ),
                this.Size.y * 0.05f,
                TextAnchor.MiddleLeft);
            captionGo.SetParent(CaptionPlace);
            captionGo.GetComponent<MeshRenderer>( ).material.color = this.CaptionColor;

            GameObject valueGo = FlyingText.GetObject(
                this.Value,
                Vector3.zero,
                Quaternion.identity,
                this.Size.y * 0.5f,
                this.Size.y * 0.05f,
                TextAnchor.MiddleRight);
            valueGo.SetParent(ValuePlace);
            valueGo.GetComponent<MeshRenderer>( ).material.color = this.ValueColor;

            // Each Rebuild registers the handlers again for the same colliders. Whether a later
            // call replaces or adds to them depends on InputMaster.
            var captionCollider = this.CaptionPlace.GetComponent<BoxCollider>( );
            InputMaster.Instance.AddPointClickEventHandler(captionCollider, this.CaptionClick);

            var valueCollider = this.ValuePlace.GetComponent<BoxCollider>( );
            InputMaster.Instance.AddPointClickEventHandler(valueCollider, this.ValueClick);

            var colorRenderer = this.Box.GetComponent<Renderer>( );
            var boxMat = colorRenderer.material;

            // RectColors must be non-null here. An empty list hides the box rather than leaving
            // the previous colours on it.
            if( this.RectColors.Any( ) == true )
            {
                Box.SetActive(true);
                int actualColorCount = this.RectColors.Count;
                // The shader takes at most six colour slots. Slice borders are still divided by
                // the full colour count, so with eight colours the sixth border sits at 6/8 and
                // does not reach 1.
                int loopCount = System.Math.Min(actualColorCount, 6);
                int i;
                for( i = 0; i < loopCount; ++i )
                {
                    // Slice i ends at (i+1)/count of the UV range. With three colours the borders
                    // are at 1/3, 2/3 and 1, giving equal bands.
                    boxMat.SetFloat(string.Format("_UVSlice{0}", i), (float)(i + 1)/actualColorCount);
                    boxMat.SetColor(string.Format("_Color{0}", i), this.RectColors[i]);
                }

                // Unused slices get the border 1 so they take up no width. The loop stops at index
                // 4, so _UVSlice5 is left unchanged when there are fewer than six colours.
                for( ; i < 5; ++i )
                {
                    boxMat.SetFloat(string.Format("_UVSlice{0}", i), 1);
                }
            }
            else
            {
                Box.SetActive(false);
            }
        }

        #endregion

        #region Unity actions

        /// <summary>
        /// This runs before any Rebuild, so the box mesh is regenerated and extruded once per
        /// instance. Reading .mesh gives this object its own copy, and the shared mesh is not
        /// modified.
        /// </summary>
        private void Awake( )
        {
            var origMesh = this.Box.GetComponent<MeshFilter>( ).mesh;
            // Two cross-sections one unit apart, at y = -0.5 and y = 0.5, each turned -90° about
            // X, give the extrusion a unit depth centred on the origin.
            var matrices = new[]
                           {
                               Matrix4x4.TRS(new Vector3(0, -0.5f, 0), Quaternion.Euler(-90, 0, 0), Vector3.one),
                               Matrix4x4.TRS(new Vector3(0, 0.5f, 0), Quaternion.Euler(-90, 0, 0), Vector3.one)
                           };
            Assets.Controls.SankeyArrowControl.Scripts.SankeyMeshGenerator.GenerateMesh(origMesh, Vector2.one);
            MeshExtrusion.ExtrudeMesh(origMesh, origMesh, matrices, false, false);
        }

        #endregion
    }
}
