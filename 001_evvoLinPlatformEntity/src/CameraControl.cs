using System.Xml.Serialization;

namespace evvoLin.Platform.Entity
{
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Xsd2Code", "3.4.0.27076")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace = "", IsNullable = true)]
    public class CameraControl : Control
    {

        private Event eventField;

        private System.Collections.Generic.List<CameraOrientationPreset> cameraOrientationPresetsField;

        private float orthographicCameraSizeField;

        private DisplayMode projectionField;

        private bool projectionFieldSpecified;

        private float frustumBottomField;

        private float frustumRightField;

        private float frustumTopField;

        private float frustumLeftField;

        private bool useCustomFrustumField;

        private bool clearDepthOnlyField;

        private string cullingMaskField;

        private bool blurField;

        private float zOrderField;

        private DisplayMode transparencySortModeField;

        private bool transparencySortModeFieldSpecified;

        private float fovField;

        private bool disableCameraAnimationField;

        private float targetOffsetZField;

        private float targetOffsetYField;

        private float targetOffsetXField;

        private float yDegField;

        private float xDegField;

        private float zoomDampeningField;

        private float panSpeedField;

        private int zoomRateField;

        private int xMaxLimitField;

        private int xMinLimitField;

        private int yMaxLimitField;

        private int yMinLimitField;

        private float ySpeedField;

        private float xSpeedField;

        private float minDistanceField;

        private float maxDistanceField;

        private float distanceField;

        private bool useCustomFarClipPlaneField;

        private float farClipPlaneField;

        public CameraControl()
        {
            this.cameraOrientationPresetsField = new System.Collections.Generic.List<CameraOrientationPreset>();
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public Event Event
        {
            get
            {
                return this.eventField;
            }
            set
            {
                this.eventField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("CameraOrientationPresets", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public System.Collections.Generic.List<CameraOrientationPreset> CameraOrientationPresets
        {
            get
            {
                return this.cameraOrientationPresetsField;
            }
            set
            {
                this.cameraOrientationPresetsField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public float OrthographicCameraSize
        {
            get
            {
                return this.orthographicCameraSizeField;
            }
            set
            {
                this.orthographicCameraSizeField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public DisplayMode Projection
        {
            get
            {
                return this.projectionField;
            }
            set
            {
                this.projectionField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ProjectionSpecified
        {
            get
            {
                return this.projectionFieldSpecified;
            }
            set
            {
                this.projectionFieldSpecified = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public float FrustumBottom
        {
            get
            {
                return this.frustumBottomField;
            }
            set
            {
                this.frustumBottomField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public float FrustumRight
        {
            get
            {
                return this.frustumRightField;
            }
            set
            {
                this.frustumRightField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public float FrustumTop
        {
            get
            {
                return this.frustumTopField;
            }
            set
            {
                this.frustumTopField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public float FrustumLeft
        {
            get
            {
                return this.frustumLeftField;
            }
            set
            {
                this.frustumLeftField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool UseCustomFrustum
        {
            get
            {
                return this.useCustomFrustumField;
            }
            set
            {
                this.useCustomFrustumField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool ClearDepthOnly
        {
            get
            {
                return this.clearDepthOnlyField;
            }
            set
            {
                this.clearDepthOnlyField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string CullingMask
        {
            get
            {
                return this.cullingMaskField;
            }
            set
            {
                this.cullingMaskField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool Blur
        {
            get
            {
                return this.blurField;
            }
            set
            {
                this.blurField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public float ZOrder
        {
            get
            {
                return this.zOrderField;
            }
            set
            {
                this.zOrderField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public DisplayMode TransparencySortMode
        {
            get
            {
                return this.transparencySortModeField;
            }
            set
            {
                this.transparencySortModeField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool TransparencySortModeSpecified
        {
            get
            {
                return this.transparencySortModeFieldSpecified;
            }
            set
            {
                this.transparencySortModeFieldSpecified = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public float Fov
        {
            get
            {
                return this.fovField;
            }
            set
            {
                this.fovField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool DisableCameraAnimation
        {
            get
            {
                return this.disableCameraAnimationField;
            }
            set
            {
                this.disableCameraAnimationField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public float TargetOffsetZ
        {
            get
            {
                return this.targetOffsetZField;
            }
            set
            {
                this.targetOffsetZField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public float TargetOffsetY
        {
            get
            {
                return this.targetOffsetYField;
            }
            set
            {
                this.targetOffsetYField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public float TargetOffsetX
        {
            get
            {
                return this.targetOffsetXField;
            }
            set
            {
                this.targetOffsetXField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public float YDeg
        {
            get
            {
                return this.yDegField;
            }
            set
            {
                this.yDegField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public float XDeg
        {
            get
            {
                return this.xDegField;
            }
            set
            {
                this.xDegField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public float ZoomDampening
        {
            get
            {
                return this.zoomDampeningField;
            }
            set
            {
                this.zoomDampeningField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public float PanSpeed
        {
            get
            {
                return this.panSpeedField;
            }
            set
            {
                this.panSpeedField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int ZoomRate
        {
            get
            {
                return this.zoomRateField;
            }
            set
            {
                this.zoomRateField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int XMaxLimit
        {
            get
            {
                return this.xMaxLimitField;
            }
            set
            {
                this.xMaxLimitField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int XMinLimit
        {
            get
            {
                return this.xMinLimitField;
            }
            set
            {
                this.xMinLimitField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int YMaxLimit
        {
            get
            {
                return this.yMaxLimitField;
            }
            set
            {
                this.yMaxLimitField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int YMinLimit
        {
            get
            {
                return this.yMinLimitField;
            }
            set
            {
                this.yMinLimitField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public float YSpeed
        {
            get
            {
                return this.ySpeedField;
            }
            set
            {
                this.ySpeedField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public float XSpeed
        {
            get
            {
                return this.xSpeedField;
            }
            set
            {
                this.xSpeedField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public float MinDistance
        {
            get
            {
                return this.minDistanceField;
            }
            set
            {
                this.minDistanceField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public float MaxDistance
        {
            get
            {
                return this.maxDistanceField;
            }
            set
            {
                this.maxDistanceField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public float Distance
        {
            get
            {
                return this.distanceField;
            }
            set
            {
                this.distanceField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool UseCustomFarClipPlane
        {
            get
            {
                return this.useCustomFarClipPlaneField;
            }
            set
            {
                this.useCustomFarClipPlaneField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public float FarClipPlane
        {
            get
            {
                return this.farClipPlaneField;
            }
            set
            {
                this.farClipPlaneField = value;
            }
        }
    }
}
