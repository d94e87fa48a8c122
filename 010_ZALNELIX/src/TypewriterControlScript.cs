using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Assets.Platform.Scripts.Core;
using evvoLin.Platform.Entity;
using UnityEngine;
using Color = UnityEngine.Color;

/// <summary>
/// Представляет тайпврайтер
/// </summary>
public class TypewriterControlScript : ControlElementView<TypewriterControl>
{
	#region Private fields

	[SerializeField]
	private GameObject mRoot;

	// панели входных и выходных колонок
	[SerializeField]
	private TypewriterCoolBar mInputBar;

	[SerializeField]
	private TypewriterCoolBar mOutputBar;

	// тексты входных и выходных колонок
	[SerializeField]
	private TypewriterText mInputCaption;

	[SerializeField]
	private TypewriterText mIntermediateCaption;

	[SerializeField]
	private TypewriterText mOutputCaption;

	// тексты счетчиков входных и выходных колонок
	[SerializeField]
	private TypewriterText mInputCount;

	[SerializeField]
	private TypewriterText mIntermediateCount;

	[SerializeField]
	private TypewriterText mOutputCount;

	// список входных колонок и кнопка выбора всех колонок
	[SerializeField]
	private TypewriterCheckList mCheckList;

	[SerializeField]
	private TypewriterOptioinList mOptionList;

	[SerializeField]
	private TypewriterTrueButton mSelectAllButton;

	// диаграмма
	[SerializeField]
	private TypewriterCoolDiagram mCoolDiagram;

	// коллайдеры областей для камеры
	[SerializeField]
	private Collider mCameraInputCollider;

	[SerializeField]
	private Collider mCameraIntermediateCollider;

	[SerializeField]
	private Collider mCameraOutputCollider;

	private List<string> mStoredSelectedKeys;

	private CultureInfo mCulture;

	#endregion

	#region MonoBehavior handlers

	private void Awake()
	{
		Initialize();
	}

	private void OnDestroy()
	{
		Deinitialize();
	}

	#endregion

	#region Base overloaded methods

	protected override void OnSetupView(TypewriterControl element)
	{
		mInputCaption.Text = element.InputHeader;
		mOutputCaption.Text = element.OutputHeader;

		// Input columns, input bar and input count are built before the diagram and outputs
		// because later steps read mCheckList.SelectedKeys and mInputBar.Data, which these calls
		// fill.
		ResetInputColumns();
		ResetInputBar();
		ResetInputCount();

		mCoolDiagram.SetStaticData(element);
		var legend = mCoolDiagram.Legend;
		// The legend handler is attached on every view setup, so each repeated setup adds another
		// subscription and legend clicks then recompute the outputs once per subscription.
		legend.OnLegendClick += OnLegendSelectionChanged;
		// The diagram needs its static data before the dynamic sums are pushed, and the output
		// steps below read Legend.EnabledLegendKeys, so SetStaticData must come first.
		ResetCoolDiagramData();
		ResetIntermediateCount();

		ResetOutputColumns();
		ResetOutputBar();
		ResetOutputCount();

		mRoot.AlignToBounds(new Bounds(ActualSize * 0.5f, ActualSize), true, AlignType.Center, AlignType.Bottom, AlignType.Center);
	}

	#endregion

	#region Initializition

	private void Initialize()
	{
		// The culture is cloned because the instance created from a name may be shared and its
		// NumberFormat is not guaranteed to be writable; the copy lets the group separator become
		// a plain space, so 1234567 formats as "1 234 567" in the bars, diagram and counters.
		mCulture = (CultureInfo)new CultureInfo("ru-RU").Clone();
		mCulture.NumberFormat.NumberGroupSeparator = " ";

		mInputBar.Initialize(mCulture);
		mOutputBar.Initialize(mCulture);

		mCheckList.Initialize(OnCheckListClick, OnCheckListSelectionChanged, RaiseCheckListSelectionChanged);
		mOptionList.Initialize(OnOptionListClick, RaiseOptionListSelectionChanged);
		mSelectAllButton.Initialize(OnSelectAllClick);

		mCoolDiagram.CultureInfo = mCulture;

		// проставить обработчики клика на коллайдеры
		InputMaster.Instance.AddPointClickEventHandler(mCameraInputCollider, OnCameraColliderClick);
		InputMaster.Instance.AddPointClickEventHandler(mCameraIntermediateCollider, OnCameraColliderClick);
		InputMaster.Instance.AddPointClickEventHandler(mCameraOutputCollider, OnCameraColliderClick);
	}

