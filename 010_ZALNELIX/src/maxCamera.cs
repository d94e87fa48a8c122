/*
 * Orbits the camera around a target transform. Drag, pinch and wheel handlers registered with
 * InputMaster only change xDeg, yDeg and distance. LateUpdate then eases the real rotation,
 * distance and pivot toward those values each frame and places the camera behind the pivot. Init,
 * called from OnEnable and Start, creates a target if none is set and seeds the eased state from
 * the current transform.
 */
using UnityEngine;

[AddComponentMenu("Camera-Control/Rotate Camera Around Target")]
public class maxCamera : MonoBehaviour
{
    /// <summary>
    /// Name of the GameObject that Init creates when no target is assigned.
    /// </summary>
    public static string DefaultTargetName = "Cam Target";
    public Transform target;
    public Vector3 targetOffset;
    /// <summary>
    /// Desired orbit distance, which the zoom handlers clamp to the range from minDistance to
    /// maxDistance. LateUpdate eases currentDistance toward it.
    /// </summary>
    public float distance = 5f;
    public float maxDistance = 20f;
    public float minDistance = 0.6f;
    /// <summary>
    /// Drag speed, scaled by 0.002, so 200 turns a 10-pixel drag into 10 × 200 × 0.002 = 4 degrees.
    /// </summary>
    public float xSpeed = 200f;
    public float ySpeed = 200f;
    public int yMinLimit = -80;
    public int yMaxLimit = 80;
    public int xMinLimit = -80;
    public int xMaxLimit = 80;
    public int zoomRate = 40;
    public float panSpeed = 0.3f;
    /// <summary>
    /// Lerp rate per second for rotation, distance and pivot. At 5 and 60 fps, each frame closes
    /// 5/60, about 8%, of the remaining gap.
    /// </summary>
    public float zoomDampening = 5f;
    public float xDeg = 160f;
    public float yDeg = 20f;
    public bool pinchZoomEnabled;
    /// <summary>
    /// When set, Init returns at once and leaves the target and the eased fields untouched.
    /// </summary>
    public bool isStatic;
    private float currentDistance;
    private Quaternion currentRotation;
    private Quaternion desiredRotation;
    private Quaternion rotation;
    private Vector3 position;
    private Vector3 targetPosition;



    private void Start()
    {
        // Unity calls OnEnable before Start, so Init runs twice on first activation. The second
        // call re-reads the same transform.
        Init();

        // Each handler is keyed by this object's Camera, and OnDestroy uses the same key to remove
        // it.
        InputMaster.Instance.AddPointDragCameraEventHandler(GetComponent<Camera>(), OnPointDragCamera);
        InputMaster.Instance.AddDoublePointDragCameraEventHandler(GetComponent<Camera>(), OnDoublePointDragCamera);
        InputMaster.Instance.AddWheelScrollCameraEventHandler(GetComponent<Camera>(), OnWheelScrollCamera);

    }
    private void OnDestroy()
    {
        InputMaster.Instance.RemovePointDragCameraHandler(GetComponent<Camera>());
        InputMaster.Instance.RemoveDoublePointDragCameraHandler(GetComponent<Camera>());
        InputMaster.Instance.RemoveWheelScrollCameraEventHandler(GetComponent<Camera>());
    }

    private void OnEnable()
    {
        Init();
    }

    public void Init()
    {
        if (isStatic) return;

        // Unity's bool conversion on Transform is false for both null and destroyed targets.
        if (!target)
        {
            var go = new GameObject(DefaultTargetName);
            // The new target is placed distance units straight ahead, so the current view is kept.
            go.transform.position = transform.position + transform.forward * distance;
            target = go.transform;
        }

        distance = Vector3.Distance(transform.position, target.position);
        // A camera that sits on its target gives 0, and then currentDistance keeps its previous
        // value.
        if (distance > 0)
            currentDistance = distance;
        position = transform.position;
        rotation = transform.rotation;
        currentRotation = transform.rotation;
        // LateUpdate rebuilds desiredRotation from xDeg and yDeg, so after Init the camera still
        // turns toward those angles.
        desiredRotation = transform.rotation;

        targetPosition = target.position;
    }

    void OnPointDragCamera(Camera sCamera, InputMaster.PointerDragArgs args)
    {
        xDeg += args.ScreenPositionDelta.x * xSpeed * 0.002f;
        // The sign is inverted, so an upward drag (positive y) lowers the pitch.
        yDeg -= args.ScreenPositionDelta.y * ySpeed * 0.002f;

        xDeg = ClampAngle(xDeg, xMinLimit, xMaxLimit);
        yDeg = ClampAngle(yDeg, yMinLimit, yMaxLimit);

    }
    void OnDoublePointDragCamera(Camera dragCamera, InputMaster.DoublePointerDragArgs args)
    {
        if (pinchZoomEnabled)
        {
            // A scale of 2 halves the distance, so 10 becomes 5. A zero scale gives infinity,
            // which the clamp turns into maxDistance.
            distance /= args.AbsScreenScale;
            distance = Mathf.Clamp(distance, minDistance, maxDistance);
        }

    }
    void OnWheelScrollCamera(Camera cam, InputMaster.WheelScrollArgs args)
    {
        // The step grows with the distance. With a delta of 1, a rate of 40, a distance of 10 and
        // a frame of 0.016 s, 10 − 6.4 = 3.6.
        distance -= args.WheelDelta * zoomRate * Mathf.Abs(distance) * Time.deltaTime;
        distance = Mathf.Clamp(distance, minDistance, maxDistance);
    }

    private void LateUpdate()
    {

        desiredRotation = Quaternion.Euler(yDeg, xDeg, 0);
        // Reading the transform each frame means rotations applied elsewhere are eased back as
        // well.
        currentRotation = transform.rotation;

        // Unity's Lerp clamps t to 1, so on a long frame the camera snaps to the target rotation.
        rotation = Quaternion.Lerp(currentRotation, desiredRotation, Time.deltaTime * zoomDampening);
        transform.rotation = rotation;

        currentDistance = Mathf.Lerp(currentDistance, distance, Time.deltaTime * zoomDampening);

        targetPosition = Vector3.Lerp(targetPosition, target.position - targetOffset, Time.deltaTime * zoomDampening);

        // Stepping back along the rotated forward axis keeps the camera looking straight at the
        // pivot.
        position = targetPosition - (rotation * Vector3.forward * currentDistance);
        transform.position = position;
    }

    /// <summary>
    /// Only one turn is unwrapped, beyond ±360, before clamping. For example, 370 becomes 10 and
    /// stays 10, while 200 is clamped to 80.
    /// </summary>
    private static float ClampAngle(float angle, float min, float max)
    {
        if (angle < -360f)
            angle += 360f;
        if (angle > 360f)
            angle -= 360f;
        return Mathf.Clamp(angle, min, max);
    }
}
