using UnityEngine;
using System.Linq;
using ZALNELIX;

/// <summary>
/// Drags either tilt the camera or spin the dish. The scroll wheel changes the tilt angle, and
/// LateUpdate places the camera from that angle.
/// </summary>
public class DishCamera : MonoBehaviour
{
    /// <summary>
    /// Ссылка на камеру на сцене
    /// </summary>
    public Camera dishCamera;

    /// <summary>
    /// Максимальный угол камеры
    /// </summary>
    public float maxAngle;
    /// <summary>
    /// Минимальный угол камеры
    /// </summary>
    public float minAngle;
    /// <summary>
    /// Максимальный угол камеры при переходе на ЛПУ
    /// </summary>
    public float oversizeMaxAngle;
    /// <summary>
    /// Максимальная позиция камеры
    /// </summary>
    public Vector3 maxOffset;
    /// <summary>
    /// Минимальная позиция камеры
    /// </summary>
    public Vector3 minOffset;
    /// <summary>
    /// Позиция камеры при переходе на ЛПУ
    /// </summary>
    public Vector3 oversizeOffset;
    /// <summary>
    /// Целевой размер сектора при переходе на ЛПУ
    /// </summary>
    public float oversizeMaxSize;
    /// <summary>
    /// Точка для приближенного обзора ЛПУ
    /// </summary>
    public Vector3 closeUpPoint;
    /// <summary>
    /// Угол для приближенного обзора ЛПУ
    /// </summary>
    public float closeUpAngle;
    /// <summary>
    /// Угол камеры
    /// </summary>
    public float angle = 20f;
    /// <summary>
    /// Максимальное расстояние камеры от тарелки
    /// </summary>
    public float maxDistance = 2f;
    /// <summary>
    /// Минимальное расстояние камеры от тарелки
    /// </summary>
    public float minDistance = 1f;
    /// <summary>
    /// Скорость поворота камеры относительно тарелки
    /// </summary>
    public float speed = 200f;
    /// <summary>
    /// Скорость зума камеры
    /// </summary>
    public float zoomRate = 1f;
    /// <summary>
    /// Скорость перехода камеры при переходе на ЛПУ
    /// </summary>
    public float fadeSpeed = 4f;
    /// <summary>
    /// Смещение камеры при приближении к ЛПУ
    /// </summary>
    public float closeUpOffset = 0.5f;
    /// <summary>
    /// Последний запомненный угол камеры
    /// </summary>
    public float lastAngle;
    /// <summary>
    /// Угол камеры по Y
    /// </summary>
    public float axisY;
    /// <summary>
    /// Тарелка
    /// </summary>
    public GameObject dishGO;
    /// <summary>
    /// Текущий вращающийся объект
    /// </summary>
    public RotationMode rotationMode;
    /// <summary>
    /// Текущий режим выравнивания
    /// </summary>
    public static AlignMode alignMode;
    /// <summary>
    /// Перевёрнута ли тарелка
    /// </summary>
    public static bool isFlipped;
    /// <summary>
    /// Нажали на ЛПУ?
    /// </summary>
    public static bool isLpuClick;
    /// <summary>
    /// Нажали на ЛПУ? (сохраняется между перезагрузками графа)
    /// </summary>
    public static bool isOncePush = false;

    /// <summary>
    /// Drag movement piles up here until one axis passes 10 pixels and decides the rotation mode.
    /// </summary>
    private Vector3 mScreenPositionDelta = new Vector3();

    /// <summary>
    /// Координаты для выравнивания
    /// </summary>
    private Vector3 lastHitPoint = Vector3.zero;
    /// <summary>
    /// Текущий максимальный угол
    /// </summary>
    private float curMaxAngle;
    /// <summary>
    /// Для ручного зума
    /// </summary>
    private float delta;

    /// <summary>
    /// Starts at zero, so the first Update always sizes the collider unless lossyScale is itself
    /// zero.
    /// </summary>
    private Vector3 mOldScale;

    /// <summary>
    /// В начале
    /// </summary>
    void Awake()
    {

    }

    /// <summary>
    /// Handlers are registered here and removed in OnDestroy. curMaxAngle is set before any drag
    /// can clamp against it.
    /// </summary>
    void Start()
    {
        InputMaster.Instance.AddCamera(dishCamera);
        InputMaster.Instance.AddPointDragCameraEventHandler(dishCamera, OnPointDragCamera);
        InputMaster.Instance.AddPointUpCameraEventHandler(dishCamera, OnPointUpCamera);
        curMaxAngle = maxAngle;
    }

    void OnDestroy()
    {
        InputMaster.Instance.RemovePointDragCameraHandler(dishCamera);
        InputMaster.Instance.RemovePointUpCameraHandler(dishCamera);
        InputMaster.Instance.RemoveCamera(dishCamera);
    }

