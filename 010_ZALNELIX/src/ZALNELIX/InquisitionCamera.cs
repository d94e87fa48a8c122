/*
 * Turns pointer drags and the mouse wheel into two smoothed targets. One is time, a 0–1 blend
 * between the down and top camera placements; the other is angleRotate, the dish rotation written
 * to InquisitionMaster.addRotateAngle each frame. A drag starts in Any mode and accumulates
 * movement until one axis passes 10 pixels, then locks to Cam (vertical, changes time) or Dish
 * (horizontal, changes the angle) until pointer up resets it. Update also resizes the BoxCollider
 * to cover the view whenever the lossy scale changes. Handlers are registered with InputMaster in
 * Start and removed in OnDestroy.
 */
using UnityEngine;

namespace ZALNELIX
{
	public class InquisitionCamera : MonoBehaviour
	{
		public float time;					// параметр, показывающий игроку местоположение камеры. не замутим =)
        public float speed = 200f;
        public float zoomRate = 1f;

        public Transform cam;				// это сама камера
		public Transform poi;				// относительно этой точки строятся отрезки (видимо, это начало карты)

	    public Vector2 topPosition;		// это позиция камеры, когда она смотрит вот ТАК ___
        public Vector2 downPosition;		// это позиция камеры, когда она смотрит вот ТАК \\

        public Vector2 offsetTopPosition;		// это позиция камеры, когда она смотрит вот ТАК ___
        public Vector2 offsetDownPosition;		// это позиция камеры, когда она смотрит вот ТАК \\


        public AnimationCurve curveX;		// кривая, показывающая, как осуществляется переход между видами
		public AnimationCurve curveY;		// см. curveX

		public float addDistance;			// это сдвиг камеры назад (когда камера смотрит снизу)
		public float addOffset;				// это сдвиг камеры (когда камера смотрит снизу)
        public float axisY;
        public float fadeSpeed = 4f;            // скорость заполнения переменной time (которую мы начинаем в Update)

        public float angleRotate;

        public float speedRotate = 200f;
        public float fadeSpeedRotate = 4f;

        public bool useSmartLerp;

        public enum RotationMode
        { 
            Any,
            Dish,
            Cam
        }

        public RotationMode rotationMode;


        float lastTime;
        float curTime;

        float lastAngle;
        float curAngle;

        private Vector3 mOldScale;

        private Vector3 mScreenPositionDelta = new Vector3();

        void Start()
        {
            InputMaster.Instance.AddCamera(GetComponent<Camera>());

            InputMaster.Instance.AddPointDragCameraEventHandler(GetComponent<Camera>(), OnPointDragCamera);
            InputMaster.Instance.AddPointUpCameraEventHandler(GetComponent<Camera>(), OnPointUpCamera);

        }

        void OnDestroy()
        {
            InputMaster.Instance.RemovePointDragCameraHandler(GetComponent<Camera>());
            InputMaster.Instance.RemovePointUpCameraHandler(GetComponent<Camera>());

            InputMaster.Instance.RemoveCamera(GetComponent<Camera>());
        }


        void OnPointDragCamera(Camera sCamera, InputMaster.PointerDragArgs args)
        {
            switch (rotationMode)
            {
                case RotationMode.Any:
                    // Example for Any: deltas (6,2) then (6,1) sum to (12,3); X dominates and
                    // exceeds 10, so the mode becomes Dish. The summed delta is kept and consumed
                    // by the first event of the chosen mode.
                    mScreenPositionDelta += args.ScreenPositionDelta;

                    float positionDeltaX = Mathf.Abs(mScreenPositionDelta.x);
                    float positionDeltaY = Mathf.Abs(mScreenPositionDelta.y);

                    if (positionDeltaX > positionDeltaY)
                    {
                        if (positionDeltaX > 10f)
                        {
                            rotationMode = RotationMode.Dish;
                        }
                    }
                    else
                    {
                        if (positionDeltaY > 10f)
                        {
                            rotationMode = RotationMode.Cam;
                        }
                    }
                    break;
                case RotationMode.Cam:
                    // At the default speed of 200, each pixel moves time by 0.4, so the 0..1 clamp
                    // in Update is reached within a few pixels; upward motion lowers time.
                    axisY = (mScreenPositionDelta.y + args.ScreenPositionDelta.y) * speed * 0.002f;
                    mScreenPositionDelta = Vector3.zero;

                    time -= axisY;
                    break;
                case RotationMode.Dish:
                    if (useSmartLerp)
                    {
                    }
                    else
                    {
                        // Above mid-screen the sign flips, so the same horizontal motion turns the
                        // dish the other way.
                        float flip = 1f;

                        if (args.ScreenPosition.y > Screen.height * 0.5f)
                        {
                            flip = -1f;
                        }

                        // At the default speedRotate of 200, one pixel changes the target angle by
                        // 0.4.
                        angleRotate -= flip * (mScreenPositionDelta.x + args.ScreenPositionDelta.x) * speedRotate * 0.002f;
                        mScreenPositionDelta = Vector3.zero;
                    }
                    break;
            }
        }