	private void Deinitialize()
	{
		mCheckList.Deinitialize();
		mOptionList.Deinitialize();
		mSelectAllButton.Deinitialize();

		// InputMaster may already be gone during scene teardown, so the handlers are removed only
		// while the instance still exists.
		if(InputMaster.Instance != null)
		{
			// отвязать обработчики клика от коллайдеров
			InputMaster.Instance.RemovePointClickHandler(mCameraInputCollider);
			InputMaster.Instance.RemovePointClickHandler(mCameraIntermediateCollider);
			InputMaster.Instance.RemovePointClickHandler(mCameraOutputCollider);
		}
	}
	#endregion


	#region input Bar

	/// <summary>
	/// Обработчик события выбора колонок для отображения
	/// </summary>
	private void OnCheckListSelectionChanged()
	{
		// The order matters: the output columns and bar filter by the legend and the selected
		// input keys, and ResetOutputCount sums mOutputBar.Data, so the bar must be rebuilt before
		// its count.
		ResetCoolDiagramData();
		ResetIntermediateCount();
		ResetOutputColumns();
		ResetOutputBar();
		ResetOutputCount();
	}

	private void ResetInputBar()
	{
		var data = new TypewriterCoolBar.UnUedCoolBar()
		{
			mItems = Element.InputBar.CoolBarItem.Select(bi => new TypewriterCoolBar.UnUedCoolBarItem()
			{
				mBarColour = bi.BarColor.ToColor(),
				mTextColour = bi.TextColor.ToColor(),
				mFigureColour = bi.FigureColor.ToColor(),
				mText = bi.Text,
				mColourKey = bi.Key,
				mFigureFormat = string.IsNullOrEmpty(bi.ValueFormat) ? "{0}" : bi.ValueFormat
			}).ToList()
		};

		foreach (var inputColumn in Element.InputColumn)
		{
			foreach (var cb in data.mItems)
			{
				// Only the first value with a matching key in each column is added; further
				// duplicates of that key in the same column are ignored.
				var value = inputColumn.Value.FirstOrDefault(it => it.Key == cb.mColourKey);
				if (value != null)
					cb.mValue += value.Value1;
			}
		}

		mInputBar.Data = data;
	}

	private void ResetInputColumns()
	{
		var data = Element.InputColumn.Select(ic => new TypewriterSelectableCoolBar.UnUedSecectableCoolBar
		{
			mKey = ic.Key,
			mCaption = ic.Caption,
			mClickEvent = ic.Event,
			mSelected = ic.Selected,
			mItems = ic.Value.Where(v => IsColumnPartVisible(v.Key)).Select(v => new TypewriterSelectableCoolBar.UnUedSelectableCoolBarItem
			{
				mValue = v.Value1,
				mColourKey = v.Key,
				mColour = GetBarItemColour(Element, v.Key, InputOutputEnum.Input)
			}).ToList()
		}).ToList();

		mCheckList.Data = data;
	}
	#endregion
	#region cool diagram

	private void ResetCoolDiagramData()
	{
		// суммировать выбранные столбцы диаграммы
		var inputColumn = new InputColumn();

		inputColumn.GraphPoint = new List<GraphPoint>();
		foreach (var columnElement in Element.InputColumn.Where(c => mCheckList.SelectedKeys.Contains(c.Key)))
		{
			foreach (var point in columnElement.GraphPoint)
			{
				// Points from different selected columns are merged by the value of their first
				// argument only; the first column to contribute a point supplies its whole
				// Argument list, and later points with the same first argument are folded into it.
				var totalPoint = inputColumn.GraphPoint.FirstOrDefault(p => p.Argument[0].Value == point.Argument[0].Value);

				if (totalPoint == null)
				{
					totalPoint = new GraphPoint
					{
						Argument = point.Argument,
						Value = new List<Value>()
					};
					inputColumn.GraphPoint.Add(totalPoint);
				}

				foreach (var v in point.Value)
				{
					// Values are merged by the pair (Key, Tag), so the same key under a different
					// tag stays a separate entry. For two selected columns with Key "a", Tag "t"
					// and values 3 and 4, the merged point holds one value of 7.
					var totalValue = totalPoint.Value.FirstOrDefault(value => value.Key == v.Key && value.Tag == v.Tag);
					if (totalValue == null)
					{
						totalValue = new Value
						{
							Key = v.Key,
							Tag = v.Tag,
							IsEmpty = v.IsEmpty,
							Value1 = v.Value1
						};
						totalPoint.Value.Add(totalValue);
					}
					else
					{
						// A merged value is marked empty if any contributing value was empty, even
						// when the others were not.
						totalValue.IsEmpty |= v.IsEmpty;
						totalValue.Value1 += v.Value1;
					}
				}
			}
		}

		// и дать диаграмме данные для построения статических и динамических линий
		mCoolDiagram.SetDynamicData(inputColumn.GraphPoint);
	}
	#endregion
	#region output bar

