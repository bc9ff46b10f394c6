using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Calrivex.i18n;
using Calrivex.Lib.Olap.Core;
using Calrivex.Lib.Olap.Mdx.Generator;
using Calrivex.Lib.Olap.Structure;

namespace Calrivex.Lib.WinControls.Designer
{
    /// <summary>
    /// Fills menus with the design functions that can be added to an axis, a hierarchy, an element
    /// or a member. Each item carries its element in Tag and its function type in Name, which
    /// CalculateMdxFunction reads back.
    /// </summary>
    public class MdxMenuGenerator
    {
        public void CreateAxisFunctions(IOlapElement initiator, ToolStripItemCollection items, EventHandler click)
        {
            Add(items, initiator, click, MdxDesignElementTypeEnum.AxisBestN, Language.WINCTRL_MdxMenGen_BestN);
            Add(items, initiator, click, MdxDesignElementTypeEnum.AxisBestInPercent, Language.WINCTRL_MdxMenGen_BestInN);
            Add(items, initiator, click, MdxDesignElementTypeEnum.AxisBestInSum, Language.WINCTRL_MdxMenGen_BestInSumN);
            Add(items, initiator, click, MdxDesignElementTypeEnum.AxisWorstN, Language.WINCTRL_MdxMenGen_WrstN);
            Add(items, initiator, click, MdxDesignElementTypeEnum.AxisWorstInPercent, Language.WINCTRL_MdxMenGen_WrstInN);
            Add(items, initiator, click, MdxDesignElementTypeEnum.AxisWorstInSum, Language.WINCTRL_MdxMenGen_WrstInSumN);
            items.Add(new ToolStripSeparator());
            Add(items, initiator, click, MdxDesignElementTypeEnum.AxisFirstN, Language.WINCTRL_MdxMenGen_FrstN);
            Add(items, initiator, click, MdxDesignElementTypeEnum.AxisLastN, Language.WINCTRL_MdxMenGen_LstN);
            Add(items, initiator, click, MdxDesignElementTypeEnum.AxisItemN, Language.WINCTRL_MdxMenGen_ItemN);
            items.Add(new ToolStripSeparator());
            Add(items, initiator, click, MdxDesignElementTypeEnum.AxisOrder, Language.WINCTRL_MdxMenGen_Ordr);
            Add(items, initiator, click, MdxDesignElementTypeEnum.AxisOrderByHierarchy, Language.WINCTRL_MdxMenGen_OrdtByHrrchy);
            Add(items, initiator, click, MdxDesignElementTypeEnum.AxisFilter, Language.WINCTRL_MdxEleLstVw_Fltr);
            Add(items, initiator, click, MdxDesignElementTypeEnum.AxisRemoveMembers, Language.WINCTRL_MdxMenGen_RmvMem);
            Add(items, initiator, click, MdxDesignElementTypeEnum.AxisIsolateMembers, Language.WINCTRL_MdxMenGen_Isolate);
            Add(items, initiator, click, MdxDesignElementTypeEnum.AxisWithoutEmpties, Language.WINCTRL_MdxMenGen_WthtEmpt);
            Add(items, initiator, click, MdxDesignElementTypeEnum.AxisContribution, Language.WINCTRL_MdxMenGen_Cntrbtns);
            Add(items, initiator, click, MdxDesignElementTypeEnum.AxisGenerate, Language.WINCTRL_MdxMenGen_FrEach);
        }

        public void CreateHierarchyFunctions(IOlapElement initiator, ToolStripItemCollection items, EventHandler click)
        {
            Hierarchy h = initiator is Hierarchy ? (Hierarchy)initiator : initiator != null ? initiator.Hierarchy : null;
            if (h != null)
                CreateHierarchyFunctions(new List<Hierarchy> { h }, items, click);
        }

