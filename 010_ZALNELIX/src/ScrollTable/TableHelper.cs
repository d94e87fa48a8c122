/*
 * Helpers for a scrolling table. TableToNineRect renders a game object once through a given camera
 * into a texture and wraps that snapshot in a NineRect sized and aligned to the object's actual
 * size. TextBox is a table cell: Rebuild creates or recreates a scaled back box with a front skin
 * surface, an optional highlight overlay and a text label, and pointer-up events on the cell's
 * collider go to PointerUp subscribers.
 */
using System.Collections.Generic;
using UnityEngine;
using Assets.Platform.Scripts.Core;

namespace ScrollTable
{
    public class TableToNineRect
    {
        NineRect mNineRect;

        /// <summary>
        /// The whole capture happens in the constructor. The object is detached and moved onto
        /// layer 30, and the camera culls every other layer, so only this object is rendered. After
        /// the pixels are read back, the layer and parent are restored and the render texture is
        /// freed.
        /// </summary>
        public TableToNineRect(GameObject gameObject, Camera cam, Vector3 actualSize)
        {
            // actualSize is truncated to whole pixels for the render texture and snapshot, e.g.
            // 200.7 x 80.2 becomes 200 x 80.
            int width = (int)actualSize.x;
            int height = (int)actualSize.y;
            cam.aspect = (float)width / height;
            RotateCamera(cam, gameObject.transform);
            Transform storedParent = gameObject.transform.parent;
            gameObject.transform.parent = null;
            gameObject.MoveToLayer(30);
            cam.cullingMask = 1 << 30;

            RenderTexture rt = new RenderTexture(width, height, 24);
            cam.targetTexture = rt;
            cam.Render();

            // ReadPixels copies from the active render texture, so rt must be made active before
            // reading.
            RenderTexture.active = rt;
            Texture2D screenShot = new Texture2D(width, height, TextureFormat.ARGB32, false);
            screenShot.ReadPixels(new Rect(0, 0, width, height), 0, 0);
            screenShot.wrapMode = TextureWrapMode.Clamp;
            // Apply uploads the pixels that were read; clamp wrapping keeps edge pixels from
            // repeating past the borders.
            screenShot.Apply();

            cam.targetTexture = null;
            Object.Destroy(rt);
            // MoveToLayer is given the stored parent, and the parent link is restored after it.
            gameObject.MoveToLayer(storedParent);
            gameObject.transform.parent = storedParent;

            mNineRect = CreateNineRect(width, height, screenShot, actualSize, gameObject);
            mNineRect.AlignToBounds(new Bounds(actualSize / 2, actualSize), false, AlignType.Center, AlignType.Bottom, AlignType.Center);
        }

        public NineRect nineRect { get { return mNineRect; } }

        void RotateCamera(Camera cam, Transform aroundTransform)
        {
            // Integer Random.Range excludes the maximum, so the turn is 15 to 24 degrees. The sign
            // test sees -1 or 0, giving a negative or positive turn about world up around the
            // object.
            float angle = Random.Range(15, 25) * (Random.Range(-1, 1) < 0 ? -1 : 1);
            cam.transform.RotateAround(aroundTransform.position, Vector3.up, angle);
        }

        NineRect CreateNineRect(int width, int height, Texture texture, Vector3 actualSize, GameObject parent)
        {
            // A single Normal state covering the whole snapshot.
            Dictionary<SkinState, IntRect> states = new Dictionary<SkinState, IntRect>()
            {
                {
                    SkinState.Normal,
                    new IntRect(0, 0, width, height)
                },
            };

            var mat = new Material(Shader.Find(Skinner.DefaultShader)) { mainTexture = texture };
            var skinDescriptor = new SkinDescriptor("scrollTable", new IntSize(width, height),
                0, 0, 0, 0, states, mat);
            var nRect = NineUI.CreateRect(new IntSize(width, height), skinDescriptor, parent);
            return nRect;
        }
    }
    /// <summary>
    /// Set RefBox, FrontSkin, Padding, FontSize, textAnchor and Text, then call Rebuild. The Color
    /// setter needs a prior Rebuild because it tints the back box and front surface.
    /// </summary>
    public class TextBox : MonoBehaviour
    {
        const string highlightSkin = "ZALNELIX_scrolltable_cell_highlight";
        bool initialized;
        GameObject backBox;
        NineRect nRect;
        NineRect nRectHighlight;
        TextMesh textMesh;
        GameObject titleObject;

        /// <summary>
        /// Subscribers must attach before Start: Start hands InputMaster the delegate held at that
        /// moment, and later additions create a new delegate that InputMaster never receives.
        /// </summary>
        public event InputMaster.PointUpEventHandler PointerUp
        {
            add { onPointerUpDelegate += value; }
            remove { onPointerUpDelegate -= value; }
        }
        InputMaster.PointUpEventHandler onPointerUpDelegate;

        /// <summary>
        /// A new options object is built on every read, so it reflects the current FontSize and
        /// textAnchor.
        /// </summary>
        TextOptions2D textOptions
        {
            get
            {
                return new TextOptions2D()
                {
                    Alignment = TextAlignment.Center,
                    Anchor = textAnchor,
                    Color = Color.white,
                    Size = FontSize,
                    Font = "PFDinDisplayPro-Regular",
                    LineSpacing = 0.75f
                };
            }
        }

