using UnityEngine;

namespace DaMap
{
    /// <summary>
    /// While reflections are on, renders the map's primary layer each frame as seen from below the ground (the map
    /// camera mirrored in the plane y = 0) into ReflectionTexture, which the reflective tile shader samples.
    /// </summary>
    public class ReflectionManager
    {
        private readonly MapMaster mMap;
        private Camera mCamera;
        private RenderTexture mTexture;
        private bool mActive;

        public ReflectionManager(MapMaster map)
        {
            mMap = map;
        }

        public RenderTexture ReflectionTexture { get { return mTexture; } }

        public void SetActive(bool active)
        {
            mActive = active;
            if (active && mTexture == null)
            {
                mTexture = new RenderTexture(Screen.width, Screen.height, 24);
                var cameraObject = new GameObject("[Reflection]");
                cameraObject.SetActive(false);
                mCamera = cameraObject.AddComponent<Camera>();
                mCamera.enabled = false;
                cameraObject.SetParent(mMap.gameObject, true);
            }
        }

        public void Update()
        {
            Camera source = mMap.Camera;
            if (!mActive || source == null)
            {
                return;
            }

            // Mirror the camera's pose in the ground plane of the map's space.
            Transform map = mMap.transform;
            Vector3 position = map.InverseTransformPoint(source.transform.position);
            Vector3 forward = map.InverseTransformDirection(source.transform.forward);
            Vector3 up = map.InverseTransformDirection(source.transform.up);
            mCamera.transform.localPosition = new Vector3(position.x, -position.y, position.z);
            mCamera.transform.localRotation = Quaternion.LookRotation(new Vector3(forward.x, -forward.y, forward.z), new Vector3(up.x, -up.y, up.z));

            mCamera.fieldOfView = source.fieldOfView;
            mCamera.nearClipPlane = source.nearClipPlane;
            mCamera.farClipPlane = source.farClipPlane;
            mCamera.aspect = source.aspect;
            mCamera.backgroundColor = source.backgroundColor;
            mCamera.cullingMask = 1 << mMap.PrimaryLayer;
            mCamera.targetTexture = mTexture;
            mCamera.Render();
        }
    }
}