	private void ResetOutputBar()
	{
		var data = new TypewriterCoolBar.UnUedCoolBar
		{
			mItems = Element.OutputBar.CoolBarItem.Select(bi => new TypewriterCoolBar.UnUedCoolBarItem()
			{
				mBarColour = bi.BarColor.ToColor(),
				mTextColour = bi.TextColor.ToColor(),
				mFigureColour = bi.FigureColor.ToColor(),
				mText = bi.Text,
				mColourKey = bi.Key,
				mFigureFormat = string.IsNullOrEmpty(bi.ValueFormat) ? "{0}" : bi.ValueFormat
			}).ToList()
		};

		// для выбранных в чеклисте входных столбцов взять все выходные столбцы и сложить их значения
		// в блоки выходной полоски
		foreach (var inputColumn in Element.InputColumn.Where(c => mCheckList.SelectedKeys.Contains(c.Key)))
		{
			foreach (var outputColumn in inputColumn.OutputColumn)
			{
				// суммирование значений выходных столбцов - должны суммироваться только отображенные в легенде
				foreach (var outputColumnItem in outputColumn.OutputColumnItem.Where(oci => mCoolDiagram.Legend.EnabledLegendKeys.Contains(oci.LegendKey)))
				{
					foreach (var realColumnItem in outputColumnItem.Value)
					{
						// Values whose key has no block in the output bar are dropped silently.
						var item = data.mItems.FirstOrDefault(item1 => item1.mColourKey == realColumnItem.Key);
						if (item != null)
						{
							item.mValue += realColumnItem.Value1;
						}
					}
				}
			}
		}

		mOutputBar.Data = data;
	}

	private void ResetOutputColumns()
	{
		var selectedKey = mOptionList.SelectedKey;
		var data = new List<TypewriterSelectableCoolBar.UnUedSecectableCoolBar>();

		foreach (var inputColumn in Element.InputColumn.Where(c => mCheckList.SelectedKeys.Contains(c.Key)))
		{
			foreach (var oc in inputColumn.OutputColumn)
			{
				// The same output column can appear under several selected input columns; it is
				// created once and its values accumulate across them.
				var sel = data.FirstOrDefault(c => c.mKey == oc.Key);
				if (sel == null)
				{
					sel = new TypewriterSelectableCoolBar.UnUedSecectableCoolBar
					{
						mKey = oc.Key,
						mClickEvent = oc.Event,
						mCaption = oc.Caption,
						mSelected = oc.Key == selectedKey,
						mItems = Element.ColumnLegend.Where(cl => cl.Visible).Select(cl => new TypewriterSelectableCoolBar.UnUedSelectableCoolBarItem
						{
							mColour = GetBarItemColour(Element, cl.Key, InputOutputEnum.Output),
							mColourKey = cl.Key
						}).ToList()
					};
					data.Add(sel);
				}

				// выходные столбцы должны быть отображены в соответствии с легендой
				foreach (var outputColumnItem in oc.OutputColumnItem.Where(oci => mCoolDiagram.Legend.EnabledLegendKeys.Contains(oci.LegendKey)))
				{
					foreach (var realColumnItem in outputColumnItem.Value)
					{
						var item = sel.mItems.FirstOrDefault(i => i.mColourKey == realColumnItem.Key);
						if (item != null)
						{
							item.mValue += realColumnItem.Value1;
						}
					}
				}
			}
		}

		// отфильтровать все до 5 знаков и все что пустое
		foreach (var utd in data)
		{
			var itemsForDelete =
				utd.mItems.Where(c => c.mValue < 0.00001f)
					.ToList();
			foreach (var del in itemsForDelete)
			{
				utd.mItems.Remove(del);
			}
		}

		mOptionList.Data = data;
	}
	#endregion

