/*
 * Shows a secondary map in its own camera viewport covering a fixed geographic box, and outlines
 * on it the area the main map currently shows. Awake builds and configures the MapMaster.
 * OnSetupView sizes the camera and fits the zoom and centre to the element's bounds. Update
 * redraws the four frame lines every frame from the main map's view corners.
 */
using UnityEngine;
using DaMap;
using evvoLin.Platform.Entity;


public class MinimapControlScript : ControlElementView<MinimapControl>
{
  [SerializeField] private Camera mCamera;
  private MapMaster mMap = null;

  private IMapLine[] mLines = new IMapLine[4];
  private MercatorCoord[] mCoords = new MercatorCoord[4];

  protected override void OnSetupView(MinimapControl element)
  {
    Vector3 p = transform.position;
    Vector3 size = ((ElementView)SceneScript.Instance.PlaceHolder).ActualSize;
    // The viewport is this control's position and size as fractions of the placeholder; for
    // example, at (960, 540) sized 480×270 in a 1920×1080 placeholder it gives (0.5, 0.5, 0.25,
    // 0.25).
    mCamera.rect = new Rect(p.x / size.x, p.y / size.y, ActualSize.x / size.x, ActualSize.y / size.y);

    var coordBL = new GeoCoord(element.Bottom, element.Left).ToMercator();
    var coordTR = new GeoCoord(element.Top, element.Right).ToMercator();

    var mmm = new MercatorMinMax();
    mmm.Min = coordBL;
    mmm.Max = coordBL;
    // Starts as the single bottom-left point, then grows to include the top-right one.
    mmm.Encapsulate(coordTR);

    float zoom;
    MercatorCoord center;
    mMap.FindViewParameters(mmm, out zoom, out center);
    mMap.CenterMercator = center;
    mMap.Zoom = zoom;
  }

  private void Awake()
  {
    mCamera.transparencySortMode = TransparencySortMode.Orthographic;

    mMap = gameObject.AddComponent<MapMaster>();
    mMap.Camera = mCamera;
    mMap.VisibleTiles = 4;
    mMap.CameraHeight = 20;
    mMap.PrimaryLayer = 12;
    mMap.SecondaryLayer = 30;
    mMap.CenterMercator = (new GeoCoord(55.75162, 37.623114)).ToMercator();
    mMap.MinimumZoom = 9;
    mMap.MaximumZoom = 13.99f;
    mMap.Zoom = 9;
  }

  void Update()
  {
    if (MapControlScript.Instance != null)
    {
      var ms = MapControlScript.Instance.Map;
      for (int i = 0; i < 4; i++)
      {
        var loc = ms.Intersections[i];
        // Corners are in world units relative to the main map centre; x feeds Mercator X and z
        // feeds Y.
        mCoords[i] = new MercatorCoord(ms.CenterMercator.X + ms.UnitsToMeters(loc.x), ms.CenterMercator.Y + ms.UnitsToMeters(loc.z));
      }
      // Index 1 is used as left-top, 2 as right-top, 0 as left-bottom and 3 as right-bottom.
      UpdateFrame(mCoords[1], mCoords[2], mCoords[0], mCoords[3]);
    }
  }


  private void SetLineParams(int idx, MercatorCoord from, MercatorCoord to)
  {
    // Lines are created once and then moved; colour and width are reapplied on each call.
    if (mLines[idx] == null)
    {
      mLines[idx] = mMap.AddLine(from, to);
    }
    else
    {
      mLines[idx].SetNewPoints(from, to);
    }

    mLines[idx].Colour = Element.FrameColor.ToColor();
    mLines[idx].Width = Element.FrameLineThickness;
  }


  private void UpdateFrame(MercatorCoord LT, MercatorCoord RT, MercatorCoord LB, MercatorCoord RB)
  {
    SetLineParams(0, LB, LT); // W
    SetLineParams(1, LT, RT); // N
    SetLineParams(2, RT, RB); // E
    SetLineParams(3, RB, LB); // S
  }
}
