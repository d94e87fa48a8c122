/*
 * Draws one pond grid cell as a box tile with an animated column whose height follows the cell
 * entity's TotalTickets and whose striped share follows Striped. Awake instantiates the BoxField
 * prefab and binds four animated values to the column, cap and marker transforms and materials,
 * and Update advances them every frame. Each data or state setter calls UpdatePondCell, which only
 * sets animation targets, tile colors and highlight visibility, so changes appear gradually. Tile
 * coloring and the column respond only once both PondDate and PondRegion are set.
 */
using System;
using Assets.Platform.Scripts.Animation;
using UnityEngine;

using evvoLin.Platform.Entity;
using PondCellEntity = evvoLin.Platform.Entity.PondCell;
using Object = UnityEngine.Object;
using Color = UnityEngine.Color;

namespace Assets.Pond.Scripts
{
    public class PondCell : MonoBehaviour
    {
        private PondCellEntity _pondCellData;
        private bool _showData;
        private bool _isSelected;
        private GameObject _boxField;
        private GameObject _column;
        private GameObject _selector;
        private GameObject _columnCap;
        private GameObject _highlight;
        private PondDate _pondDate;
        private PondRegion _pondRegion;
        private GameObject _criticalPatients;

        /// <summary>
        /// These are created in Awake, and UpdatePondCell uses them and _boxField, so the setters
        /// that call it must not run before Awake.
        /// </summary>
        AnimatedVector3 ColumnCapPosition;
        AnimatedVector3 ColumnScale;
        AnimatedFloat Threshold;
        AnimatedFloat Alpha;


        public float BaseColumnScale = 1f;

        /// <summary>
        /// Loaded once when the class is first used; BoxFieldSize is the prefab mesh's unscaled
        /// bounds.
        /// </summary>
        private static readonly GameObject BoxFieldToInstantiate = Resources.Load<GameObject>("BoxField");
        public static Vector3 BoxFieldSize = BoxFieldToInstantiate.GetComponent<MeshFilter>().sharedMesh.bounds.size;

        public PondCellEntity PondCellData
        {
            get { return _pondCellData; }
            set
            {
                _pondCellData = value;
                UpdatePondCell();
            }
        }

        public bool IsSelected
        {
            get { return _isSelected; }
            set
            {
                _isSelected = value;
                UpdatePondCell();
            }
        }

        public bool ShowData
        {
            get { return _showData; }
            set
            {
                _showData = value;
                UpdatePondCell();
            }
        }

        private GameObject Column
        {
            // Each child lookup runs once and is cached in its field; a missing child makes the
            // .gameObject access throw.
            get { return _column ?? (_column = _boxField.transform.FindChild("Column").gameObject); }
        }

        private GameObject Selector
        {
            get { return _selector ?? (_selector = _boxField.transform.FindChild("Selector").gameObject); }
        }

        private Vector3 ColumnSize
        {
            get { return Column.GetComponent<MeshFilter>().sharedMesh.bounds.size; }
        }

        private GameObject ColumnCap
        {
            get { return _columnCap ?? (_columnCap = _boxField.transform.FindChild("ColumnCap").gameObject); }
        }

        private GameObject CriticalPatients
        {
            // This marker is found under the cap rather than the box field, so it moves with the
            // cap.
            get { return _criticalPatients ?? (_criticalPatients = ColumnCap.transform.FindChild("CriticalPatients").gameObject); }
        }

        private Vector3 CapSize
        {
            get { return ColumnCap.GetComponent<MeshFilter>().sharedMesh.bounds.size; }
        }

        private GameObject Highlight
        {
            get { return _highlight ?? (_highlight = _boxField.transform.FindChild("Highlight").gameObject); }
        }

        public BoxCollider BoxCollider
        {
            get { return _boxField.GetComponent<BoxCollider>(); }
        }

        public PondDate PondDate
        {
            get
            {

                return _pondDate;
            }
            set
            {
                _pondDate = value;

                UpdatePondCell();
            }
        }

        public PondRegion PondRegion
        {
            get
            {
                return _pondRegion;
                
            }
            set
            {
                _pondRegion = value;
                
                UpdatePondCell();
            }
        }

        void Awake()
        {
            _boxField = (GameObject)Instantiate(BoxFieldToInstantiate);

            ColumnCapPosition = new AnimatedVector3(() => ColumnCap.transform.localPosition, v3 => {ColumnCap.transform.localPosition = v3; });
            ColumnScale = new AnimatedVector3(() => Column.transform.localScale, v3 => {Column.transform.localScale = v3; });
            // Threshold writes both the column and cap materials but reads only the column's, so
            // the two stay equal only through this setter.
            Threshold = new AnimatedFloat(() => Column.GetComponent<Renderer>().material.GetFloat("_Threshold"), f => { Column.GetComponent<Renderer>().material.SetFloat("_Threshold", f); ColumnCap.GetComponent<Renderer>().material.SetFloat("_Threshold", f);});
            // Alpha also fades the marker's _Color alpha while keeping its RGB.
            Alpha = new AnimatedFloat(() => Column.GetComponent<Renderer>().material.GetFloat("_Alpha"), f => { Column.GetComponent<Renderer>().material.SetFloat("_Alpha", f); ColumnCap.GetComponent<Renderer>().material.SetFloat("_Alpha", f); Color col = CriticalPatients.GetComponent<Renderer>().material.GetColor("_Color"); col.a = f;  CriticalPatients.GetComponent<Renderer>().material.SetColor("_Color", col); });

            // The tile keeps its world position when parented; the column and cap start inactive
            // until UpdatePondCell finds data to show.
            _boxField.SetParent(transform, true);
            _boxField.layer = LayerMask.NameToLayer("Pond");
            CriticalPatients.SetActive(false);
            Column.SetActive(false);
            ColumnCap.SetActive(false);
        }

