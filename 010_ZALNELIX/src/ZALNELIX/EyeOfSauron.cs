/*
 * Turns this object every frame so its ForwardVector points at TargetObject, adding the aim's
 * Euler angles to the rotation captured in Awake; each Restrict flag zeroes that axis of the added
 * angles.
 */
using UnityEngine;
namespace ZALNELIX {
    public class EyeOfSauron : MonoBehaviour
    {
        public GameObject TargetObject;
        public Vector3 BaseRotation;
        public Vector3 ForwardVector;

        public bool RestrictX;
        public bool RestrictY;
        public bool RestrictZ;
        void Awake() {
            BaseRotation = transform.rotation.eulerAngles;
        }


        void Update() {

            if (!TargetObject)
                return;

            Vector3 Angle = Quaternion.FromToRotation(ForwardVector, TargetObject.transform.position - transform.position).eulerAngles;
            // A zeroed axis leaves that axis at its base angle.
            Vector3 Restrction = new Vector3(RestrictX ? 0 : Angle.x, RestrictY ? 0 : Angle.y, RestrictZ ? 0 : Angle.z);
            transform.rotation = Quaternion.Euler(BaseRotation + Restrction);
        }
    }
}
