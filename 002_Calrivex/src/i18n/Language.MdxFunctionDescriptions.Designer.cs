namespace Calrivex.i18n {
    /// <summary>
    ///   Localized resources.
    /// </summary>
    public partial class Language {
        
        public static string WINCTRL_MdxEdtrCtrl_HierarchizeDes {
            get {
                return ResourceManager.GetString("WINCTRL_MdxEdtrCtrl_HierarchizeDes", resourceCulture);
            }
        }
        
        public static string WINCTRL_MdxEdtrCtrl_HierarchyDes {
            get {
                return ResourceManager.GetString("WINCTRL_MdxEdtrCtrl_HierarchyDes", resourceCulture);
            }
        }
        
        public static string WINCTRL_MdxEdtrCtrl_IIfDes {
            get {
                return ResourceManager.GetString("WINCTRL_MdxEdtrCtrl_IIfDes", resourceCulture);
            }
        }
        
        public static string WINCTRL_MdxEdtrCtrl_IntersectDes {
            get {
                return ResourceManager.GetString("WINCTRL_MdxEdtrCtrl_IntersectDes", resourceCulture);
            }
        }
        
        public static string WINCTRL_MdxEdtrCtrl_IsAncestorDes {
            get {
                return ResourceManager.GetString("WINCTRL_MdxEdtrCtrl_IsAncestorDes", resourceCulture);
            }
        }
        
        public static string WINCTRL_MdxEdtrCtrl_ISDes {
            get {
                return ResourceManager.GetString("WINCTRL_MdxEdtrCtrl_ISDes", resourceCulture);
            }
        }
        
        public static string WINCTRL_MdxEdtrCtrl_IsEmptyDes {
            get {
                return ResourceManager.GetString("WINCTRL_MdxEdtrCtrl_IsEmptyDes", resourceCulture);
            }
        }
        
        public static string WINCTRL_MdxEdtrCtrl_IsGenerationDes {
            get {
                return ResourceManager.GetString("WINCTRL_MdxEdtrCtrl_IsGenerationDes", resourceCulture);
            }
        }
        
        public static string WINCTRL_MdxEdtrCtrl_IsLeafDes {
            get {
                return ResourceManager.GetString("WINCTRL_MdxEdtrCtrl_IsLeafDes", resourceCulture);
            }
        }
        
        public static string WINCTRL_MdxEdtrCtrl_IsSiblingDes {
            get {
                return ResourceManager.GetString("WINCTRL_MdxEdtrCtrl_IsSiblingDes", resourceCulture);
            }
        }
        
        public static string WINCTRL_MdxEdtrCtrl_Item0Des {
            get {
                return ResourceManager.GetString("WINCTRL_MdxEdtrCtrl_Item0Des", resourceCulture);
            }
        }
        
        public static string WINCTRL_MdxEdtrCtrl_Item1Des {
            get {
                return ResourceManager.GetString("WINCTRL_MdxEdtrCtrl_Item1Des", resourceCulture);
            }
        }
        
        public static string WINCTRL_MdxEdtrCtrl_ItemXDes {
            get {
                return ResourceManager.GetString("WINCTRL_MdxEdtrCtrl_ItemXDes", resourceCulture);
            }
        }
        
        public static string WINCTRL_MdxEdtrCtrl_KPICurrentMemberDes {
            get {
                return ResourceManager.GetString("WINCTRL_MdxEdtrCtrl_KPICurrentMemberDes", resourceCulture);
            }
        }
        
        public static string WINCTRL_MdxEdtrCtrl_KPIGoalDes {
            get {
                return ResourceManager.GetString("WINCTRL_MdxEdtrCtrl_KPIGoalDes", resourceCulture);
            }
        }
        
        public static string WINCTRL_MdxEdtrCtrl_KPIStatusDes {
            get {
                return ResourceManager.GetString("WINCTRL_MdxEdtrCtrl_KPIStatusDes", resourceCulture);
            }
        }
        
        public static string WINCTRL_MdxEdtrCtrl_KPITrendDes {
            get {
                return ResourceManager.GetString("WINCTRL_MdxEdtrCtrl_KPITrendDes", resourceCulture);
            }
        }
        
        public static string WINCTRL_MdxEdtrCtrl_KPIValueDes {
            get {
                return ResourceManager.GetString("WINCTRL_MdxEdtrCtrl_KPIValueDes", resourceCulture);
            }
        }
        
        public static string WINCTRL_MdxEdtrCtrl_KPIWeightDes {
            get {
                return ResourceManager.GetString("WINCTRL_MdxEdtrCtrl_KPIWeightDes", resourceCulture);
            }
        }
        
        public static string WINCTRL_MdxEdtrCtrl_LagDes {
            get {
                return ResourceManager.GetString("WINCTRL_MdxEdtrCtrl_LagDes", resourceCulture);
            }
        }
        
        public static string WINCTRL_MdxEdtrCtrl_LastChildeDes {
            get {
                return ResourceManager.GetString("WINCTRL_MdxEdtrCtrl_LastChildeDes", resourceCulture);
            }
        }
        
        public static string WINCTRL_MdxEdtrCtrl_LastPeriodsDes {
            get {
                return ResourceManager.GetString("WINCTRL_MdxEdtrCtrl_LastPeriodsDes", resourceCulture);
            }
        }
        
        public static string WINCTRL_MdxEdtrCtrl_LastSiblingDes {
            get {
                return ResourceManager.GetString("WINCTRL_MdxEdtrCtrl_LastSiblingDes", resourceCulture);
            }
        }
        
        public static string WINCTRL_MdxEdtrCtrl_LeadDes {
            get {
                return ResourceManager.GetString("WINCTRL_MdxEdtrCtrl_LeadDes", resourceCulture);
            }
        }
        
        public static string WINCTRL_MdxEdtrCtrl_LeavesDes {
            get {
                return ResourceManager.GetString("WINCTRL_MdxEdtrCtrl_LeavesDes", resourceCulture);
            }
        }
        
        public static string WINCTRL_MdxEdtrCtrl_LEVELDes {
            get {
                return ResourceManager.GetString("WINCTRL_MdxEdtrCtrl_LEVELDes", resourceCulture);
            }
        }
        
        public static string WINCTRL_MdxEdtrCtrl_LevelDes1 {
            get {
                return ResourceManager.GetString("WINCTRL_MdxEdtrCtrl_LevelDes1", resourceCulture);
            }
        }
        
        public static string WINCTRL_MdxEdtrCtrl_LevelsDes {
            get {
                return ResourceManager.GetString("WINCTRL_MdxEdtrCtrl_LevelsDes", resourceCulture);
            }
        }
        
        public static string WINCTRL_MdxEdtrCtrl_Line {
            get {
                return ResourceManager.GetString("WINCTRL_MdxEdtrCtrl_Line", resourceCulture);
            }
        }
        
        public static string WINCTRL_MdxEdtrCtrl_LinkMemberDes {
            get {
                return ResourceManager.GetString("WINCTRL_MdxEdtrCtrl_LinkMemberDes", resourceCulture);
            }
        }
        
        public static string WINCTRL_MdxEdtrCtrl_LinRegInterceptDes {
            get {
                return ResourceManager.GetString("WINCTRL_MdxEdtrCtrl_LinRegInterceptDes", resourceCulture);
            }
        }
        
        public static string WINCTRL_MdxEdtrCtrl_LinRegPointDes {
            get {
                return ResourceManager.GetString("WINCTRL_MdxEdtrCtrl_LinRegPointDes", resourceCulture);
            }
        }
        
        public static string WINCTRL_MdxEdtrCtrl_LinRegR2Des {
            get {
                return ResourceManager.GetString("WINCTRL_MdxEdtrCtrl_LinRegR2Des", resourceCulture);
            }
        }
        
        public static string WINCTRL_MdxEdtrCtrl_LinRegSlopeDes {
            get {
                return ResourceManager.GetString("WINCTRL_MdxEdtrCtrl_LinRegSlopeDes", resourceCulture);
            }
        }
        
        public static string WINCTRL_MdxEdtrCtrl_LinRegVarianceDes {
            get {
                return ResourceManager.GetString("WINCTRL_MdxEdtrCtrl_LinRegVarianceDes", resourceCulture);
            }
        }
        
        public static string WINCTRL_MdxEdtrCtrl_LookupCubeDes {
            get {
                return ResourceManager.GetString("WINCTRL_MdxEdtrCtrl_LookupCubeDes", resourceCulture);
            }
        }
        
        public static string WINCTRL_MdxEdtrCtrl_ManEdtMsg1 {
            get {
                return ResourceManager.GetString("WINCTRL_MdxEdtrCtrl_ManEdtMsg1", resourceCulture);
            }
        }
        
        public static string WINCTRL_MdxEdtrCtrl_ManEdtMsg2 {
            get {
                return ResourceManager.GetString("WINCTRL_MdxEdtrCtrl_ManEdtMsg2", resourceCulture);
            }
        }
        
        public static string WINCTRL_MdxEdtrCtrl_ManEdtTitle {
            get {
                return ResourceManager.GetString("WINCTRL_MdxEdtrCtrl_ManEdtTitle", resourceCulture);
            }
        }
        
        public static string WINCTRL_MdxEdtrCtrl_MaxDes {
            get {
                return ResourceManager.GetString("WINCTRL_MdxEdtrCtrl_MaxDes", resourceCulture);
            }
        }
        
        public static string WINCTRL_MdxEdtrCtrl_MeasureGroupMeasuresDes {
            get {
                return ResourceManager.GetString("WINCTRL_MdxEdtrCtrl_MeasureGroupMeasuresDes", resourceCulture);
            }
        }
        
        public static string WINCTRL_MdxEdtrCtrl_MeasuresDes {
            get {
                return ResourceManager.GetString("WINCTRL_MdxEdtrCtrl_MeasuresDes", resourceCulture);
            }
        }
        
        public static string WINCTRL_MdxEdtrCtrl_MedianDes {
            get {
                return ResourceManager.GetString("WINCTRL_MdxEdtrCtrl_MedianDes", resourceCulture);
            }
        }
        
        public static string WINCTRL_MdxEdtrCtrl_MEMBERDes {
            get {
                return ResourceManager.GetString("WINCTRL_MdxEdtrCtrl_MEMBERDes", resourceCulture);
            }
        }
        
        public static string WINCTRL_MdxEdtrCtrl_MembersDes {
            get {
                return ResourceManager.GetString("WINCTRL_MdxEdtrCtrl_MembersDes", resourceCulture);
            }
        }
        
        public static string WINCTRL_MdxEdtrCtrl_MembersDes1 {
            get {
                return ResourceManager.GetString("WINCTRL_MdxEdtrCtrl_MembersDes1", resourceCulture);
            }
        }
        
        public static string WINCTRL_MdxEdtrCtrl_MemberToStrDes {
            get {
                return ResourceManager.GetString("WINCTRL_MdxEdtrCtrl_MemberToStrDes", resourceCulture);
            }
        }
        
        public static string WINCTRL_MdxEdtrCtrl_MemberValueDes {
            get {
                return ResourceManager.GetString("WINCTRL_MdxEdtrCtrl_MemberValueDes", resourceCulture);
            }
        }
        
        public static string WINCTRL_MdxEdtrCtrl_MinDes {
            get {
                return ResourceManager.GetString("WINCTRL_MdxEdtrCtrl_MinDes", resourceCulture);
            }
        }
        
        public static string WINCTRL_MdxEdtrCtrl_MsgBxMsg01 {
            get {
                return ResourceManager.GetString("WINCTRL_MdxEdtrCtrl_MsgBxMsg01", resourceCulture);
            }
        }
        
        public static string WINCTRL_MdxEdtrCtrl_MsgBxMsg02 {
            get {
                return ResourceManager.GetString("WINCTRL_MdxEdtrCtrl_MsgBxMsg02", resourceCulture);
            }
        }
        
        public static string WINCTRL_MdxEdtrCtrl_MsgBxMsg03 {
            get {
                return ResourceManager.GetString("WINCTRL_MdxEdtrCtrl_MsgBxMsg03", resourceCulture);
            }
        }
        
        public static string WINCTRL_MdxEdtrCtrl_MsgBxMsg04 {
            get {
                return ResourceManager.GetString("WINCTRL_MdxEdtrCtrl_MsgBxMsg04", resourceCulture);
            }
        }
        
        public static string WINCTRL_MdxEdtrCtrl_MsHlp {
            get {
                return ResourceManager.GetString("WINCTRL_MdxEdtrCtrl_MsHlp", resourceCulture);
            }
        }
        
        public static string WINCTRL_MdxEdtrCtrl_MsHlpDes {
            get {
                return ResourceManager.GetString("WINCTRL_MdxEdtrCtrl_MsHlpDes", resourceCulture);
            }
        }
        
        public static string WINCTRL_MdxEdtrCtrl_MsHlpTitle {
            get {
                return ResourceManager.GetString("WINCTRL_MdxEdtrCtrl_MsHlpTitle", resourceCulture);
            }
        }
        
        public static string WINCTRL_MdxEdtrCtrl_MtdDes {
            get {
                return ResourceManager.GetString("WINCTRL_MdxEdtrCtrl_MtdDes", resourceCulture);
            }
        }
        
        public static string WINCTRL_MdxEdtrCtrl_NameDes {
            get {
                return ResourceManager.GetString("WINCTRL_MdxEdtrCtrl_NameDes", resourceCulture);
            }
        }
        
        public static string WINCTRL_MdxEdtrCtrl_NameToSetDes {
            get {
                return ResourceManager.GetString("WINCTRL_MdxEdtrCtrl_NameToSetDes", resourceCulture);
            }
        }
        
        public static string WINCTRL_MdxEdtrCtrl_NextMemberDes {
            get {
                return ResourceManager.GetString("WINCTRL_MdxEdtrCtrl_NextMemberDes", resourceCulture);
            }
        }
        
        public static string WINCTRL_MdxEdtrCtrl_NON_EMPTYDes {
            get {
                return ResourceManager.GetString("WINCTRL_MdxEdtrCtrl_NON_EMPTYDes", resourceCulture);
            }
        }
        
        public static string WINCTRL_MdxEdtrCtrl_NonEmptyCrossJoinDes {
            get {
                return ResourceManager.GetString("WINCTRL_MdxEdtrCtrl_NonEmptyCrossJoinDes", resourceCulture);
            }
        }
        
        public static string WINCTRL_MdxEdtrCtrl_NonEmptyDes {
            get {
                return ResourceManager.GetString("WINCTRL_MdxEdtrCtrl_NonEmptyDes", resourceCulture);
            }
        }
        
        public static string WINCTRL_MdxEdtrCtrl_NOTDes {
            get {
                return ResourceManager.GetString("WINCTRL_MdxEdtrCtrl_NOTDes", resourceCulture);
            }
        }
        
        public static string WINCTRL_MdxEdtrCtrl_ON_AXIS_0Des {
            get {
                return ResourceManager.GetString("WINCTRL_MdxEdtrCtrl_ON_AXIS_0Des", resourceCulture);
            }
        }
        
        public static string WINCTRL_MdxEdtrCtrl_ON_AXIS_1Des {
            get {
                return ResourceManager.GetString("WINCTRL_MdxEdtrCtrl_ON_AXIS_1Des", resourceCulture);
            }
        }
        
        public static string WINCTRL_MdxEdtrCtrl_ON_COLUMNSDes {
            get {
                return ResourceManager.GetString("WINCTRL_MdxEdtrCtrl_ON_COLUMNSDes", resourceCulture);
            }
        }
        
        public static string WINCTRL_MdxEdtrCtrl_ON_ROWSDes {
            get {
                return ResourceManager.GetString("WINCTRL_MdxEdtrCtrl_ON_ROWSDes", resourceCulture);
            }
        }
        
        public static string WINCTRL_MdxEdtrCtrl_OpeningPeriodDes {
            get {
                return ResourceManager.GetString("WINCTRL_MdxEdtrCtrl_OpeningPeriodDes", resourceCulture);
            }
        }
        
        public static string WINCTRL_MdxEdtrCtrl_OrderDes {
            get {
                return ResourceManager.GetString("WINCTRL_MdxEdtrCtrl_OrderDes", resourceCulture);
            }
        }
        
        public static string WINCTRL_MdxEdtrCtrl_ORDes {
            get {
                return ResourceManager.GetString("WINCTRL_MdxEdtrCtrl_ORDes", resourceCulture);
            }
        }
        
        public static string WINCTRL_MdxEdtrCtrl_OrdinalDes {
            get {
                return ResourceManager.GetString("WINCTRL_MdxEdtrCtrl_OrdinalDes", resourceCulture);
            }
        }
        
        public static string WINCTRL_MdxEdtrCtrl_ParallelPeriodDes {
            get {
                return ResourceManager.GetString("WINCTRL_MdxEdtrCtrl_ParallelPeriodDes", resourceCulture);
            }
        }
        
        public static string WINCTRL_MdxEdtrCtrl_ParentDes {
            get {
                return ResourceManager.GetString("WINCTRL_MdxEdtrCtrl_ParentDes", resourceCulture);
            }
        }
        
        public static string WINCTRL_MdxEdtrCtrl_PeriodsToDateDes {
            get {
                return ResourceManager.GetString("WINCTRL_MdxEdtrCtrl_PeriodsToDateDes", resourceCulture);
            }
        }
        
        public static string WINCTRL_MdxEdtrCtrl_PredictDes {
            get {
                return ResourceManager.GetString("WINCTRL_MdxEdtrCtrl_PredictDes", resourceCulture);
            }
        }
        
        public static string WINCTRL_MdxEdtrCtrl_PrevMemberDes {
            get {
                return ResourceManager.GetString("WINCTRL_MdxEdtrCtrl_PrevMemberDes", resourceCulture);
            }
        }
        
        public static string WINCTRL_MdxEdtrCtrl_PropertiesDes {
            get {
                return ResourceManager.GetString("WINCTRL_MdxEdtrCtrl_PropertiesDes", resourceCulture);
            }
        }
        
        public static string WINCTRL_MdxEdtrCtrl_PstDocEnd {
            get {
                return ResourceManager.GetString("WINCTRL_MdxEdtrCtrl_PstDocEnd", resourceCulture);
            }
        }
        
        public static string WINCTRL_MdxEdtrCtrl_QtdDes {
            get {
                return ResourceManager.GetString("WINCTRL_MdxEdtrCtrl_QtdDes", resourceCulture);
            }
        }
        
        public static string WINCTRL_MdxEdtrCtrl_RankDes {
            get {
                return ResourceManager.GetString("WINCTRL_MdxEdtrCtrl_RankDes", resourceCulture);
            }
        }
        
        public static string WINCTRL_MdxEdtrCtrl_Rdy {
            get {
                return ResourceManager.GetString("WINCTRL_MdxEdtrCtrl_Rdy", resourceCulture);
            }
        }
        
        public static string WINCTRL_MdxEdtrCtrl_RollupChildrenDes {
            get {
                return ResourceManager.GetString("WINCTRL_MdxEdtrCtrl_RollupChildrenDes", resourceCulture);
            }
        }
        
        public static string WINCTRL_MdxEdtrCtrl_RootDes {
            get {
                return ResourceManager.GetString("WINCTRL_MdxEdtrCtrl_RootDes", resourceCulture);
            }
        }
        
        public static string WINCTRL_MdxEdtrCtrl_Rplc {
            get {
                return ResourceManager.GetString("WINCTRL_MdxEdtrCtrl_Rplc", resourceCulture);
            }
        }
        
        public static string WINCTRL_MdxEdtrCtrl_SELECT_On_0_On_1Des {
            get {
                return ResourceManager.GetString("WINCTRL_MdxEdtrCtrl_SELECT_On_0_On_1Des", resourceCulture);
            }
        }
        
        public static string WINCTRL_MdxEdtrCtrl_SELECT_On_0Des {
            get {
                return ResourceManager.GetString("WINCTRL_MdxEdtrCtrl_SELECT_On_0Des", resourceCulture);
            }
        }
        
        public static string WINCTRL_MdxEdtrCtrl_SELECTDes {
            get {
                return ResourceManager.GetString("WINCTRL_MdxEdtrCtrl_SELECTDes", resourceCulture);
            }
        }
        
        public static string WINCTRL_MdxEdtrCtrl_SELF_AFTER_BEFOREDes {
            get {
                return ResourceManager.GetString("WINCTRL_MdxEdtrCtrl_SELF_AFTER_BEFOREDes", resourceCulture);
            }
        }
        
        public static string WINCTRL_MdxEdtrCtrl_SELF_AND_AFTERDes {
            get {
                return ResourceManager.GetString("WINCTRL_MdxEdtrCtrl_SELF_AND_AFTERDes", resourceCulture);
            }
        }
        
        public static string WINCTRL_MdxEdtrCtrl_SELF_AND_BEFOREDes {
            get {
                return ResourceManager.GetString("WINCTRL_MdxEdtrCtrl_SELF_AND_BEFOREDes", resourceCulture);
            }
        }
        
        public static string WINCTRL_MdxEdtrCtrl_SELFDes {
            get {
                return ResourceManager.GetString("WINCTRL_MdxEdtrCtrl_SELFDes", resourceCulture);
            }
        }
        
        public static string WINCTRL_MdxEdtrCtrl_SETDes {
            get {
                return ResourceManager.GetString("WINCTRL_MdxEdtrCtrl_SETDes", resourceCulture);
            }
        }
        
        public static string WINCTRL_MdxEdtrCtrl_SetToArrayDes {
            get {
                return ResourceManager.GetString("WINCTRL_MdxEdtrCtrl_SetToArrayDes", resourceCulture);
            }
        }
        
        public static string WINCTRL_MdxEdtrCtrl_SetToStrDes {
            get {
                return ResourceManager.GetString("WINCTRL_MdxEdtrCtrl_SetToStrDes", resourceCulture);
            }
        }
        
        public static string WINCTRL_MdxEdtrCtrl_SiblingsDes {
            get {
                return ResourceManager.GetString("WINCTRL_MdxEdtrCtrl_SiblingsDes", resourceCulture);
            }
        }
        
        public static string WINCTRL_MdxEdtrCtrl_SOLVE_ORDERDes {
            get {
                return ResourceManager.GetString("WINCTRL_MdxEdtrCtrl_SOLVE_ORDERDes", resourceCulture);
            }
        }
        
        public static string WINCTRL_MdxEdtrCtrl_SpltHrz {
            get {
                return ResourceManager.GetString("WINCTRL_MdxEdtrCtrl_SpltHrz", resourceCulture);
            }
        }
        
        public static string WINCTRL_MdxEdtrCtrl_SpltVrt {
            get {
                return ResourceManager.GetString("WINCTRL_MdxEdtrCtrl_SpltVrt", resourceCulture);
            }
        }
        
        public static string WINCTRL_MdxEdtrCtrl_start {
            get {
                return ResourceManager.GetString("WINCTRL_MdxEdtrCtrl_start", resourceCulture);
            }
        }
        
        public static string WINCTRL_MdxEdtrCtrl_StddevDes {
            get {
                return ResourceManager.GetString("WINCTRL_MdxEdtrCtrl_StddevDes", resourceCulture);
            }
        }
        
        public static string WINCTRL_MdxEdtrCtrl_StddevPDes {
            get {
                return ResourceManager.GetString("WINCTRL_MdxEdtrCtrl_StddevPDes", resourceCulture);
            }
        }
        
        public static string WINCTRL_MdxEdtrCtrl_StdevDes {
            get {
                return ResourceManager.GetString("WINCTRL_MdxEdtrCtrl_StdevDes", resourceCulture);
            }
        }
        
        public static string WINCTRL_MdxEdtrCtrl_StdevPDes {
            get {
                return ResourceManager.GetString("WINCTRL_MdxEdtrCtrl_StdevPDes", resourceCulture);
            }
        }
        
        public static string WINCTRL_MdxEdtrCtrl_StripCalculatedMembersDes {
            get {
                return ResourceManager.GetString("WINCTRL_MdxEdtrCtrl_StripCalculatedMembersDes", resourceCulture);
            }
        }
        
        public static string WINCTRL_MdxEdtrCtrl_StrToMemberDes {
            get {
                return ResourceManager.GetString("WINCTRL_MdxEdtrCtrl_StrToMemberDes", resourceCulture);
            }
        }
        
        public static string WINCTRL_MdxEdtrCtrl_StrToSetDes {
            get {
                return ResourceManager.GetString("WINCTRL_MdxEdtrCtrl_StrToSetDes", resourceCulture);
            }
        }
        
        public static string WINCTRL_MdxEdtrCtrl_StrToTupleDes {
            get {
                return ResourceManager.GetString("WINCTRL_MdxEdtrCtrl_StrToTupleDes", resourceCulture);
            }
        }
        
        public static string WINCTRL_MdxEdtrCtrl_StrToValueDes {
            get {
                return ResourceManager.GetString("WINCTRL_MdxEdtrCtrl_StrToValueDes", resourceCulture);
            }
        }
        
        public static string WINCTRL_MdxEdtrCtrl_SubsetDes {
            get {
                return ResourceManager.GetString("WINCTRL_MdxEdtrCtrl_SubsetDes", resourceCulture);
            }
        }
        
        public static string WINCTRL_MdxEdtrCtrl_SumDes {
            get {
                return ResourceManager.GetString("WINCTRL_MdxEdtrCtrl_SumDes", resourceCulture);
            }
        }
        
        public static string WINCTRL_MdxEdtrCtrl_TailDes {
            get {
                return ResourceManager.GetString("WINCTRL_MdxEdtrCtrl_TailDes", resourceCulture);
            }
        }
        
        public static string WINCTRL_MdxEdtrCtrl_THENDes {
            get {
                return ResourceManager.GetString("WINCTRL_MdxEdtrCtrl_THENDes", resourceCulture);
            }
        }
        
        public static string WINCTRL_MdxEdtrCtrl_ToDsgnCpt {
            get {
                return ResourceManager.GetString("WINCTRL_MdxEdtrCtrl_ToDsgnCpt", resourceCulture);
            }
        }
        
        public static string WINCTRL_MdxEdtrCtrl_ToDsgnMsg1 {
            get {
                return ResourceManager.GetString("WINCTRL_MdxEdtrCtrl_ToDsgnMsg1", resourceCulture);
            }
        }
        
        public static string WINCTRL_MdxEdtrCtrl_ToDsgnMsg2 {
            get {
                return ResourceManager.GetString("WINCTRL_MdxEdtrCtrl_ToDsgnMsg2", resourceCulture);
            }
        }
        
        public static string WINCTRL_MdxEdtrCtrl_ToggleDrillDtateDes {
            get {
                return ResourceManager.GetString("WINCTRL_MdxEdtrCtrl_ToggleDrillDtateDes", resourceCulture);
            }
        }
        
        public static string WINCTRL_MdxEdtrCtrl_TopCountDes {
            get {
                return ResourceManager.GetString("WINCTRL_MdxEdtrCtrl_TopCountDes", resourceCulture);
            }
        }
        
        public static string WINCTRL_MdxEdtrCtrl_TopPercentDes {
            get {
                return ResourceManager.GetString("WINCTRL_MdxEdtrCtrl_TopPercentDes", resourceCulture);
            }
        }
        
        public static string WINCTRL_MdxEdtrCtrl_TopSumDes {
            get {
                return ResourceManager.GetString("WINCTRL_MdxEdtrCtrl_TopSumDes", resourceCulture);
            }
        }
        
        public static string WINCTRL_MdxEdtrCtrl_TupleToStrDes {
            get {
                return ResourceManager.GetString("WINCTRL_MdxEdtrCtrl_TupleToStrDes", resourceCulture);
            }
        }
        
        public static string WINCTRL_MdxEdtrCtrl_Typ {
            get {
                return ResourceManager.GetString("WINCTRL_MdxEdtrCtrl_Typ", resourceCulture);
            }
        }
        
        public static string WINCTRL_MdxEdtrCtrl_UnionDes {
            get {
                return ResourceManager.GetString("WINCTRL_MdxEdtrCtrl_UnionDes", resourceCulture);
            }
        }
        
        public static string WINCTRL_MdxEdtrCtrl_UniquNameDes {
            get {
                return ResourceManager.GetString("WINCTRL_MdxEdtrCtrl_UniquNameDes", resourceCulture);
            }
        }
        
        public static string WINCTRL_MdxEdtrCtrl_UnknownMemberDes {
            get {
                return ResourceManager.GetString("WINCTRL_MdxEdtrCtrl_UnknownMemberDes", resourceCulture);
            }
        }
        
        public static string WINCTRL_MdxEdtrCtrl_UnorderDes {
            get {
                return ResourceManager.GetString("WINCTRL_MdxEdtrCtrl_UnorderDes", resourceCulture);
            }
        }
        
        public static string WINCTRL_MdxEdtrCtrl_UserNameDes {
            get {
                return ResourceManager.GetString("WINCTRL_MdxEdtrCtrl_UserNameDes", resourceCulture);
            }
        }
        
        public static string WINCTRL_MdxEdtrCtrl_ValidMeasureDes {
            get {
                return ResourceManager.GetString("WINCTRL_MdxEdtrCtrl_ValidMeasureDes", resourceCulture);
            }
        }
        
        public static string WINCTRL_MdxEdtrCtrl_VALUEDes {
            get {
                return ResourceManager.GetString("WINCTRL_MdxEdtrCtrl_VALUEDes", resourceCulture);
            }
        }
        
        public static string WINCTRL_MdxEdtrCtrl_ValueDes1 {
            get {
                return ResourceManager.GetString("WINCTRL_MdxEdtrCtrl_ValueDes1", resourceCulture);
            }
        }
        
        public static string WINCTRL_MdxEdtrCtrl_VarDes {
            get {
                return ResourceManager.GetString("WINCTRL_MdxEdtrCtrl_VarDes", resourceCulture);
            }
        }
        
        public static string WINCTRL_MdxEdtrCtrl_VarPDes {
            get {
                return ResourceManager.GetString("WINCTRL_MdxEdtrCtrl_VarPDes", resourceCulture);
            }
        }
        
        public static string WINCTRL_MdxEdtrCtrl_VisualTotalsDes {
            get {
                return ResourceManager.GetString("WINCTRL_MdxEdtrCtrl_VisualTotalsDes", resourceCulture);
            }
        }
        
        public static string WINCTRL_MdxEdtrCtrl_WHENDes {
            get {
                return ResourceManager.GetString("WINCTRL_MdxEdtrCtrl_WHENDes", resourceCulture);
            }
        }
        
        public static string WINCTRL_MdxEdtrCtrl_WHEREDes {
            get {
                return ResourceManager.GetString("WINCTRL_MdxEdtrCtrl_WHEREDes", resourceCulture);
            }
        }
        
        public static string WINCTRL_MdxEdtrCtrl_WITH_MEASUREDes {
            get {
                return ResourceManager.GetString("WINCTRL_MdxEdtrCtrl_WITH_MEASUREDes", resourceCulture);
            }
        }
        
        public static string WINCTRL_MdxEdtrCtrl_WITH_MEMBERDes {
            get {
                return ResourceManager.GetString("WINCTRL_MdxEdtrCtrl_WITH_MEMBERDes", resourceCulture);
            }
        }
        
        public static string WINCTRL_MdxEdtrCtrl_WITH_SETDes {
            get {
                return ResourceManager.GetString("WINCTRL_MdxEdtrCtrl_WITH_SETDes", resourceCulture);
            }
        }
        
        public static string WINCTRL_MdxEdtrCtrl_WITHDes {
            get {
                return ResourceManager.GetString("WINCTRL_MdxEdtrCtrl_WITHDes", resourceCulture);
            }
        }
        
        public static string WINCTRL_MdxEdtrCtrl_WtdDes {
            get {
                return ResourceManager.GetString("WINCTRL_MdxEdtrCtrl_WtdDes", resourceCulture);
            }
        }
        
        public static string WINCTRL_MdxEdtrCtrl_wth {
            get {
                return ResourceManager.GetString("WINCTRL_MdxEdtrCtrl_wth", resourceCulture);
            }
        }
        
        public static string WINCTRL_MdxEdtrCtrl_WthtOpn {
            get {
                return ResourceManager.GetString("WINCTRL_MdxEdtrCtrl_WthtOpn", resourceCulture);
            }
        }
        
        public static string WINCTRL_MdxEdtrCtrl_YtdDes {
            get {
                return ResourceManager.GetString("WINCTRL_MdxEdtrCtrl_YtdDes", resourceCulture);
            }
        }
        
        public static string WINCTRL_MdxEleLstCtrl_CellP {
            get {
                return ResourceManager.GetString("WINCTRL_MdxEleLstCtrl_CellP", resourceCulture);
            }
        }
        
        public static string WINCTRL_MdxEleLstCtrl_EdtrTxt {
            get {
                return ResourceManager.GetString("WINCTRL_MdxEleLstCtrl_EdtrTxt", resourceCulture);
            }
        }
    }
}