        public bool HasData
        {
            // Striped alone counts as data, so a cell with zero TotalTickets but positive Striped
            // still gets a column.
            get { return PondCellData != null && (PondCellData.TotalTickets > 0 || PondCellData.Striped > 0); }
        }

        void Update()
        {
            ColumnCapPosition.Update();
            ColumnScale.Update();
            Threshold.Update();
            Alpha.Update();
        }

        /// <summary>
        /// Setting ViewMode does not call UpdatePondCell, so the highlight changes only on the next
        /// update.
        /// </summary>
        public bool ViewMode { get; set; }

        public void UpdatePondCell()
        {
            // The highlight shows for a selected cell with visible data, or whenever the entity or
            // this cell is in view mode; the Selector also needs the entity's own ViewMode, and
            // the cell's ViewMode alone is not enough.
            Highlight.SetActive((ShowData && _isSelected && HasData) || (PondCellData != null && PondCellData.ViewMode) || ViewMode);
            Selector.SetActive(ShowData && _isSelected && PondCellData != null && PondCellData.ViewMode && HasData);

            var hlColor = (PondCellData != null && PondCellData.ViewMode) || ViewMode
                ? new Color32(100, 30, 0, 255)
                : new Color32(69, 255, 255, 255);

            var specHLColor = (PondCellData != null && PondCellData.ViewMode) || ViewMode
                ? new Color32(0, 0, 0, 255)
                : new Color32(69, 255, 255, 255);

            var colorOdd = new Color32(97, 116, 127, 255);
            var colorOddWeekend = new Color32(64, 80, 89, 255);
            var colorEven = new Color32(124, 126, 127, 255);
            var colorEvenWeekend = new Color32(89, 89, 89, 255);

            Highlight.GetComponent<Renderer>().material.SetColor("_Color", (Color) hlColor);
            Highlight.GetComponent<Renderer>().material.SetColor("_SpecColor", (Color)specHLColor);

            // Highlight state is set above this check, but without both date and region the tile
            // color and column are left as they were.
            if (_pondDate == null || _pondRegion == null)
            {
                return;
            }

            // Weekend days get the darker pair of shades, and even and odd regions alternate
            // within each pair.
            if (_pondDate.IsWeekend)
            {
                _boxField.GetComponent<Renderer>().material.color = (Color)(_pondRegion.IsEven ? colorEvenWeekend : colorOddWeekend);

            }
            else
            {
                _boxField.GetComponent<Renderer>().material.color = (Color)(_pondRegion.IsEven ? colorEven : colorOdd);

            }


            // Clears any hide callback left by an earlier call, so a column shown now is not
            // switched off when an old collapse completes.
            ColumnCapPosition.OnFinish = null;

            // Collapse: the cap moves to the base, column depth goes to 0, threshold drops to just
            // above the base and alpha to 0; the column and cap are deactivated only in the cap
            // animation's finish callback.
            if (!ShowData || !HasData)
            {
                ColumnCapPosition.TargetValue = new Vector3(0, 0, Column.transform.localPosition.z);
                ColumnScale.TargetValue = new Vector3(Column.transform.localScale.x, Column.transform.localScale.y, 0);

                Threshold.TargetValue = Column.transform.position.y + 0.05f;
                Alpha.TargetValue = 0;

                ColumnCapPosition.OnFinish = () =>
                {
                    Column.SetActive(false);
                    ColumnCap.SetActive(false);
                    ColumnCapPosition.OnFinish = null;
                };

                return;
            }
            else
            {
                Column.SetActive(true);
                ColumnCap.SetActive(true);
            }

            // The marker needs more than 150 tickets and fewer striped than total, e.g. 200 total
            // with 200 striped keeps it hidden.
            CriticalPatients.SetActive(_pondCellData.TotalTickets > 150 && _pondCellData.TotalTickets > _pondCellData.Striped);

            // z is the wanted height as a multiple of the unscaled column-plus-cap height, 60
            // tickets per unit at BaseColumnScale 1, never below 0.05.
            var z = Math.Max(BaseColumnScale * _pondCellData.TotalTickets / 60f, .05f);

            // s is the column's z scale that makes the scaled column plus the unscaled cap equal z
            // times their combined depth: with column depth 1 and cap depth 0.5, 120 tickets give
            // z 2 and s (2*1.5-0.5)/1 = 2.5, and 2.5 + 0.5 = 3.
            var s = (z * (ColumnSize.z + CapSize.z) - CapSize.z)/ColumnSize.z;

            // This is the fraction of the total that is striped. When TotalTickets is 0 and only
            // Striped is positive, the column counts as fully striped.
            var striped = _pondCellData.TotalTickets > 0 ? ((float)_pondCellData.Striped) / ((float)_pondCellData.TotalTickets) : 1f;

            // The cap is placed at the scaled column's far end; 0.1 more is added when
            // TotalTickets is 0.
            ColumnCapPosition.TargetValue = new Vector3(0, 0, Column.transform.localPosition.z + ColumnSize.z * s + (_pondCellData.TotalTickets == 0 ? 0.1f : 0));
            ColumnScale.TargetValue = new Vector3(Column.transform.localScale.x, Column.transform.localScale.y, s);

            // Threshold is the column's world base height plus the striped fraction of the
            // column-plus-cap world height, plus 0.05; 30 striped of 120 tickets puts it a quarter
            // of the way up.
            Threshold.TargetValue = Column.transform.position.y + (ColumnSize.z * s * _boxField.transform.lossyScale.y + CapSize.z * ColumnCap.transform.lossyScale.z) * striped + 0.05f;
            Alpha.TargetValue = 1;
        }
    }
}
