/*
 * Builds the visuals of one table cell from its layout data and keeps them clipped and hidden as
 * the table scrolls. Rebuild chooses between a flat nine-slice background (with an optional
 * highlight rectangle) and a volumetric block cloned from a prefab, then adds, updates or removes
 * a text mesh for the cell value. The owner sets the style, layout cell, colour, bounds and hiding
 * delegates first, because Rebuild reads them as they stand. Update runs every frame (Unity calls
 * it) and once at the end of Rebuild. It crops the rectangles to the shared bounds and passes the
 * parts to the hiding delegates.
 */
using System;
using evvoLin.Platform.Entity;
using UnityEngine;
using Color = UnityEngine.Color;

namespace RatingTableElements
{
    public class Cell : MonoBehaviour
    {
        /// <summary>
        /// Prefab cloned as the block body when VisualType is TableVolumetric. It must be assigned
        /// before Rebuild reaches that branch.
        /// </summary>
        public GameObject VolumetricCellPrefab;

        /// <summary>
        /// Nine-slice background of an embedded cell. It is recreated only when the world scale
        /// changes or when it is missing.
        /// </summary>
        private NineRect rect;
        /// <summary>
        /// Second nine-slice drawn with the background when the layout cell's highlight is enabled.
        /// </summary>
        private NineRect highlightRect;
        private TextMesh textMesh;

        /// <summary>
        /// Clone of VolumetricCellPrefab parented to this cell. It is destroyed when the cell
        /// switches to the embedded style.
        /// </summary>
        private GameObject volumetricCell;

        public string RowId { get; set; }

        public RatingTableCell layoutCell { get; set; }

        public RatingTableCellStyle layoutCellStyle { get; set; }

        /// <summary>
        /// Write-only region in world space. Update turns it into each rectangle's crop rect.
        /// </summary>
        public Bounds Bounds { set { bounds = value; } }

        public Color CellColor { get; set; }

        /// <summary>
        /// The no-op defaults let Update run before the owner supplies real delegates. The text
        /// delegate gets the value mesh. The model delegate gets the background rectangle and the
        /// volumetric block.
        /// </summary>
        private System.Action<TextMesh> textHiddingDelegate = (TextMesh p) => { };
        private System.Action<GameObject> modelHiddingDelegate = (GameObject p) => { };

        public System.Action<TextMesh> TextHiddingDelegate
        {
            set { textHiddingDelegate = value; }
        }

        public System.Action<GameObject> ModelHiddingDelegate
        {
            set { modelHiddingDelegate = value; }
        }

        public RatingTableCellType VisualType { get; set; }

        /// <summary>
        /// World scale seen at the previous Rebuild. It starts at one, so a unit-scale cell gets
        /// its first rectangle only because rect is still null.
        /// </summary>
        private Vector3 worldScale = Vector3.one;
        private Bounds bounds = new Bounds();