        /// <summary>
        /// One submenu per hierarchy when there are several.
        /// </summary>
        public void CreateHierarchyFunctions(List<Hierarchy> hierarchies, ToolStripItemCollection items, EventHandler click)
        {
            foreach (Hierarchy h in hierarchies)
            {
                if (h == null)
                    continue;
                ToolStripItemCollection target = items;
                if (hierarchies.Count > 1)
                {
                    ToolStripMenuItem sub = new ToolStripMenuItem(h.Caption);
                    items.Add(sub);
                    target = sub.DropDownItems;
                }
                Add(target, h, click, MdxDesignElementTypeEnum.HierarchyBestN, Language.WINCTRL_MdxMenGen_BestN);
                Add(target, h, click, MdxDesignElementTypeEnum.HierarchyBestInPercent, Language.WINCTRL_MdxMenGen_BestInN);
                Add(target, h, click, MdxDesignElementTypeEnum.HierarchyBestInSum, Language.WINCTRL_MdxMenGen_BestInSumN);
                Add(target, h, click, MdxDesignElementTypeEnum.HierarchyWorstN, Language.WINCTRL_MdxMenGen_WrstN);
                Add(target, h, click, MdxDesignElementTypeEnum.HierarchyWorstInPercent, Language.WINCTRL_MdxMenGen_WrstInN);
                Add(target, h, click, MdxDesignElementTypeEnum.HierarchyWorstInSum, Language.WINCTRL_MdxMenGen_WrstInSumN);
                target.Add(new ToolStripSeparator());
                Add(target, h, click, MdxDesignElementTypeEnum.HierarchyFirstN, Language.WINCTRL_MdxMenGen_FrstN);
                Add(target, h, click, MdxDesignElementTypeEnum.HierarchyLastN, Language.WINCTRL_MdxMenGen_LstN);
                Add(target, h, click, MdxDesignElementTypeEnum.HierarchyItemN, Language.WINCTRL_MdxMenGen_ItemN);
                target.Add(new ToolStripSeparator());
                Add(target, h, click, MdxDesignElementTypeEnum.HierarchyOrder, Language.WINCTRL_MdxMenGen_Ordr);
                Add(target, h, click, MdxDesignElementTypeEnum.HierarchyOrderByAlphabet, Language.WINCTRL_MdxMenGen_OrdrByAlph);
                Add(target, h, click, MdxDesignElementTypeEnum.HierarchyOrderByHierarchy, Language.WINCTRL_MdxMenGen_OrdtByHrrchy);
                Add(target, h, click, MdxDesignElementTypeEnum.HierarchyFilter, Language.WINCTRL_MdxEleLstVw_Fltr);
                Add(target, h, click, MdxDesignElementTypeEnum.HierarchyRemoveMembers, Language.WINCTRL_MdxMenGen_RmvMem);
                Add(target, h, click, MdxDesignElementTypeEnum.HierarchyIsolateMembers, Language.WINCTRL_MdxMenGen_Isolate);
                Add(target, h, click, MdxDesignElementTypeEnum.HierarchyWithoutEmpties, Language.WINCTRL_MdxMenGen_WthtEmpt);
                Add(target, h, click, MdxDesignElementTypeEnum.HierarchyDrillDownLevel, Language.WINCTRL_MdxMenGen_DrlDwnLvl);
                Add(target, h, click, MdxDesignElementTypeEnum.HierarchyParalleTimeElements, Language.WINCTRL_MdxMenGen_PrllTmEle);
                Add(target, h, click, MdxDesignElementTypeEnum.HierarchyVisualTotals, Language.WINCTRL_MdxMenGen_VisTtl);
            }
        }