        public Color HighlightColor { get; set; }
        public Color Color { set { backBox.GetComponent<Renderer>().material.color = value; nRect.Colour = value; } }
        public GameObject RefBox { get; set; }
        public string FrontSkin { get; set; }
        public float Padding { get; set; }
        public int FontSize { get; set; }
        public TextAnchor textAnchor { get; set; }
        public string Text { get; set; }
        public bool Highlighted { get; set; }
        public TextMesh TextMesh { get { return textMesh; } }

        /// <summary>
        /// /перескроить таблицу
        /// </summary>
        public void Rebuild()
        {
            // The first call clones RefBox as the back box. Later calls keep the box and destroy
            // the front surface, text component, title object and any highlight before recreating
            // them.
            if (initialized == false)
            {
                backBox = (GameObject)Instantiate(RefBox);
                backBox.transform.parent = transform;
            }
            else
            {
                Destroy(nRect.gameObject);
                Destroy(textMesh);
                Destroy(titleObject);
                if (nRectHighlight)
                    Destroy(nRectHighlight.gameObject);
            }

            /// добавить скейл, который сдвинет кубик туда куда надо
            Vector3 boxScale = transform.lossyScale;
            // Shrinks by Padding in X and Y and halves Z, e.g. world scale (1, 0.5, 0.2) with
            // padding 0.1 gives (0.9, 0.4, 0.1).
            boxScale -= new Vector3(Padding, Padding, boxScale.z/2);
            // The Vector3 converts to a Vector4 with w = 0, so worldToLocalMatrix applies only
            // rotation and scale, not translation.
            backBox.transform.localScale = transform.worldToLocalMatrix*boxScale;
            backBox.transform.localPosition = Vector3.zero;
            (boxCollider as BoxCollider).size = backBox.transform.localScale;
            // лицевая надпись
            nRect = Surface.AddSurface(backBox.transform, FrontSkin, 1f);
            // The front surface sits just before the box face at z -0.51, and the highlight at
            // -0.52 sits slightly nearer still.
            nRect.transform.localPosition = new Vector3(-0.5f, 0.5f, -0.51f);
            // надпись-наложение - подсветка
            if (Highlighted)
            {
                nRectHighlight = Surface.AddSurface(backBox.transform, highlightSkin, 1f);
                nRectHighlight.transform.localPosition = new Vector3(-0.5f, 0.5f, -0.52f);
                // White counts as no custom highlight colour and leaves the skin's own colour.
                if(HighlightColor!= Color.white)
                    nRectHighlight.Colour = HighlightColor;
            }

            titleObject = TextFactory.GetText(Text, Vector3.zero, Quaternion.identity, textOptions);
            titleObject.transform.parent = backBox.transform;

            // Offsets inside the unit box keep 0.05 padding, giving 0.45 from the centre toward
            // the anchored side.
            float hpos = xByAnchor(textAnchor, 0.05f);
            float vpos = yByAnchor(textAnchor, 0.05f);
            titleObject.transform.localPosition = new Vector3(hpos, vpos, -0.52f);
            // Raising the label's render queue by one draws it after materials on the original
            // queue.
            titleObject.GetComponent<Renderer>().material.renderQueue++;
            textMesh = titleObject.GetComponent<TextMesh>();
            initialized = true;
        }
        float xByAnchor(TextAnchor anchor, float localpadding)
        {
            // Left anchors give -0.45 and right anchors +0.45 with padding 0.05; centre anchors
            // give 0.
            float freePlace = 0.5f-localpadding;
            switch (anchor)
            {
                case TextAnchor.LowerLeft:
                case TextAnchor.MiddleLeft:
                case TextAnchor.UpperLeft:
                    return -freePlace;
                case TextAnchor.LowerRight:
                case TextAnchor.MiddleRight:
                case TextAnchor.UpperRight:
                    return freePlace;
                default:
                    return 0;
            }
        }
        float yByAnchor(TextAnchor anchor, float localpadding)
        {
            float freePlace = 0.5f-localpadding;
            switch (anchor)
            {
                case TextAnchor.LowerLeft:
                case TextAnchor.LowerCenter:
                case TextAnchor.LowerRight:
                    // Y is up in the box, so lower anchors go below centre and upper ones above.
                    return -freePlace;
                case TextAnchor.UpperLeft:
                case TextAnchor.UpperCenter:
                case TextAnchor.UpperRight:
                    return freePlace;
                default:
                    return 0;
            }
        }

        /// <summary>
        /// Returns the box collider, adding one if absent; Rebuild sizes it to the back box.
        /// </summary>
        private Collider boxCollider 
        { 
            get 
            { 
                return gameObject.GetOrSetComponent<BoxCollider>(); 
            } 
        }

        // Use this for initialization
        void Start()
        {
            // add element what can be clicked by user button
            Collider clickArea = gameObject.GetComponent<Collider>();
            InputMaster.Instance.AddPointUpEventHandler(clickArea, onPointerUpDelegate);
        }

        void OnDestroy()
        {
            // remove handler what called when button clicked by user
            Collider clickArea = gameObject.GetComponent<Collider>();
            InputMaster.Instance.RemovePointUpHandler(clickArea);
        }
    }
}
