/*
 * Builds the MDX design elements for drilling on an axis: drilling a set down to a destination
 * level, drilling a single member up, and drilling a set up. The three builders that produce an
 * expression read their level settings and captions from the target's ExtendedProperties. They
 * gather the axis elements on the target's hierarchy into a tuple through GenerateTuple. Each
 * returns a new element whose code is the MDX expression and whose caption names the operation.
 * Its Hierarchy and Target come from the target, and its ResultType is ResultSet.
 */
using Calrivex.Lib.Olap.Mdx.Generator;

namespace Calrivex.Lib.Factory
{
    /// <summary>
    /// MdxFactory kreira MDX operacije razlaganja i sazimanja (DrillDownSet, DrillUpMember, DrillUpSet, ...)
    /// nad elementima ose.
    /// </summary>
    public partial class MdxFactory
    {
        /// <summary>
        /// Vraca element koji predstavlja razlaganje skupa do odredisnog nivoa.
        /// </summary>
        private MdxDesignElement CreateOperation_DrillDownSet(IMdxDesignCollection axisElements, IMdxDesignCollection axisFunctions, IMdxDesignCollection hierarchyFunctions, MdxDesignElement target)
        {
            // The destination level unique name is pasted verbatim into the MDX, while the
            // destination caption is used only in the display caption.
            string destinationLevelUniqueName = target.ExtendedProperties.GetValue<string>("destination_level");
            string destinationCaption = target.ExtendedProperties.GetValue<string>("destination_caption");

            // Collects every axis element whose Hierarchy equals the target's, keeping the axis
            // order.
            var hrhTuple = new MdxDesignCollection();
            foreach (MdxDesignElement i in axisElements)
            {
                if (i.Hierarchy == target.Hierarchy)
                    hrhTuple.Add(i);
            }
            MdxDesignElement axis0Hrh = this.GenerateTuple(axisElements, hrhTuple, true);
           
            // Descendants with the SELF flag returns only the members of target.Code that lie at
            // the destination level. For example, a year drilled to a month level yields the
            // months of that year, not the year plus its months.
            string drillDownSetExpression = "Descendants(" + target.Code + ", " + destinationLevelUniqueName + ", SELF)";
            // The caption shows both ends of the drill, e.g. DrillDownSet(Year->Month).
            return new MdxDesignElement(
                            MdxDesignElementTypeEnum.MdxOperationDrillDownSet, //type
                            drillDownSetExpression, //code
                            "DrillDownSet(" + target.Caption + "->" + destinationCaption + ")"
                         )
            {
                Hierarchy = target.Hierarchy, 
                ResultType = MdxDesignElementTypeEnum.ResultSet,
                Target = target
            };
        }

        private MdxDesignElement CreateOperation_DrillUpLevel(IMdxDesignCollection axisElements, IMdxDesignCollection axisFunctions, IMdxDesignCollection hierarchyFunctions, MdxDesignElement target)
        {
            return null;
        }

        private MdxDesignElement CreateOperation_DrillUpMember(IMdxDesignCollection axisElements, IMdxDesignCollection axisFunctions, IMdxDesignCollection hierarchyFunctions, MdxDesignElement target)
        {
            // The source and destination level numbers decide how many .Parent steps lead from the
            // target to the member shown after the drill-up.
            int srl = target.ExtendedProperties.GetValue<int>("source_level_num");
            int drl = target.ExtendedProperties.GetValue<int>("destination_level_num");
            string destinationLevelUniqueName = target.ExtendedProperties.GetValue<string>("destination_level");
            string destinationCaption = target.ExtendedProperties.GetValue<string>("destination_caption");

            var hrhTuple = new MdxDesignCollection();
            foreach (MdxDesignElement i in axisElements)
            {
                if (i.Hierarchy == target.Hierarchy)
                    hrhTuple.Add(i);
            }
            MdxDesignElement axis0Hrh = this.GenerateTuple(axisElements, hrhTuple, true);
            string parentPart = string.Empty;
            // Appends one .Parent per level climbed: source 3 and destination 1 give
            // .Parent.Parent. If the source is not deeper than the destination, the suffix stays
            // empty and the target itself is added back.
            for (int i = srl; i > drl; i--)
            {
                parentPart += ".Parent";
            }
            // Doubled braces are literal braces in string.Format. The set keeps the hierarchy's
            // members from the axis tuple, minus those whose parent is the target's parent (the
            // target and its siblings). It then adds the target's ancestor, and Hierarchize
            // returns everything to hierarchy order.
            string drillUpExpression = string.Format("Hierarchize({{Filter(Extract({0}, {1}), NOT {1}.CurrentMember.Parent IS {2}.Parent), {2}{3}}})", axis0Hrh.Code, target.Hierarchy, target.UniqueName, parentPart);

            return new MdxDesignElement(
                            MdxDesignElementTypeEnum.MdxOperationDrillUpMember, //type
                            drillUpExpression, //code
                            "DrillUpMember(" + target.Caption + ")"
                         )
            {
                Hierarchy = target.Hierarchy,
                ResultType = MdxDesignElementTypeEnum.ResultSet,
                Target = target
            };
        }

        private MdxDesignElement CreateOperation_DrillUpSet(IMdxDesignCollection axisElements, IMdxDesignCollection axisFunctions, IMdxDesignCollection hierarchyFunctions, MdxDesignElement target)
        {
            string destinationLevelUniqueName = target.ExtendedProperties.GetValue<string>("destination_level");
            string destinationCaption = target.ExtendedProperties.GetValue<string>("destination_caption");

            var hrhTuple = new MdxDesignCollection();
            foreach (MdxDesignElement i in axisElements)
            {
                if (i.Hierarchy == target.Hierarchy)
                    hrhTuple.Add(i);
            }
            MdxDesignElement axis0Hrh = this.GenerateTuple(axisElements, hrhTuple, false);
            // Drilling up a set replaces each member of the target with its ancestor at the
            // destination level; Generate keeps each distinct ancestor once.
            string drillUpExpression = "Generate({" + target.Code + "}, {Ancestor(" + target.Hierarchy.UniqueName + ".CurrentMember, " + destinationLevelUniqueName + ")})";
            return new MdxDesignElement(
                            MdxDesignElementTypeEnum.MdxOperationDrillUpSet, //type
                            drillUpExpression, //code
                            "DrillUpSet(" + target.Caption + ")"
                         )
            {
                Hierarchy = target.Hierarchy, 
                ResultType = MdxDesignElementTypeEnum.ResultSet,
                Target = target
            };
        }
    }
}