        /// <summary>
        /// Each child object is created lazily and then reused, so repeated calls mostly update
        /// colours, positions and text.
        /// </summary>
        public void Rebuild()
        {
            var newWorldScale = RatingTableTools.WorldScale(this.transform);

            if (VisualType == RatingTableCellType.TableEmbedded)
            {
                if (volumetricCell != null)
                {
                    Destroy(volumetricCell);
                    volumetricCell = null;
                }

                // Заново создаём прямоугольник только если ячейка полностью поменяла размер, или не было прямоугольника до этого вообще
                if (newWorldScale != worldScale || rect == null)
                {
                    if (rect != null)
                        Destroy(rect.gameObject);

                    rect = RatingTableTools.EmbedNineRect(this.transform, new IntSize((int)layoutCellStyle.Width, (int)layoutCellStyle.Height), layoutCellStyle.Skin);
                    // Local z of 0.5 for the background, 0.49 for the highlight and 0.45 for
                    // embedded text keeps the three layers at separate depths.
                    var pos = rect.transform.localPosition;
                    pos.z = 0.5f;
                    rect.transform.localPosition = pos;
                    rect.IsNeedMouse = false;
                }

                // The colour is reapplied on every rebuild, even when the rectangle is reused.
                rect.Colour = CellColor;

                // Ячейка подсветки

                RatingTableElementHighlight cellHighlight = null;
                Color highlightColor = Color.white;

                if (layoutCell != null)
                {
                    cellHighlight = layoutCell.Highlight;
                    // An ARGB value that converts to Color.clear (all channels zero) falls back to
                    // white. White is also the colour used when there is no layout cell.
                    highlightColor = cellHighlight.ColorARGB.ToColor();

                    if (highlightColor == Color.clear)
                        highlightColor = Color.white;
                }

                // The highlight follows the same rule as the background: it is rebuilt only on a
                // scale change or when missing.
                if (newWorldScale != worldScale || highlightRect == null)
                {
                    if (highlightRect != null)
                        Destroy(highlightRect.gameObject);

                    if (cellHighlight != null && cellHighlight.Enabled)
                    {
                        highlightRect = RatingTableTools.EmbedNineRect(this.transform, new IntSize((int)cellHighlight.Width, (int)cellHighlight.Height), cellHighlight.Skin);
                        var pos = highlightRect.transform.localPosition;
                        pos.z = 0.49f;
                        highlightRect.transform.localPosition = pos;
                        highlightRect.IsNeedMouse = false; // Иначе прилетит двойной клик от прямоугольника и от ячейки.
                    }
                }


                // Only an enabled highlight gets its colour. Otherwise any existing highlight
                // object is destroyed.
                if (cellHighlight != null && cellHighlight.Enabled)
                {
                    highlightRect.Colour = highlightColor;
                }
                else if (highlightRect != null)
                {
                    Destroy(highlightRect.gameObject);
                }
            }
            else
            {
                // Types other than embedded drop both flat rectangles.
                if (rect != null)
                    Destroy(rect.gameObject);

                if (highlightRect != null)
                    Destroy(highlightRect.gameObject);
            }

            // Ячейка с объемом
            if (VisualType == RatingTableCellType.TableVolumetric)
            {
                if (volumetricCell == null)
                {
                    volumetricCell = (GameObject)Instantiate(VolumetricCellPrefab);

                    volumetricCell.SetParent(this.transform);

                    var renderer = volumetricCell.GetComponent<Renderer>();

                    var mat = renderer.material;
                }

                volumetricCell.transform.localPosition = new Vector3(0, 0, 0.5f);
                volumetricCell.transform.localScale = new Vector3(1, 2, 1);

                // Reading renderer.material at creation gave this renderer its own material
                // instance, so sharedMaterial here refers to that copy and the tint applies to
                // this cell only.
                var material = volumetricCell.GetComponent<Renderer>().sharedMaterial;
                material.color = CellColor.Contrast(100).Gamma(6);
            }

            // Ячейка текста

            if (layoutCell != null && !string.IsNullOrEmpty(layoutCell.Value))
            {
                if (textMesh == null)
                {
                    // Created once. The renderer takes the font's own material so the font texture
                    // is drawn.
                    textMesh = new GameObject("Value").AddComponent<TextMesh>();

                    textMesh.gameObject.SetParent(this.transform);

                    textMesh.font = Resources.Load<Font>("Fonts/PFDinDisplayPro-Regular");
                    textMesh.GetComponent<Renderer>().material = textMesh.font.material;
                }

                // Vector3 converts to a Vector4 with w = 0, so only the rotation and scale of the
                // inverse matrix apply. This cancels the cell's uneven world scale, which leaves
                // uniform text at a tenth of a world unit.
                textMesh.transform.localScale = (Vector3)(this.transform.worldToLocalMatrix * Vector3.one * 0.1f);

                textMesh.fontSize = 50; // Нам не нужен автоматический размер шрифта

                textMesh.characterSize = layoutCellStyle.TextSize;

                textMesh.anchor = (UnityEngine.TextAnchor)layoutCell.TextAnchor;

                // The anchor maps to a point in 0..1. Subtracting 0.5 moves it into the cell's
                // local -0.5..0.5 range, so the text sits at the matching edge or corner.
                var textPos = layoutCell.TextAnchor.AnchorToRelativeVector2() - Vector2.one * 0.5f;

                var globalZOffset = VisualType == RatingTableCellType.TableEmbedded ? 0.45f : -0.5f;
                textMesh.transform.localPosition = new Vector3(textPos.x, textPos.y, globalZOffset); // Немного смещаем вперёд, чтобы не резался прямоугольником

                textMesh.alignment = (UnityEngine.TextAlignment)layoutCell.TextAlignment;

                textMesh.text = layoutCell.Value;
            }
            else if (textMesh != null)
            {
                Destroy(textMesh.gameObject);
            }

            // Runs the crop and hiding pass immediately, so the rebuilt parts are clipped in the
            // same frame.
            Update();

            // Stored last, so the scale checks above always compare against the previous rebuild.
            worldScale = newWorldScale;
        }

        /// <summary>
        /// The highlight is cropped but never passed to the hiding delegate. The column's delegates
        /// decide visibility from the cell's vertical position.
        /// </summary>
        void Update()
        {
            if (rect != null)
            {
                rect.CropRect = rect.gameObject.BoundsToRect(bounds);

                modelHiddingDelegate(rect.gameObject);
            }

            if (highlightRect != null)
                highlightRect.CropRect = highlightRect.gameObject.BoundsToRect(bounds);

            if (textMesh != null)
                textHiddingDelegate(textMesh);

            // Скрываем ячейку
            if (volumetricCell != null)
                modelHiddingDelegate(volumetricCell);
        }
    }
}
