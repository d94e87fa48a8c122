/*
 * Base class for legend rows. It holds the background colour, size, header mode and separator flag
 * that FlowLegendInfoGroup sets before Rebuild. In the editor it draws the row's bounds as a
 * gizmo.
 */
using evvoLin.Platform.Entity;
using UnityEngine;
using Color = UnityEngine.Color;

namespace ZALNELIX
{
    public abstract class FlowLegendInfoBaseItem : MonoBehaviour
    {
        public Color BackColor { get; set; }
        public Vector3 Size;
        public LegendHeaderMode LegendHeaderMode { get; set; }
        public bool OmitSeparator { get; set; }

        public virtual void Rebuild()
        {
        }

        private void OnDrawGizmos()
        {
            Gizmos.color = Color.yellow;
            // The yellow box hangs downward from the object's origin: its centre is half of the
            // scaled Size.y below the origin.
            Gizmos.DrawWireCube(transform.TransformPoint(Vector3.zero) - new Vector3(0, transform.lossyScale.y * Size.y * 0.5f, 0), Vector3.Scale(transform.lossyScale, Size));
        }
    }
}