        void OnPointUpCamera(Camera sCamera, InputMaster.PointerUpArgs args)
        {
            rotationMode = RotationMode.Any;
        }

        void Update()
        {
            // The collider is recomputed only when lossyScale changes; mOldScale starts at zero,
            // so the first Update sizes it.
            if (mOldScale != gameObject.transform.lossyScale)
            {
                mOldScale = gameObject.transform.lossyScale;

                BoxCollider box = GetComponent<BoxCollider>();

                float tanHalfFov = Mathf.Tan(GetComponent<Camera>().fieldOfView * 0.5f * Mathf.Deg2Rad);
                float tanHalfWidth = tanHalfFov * GetComponent<Camera>().aspect;
                // The depth is chosen so the frustum's corner ray is farClipPlane long, then
                // divided by lossyScale.z to give local units. E.g. fov 60, aspect 16/9, far 1000,
                // scale 1: tangents 0.577 and 1.026, depth 1000/1.545 ≈ 647, height ≈ 747, width ≈
                // 1328.
                float waveDepth = GetComponent<Camera>().farClipPlane / Mathf.Sqrt(1f + tanHalfFov * tanHalfFov + tanHalfWidth * tanHalfWidth) / mOldScale.z;

                float height = tanHalfFov * 2f * waveDepth;
                float width = height * GetComponent<Camera>().aspect;

                // A thin box at that depth spans the whole frustum cross-section, so a ray through
                // any screen point meets it.
                box.size = new Vector3(width, height, 0.0001f);
                box.center = new Vector3(0, 0, waveDepth);
            }

            if (InquisitionMaster.Instance == null)
            {
                return;
            }

            if (GetComponent<Camera>().enabled)
            {
			    // Wheel input applies only while the camera is enabled; scrolling forward lowers
			    // time.
			    time -= Input.GetAxis("Mouse ScrollWheel") * Time.deltaTime * zoomRate;		// управление мышкой
            }

			time = Mathf.Clamp01(time);

            {
                // Exponential smoothing: each frame curTime covers deltaTime·fadeSpeed of the
                // remaining gap, e.g. 0.02 s × 4 = 8%.
                curTime = Mathf.Lerp(lastTime, time, Time.deltaTime * fadeSpeed);
                lastTime = curTime;
            }

            float curveValueX = curveX.Evaluate(curTime);		// считаем кривые
            float curveValueY = curveY.Evaluate(curTime);		//

            // The curves reshape the blend separately per axis; each Lerp runs from the down
            // placement at 0 to the top placement at 1.
            float offsetX = Mathf.Lerp(downPosition.x, topPosition.x, curveValueX);		// интерполируем
            float offsetY = Mathf.Lerp(downPosition.y, topPosition.y, curveValueY);		//

            float offsetX2 = Mathf.Lerp(offsetDownPosition.x, offsetTopPosition.x, curveValueX);		// интерполируем
            float offsetY2 = Mathf.Lerp(offsetDownPosition.y, offsetTopPosition.y, curveValueY);		//

            Vector3 camPos = poi.localPosition + new Vector3(offsetX, offsetY, 0);

            cam.localPosition = camPos;
            
            // LookAt needs world space, so the local look offset is scaled by poi's lossy scale
            // and added to poi's world position.
            cam.LookAt(poi.position + Vector3.Scale(new Vector3(offsetX2, offsetY2, 0), poi.lossyScale));

            Vector3 direction = (cam.localPosition - (poi.localPosition + new Vector3(offsetX2, offsetY2, 0))).normalized;
            // addDistance pushes the camera back along its viewing line in proportion to curTime,
            // while addOffset shifts it sideways in proportion to 1 − curTime.
            cam.localPosition += direction * addDistance * curTime;
            cam.localPosition += new Vector3(addOffset * (1f - curTime), 0, 0);

            float angle;
            if (useSmartLerp)
            {
                // The smart path wraps at 360, whereas plain Mathf.Lerp from 350 to 10 sweeps back
                // through 180.
                angle = SmartAngleLerp(lastAngle, angleRotate, Time.deltaTime * fadeSpeedRotate);
            }
            else
            {
                angle = Mathf.Lerp(lastAngle, angleRotate, Time.deltaTime * fadeSpeedRotate);
            }

            lastAngle = angle;
            InquisitionMaster.Instance.addRotateAngle = angle;
		}

        /// <summary>
        /// Slerps the two yaw directions and reads the yaw back, so it takes the short way round;
        /// e.g. from 350 to 10 at t = 0.5 it yields 0. Results lie in 0..360.
        /// </summary>
        float SmartAngleLerp(float from, float to, float time)
        {
            Vector3 a = Quaternion.Euler(0, from, 0) * Vector3.forward;
            Vector3 b = Quaternion.Euler(0, to, 0) * Vector3.forward;
            Vector3 n = Vector3.Slerp(a, b, time).normalized;

            Quaternion q = Quaternion.LookRotation(n);
            Vector3 angle = q.eulerAngles;
            return angle.y;
        }
    }
}
