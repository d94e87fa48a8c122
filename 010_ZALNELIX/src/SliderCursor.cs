/*
 * Provides one draggable cursor on a SliderController strip, with a colour swatch that is either
 * whole or split in two. Drag and release input is registered in Init and turned into controller
 * calls: UpdateCursor, UpdateNicks, then ValuesChanging while dragging or ValuesChanged on
 * release. The release call uses the snapping pass.
 */
using UnityEngine;

public class SliderCursor : MonoBehaviour
{
    public evvoLin.Platform.Entity.SliderValue Data { get; private set; }
    public evvoLin.Platform.Entity.SliderValue NextData { get; private set; }

    private float mPrevX;
    private SliderController mControl;
    private Renderer[] mRenderers;

    public void Init(evvoLin.Platform.Entity.SliderValue data, SliderController control, evvoLin.Platform.Entity.SliderValue nextData = null)
    {
        Data = data;
        NextData = nextData;
        mControl = control;

        NineRect cursorR;
        NineRect colorR;
        NineRect colorR1, colorR2, colorR3;

        cursorR = NineUI.CreateImage(new IntSize(68, 107), "ZALNELIX_range_slider_cursor", Vector3.zero, false, gameObject);
        cursorR.IsNeedMouse = true;

        // With a next entry, the swatch is split into the two entries' colours, with a black
        // divider between them.
        if (nextData == null)
        {
            colorR = NineUI.CreateImage(new IntSize(28, 28), "ZALNELIX_color_of_cursor", Vector3.zero, false, cursorR.gameObject);
            colorR.Colour = data.ColorARGB.ToColor();
            colorR.transform.localPosition += new Vector3(17, -57, 1);
        }
        else
        {
            colorR1 = NineUI.CreateImage(new IntSize(14, 28), "ZALNELIX_color_of_cursor_p1", Vector3.zero, false, cursorR.gameObject);
            colorR1.Colour = data.ColorARGB.ToColor();
            colorR1.transform.localPosition += new Vector3(17, -57, 1);

            colorR2 = NineUI.CreateImage(new IntSize(14, 28), "ZALNELIX_color_of_cursor_p2", Vector3.zero, false, cursorR.gameObject);
            colorR2.Colour = nextData.ColorARGB.ToColor();
            colorR2.transform.localPosition += new Vector3(31, -57, 1);

            colorR3 = NineUI.CreateImage(new IntSize(4, 28), "ZALNELIX_color_of_cursor_central_p", Vector3.zero, false, cursorR.gameObject);
            colorR3.Colour = Color.black;
            colorR3.transform.localPosition += new Vector3(29, -57, -1);
        }

        // Renderers are cached after all the images are created, so that SetAlpha reaches every
        // part.
        mRenderers = GetComponentsInChildren<Renderer>();

        InputMaster.Instance.AddPointDragEventHandler(cursorR.GetComponent<Collider>(), OnMouseDragEvent);
        InputMaster.Instance.AddPointUpEventHandler(cursorR.GetComponent<Collider>(), OnMouseUpEvent);
    }

    public void SetAlpha(float value)
    {
        for (int i = 0; i < mRenderers.Length; i++)
        {
            var c = mRenderers[i].material.color;
            c.a = value;
            mRenderers[i].material.color = c;
            // Renderers are switched off only when alpha is exactly 0.
            mRenderers[i].enabled = value != 0;
        }
    }

    private void OnMouseDragEvent(Collider col, InputMaster.PointerDragArgs args)
    {
        Vector3 worldPoint = Vector3.zero;
        // When a hit point is reported without a delta, the pointer ray is intersected with the
        // plane through the cursor that faces local -z. Otherwise the reported hit point is used
        // as it is.
        if (args.HitPoint != Vector3.zero && args.HitPointDelta == Vector3.zero)
        {
            var plane = new Plane(transform.TransformDirection(new Vector3(0, 0, -1).normalized), transform.position);
            var ray = InputMaster.Instance.CurrentCamera.ScreenPointToRay(args.ScreenPosition);
            var dist = 0f;
            if (plane.Raycast(ray, out dist))
            {
                worldPoint = ray.GetPoint(dist);
            }
        }
        else
        {
            worldPoint = args.HitPoint;
        }

        // The point is converted into the parent's local space, the middle strip's, which is the
        // same space as the cursors' x positions.
        worldPoint = transform.parent.InverseTransformPoint(worldPoint);

        // mPrevX at 0 means no drag is in progress, so the first event of a drag moves the cursor
        // by zero. The release handler resets it to 0.
        if (mPrevX == 0)
        {
            mPrevX = worldPoint.x;
        }
        mControl.UpdateCursor(this, transform.localPosition.x + (worldPoint.x - mPrevX), false);
        mControl.UpdateNicks();
        mControl.ValuesChanging();
        mPrevX = worldPoint.x;
    }

    private void OnMouseUpEvent(Collider col, InputMaster.PointerUpArgs args)
    {
        mPrevX = 0;
        // Reapplying the current x with rounding snaps all the cursors and enforces spacing before
        // the final value is reported.
        mControl.UpdateCursor(this, transform.localPosition.x, true);
        mControl.UpdateNicks();
        mControl.ValuesChanged();
    }
}
