using System;
using System.Linq;
using ZALNELIX;
using UnityEngine;

public class DishControlScript : ControlElementView<evvoLin.Platform.Entity.DishControl> {

    /// <summary>
    ///     DishMaster, который рисует сектора и ищет реакции на пользовательские 
    ///     действия относительно нажатия/наведения на элемент.
    /// </summary>
    private DishMaster mDishMaster;

    private string mLpuID;

    bool isBlured;

    /// <summary>
    ///     В случае, если во время показа в DishMaster грузиться структура, а тот в
    ///     свою очередь берёт путь к ней из AppProperties, то нужно сновать установить 
    ///     ID ЛПУ, которую нужно показать в View.
    /// </summary>
    /// <param name="bindingElement"></param>
    protected override void OnSetupView (evvoLin.Platform.Entity.DishControl bindingElement) {
        // Runs on first setup only. A select command that arrived before DishMaster existed is
        // applied here.
        if (mDishMaster == null) {
            mDishMaster = GetComponent<DishMaster>();
            mDishMaster.Init();
            if (!String.IsNullOrEmpty(mLpuID)) {
                mDishMaster.SelectedSectorId = mLpuID;
                mLpuID = String.Empty;
            }
        }
        
        // Child 0 is centred in the element's area.
        var contentTransform = mDishMaster.transform.GetChild(0);

        contentTransform.localPosition = new Vector3(
            ActualSize.x * 0.5f, 
            0,
            ActualSize.z * 0.5f);

        // 3.481601 is the dish box size being fitted to the element.
        contentTransform.localScale = ElementView.GetXYScaleRatio(
            Vector3.one * 3.481601f,    // DishMaster - Box
            new Vector3(
                ActualSize.x, 
                ActualSize.z));

        mDishMaster.RootEvent = Element.Event;
        mDishMaster.OtherLpuClickEvent = Element.Event;

        //////////////////////////////////////////////////////
        // set data 
        mDishMaster.SetStructure(bindingElement.DishContingent, bindingElement.DishLpu);
        mDishMaster.SetData(bindingElement.DishContingent, bindingElement.DishLpu);

        // Prevents a second subscription on later setups. If another handler is already attached,
        // this one is not added.
        if (mDishMaster.ClickRaisedEvent == null)
        {
            mDishMaster.ClickRaisedEvent += OnClickRaisedEvent;
        }

        // Selection and blur are re-applied after each reload, so command state survives it.
        mDishMaster.SelectSector();
        mDishMaster.BlurController.SwitchBlur(isBlured);
    }

    /// <summary>
    ///     Будет заброшено на сервер сторонней системой, когда пользователь
    ///     выберет другую ЛПУ
    /// </summary>
    /// <param name="command"></param>
    public override void Command(evvoLin.Platform.Entity.Command command) {
		switch (command.Name)
        {
            case "select":
                // FirstOrDefault gives null when there is no LpuID parameter; null values are
                // ignored.
                var lpu = command.Params.FirstOrDefault(x => x.Key == "LpuID");
                if (lpu != null && lpu.Value != null)
                {
                    if (mDishMaster != null)
                    {
                        mDishMaster.SelectedSectorId = lpu.Value;
                        mDishMaster.SelectSector();
                    }
                    else
                    {
                        // Kept until the first OnSetupView.
                        mLpuID = lpu.Value;
                    }
                }
                break;
            case "blur":
                // Blur state is kept even without DishMaster and is applied at setup.
                isBlured = true;
                if (mDishMaster != null)
                {
                    mDishMaster.BlurController.SwitchBlur(isBlured);
                }
                break;
            case "unblur":
                isBlured = false;
                if (mDishMaster != null)
                {
                    mDishMaster.BlurController.SwitchBlur(isBlured);
                }
                break;
            case "deselect":
                // Hides every highlight in the scene, not only this control's.
                ZALNELIX.DishGlow[] allGlow = FindObjectsOfType(typeof(ZALNELIX.DishGlow)) as ZALNELIX.DishGlow[];
                foreach (ZALNELIX.DishGlow item in allGlow)
                {
                    item.gameObject.SetActive(false);
                }
                break;
        }
        // The base class receives every command, handled or not.
        base.Command(command);
    }

    private void OnClickRaisedEvent(evvoLin.Platform.Entity.Event evt)
    {
        Raise(evt);
    }
}