	#region counters

	private void ResetInputCount()
	{
		// Items keyed "gray" are shown in the input bar but left out of the input total.
		var sum = mInputBar.Data.mItems.Where(el => el.mColourKey != "gray").Sum(i => i.mValue);
		// CountTextFormat is applied with the cloned culture, so digit grouping in the counters
		// uses the space separator.
		mInputCount.Text = string.Format(mCulture, Element.CountTextFormat, sum);
	}

	private void ResetIntermediateCount()
	{
		var sum = Element.InputColumn.Where(c => mCheckList.SelectedKeys.Contains(c.Key))
			.SelectMany(ic => ic.GraphPoint, (ic, gp) => gp)
			.SelectMany(gp => gp.Value, (gp, v) => v)
			.Where(v => mCoolDiagram.Legend.EnabledLegendPartKeys.Contains(v.Key) && v.Tag != Element.InputGraphPointKey && v.Tag != Element.OutputGraphPointKey)
			.Sum(v => v.Value1);
		mIntermediateCount.Text = string.Format(mCulture, Element.CountTextFormat, sum);
	}

	private void ResetOutputCount()
	{
		var sum = mOutputBar.Data.mItems.Sum(i => i.mValue);
		mOutputCount.Text = string.Format(mCulture, Element.CountTextFormat, sum);
	}
	#endregion

	#region Events handlers

	/// <summary>
	/// Обработчик события списка опций
	/// </summary>
	/// <param name="bar"></param>
	private void OnOptionListClick(TypewriterSelectableCoolBar bar)
	{
		OnSelectableCoolBarClick(bar);
	}
	/// <summary>
	/// Обработчик события чек-листа
	/// </summary>
	/// <param name="bar"></param>
	private void OnCheckListClick(TypewriterSelectableCoolBar bar)
	{
		OnSelectableCoolBarClick(bar);
	}

	private void OnSelectableCoolBarClick(TypewriterSelectableCoolBar bar)
	{
		Raise(bar.Data.mClickEvent);
	}

	/// <summary>
	/// Обработчик события клика на кнопку выбора всех колонок в чекбокс и в опции
	/// </summary>
	private void OnSelectAllClick()
	{
		Raise(Element.Event);
	}

	/// <summary>
	/// Обработчик события события выбора блоков для отображения
	/// </summary>
	private void OnLegendSelectionChanged()
	{
		ResetIntermediateCount();
		// The legend filter does not change the merged diagram points, so only the counters and
		// outputs depending on enabled legend keys are rebuilt here.
		ResetOutputColumns();
		ResetOutputBar();
		ResetOutputCount();
	}

	/// <summary>
	/// Обработчик события окончательного изменения состояния чекбоксов. Событие срабатывает
	/// после контрола чекбокса, обработчик которого вызывает обработчик, обновляющий блоки
	/// </summary>
	private void RaiseCheckListSelectionChanged()
	{
		var selection = string.Join(",", mCheckList.SelectedKeys.ToArray());
		foreach (var ch in Element.InputColumnsChanged)
		{
			// Params are cleared before adding, so each raise carries exactly one parameter: the
			// selected input keys joined by commas, for example "k1,k3".
			ch.Params.Clear();
			ch.Params.Add(new Param
			{
				Key = Element.InputColumnsKey,
				Value = selection
			});
		}
		RaiseList(Element.InputColumnsChanged);
	}

	/// <summary>
	/// Эта штука просто посылает команду, но прежде чем сработать корректирует ее, настраивая параметры
	/// </summary>
	private void RaiseOptionListSelectionChanged()
	{
		foreach (var ch in Element.OutputColumnsChanged)
		{
			ch.Params.Clear();
			ch.Params.Add(new Param
			{
				Key = Element.OutputColumnKey,
				Value = mOptionList.SelectedKey == null ? string.Empty : mOptionList.SelectedKey
			});
		}
		RaiseList(Element.OutputColumnsChanged);
	}

