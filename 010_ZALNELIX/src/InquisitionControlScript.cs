/*
 * Connects an InquisitionControl element to the InquisitionMaster found among its children, which
 * draws the clinics and handles selection and highlighting. OnStyleChanged must run before
 * OnSetupView, because it finds the camera that OnSetupView adjusts and registers the empty-click
 * handler that OnDestroy removes. OnSetupView sets up the camera, light and layout, and
 * initialises the master on first use. It rebuilds the structure only when the clinic ID list
 * changes, pushes fresh data on every call, and then applies any pending clinic selection. Command
 * turns named commands with key/value params into selection, toggle and colour-filter calls on the
 * master.
 */
using System;
using UnityEngine;
using evvoLin.Platform.Entity;
using System.Collections.Generic;
using System.Linq;
using ZALNELIX;
using Transform = UnityEngine.Transform;

public class InquisitionControlScript : ControlElementView<InquisitionControl>
{
    /// <summary>
    /// Stays null until the first OnSetupView, so Command checks it before each use.
    /// </summary>
    InquisitionMaster mInquisitionMaster;

    /// <summary>
    /// Set by a "select" command that arrives before the master exists; OnSetupView applies
    /// _lpuIdToSelect after SetData and clears the flag.
    /// </summary>
    private bool _requireSelectLpu;
    private string _lpuIdToSelect;
    private string _regionIdToSelect;

    /// <summary>
    /// The list the current structure was built from, compared by ID and position on each setup.
    /// </summary>
    List<InquisitionLpu> _lpus;

    /// <summary>
    /// Assigned once in OnStyleChanged; its BoxCollider receives clicks that hit no other item.
    /// </summary>
    private Camera MainCamera;

    private void OnDestroy()
    {
        // The handler is removed only when an InputMaster instance still exists.
        if (InputMaster.Instance != null)
        {
            InputMaster.Instance.RemovePointClickHandler(MainCamera.gameObject.GetComponent<BoxCollider>());
        }
    }

    protected override void OnSetupView(InquisitionControl bindingElement)
    {
        //Для НЕ широкого экрана- Камера- FieldOfView = 55

        if (!Element.Widescreen)
        {
            MainCamera.fieldOfView = 55;
        }

        // Points the shared scene light down the vertical axis, turned 345 degrees about Y.
        Quaternion rot = Quaternion.Euler(new Vector3(90, 345, 0));
        SceneControlScript.Instance.mLight.transform.localRotation = rot;

        SceneControlScript.Instance.mLight.GetComponent<Light>().intensity = 0.7f;

        // Runs once, so the help-zone handlers are subscribed a single time however often setup
        // repeats.
        if (mInquisitionMaster == null)
        {
            mInquisitionMaster = GetComponentInChildren<InquisitionMaster>();
            mInquisitionMaster.Init();
            mInquisitionMaster.control = this;

            mInquisitionMaster.mFrontHelpZone.mClick += HeplZoneClick;
            mInquisitionMaster.mBackHelpZone.mClick += HeplZoneClick;
            mInquisitionMaster.mRightHelpZone.mClick += HeplZoneClick;
            mInquisitionMaster.mLeftHelpZone.mClick += HeplZoneClick;
            mInquisitionMaster.mCenterHelpZone.mClick += HeplZoneClick;
        }

        Transform posController = transform.GetChild(0);

        // Centres the first child in the element's area; an ActualSize of (10, y, 4) gives a
        // position of (5, 0, 2).
        posController.localPosition = new Vector3(ActualSize.x * 0.5f, 0, ActualSize.z * 0.5f);
        posController.localScale = GetXYScaleRatio(Vector3.one * 3.100975f, new Vector3(ActualSize.x, ActualSize.z));


        bool reSetStructure = false;

        // A rebuild is needed when the counts differ or any ID at the same index differs, so the
        // same IDs in a new order also trigger one.
        if (_lpus == null || _lpus.Count != bindingElement.InquisitionLpu.Count)
        {
            reSetStructure = true;
        }
        else
        {
            for (int i = 0; i < _lpus.Count; i++)
            {
                if (_lpus[i].ID != bindingElement.InquisitionLpu[i].ID)
                {
                    reSetStructure = true;
                }
            }
        }

        if (reSetStructure)
        {
            mInquisitionMaster.SetStructure(bindingElement.InquisitionLpu);
            _lpus = bindingElement.InquisitionLpu;
        }

        // Data is refreshed on every setup, after any rebuild, so it always matches the current
        // structure.
        mInquisitionMaster.SetData(bindingElement.InquisitionLpu);

        if (_requireSelectLpu)
        {
            mInquisitionMaster.SetCurrentLpu(_lpuIdToSelect);
            _requireSelectLpu = false;
        }

        // The camera renders only this object's layer; layer 8 gives the mask 256.
        MainCamera.cullingMask = 1 << gameObject.layer;

    } // void OnSetupView(InquisitionControl bindingElement)

    protected override void OnStyleChanged()
    {
        if (MainCamera == null)
        {
            MainCamera = GetComponentInChildren<Camera>();

            InputMaster.Instance.AddPointClickEventHandler(MainCamera.gameObject.GetComponent<BoxCollider>(), OnEmptyClick);
        }
        base.OnStyleChanged();
    }

    /// <summary>
    /// Maps a command's Type string to an item kind; any other string, or none, yields None.
    /// </summary>
    private SelectedItem.ItemType GetItemType(string type)
    {
        switch (type)
        {
            case "Region":
                return SelectedItem.ItemType.Region;
            case "RegionDoc":
                return SelectedItem.ItemType.RegionDoctor;
            case "LpuDoc":
                return SelectedItem.ItemType.LpuDoctor;
            case "ClusterDoc":
                return SelectedItem.ItemType.ClusterDoctor;
        }

        return SelectedItem.ItemType.None;
    }