        /// <summary>
        /// Functions of one element; a measure gets the accumulated, average and parallel time
        /// values instead of the member navigation.
        /// </summary>
        public void CreateElementFunctions(IOlapElement initiator, ToolStripItemCollection items, EventHandler click)
        {
            if (initiator == null)
                return;
            IOlapElement target = initiator is MdxDesignElement && ((MdxDesignElement)initiator).Target is IOlapElement ? (IOlapElement)((MdxDesignElement)initiator).Target : initiator;
            if (target is Measure)
            {
                ToolStripMenuItem measure = new ToolStripMenuItem(Language.WINCTRL_MdxMenGen_Measure);
                ToolStripMenuItem accu = new ToolStripMenuItem(Language.WINCTRL_MdxMenGen_Measure_Accumulated_Values);
                ToolStripMenuItem avg = new ToolStripMenuItem(Language.WINCTRL_MdxMenGen_Measure_Average_Values);
                Add(accu.DropDownItems, initiator, click, MdxDesignElementTypeEnum.ElementFunctionMeasureAccuValueLevelUp, Language.WINCTRL_MdxMenGen_MEasures_OneLevelUp);
                Add(accu.DropDownItems, initiator, click, MdxDesignElementTypeEnum.ElementFunctionMeasureAccuValueYTD, Language.WINCTRL_MdxMenGen_Measure_Anual);
                Add(accu.DropDownItems, initiator, click, MdxDesignElementTypeEnum.ElementFunctionMeasureAccuValueQTD, Language.WINCTRL_MdxMenGen_Measure_Quarterly);
                Add(accu.DropDownItems, initiator, click, MdxDesignElementTypeEnum.ElementFunctionMeasureAccuValueMTD, Language.WINCTRL_MdxMenGen_Measure_Monthly);
                Add(accu.DropDownItems, initiator, click, MdxDesignElementTypeEnum.ElementFunctionMeasureAccuValueWTD, Language.WINCTRL_MdxMenGen_Measure_Weekly);
                Add(avg.DropDownItems, initiator, click, MdxDesignElementTypeEnum.ElementFunctionMeasureAvgValueLevelUp, Language.WINCTRL_MdxMenGen_MEasures_OneLevelUp);
                Add(avg.DropDownItems, initiator, click, MdxDesignElementTypeEnum.ElementFunctionMeasureAvgValueYTD, Language.WINCTRL_MdxMenGen_Measure_Anual);
                Add(avg.DropDownItems, initiator, click, MdxDesignElementTypeEnum.ElementFunctionMeasureAvgValueQTD, Language.WINCTRL_MdxMenGen_Measure_Quarterly);
                Add(avg.DropDownItems, initiator, click, MdxDesignElementTypeEnum.ElementFunctionMeasureAvgValueMTD, Language.WINCTRL_MdxMenGen_Measure_Monthly);
                Add(avg.DropDownItems, initiator, click, MdxDesignElementTypeEnum.ElementFunctionMeasureAvgValueWTD, Language.WINCTRL_MdxMenGen_Measure_Weekly);
                measure.DropDownItems.Add(accu);
                measure.DropDownItems.Add(avg);
                Add(measure.DropDownItems, initiator, click, MdxDesignElementTypeEnum.ElementFunctionMeasureParallelInTime, Language.WINCTRL_MdxMenGen_Measure_ParallelTime);
                items.Add(measure);
                return;
            }
            Add(items, initiator, click, MdxDesignElementTypeEnum.ElementAggregate, Language.WINCTRL_MdxMenGen_Aggrgt);
            Add(items, initiator, click, MdxDesignElementTypeEnum.ElementCreateMember, Language.WINCTRL_MdxMenGen_CrtMem);
            Add(items, initiator, click, MdxDesignElementTypeEnum.ElementCreateSet, Language.WINCTRL_MdxMenGen_CrtSet);
            items.Add(new ToolStripSeparator());
            Add(items, initiator, click, MdxDesignElementTypeEnum.ElementFunctionChildren, Language.WINCTRL_MdxMenGen_CHILDREN);
            Add(items, initiator, click, MdxDesignElementTypeEnum.ElementFunctionFirstChild, Language.WINCTRL_MdxMenGen_FirstChild);
            Add(items, initiator, click, MdxDesignElementTypeEnum.ElementFunctionLastChild, Language.WINCTRL_MdxMenGen_LastChild);
            Add(items, initiator, click, MdxDesignElementTypeEnum.ElementFunctionFirstSibling, Language.WINCTRL_MdxMenGen_FirstSibling);
            Add(items, initiator, click, MdxDesignElementTypeEnum.ElementFunctionLastSibling, Language.WINCTRL_MdxMenGen_LastSibling);
            Add(items, initiator, click, MdxDesignElementTypeEnum.ElementFunctionParent, Language.WINCTRL_MdxMenGen_Parent);
            Add(items, initiator, click, MdxDesignElementTypeEnum.ElementFunctionAscendants, Language.WINCTRL_MdxMenGen_Ascendants);
            Add(items, initiator, click, MdxDesignElementTypeEnum.ElementFunctionDescendants, Language.WINCTRL_MdxMenGen_Descendants);
            Add(items, initiator, click, MdxDesignElementTypeEnum.ElementFunctionDrillDownLevel, Language.WINCTRL_MdxMenGen_DrlDwnLvl);
            items.Add(new ToolStripSeparator());
            Add(items, initiator, click, MdxDesignElementTypeEnum.ElementFunctionPrev, Language.WINCTRL_MdxMenGen_PrevMember);
            Add(items, initiator, click, MdxDesignElementTypeEnum.ElementFunctionNext, Language.WINCTRL_MdxMenGen_NextMember);
            Add(items, initiator, click, MdxDesignElementTypeEnum.ElementFunctionLag, Language.WINCTRL_MdxMenGen_LagX);
            Add(items, initiator, click, MdxDesignElementTypeEnum.ElementFunctionItem, Language.WINCTRL_MdxMenGen_ItmX);
            Add(items, initiator, click, MdxDesignElementTypeEnum.ElementFunctionParallelPeriods, Language.WINCTRL_MdxMenGen_ParallelPeriods);
            Add(items, initiator, click, MdxDesignElementTypeEnum.ElementFunctionPeriodsToDate, Language.WINCTRL_MdxMenGen_PTD);
            Add(items, initiator, click, MdxDesignElementTypeEnum.ElementFunctionLastPeriods, Language.WINCTRL_MdxMenGen_LastPeriods);
            Add(items, initiator, click, MdxDesignElementTypeEnum.ElementParalleTimeElements, Language.WINCTRL_MdxMenGen_PrllTmEle);
        }

        /// <summary>
        /// A member gets the element functions of its own.
        /// </summary>
        public void CreateMemberFunctions(IOlapElement initiator, ToolStripItemCollection items, EventHandler click)
        {
            if (initiator is Member || (initiator is MdxDesignElement && ((MdxDesignElement)initiator).Target is Member))
                CreateElementFunctions(initiator, items, click);
        }

        /// <summary>
        /// The function type an item created here stands for.
        /// </summary>
        public MdxDesignElementTypeEnum CalculateMdxFunction(ToolStripItem item)
        {
            MdxDesignElementTypeEnum t;
            return Enum.TryParse(item.Name, out t) ? t : MdxDesignElementTypeEnum.Unknown;
        }

        private static void Add(ToolStripItemCollection items, IOlapElement element, EventHandler click, MdxDesignElementTypeEnum type, string caption)
        {
            ToolStripMenuItem item = new ToolStripMenuItem(caption) { Name = type.ToString(), Tag = element };
            item.Click += click;
            items.Add(item);
        }
    }
}