    void OnPointDragCamera(Camera sCamera, InputMaster.PointerDragArgs args)
    {
        switch (rotationMode)
        {
            case RotationMode.Any:
                // The dominant axis picks the mode once it passes 10 pixels: horizontal spins the
                // dish, vertical tilts the camera, and ties go to the vertical branch. This frame
                // only accumulates.
                mScreenPositionDelta += args.ScreenPositionDelta;

                var deltaX = System.Math.Abs(mScreenPositionDelta.x);
                var deltaY = System.Math.Abs(mScreenPositionDelta.y);

                if (deltaX > deltaY)
                {
                    if (deltaX > 10f)
                    {
                        rotationMode = RotationMode.Dish;
                    }
                }
                else
                {
                    if (deltaY > 10f)
                    {
                        rotationMode = RotationMode.Cam;
                    }
                }
                break;
            case RotationMode.Cam:
                // The first Cam frame adds the movement stored while undecided, so that movement
                // is not lost. With speed 200 this is 0.4 degrees per pixel.
                axisY = (mScreenPositionDelta.y + args.ScreenPositionDelta.y) * speed * 0.002f;
                mScreenPositionDelta = Vector3.zero;
                angle += axisY;
                angle = ClampAngle(angle, minAngle, curMaxAngle);
                break;
            case RotationMode.Dish:
                GraphMoveX(args.ScreenPosition);
                mScreenPositionDelta = Vector3.zero;
                break;
        }
    }

    /// <summary>
    /// Реакция на перетаскивание тарелки по X
    /// </summary>
    /// <param name="point">Позиция указателя</param>
    private void GraphMoveX(Vector3 point)
    {
        // Vector3.zero means no previous point; pointer up resets to it. A pointer exactly at the
        // screen origin is also taken as a fresh start.
        if (lastHitPoint == Vector3.zero)
        {
            lastHitPoint = point;
        }

        if (point != lastHitPoint)
        {
            // Normalised by screen height and frame time. Example: 54 px on a 1080-high screen at
            // deltaTime 0.016 gives 54/1080*40*0.016*33 ≈ 1.06 degrees.
            var deltaMove = (lastHitPoint.x - point.x) / Screen.height * 40 * Time.deltaTime * 33; // Magic Number 33
            // The direction is reversed in the upper half of the screen.
            if (point.y > Screen.height * 0.5f) deltaMove *= -1;
            // A move above 1.5 cancels automatic alignment. Smaller moves are dropped while
            // alignment is running.
            if (alignMode != AlignMode.Any && Mathf.Abs(deltaMove) > 1.5f) alignMode = AlignMode.Any;

            if (alignMode == AlignMode.Any)
            {
                delta += deltaMove;
            }
        }
        lastHitPoint = point;
    }

    /// <summary>
    /// Каждый кадр рисуем
    /// </summary>
    void Update()
    {
        //////////////////////////////////////////////////////////////////////////
        // update collider
        if (mOldScale != gameObject.transform.lossyScale)
        {
            mOldScale = gameObject.transform.lossyScale;
            var bc = GetComponent<BoxCollider>();
            // Sizes a thin box to the view frustum's cross-section. The distance is chosen so the
            // box corners lie on farClipPlane, then divided by lossyScale.z to get local units.
            // Example: fov 60, aspect 16/9, far 100, scale 1 gives distance ≈ 100/1.545 ≈ 64.7.
            var tg = Mathf.Tan(dishCamera.fieldOfView * 0.5f * Mathf.Deg2Rad);
            var tanHFov = tg * dishCamera.aspect;
            var dinstance = dishCamera.farClipPlane / Mathf.Sqrt(1.0f + tg * tg + tanHFov * tanHFov) / mOldScale.z;
            var height = tg * 2 * dinstance;
            var width = height * dishCamera.aspect;
            bc.size = new Vector3(width, height, 0.0001f);
            bc.center = new Vector3(0, 0, dinstance);
        }

        ///////////////////////////////////////////////////////////////////////
        // zoom
        if (GetComponent<Camera>().enabled)
        {
            // Zoom is a change of tilt angle. It is gated by the Camera on this object, not by
            // dishCamera.
            angle -= Input.GetAxis("Mouse ScrollWheel") * Time.deltaTime * zoomRate;
        }
        // Clamped every frame, so a lowered curMaxAngle also takes effect without input.
        angle = ClampAngle(angle, minAngle, curMaxAngle);

        //////////////////////////////////////////////////////////////////////
        // delta
        var dishAngles = dishGO.transform.rotation.eulerAngles;
        // The dish yaw gets delta each frame while delta decays toward zero, which gives inertia.
        // Outside overlord the factor is 1, so delta clears at once and alignment snaps in one
        // frame.
        dishAngles.y += delta;
        float deltaLerpValue = 1f;
        float alignLerpValue = 1f;
        if (DishMaster.Instance.isActiveInOverlord)
        {
            // At deltaTime 0.016, 6.4% of the remaining delta is applied per frame.
            deltaLerpValue = Time.deltaTime * 4f;
            alignLerpValue = Time.deltaTime * 1.5f;
        }
        delta = Mathf.Lerp(delta, 0, deltaLerpValue);
        if (alignMode != AlignMode.Any)
        {

            float targetY = dishAngles.y;
            if (alignMode == AlignMode.Lpu)
            {
                targetY = 0f;
            }
            else if (alignMode == AlignMode.Sector)
            {
                targetY = 180f;
            }

            // LerpAngle takes the short way across 0/360. Within 2 degrees of the target the mode
            // returns to Any, so alignment can stop up to 2 degrees short.
            dishAngles.y = Mathf.LerpAngle(dishAngles.y, targetY, alignLerpValue);
            if (dishAngles.y > targetY - 2f && dishAngles.y < targetY + 2f) alignMode = AlignMode.Any;
        }
        dishGO.transform.rotation = Quaternion.Euler(dishAngles);
    }