	/// <summary>
	/// Обрабатывает команды, пришедшие в объект
	/// </summary>
	public override void Command(Command command)
	{
		base.Command(command);

		// Enum.Parse throws ArgumentException for a command name that is not a TypewriterCommand
		// member, so every command routed here must carry one of these names; names that parse but
		// have no case below are ignored.
		switch ((TypewriterCommand)Enum.Parse(typeof(TypewriterCommand), command.Name))
		{
			case TypewriterCommand.ChangeInputColumn:
				var inputColumns = command.GetParamValue(Element.InputColumnsKey);
				// An empty or missing parameter selects all input columns instead of none.
				if (!string.IsNullOrEmpty(inputColumns))
				{
					// Если параметры имеются, установить выбранные входные колонки
					var array = inputColumns.Split(',');
					mCheckList.SetSelection(array);
				}
				else
				{
					// иначе выбрать вообще все колонки
					mCheckList.SelectAll();
				}
				break;

			case TypewriterCommand.ChangeOuputColumn:
				// установить выбранную выходную колонку
				var outputColumn = command.GetParamValue(Element.OutputColumnKey);
				mOptionList.SetSelection(outputColumn);
				break;

			case TypewriterCommand.Captions:
				// если пришли новые загловки в командах, обновить все заголовки
				mInputCaption.Text = command.GetParamValue(Element.InputHeaderTextKey).ReplaceNToNewLine();
				mIntermediateCaption.Text = command.GetParamValue(Element.ColumnHeaderTextKey).ReplaceNToNewLine();
				mOutputCaption.Text = command.GetParamValue(Element.OutputHeaderTextKey).ReplaceNToNewLine();
				break;

			case TypewriterCommand.SelectiveInputColumn:
				// если пришла команда на выбор входных колонок, переключить выбиралку
				mCheckList.ToggleColumn(command.GetParamValue(Element.InputColumnKey));
				break;
			case TypewriterCommand.SelectiveOutputColumn:
				// переключить выбиралку
				mOptionList.ToggleColumn(command.GetParamValue(Element.OutputColumnKey));
				break;
		}
	}
	#endregion

	#region Helper methods

	/// <summary>
	/// Получает цвет элемента диаграммы для одного из столбцов эти цвета берутся из легенды
	/// </summary>
	/// <param name="element">Тайпврайтер, данные которого надо перерисовать</param>
	/// <param name="key">Ключ элемента диаграммы</param>
	/// <param name="type">Входная или выходная колонка - критерии выборки легенды</param>
	/// <returns></returns>
	private Color GetBarItemColour(TypewriterControl element, string key, InputOutputEnum type)
	{
		if (element == null)
			return Color.white;

		var legend = element.ColumnLegend.FirstOrDefault(c => c.Key == key);
		if (legend == null)
			return Color.white;

		switch (type)
		{
			case InputOutputEnum.Input:
				// A missing colour on the legend entry falls back to white, the same as a missing
				// entry or a null element.
				return legend.InputColumnColor != null ? legend.InputColumnColor.ToColor() : Color.white;
			case InputOutputEnum.Output:
				return legend.OutputColumnColor != null ? legend.OutputColumnColor.ToColor() : Color.white;
			default:
				return Color.white;
		}
	}

	/// <summary>
	/// Определяет видимость элемента из диаграммы
	/// </summary>
	/// <param name="colourKey">Ключ для поиска элемента</param>
	/// <returns><c>true</c> если элемент видим, <c>false</c> если нет</returns>
	private bool IsColumnPartVisible(string colourKey)
	{
		var legend = Element.ColumnLegend.FirstOrDefault(col => col.Key == colourKey);
		// Keys with no legend entry count as hidden, so their input values are not drawn in the
		// input columns.
		return legend != null ? legend.Visible : false;
	}

	/// <summary>
	/// Обработка клика по коллайдеру
	/// </summary>
	/// <param name="col">На какой коллайдер нажали</param>
	/// <param name="args">Аргументы нажатия мышки</param>
	private void OnCameraColliderClick(Collider col, InputMaster.PointerClickArgs args)
	{
		// One handler serves all three colliders; the collider reference decides which zoom event
		// list is raised.
		if (col == mCameraInputCollider)
		{
			// если тыкнули на входные столбцы
			RaiseList(Element.InputZoomDemandEvent);
		}
		else if (col == mCameraIntermediateCollider)
		{
			// если тыкнули на диаграмму
			RaiseList(Element.GraphZoomDemandEvent);
		}
		else if (col == mCameraOutputCollider)
		{
			// если тыкнули на выходные столбцы, посылаем команду на увеличение
			RaiseList(Element.OutputZoomDemandEvent);
		}
	}

	#endregion

	/// <summary>
	/// Тип входной или выходной колонки
	/// </summary>
	private enum InputOutputEnum
	{
		Input,
		Output,
	}
}
