/*
 * Loads the BabyWeekGraph prefab from Resources, places it inside this control and fills it with
 * the bound element's day items grouped by date. Each item adds at most one record to its day: a
 * free-places count or, failing that, a fully-booked count. After the data is set, the element's
 * Date is passed to the graph for selection.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using evvoLin.Platform.Mobile.BL;
using static Graph;
using evvoLin.Platform.Entity;

public class PondWeekGraphControlScript : ControlElementView<PondWeekGraphControl>
{
    private BabyWeekGraph graph;


    #region Отрисовка контролов в сцене

    protected override void OnSetupView(PondWeekGraphControl element)
    {
        //создаем game object графика
        GameObject go = Instantiate(Resources.Load("BabyWeekGraph"), Vector3.zero, Quaternion.identity) as GameObject;

        //настраиваем его трансформацию и расположение внутри контейнера таблицы
        go.transform.parent = transform;
        // The instance is moved to this control's layer so it renders with the rest of the table,
        // then placed at 90% of the height and -10 in Z.
        ExtensionHelpers.MoveToLayer(go, transform);
        go.transform.localPosition = new Vector3(0, ActualSize.y * 0.9f, -10);

        //регистрируем компонент графика
        graph = go.GetComponent<BabyWeekGraph>();

        //запускаем рендер графика графика
        graph.size = new Vector2(ActualSize.x, ActualSize.y * 0.8f);
        // rect spans the control in world X, from transform.position.x to that plus ActualSize.x,
        // with a ±2000 vertical range, and Init runs only after size and rect are set.
        graph.rect = new Vector4(transform.position.x, -2000, transform.position.x + ActualSize.x, 2000);
        graph.Init();

        //формируем данные графика
        var userData = new BabyWeekGraph.CornData();

        // HasData is set to true however many items arrive, so an empty item list yields an empty
        // grain list.
        userData.HasData = true;
        userData.Grains = new List<BabyWeekGraph.CornData.CornGrainData>();
        foreach (var ph in element.PondDayGraphItem)
        {
            //дата дня графика
            var date = Helper.ParseRDate(ph.Date, "yyyy-MM-dd");
            BabyWeekGraph.CornData.CornGrainData grain;
            // Items that share a date are merged into one grain: the first item for that date
            // creates it and fixes IsChildDay, and later ones only append records.
            if (userData.Grains.Any(el => el.GrainDate == date))
            {
                //день уже добавлен
                grain = userData.Grains.First(el => el.GrainDate == date);
            }
            else
            {                
                //добавляем новый день
                grain = new BabyWeekGraph.CornData.CornGrainData()
                    {
                        Records = new List<BabyWeekGraph.CornData.CornGrainData.RecordSet>(), GrainDate = date,
                        IsChildDay = ph.IsHighlighted
                    };
                userData.Grains.Add(grain);
            }
            
            // GreenCount wins: an item with both counts nonzero adds only a free-places record,
            // and one with both counts zero adds none.
            if (ph.GreenCount != 0)
            {
                //свободные места: CornSatisfiedState.GoodAsPony
                grain.Records.Add(new BabyWeekGraph.CornData.CornGrainData.RecordSet()
                    {
                        PeopleCount = ph.GreenCount, Satisfied = BabyWeekGraph.CornData.CornGrainData.RecordSet.CornSatisfiedState.GoodAsPony, 
                        TargetDate = Helper.ParseRDate(ph.TargetDate, "yyyy-MM-dd")
                    });
            }
            else if (ph.RedCount != 0)
            {
                //занято полностью: CornSatisfiedState.BadAsSmthngBad
                grain.Records.Add(new BabyWeekGraph.CornData.CornGrainData.RecordSet()
                    {
                        PeopleCount = ph.RedCount, Satisfied = BabyWeekGraph.CornData.CornGrainData.RecordSet.CornSatisfiedState.BadAsSmthngBad,
                        TargetDate = Helper.ParseRDate(ph.TargetDate, "yyyy-MM-dd")
                    });
            }
         
        }

        //назначаем данные графику и выбираем дату
        graph.SetData(userData);
        // element.Date is passed as it stands, without the ParseRDate step that item dates go
        // through.
        graph.SelectDate(element.Date);
    }

    #endregion
}