    /// <summary>
    /// После обновления
    /// </summary>
    void LateUpdate()
    {
        closeUpPoint.z = closeUpOffset + DishMaster.Instance.oversizeRadius;
        closeUpPoint.y = -0.31f - (DishMaster.Instance.oversizeRadius * 0.55f);
        // The limit is reset to maxAngle each frame and raised to closeUpAngle only from 99% of
        // the normal range. Tilting into the close-up is therefore possible only from the end of
        // that range.
        curMaxAngle = maxAngle;
        var lerpedAngle = Mathf.LerpAngle(lastAngle, angle, Time.deltaTime * fadeSpeed);
        // 0 at minAngle and 1 at maxAngle. Above 1, Lerp clamps distance and offset at the max
        // end, and closeUpRate blends toward closeUpPoint. Example: max 60, closeUp 80, angle 70
        // gives 0.5.
        float offsetRate = (lerpedAngle - minAngle) / (curMaxAngle - minAngle);
        float closeUpRate = 0;
        if (offsetRate >= .99f)
        {
            closeUpRate = (lerpedAngle - curMaxAngle) / (closeUpAngle - curMaxAngle);
            curMaxAngle = closeUpAngle;
        }
        lastAngle = lerpedAngle;
        // The scale is (1.33 + oversizeRadius)/1.33: radius 0 gives 1, radius 0.665 gives 1.5.
        var distance = Mathf.Lerp(maxDistance, minDistance, offsetRate) * (1.33f + DishMaster.Instance.oversizeRadius) / 1.33f;
        var rotation = Quaternion.Euler(-lerpedAngle, 0, 0);
        var direction = rotation * Vector3.up * distance;
        var currentOffset = Vector3.Lerp(minOffset, maxOffset, offsetRate);
        currentOffset = Vector3.Lerp(currentOffset, closeUpPoint, closeUpRate);
        // Pitch is 90 - angle, so the camera keeps facing the dish while orbiting.
        dishCamera.transform.localRotation = Quaternion.Euler(90 - lerpedAngle, 0, 0);
        dishCamera.transform.localPosition = direction + currentOffset;
    }

    /// <summary>
    /// Квадратичное сглаживание перемещения
    /// </summary>
    /// <param name="start">От куда перемещаемся</param>
    /// <param name="end">Куда перемещаемся</param>
    /// <param name="value">Текущее значение перемещения</param>
    /// <returns></returns>
    float easeInOutQuad(float start, float end, float value)
    {
        // value is progress 0..1: the first half accelerates and the second decelerates. Example:
        // start 0, end 10, value 0.25 gives 1.25.
        value /= .5f;
        end -= start;
        if (value < 1) return end * 0.5f * value * value + start;
        value--;
        return -end * 0.5f * (value * (value - 2) - 1) + start;
    }

    /// <summary>
    /// Ограничение углов
    /// </summary>
    /// <param name="angle">Анализируемый угол</param>
    /// <param name="min">Минимальный угол</param>
    /// <param name="max">Максимальный угол</param>
    /// <returns>Скорректированный угол</returns>
    private static float ClampAngle(float angle, float min, float max)
    {
        // Only one turn is removed before clamping.
        if (angle < -360F)
            angle += 360F;
        if (angle > 360F)
            angle -= 360F;
        return Mathf.Clamp(angle, min, max);
    }

    void OnPointUpCamera(Camera sCamera, InputMaster.PointerUpArgs args)
    {
        // mScreenPositionDelta is not cleared here, so movement below the threshold carries into
        // the next drag.
        lastHitPoint = Vector3.zero;
        rotationMode = RotationMode.Any;
    }

    /// <summary>
    /// Перечисление всех режимов вращения камеры
    /// </summary>
    public enum RotationMode
    {
        Any,
        Dish,
        Cam
    }
    /// <summary>
    /// Перечисление всех режимов выравнивания тарелки
    /// </summary>
    public enum AlignMode
    {
        Any,
        Sector,
        Lpu
    }
}