    public override void Command(Command command)
    {

        switch (command.Name)
        {
            case "select":
                Param lpuIdParam = command.Params.FirstOrDefault(x => x.Key == "LpuID");
                Param typeParam = command.Params.FirstOrDefault(x => x.Key == "Type");
                Param paramID = command.Params.FirstOrDefault(x => x.Key == "ParamID");

                if (mInquisitionMaster != null)
                {
                    if (lpuIdParam != null) // если определена ЛПУ
                    {
                        // A cluster doctor is selected directly with the LpuID value as its key,
                        // and the return skips base.Command.
                        if (typeParam != null && typeParam.Value == "ClusterDoc")
                        {
                            SelectedItem select;
                            select = new SelectedItem();
                            select.Key = lpuIdParam.Value;
                            select.Type = GetItemType(typeParam.Value);
                            mInquisitionMaster.SetCurrentSelectedItem(select);
                            return;
                        }
                        else
                        {
                            // The clinic is selected first, and then the item named by ParamID is
                            // queued for the master to select later.
                            mInquisitionMaster.SetCurrentLpu(lpuIdParam.Value);

                            if (typeParam != null && paramID != null)
                            {
                                mInquisitionMaster.SetDelayedCurrentItem(paramID.Value, GetItemType(typeParam.Value));
                            }
                        }
                    }
                    else
                    {
                        // With no LpuID the view resets: everything is highlighted, the selection
                        // is emptied and all four colours are enabled for doctors and regions.
                        mInquisitionMaster.highlightMode = InquisitionMaster.HighlightMode.All;
                        SelectedItem select;
                        select = new SelectedItem();
                        select.Key = string.Empty;
                        select.Type = SelectedItem.ItemType.None;
                        mInquisitionMaster.SetCurrentSelectedItem(select);
                        mInquisitionMaster.SetCurrentDocColorsEnabled(new List<string>() { "Red", "Green", "Yellow", "Gray" });
                        mInquisitionMaster.SetCurrentRegionColorsEnabled(new List<string>() { "Red", "Green", "Yellow", "Gray" });
                    }
                }
                else if (lpuIdParam != null && (typeParam == null || typeParam.Value != "ClusterDoc"))
                {
                    // Before setup a clinic selection is kept for OnSetupView; a cluster doctor's
                    // key is no clinic.
                    _requireSelectLpu = true;
                    _lpuIdToSelect = lpuIdParam.Value;
                }
                break;
            case "toggleItem":
                typeParam = command.Params.FirstOrDefault(x => x.Key == "Type");
                Param sectorIdParam = command.Params.FirstOrDefault(x => x.Key == "SectorID");
                Param doctorIdParam = command.Params.FirstOrDefault(x => x.Key == "DoctorId");

                if (mInquisitionMaster != null)
                {
                    // SectorID takes priority over DoctorId when both are non-empty; if both are
                    // empty, the key keeps its default value.
                    if (sectorIdParam != null || doctorIdParam != null)
                    {
                        if (typeParam != null)
                        {
                            SelectedItem select;
                            select = new SelectedItem();
                            if (sectorIdParam != null && sectorIdParam.Value != string.Empty)
                            {
                                select.Key = sectorIdParam.Value;

                            }
                            else if (doctorIdParam != null && doctorIdParam.Value != string.Empty)
                            {
                                select.Key = doctorIdParam.Value;
                            }
                            select.Type = GetItemType(typeParam.Value);
                            mInquisitionMaster.ToggleSelectedItem(select);
                        }
                    }
                }
                break;
            case "doctorsenabled":
                // FilterColors is a comma-separated list; "Red,Green" gives ["Red", "Green"] and
                // switches highlighting to doctors only.
                var doctorColors = CommandExtention.GetParamValue(command, "FilterColors", null);
                if (doctorColors != null && mInquisitionMaster != null)
                {
                    List<string> colors = doctorColors.Split(new char[] { ',' }).ToList<string>();
                    mInquisitionMaster.highlightMode = InquisitionMaster.HighlightMode.Docs;
                    mInquisitionMaster.SetCurrentDocColorsEnabled(colors);
                }
                break;
            case "regionsenabled":
                // Works like "doctorsenabled", but switches highlighting to regions.
                var regionColors = CommandExtention.GetParamValue(command, "FilterColors", null);
                if (regionColors != null && mInquisitionMaster != null)
                {
                    List<string> colors = regionColors.Split(new char[] { ',' }).ToList<string>();
                    mInquisitionMaster.highlightMode = InquisitionMaster.HighlightMode.Regions;
                    mInquisitionMaster.SetCurrentRegionColorsEnabled(colors);
                }
                break;
        }

        // Reached by every command except the cluster-doctor selection.
        base.Command(command);
    }

    /// <summary>
    /// Raises the element's event for a click on the camera's collider, if the element and its
    /// event are set.
    /// </summary>
    public void OnEmptyClick(Collider col, InputMaster.PointerClickArgs args)
    {
        if (Element != null && Element.Event != null)
        {
            Raise(Element.Event);
        }
    }

    /// <summary>
    /// Help mode and zone highlighting are passed straight to the master, which must already be set
    /// up.
    /// </summary>
    protected override void HelpStateChanged(bool helpIsOn)
    {
        mInquisitionMaster.SetHelpMode(helpIsOn);
    }

    protected override void HighliteHelpZone(string id)
    {
        mInquisitionMaster.HighlightHeplZone(id);
    }

    /// <summary>
    /// Shared by all five help zones; each one passes its own name.
    /// </summary>
    void HeplZoneClick(string name)
    {
        RaiseHelpZoneClick(name);
    }

}
