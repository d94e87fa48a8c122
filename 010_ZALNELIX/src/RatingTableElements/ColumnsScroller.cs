/*
 * Smooths scrolling for columns. BindColumn routes a column's deltas into targetMove, clamped to
 * 0..max. Update eases currentMove toward that target, and the column writes currentMove into its
 * cells parent.
 */
using evvoLin.Platform.Entity;
using UnityEngine;

namespace RatingTableElements {
    public class ColumnsScroller : MonoBehaviour {
        private float currentMove = 0;
        private float targetMove = 0;

        public void BindColumn( Column column ) {
            column.UpdateScrollTargetDelegate = updateTarget;
            column.UpdateScrollPositionDelegate = updateScrollPosition;
        }

        private void updateTarget( float delta, float max ) {
            targetMove += delta;
            targetMove = Mathf.Clamp( targetMove, 0, max );
        }

        private void Update () {
            // Each frame closes a fraction Time.deltaTime * 10 of the remaining gap, about a sixth
            // at 60 frames per second.
            currentMove = Mathf.Lerp( currentMove, targetMove, Time.deltaTime * 10 );
        }

        private void updateScrollPosition( GameObject pivot ) {
            var pos = pivot.transform.localPosition;
            pos.y = currentMove;
            pivot.transform.localPosition = pos;
        }
    }
}
