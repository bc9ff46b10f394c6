namespace Calrivex.i18n {
    
    
    public partial class Language {
        
        public static string GLBL_Copy {
            get {
                return ResourceManager.GetString("GLBL_Copy", resourceCulture);
            }
        }
        
        public static string GLBL_Create {
            get {
                return ResourceManager.GetString("GLBL_Create", resourceCulture);
            }
        }
        
        public static string GLBL_CRITICAL {
            get {
                return ResourceManager.GetString("GLBL_CRITICAL", resourceCulture);
            }
        }
        
        public static string GLBL_Cut {
            get {
                return ResourceManager.GetString("GLBL_Cut", resourceCulture);
            }
        }
        
        public static string GLBL_Delete {
            get {
                return ResourceManager.GetString("GLBL_Delete", resourceCulture);
            }
        }
        
        public static string GLBL_Desktop {
            get {
                return ResourceManager.GetString("GLBL_Desktop", resourceCulture);
            }
        }
        
        public static string GLBL_Done {
            get {
                return ResourceManager.GetString("GLBL_Done", resourceCulture);
            }
        }
        
        public static string GLBL_DrillDown {
            get {
                return ResourceManager.GetString("GLBL_DrillDown", resourceCulture);
            }
        }
        
        public static string GLBL_DrillUp {
            get {
                return ResourceManager.GetString("GLBL_DrillUp", resourceCulture);
            }
        }
        
        public static string GLBL_Edit {
            get {
                return ResourceManager.GetString("GLBL_Edit", resourceCulture);
            }
        }
        
        public static string GLBL_Execute {
            get {
                return ResourceManager.GetString("GLBL_Execute", resourceCulture);
            }
        }
        
        public static string GLBL_Exit {
            get {
                return ResourceManager.GetString("GLBL_Exit", resourceCulture);
            }
        }
        
        public static string GLBL_Export_to_Excel {
            get {
                return ResourceManager.GetString("GLBL_Export_to_Excel", resourceCulture);
            }
        }
        
        public static string GLBL_Filter {
            get {
                return ResourceManager.GetString("GLBL_Filter", resourceCulture);
            }
        }
        
        public static string GLBL_Finish {
            get {
                return ResourceManager.GetString("GLBL_Finish", resourceCulture);
            }
        }
        
        public static string GLBL_General {
            get {
                return ResourceManager.GetString("GLBL_General", resourceCulture);
            }
        }
        
        public static string GLBL_Graph {
            get {
                return ResourceManager.GetString("GLBL_Graph", resourceCulture);
            }
        }
        
        public static string GLBL_Grid {
            get {
                return ResourceManager.GetString("GLBL_Grid", resourceCulture);
            }
        }
        
        public static string GLBL_Group {
            get {
                return ResourceManager.GetString("GLBL_Group", resourceCulture);
            }
        }
        
        public static string GLBL_Home {
            get {
                return ResourceManager.GetString("GLBL_Home", resourceCulture);
            }
        }
        
        public static string GLBL_Load {
            get {
                return ResourceManager.GetString("GLBL_Load", resourceCulture);
            }
        }
        
        public static string GLBL_Main {
            get {
                return ResourceManager.GetString("GLBL_Main", resourceCulture);
            }
        }
        
        public static string GLBL_New {
            get {
                return ResourceManager.GetString("GLBL_New", resourceCulture);
            }
        }
        
        public static string GLBL_New_dashboard {
            get {
                return ResourceManager.GetString("GLBL_New_dashboard", resourceCulture);
            }
        }
        
        public static string GLBL_Next {
            get {
                return ResourceManager.GetString("GLBL_Next", resourceCulture);
            }
        }
        
        public static string GLBL_No {
            get {
                return ResourceManager.GetString("GLBL_No", resourceCulture);
            }
        }
        
        public static string GLBL_None {
            get {
                return ResourceManager.GetString("GLBL_None", resourceCulture);
            }
        }
        
        public static string GLBL_Ok {
            get {
                return ResourceManager.GetString("GLBL_Ok", resourceCulture);
            }
        }
        
        public static string GLBL_Open {
            get {
                return ResourceManager.GetString("GLBL_Open", resourceCulture);
            }
        }
        
        public static string GLBL_Paste {
            get {
                return ResourceManager.GetString("GLBL_Paste", resourceCulture);
            }
        }
        
        public static string GLBL_Print {
            get {
                return ResourceManager.GetString("GLBL_Print", resourceCulture);
            }
        }
        
        public static string GLBL_Properties {
            get {
                return ResourceManager.GetString("GLBL_Properties", resourceCulture);
            }
        }
        
        public static string GLBL_Redo {
            get {
                return ResourceManager.GetString("GLBL_Redo", resourceCulture);
            }
        }
        
        public static string GLBL_Refresh {
            get {
                return ResourceManager.GetString("GLBL_Refresh", resourceCulture);
            }
        }
        
        public static string GLBL_Remove {
            get {
                return ResourceManager.GetString("GLBL_Remove", resourceCulture);
            }
        }
        
        public static string GLBL_Rename {
            get {
                return ResourceManager.GetString("GLBL_Rename", resourceCulture);
            }
        }
        
        public static string GLBL_Report {
            get {
                return ResourceManager.GetString("GLBL_Report", resourceCulture);
            }
        }
        
        public static string GLBL_Restart {
            get {
                return ResourceManager.GetString("GLBL_Restart", resourceCulture);
            }
        }
        
        public static string GLBL_Row {
            get {
                return ResourceManager.GetString("GLBL_Row", resourceCulture);
            }
        }
        
        public static string GLBL_Rows {
            get {
                return ResourceManager.GetString("GLBL_Rows", resourceCulture);
            }
        }
        
        public static string GLBL_Save {
            get {
                return ResourceManager.GetString("GLBL_Save", resourceCulture);
            }
        }
        
        public static string GLBL_SaveAs {
            get {
                return ResourceManager.GetString("GLBL_SaveAs", resourceCulture);
            }
        }
        
        public static string GLBL_Search {
            get {
                return ResourceManager.GetString("GLBL_Search", resourceCulture);
            }
        }
        
        public static string GLBL_Select {
            get {
                return ResourceManager.GetString("GLBL_Select", resourceCulture);
            }
        }
        
        public static string GLBL_Server {
            get {
                return ResourceManager.GetString("GLBL_Server", resourceCulture);
            }
        }
        
        public static string GLBL_Settings {
            get {
                return ResourceManager.GetString("GLBL_Settings", resourceCulture);
            }
        }
        
        public static string GLBL_Start {
            get {
                return ResourceManager.GetString("GLBL_Start", resourceCulture);
            }
        }
        
        public static string GLBL_Stop {
            get {
                return ResourceManager.GetString("GLBL_Stop", resourceCulture);
            }
        }
        
        public static string GLBL_Table {
            get {
                return ResourceManager.GetString("GLBL_Table", resourceCulture);
            }
        }
        
        public static string GLBL_Undo {
            get {
                return ResourceManager.GetString("GLBL_Undo", resourceCulture);
            }
        }
        
        public static string GLBL_Username {
            get {
                return ResourceManager.GetString("GLBL_Username", resourceCulture);
            }
        }
        
        public static string GLBL_Value {
            get {
                return ResourceManager.GetString("GLBL_Value", resourceCulture);
            }
        }
        
        public static string GLBL_Warning {
            get {
                return ResourceManager.GetString("GLBL_Warning", resourceCulture);
            }
        }
        
        public static string GLBL_Yes {
            get {
                return ResourceManager.GetString("GLBL_Yes", resourceCulture);
            }
        }
        
        public static string GLOBAL_Reports {
            get {
                return ResourceManager.GetString("GLOBAL_Reports", resourceCulture);
            }
        }
        
        public static string LIB_Repository_err_xx515 {
            get {
                return ResourceManager.GetString("LIB_Repository_err_xx515", resourceCulture);
            }
        }
        
        public static string LIB_Repository_err_xx516 {
            get {
                return ResourceManager.GetString("LIB_Repository_err_xx516", resourceCulture);
            }
        }
        
        public static string LIB_Repository_err_xx517 {
            get {
                return ResourceManager.GetString("LIB_Repository_err_xx517", resourceCulture);
            }
        }
        
        public static string LIB_Repository_err_xx518 {
            get {
                return ResourceManager.GetString("LIB_Repository_err_xx518", resourceCulture);
            }
        }
        
        public static string LIB_Repository_err_xx519 {
            get {
                return ResourceManager.GetString("LIB_Repository_err_xx519", resourceCulture);
            }
        }
        
        public static string LIB_Repository_err_xx520 {
            get {
                return ResourceManager.GetString("LIB_Repository_err_xx520", resourceCulture);
            }
        }
        
        public static string LIB_Repository_err_xx521 {
            get {
                return ResourceManager.GetString("LIB_Repository_err_xx521", resourceCulture);
            }
        }
        
        public static string LIB_Repository_err_xx522 {
            get {
                return ResourceManager.GetString("LIB_Repository_err_xx522", resourceCulture);
            }
        }
        
        public static string LIB_Repository_err_xx523 {
            get {
                return ResourceManager.GetString("LIB_Repository_err_xx523", resourceCulture);
            }
        }
        
        public static string LIB_Repository_err_xx524 {
            get {
                return ResourceManager.GetString("LIB_Repository_err_xx524", resourceCulture);
            }
        }
        
        public static string LIB_Repository_err_xx525 {
            get {
                return ResourceManager.GetString("LIB_Repository_err_xx525", resourceCulture);
            }
        }
        
        public static string LIB_Repository_err_xx526 {
            get {
                return ResourceManager.GetString("LIB_Repository_err_xx526", resourceCulture);
            }
        }
        
        public static string LIB_Repository_err_xx527 {
            get {
                return ResourceManager.GetString("LIB_Repository_err_xx527", resourceCulture);
            }
        }
        
        public static string LIB_Repository_err_xx528 {
            get {
                return ResourceManager.GetString("LIB_Repository_err_xx528", resourceCulture);
            }
        }
        
        public static string LIB_Repository_err_xx529 {
            get {
                return ResourceManager.GetString("LIB_Repository_err_xx529", resourceCulture);
            }
        }
        
        public static string LIB_Repository_err_xx530 {
            get {
                return ResourceManager.GetString("LIB_Repository_err_xx530", resourceCulture);
            }
        }
        
        public static string LIB_Repository_err_xx531 {
            get {
                return ResourceManager.GetString("LIB_Repository_err_xx531", resourceCulture);
            }
        }
        
        public static string LIB_Repository_err_xx532 {
            get {
                return ResourceManager.GetString("LIB_Repository_err_xx532", resourceCulture);
            }
        }
        
        public static string LIB_Repository_err_xx533 {
            get {
                return ResourceManager.GetString("LIB_Repository_err_xx533", resourceCulture);
            }
        }
        
        public static string LIB_Repository_err_xx534 {
            get {
                return ResourceManager.GetString("LIB_Repository_err_xx534", resourceCulture);
            }
        }
        
        public static string LIB_Repository_err_xx535 {
            get {
                return ResourceManager.GetString("LIB_Repository_err_xx535", resourceCulture);
            }
        }
        
        public static string LIB_Repository_err_xx536 {
            get {
                return ResourceManager.GetString("LIB_Repository_err_xx536", resourceCulture);
            }
        }
        
        public static string LIB_Repository_err_xx537 {
            get {
                return ResourceManager.GetString("LIB_Repository_err_xx537", resourceCulture);
            }
        }
        
        public static string LIB_Repository_err_xx538 {
            get {
                return ResourceManager.GetString("LIB_Repository_err_xx538", resourceCulture);
            }
        }
        
        public static string LIB_Repository_err_xx539 {
            get {
                return ResourceManager.GetString("LIB_Repository_err_xx539", resourceCulture);
            }
        }
        
        public static string LIB_Repository_err_xx540 {
            get {
                return ResourceManager.GetString("LIB_Repository_err_xx540", resourceCulture);
            }
        }
        
        public static string MDX_Designer_Edit {
            get {
                return ResourceManager.GetString("MDX_Designer_Edit", resourceCulture);
            }
        }
        
        public static string MDXDsgn_Merge_Cells {
            get {
                return ResourceManager.GetString("MDXDsgn_Merge_Cells", resourceCulture);
            }
        }
        
        public static string MDXDsgn_RprtDsgnCtrl_About {
            get {
                return ResourceManager.GetString("MDXDsgn_RprtDsgnCtrl_About", resourceCulture);
            }
        }
        
        public static string MDXDsgn_RprtDsgnCtrl_AddGrp {
            get {
                return ResourceManager.GetString("MDXDsgn_RprtDsgnCtrl_AddGrp", resourceCulture);
            }
        }
        
        public static string MDXDsgn_RprtDsgnCtrl_AddPnl {
            get {
                return ResourceManager.GetString("MDXDsgn_RprtDsgnCtrl_AddPnl", resourceCulture);
            }
        }
        
        public static string MDXDsgn_RprtDsgnCtrl_AnlDsktp {
            get {
                return ResourceManager.GetString("MDXDsgn_RprtDsgnCtrl_AnlDsktp", resourceCulture);
            }
        }
        
        public static string MDXDsgn_RprtDsgnCtrl_Area {
            get {
                return ResourceManager.GetString("MDXDsgn_RprtDsgnCtrl_Area", resourceCulture);
            }
        }
        
        public static string MDXDsgn_RprtDsgnCtrl_Auto {
            get {
                return ResourceManager.GetString("MDXDsgn_RprtDsgnCtrl_Auto", resourceCulture);
            }
        }
        
        public static string MDXDsgn_RprtDsgnCtrl_Avg {
            get {
                return ResourceManager.GetString("MDXDsgn_RprtDsgnCtrl_Avg", resourceCulture);
            }
        }
        
        public static string MDXDsgn_RprtDsgnCtrl_AvgVlHgh {
            get {
                return ResourceManager.GetString("MDXDsgn_RprtDsgnCtrl_AvgVlHgh", resourceCulture);
            }
        }
        
        public static string MDXDsgn_RprtDsgnCtrl_Bar {
            get {
                return ResourceManager.GetString("MDXDsgn_RprtDsgnCtrl_Bar", resourceCulture);
            }
        }
        
        public static string MDXDsgn_RprtDsgnCtrl_CfgAnl {
            get {
                return ResourceManager.GetString("MDXDsgn_RprtDsgnCtrl_CfgAnl", resourceCulture);
            }
        }
        
        public static string MDXDsgn_RprtDsgnCtrl_CfgDefCn {
            get {
                return ResourceManager.GetString("MDXDsgn_RprtDsgnCtrl_CfgDefCn", resourceCulture);
            }
        }
        
        public static string MDXDsgn_RprtDsgnCtrl_CfgRpt {
            get {
                return ResourceManager.GetString("MDXDsgn_RprtDsgnCtrl_CfgRpt", resourceCulture);
            }
        }
        
        public static string MDXDsgn_RprtDsgnCtrl_ChngOrnt {
            get {
                return ResourceManager.GetString("MDXDsgn_RprtDsgnCtrl_ChngOrnt", resourceCulture);
            }
        }
        
        public static string MDXDsgn_RprtDsgnCtrl_ChrtVw {
            get {
                return ResourceManager.GetString("MDXDsgn_RprtDsgnCtrl_ChrtVw", resourceCulture);
            }
        }
        
        public static string MDXDsgn_RprtDsgnCtrl_ClmnAsPnt {
            get {
                return ResourceManager.GetString("MDXDsgn_RprtDsgnCtrl_ClmnAsPnt", resourceCulture);
            }
        }
        
        public static string MDXDsgn_RprtDsgnCtrl_CrtClr {
            get {
                return ResourceManager.GetString("MDXDsgn_RprtDsgnCtrl_CrtClr", resourceCulture);
            }
        }
        
        public static string MDXDsgn_RprtDsgnCtrl_CrtLgnd {
            get {
                return ResourceManager.GetString("MDXDsgn_RprtDsgnCtrl_CrtLgnd", resourceCulture);
            }
        }
        
        public static string MDXDsgn_RprtDsgnCtrl_CrtSty {
            get {
                return ResourceManager.GetString("MDXDsgn_RprtDsgnCtrl_CrtSty", resourceCulture);
            }
        }
        
        public static string MDXDsgn_RprtDsgnCtrl_Design {
            get {
                return ResourceManager.GetString("MDXDsgn_RprtDsgnCtrl_Design", resourceCulture);
            }
        }
        
        public static string MDXDsgn_RprtDsgnCtrl_Diff {
            get {
                return ResourceManager.GetString("MDXDsgn_RprtDsgnCtrl_Diff", resourceCulture);
            }
        }
        
        public static string MDXDsgn_RprtDsgnCtrl_Dsptn {
            get {
                return ResourceManager.GetString("MDXDsgn_RprtDsgnCtrl_Dsptn", resourceCulture);
            }
        }
        
        public static string MDXDsgn_RprtDsgnCtrl_Dupe {
            get {
                return ResourceManager.GetString("MDXDsgn_RprtDsgnCtrl_Dupe", resourceCulture);
            }
        }
        
        public static string MDXDsgn_RprtDsgnCtrl_East {
            get {
                return ResourceManager.GetString("MDXDsgn_RprtDsgnCtrl_East", resourceCulture);
            }
        }
        
        public static string MDXDsgn_RprtDsgnCtrl_Exponent {
            get {
                return ResourceManager.GetString("MDXDsgn_RprtDsgnCtrl_Exponent", resourceCulture);
            }
        }
        
        public static string MDXDsgn_RprtDsgnCtrl_Fourier {
            get {
                return ResourceManager.GetString("MDXDsgn_RprtDsgnCtrl_Fourier", resourceCulture);
            }
        }
        
        public static string MDXDsgn_RprtDsgnCtrl_GrpsAndPnls {
            get {
                return ResourceManager.GetString("MDXDsgn_RprtDsgnCtrl_GrpsAndPnls", resourceCulture);
            }
        }
        
        public static string MDXDsgn_RprtDsgnCtrl_Help {
            get {
                return ResourceManager.GetString("MDXDsgn_RprtDsgnCtrl_Help", resourceCulture);
            }
        }
        
        public static string MDXDsgn_RprtDsgnCtrl_Horizontal {
            get {
                return ResourceManager.GetString("MDXDsgn_RprtDsgnCtrl_Horizontal", resourceCulture);
            }
        }
        
        public static string MDXDsgn_RprtDsgnCtrl_HrzVarWdth {
            get {
                return ResourceManager.GetString("MDXDsgn_RprtDsgnCtrl_HrzVarWdth", resourceCulture);
            }
        }
        
        public static string MDXDsgn_RprtDsgnCtrl_HtSpt {
            get {
                return ResourceManager.GetString("MDXDsgn_RprtDsgnCtrl_HtSpt", resourceCulture);
            }
        }
        
        public static string MDXDsgn_RprtDsgnCtrl_Line {
            get {
                return ResourceManager.GetString("MDXDsgn_RprtDsgnCtrl_Line", resourceCulture);
            }
        }
        
        public static string MDXDsgn_RprtDsgnCtrl_Logarithmic {
            get {
                return ResourceManager.GetString("MDXDsgn_RprtDsgnCtrl_Logarithmic", resourceCulture);
            }
        }
        
        public static string MDXDsgn_RprtDsgnCtrl_MaxValHgh {
            get {
                return ResourceManager.GetString("MDXDsgn_RprtDsgnCtrl_MaxValHgh", resourceCulture);
            }
        }
        
        public static string MDXDsgn_RprtDsgnCtrl_MinVlHgh {
            get {
                return ResourceManager.GetString("MDXDsgn_RprtDsgnCtrl_MinVlHgh", resourceCulture);
            }
        }
        
        public static string MDXDsgn_RprtDsgnCtrl_MvAvg {
            get {
                return ResourceManager.GetString("MDXDsgn_RprtDsgnCtrl_MvAvg", resourceCulture);
            }
        }
        
        public static string MDXDsgn_RprtDsgnCtrl_NoLgnd {
            get {
                return ResourceManager.GetString("MDXDsgn_RprtDsgnCtrl_NoLgnd", resourceCulture);
            }
        }
        
        public static string MDXDsgn_RprtDsgnCtrl_None {
            get {
                return ResourceManager.GetString("MDXDsgn_RprtDsgnCtrl_None", resourceCulture);
            }
        }
        
        public static string MDXDsgn_RprtDsgnCtrl_North {
            get {
                return ResourceManager.GetString("MDXDsgn_RprtDsgnCtrl_North", resourceCulture);
            }
        }
        
        public static string MDXDsgn_RprtDsgnCtrl_NoTrndLn {
            get {
                return ResourceManager.GetString("MDXDsgn_RprtDsgnCtrl_NoTrndLn", resourceCulture);
            }
        }
        
        public static string MDXDsgn_RprtDsgnCtrl_NrmVw {
            get {
                return ResourceManager.GetString("MDXDsgn_RprtDsgnCtrl_NrmVw", resourceCulture);
            }
        }
        
        public static string MDXDsgn_RprtDsgnCtrl_NwAnl {
            get {
                return ResourceManager.GetString("MDXDsgn_RprtDsgnCtrl_NwAnl", resourceCulture);
            }
        }
        
        public static string MDXDsgn_RprtDsgnCtrl_NwAnlonDfCon {
            get {
                return ResourceManager.GetString("MDXDsgn_RprtDsgnCtrl_NwAnlonDfCon", resourceCulture);
            }
        }
        
        public static string MDXDsgn_RprtDsgnCtrl_NwWndw {
            get {
                return ResourceManager.GetString("MDXDsgn_RprtDsgnCtrl_NwWndw", resourceCulture);
            }
        }
        
        public static string MDXDsgn_RprtDsgnCtrl_opnExAnl {
            get {
                return ResourceManager.GetString("MDXDsgn_RprtDsgnCtrl_opnExAnl", resourceCulture);
            }
        }
        
        public static string MDXDsgn_RprtDsgnCtrl_OpnRepo {
            get {
                return ResourceManager.GetString("MDXDsgn_RprtDsgnCtrl_OpnRepo", resourceCulture);
            }
        }
        
        public static string MDXDsgn_RprtDsgnCtrl_Pie {
            get {
                return ResourceManager.GetString("MDXDsgn_RprtDsgnCtrl_Pie", resourceCulture);
            }
        }
        
        public static string MDXDsgn_RprtDsgnCtrl_Ploynom {
            get {
                return ResourceManager.GetString("MDXDsgn_RprtDsgnCtrl_Ploynom", resourceCulture);
            }
        }
        
        public static string MDXDsgn_RprtDsgnCtrl_Polar {
            get {
                return ResourceManager.GetString("MDXDsgn_RprtDsgnCtrl_Polar", resourceCulture);
            }
        }
        
        public static string MDXDsgn_RprtDsgnCtrl_Power {
            get {
                return ResourceManager.GetString("MDXDsgn_RprtDsgnCtrl_Power", resourceCulture);
            }
        }
        
        public static string MDXDsgn_RprtDsgnCtrl_PrcInSer {
            get {
                return ResourceManager.GetString("MDXDsgn_RprtDsgnCtrl_PrcInSer", resourceCulture);
            }
        }
        
        public static string MDXDsgn_RprtDsgnCtrl_PrcInSet {
            get {
                return ResourceManager.GetString("MDXDsgn_RprtDsgnCtrl_PrcInSet", resourceCulture);
            }
        }
        
        public static string MDXDsgn_RprtDsgnCtrl_Radar {
            get {
                return ResourceManager.GetString("MDXDsgn_RprtDsgnCtrl_Radar", resourceCulture);
            }
        }
        
        public static string MDXDsgn_RprtDsgnCtrl_Rank {
            get {
                return ResourceManager.GetString("MDXDsgn_RprtDsgnCtrl_Rank", resourceCulture);
            }
        }
        
        public static string MDXDsgn_RprtDsgnCtrl_Redo {
            get {
                return ResourceManager.GetString("MDXDsgn_RprtDsgnCtrl_Redo", resourceCulture);
            }
        }
        
        public static string MDXDsgn_RprtDsgnCtrl_RmvGrp {
            get {
                return ResourceManager.GetString("MDXDsgn_RprtDsgnCtrl_RmvGrp", resourceCulture);
            }
        }
        
        public static string MDXDsgn_RprtDsgnCtrl_RmvPnl {
            get {
                return ResourceManager.GetString("MDXDsgn_RprtDsgnCtrl_RmvPnl", resourceCulture);
            }
        }
        
        public static string MDXDsgn_RprtDsgnCtrl_SbTtl {
            get {
                return ResourceManager.GetString("MDXDsgn_RprtDsgnCtrl_SbTtl", resourceCulture);
            }
        }
        
        public static string MDXDsgn_RprtDsgnCtrl_SetSrvrMsg {
            get {
                return ResourceManager.GetString("MDXDsgn_RprtDsgnCtrl_SetSrvrMsg", resourceCulture);
            }
        }
        
        public static string MDXDsgn_RprtDsgnCtrl_SetSrvrTtl {
            get {
                return ResourceManager.GetString("MDXDsgn_RprtDsgnCtrl_SetSrvrTtl", resourceCulture);
            }
        }
        
        public static string MDXDsgn_RprtDsgnCtrl_ShwVal {
            get {
                return ResourceManager.GetString("MDXDsgn_RprtDsgnCtrl_ShwVal", resourceCulture);
            }
        }
        
        public static string MDXDsgn_RprtDsgnCtrl_SmClms {
            get {
                return ResourceManager.GetString("MDXDsgn_RprtDsgnCtrl_SmClms", resourceCulture);
            }
        }
        
        public static string MDXDsgn_RprtDsgnCtrl_SmRwClmn {
            get {
                return ResourceManager.GetString("MDXDsgn_RprtDsgnCtrl_SmRwClmn", resourceCulture);
            }
        }
        
        public static string MDXDsgn_RprtDsgnCtrl_SmRws {
            get {
                return ResourceManager.GetString("MDXDsgn_RprtDsgnCtrl_SmRws", resourceCulture);
            }
        }
        
        public static string MDXDsgn_RprtDsgnCtrl_South {
            get {
                return ResourceManager.GetString("MDXDsgn_RprtDsgnCtrl_South", resourceCulture);
            }
        }
        
        public static string MDXDsgn_RprtDsgnCtrl_SrvFrmt {
            get {
                return ResourceManager.GetString("MDXDsgn_RprtDsgnCtrl_SrvFrmt", resourceCulture);
            }
        }
        
        public static string MDXDsgn_RprtDsgnCtrl_Stacked {
            get {
                return ResourceManager.GetString("MDXDsgn_RprtDsgnCtrl_Stacked", resourceCulture);
            }
        }
        
        public static string MDXDsgn_RprtDsgnCtrl_StckBar {
            get {
                return ResourceManager.GetString("MDXDsgn_RprtDsgnCtrl_StckBar", resourceCulture);
            }
        }
        
        public static string MDXDsgn_RprtDsgnCtrl_SttAnlCntr {
            get {
                return ResourceManager.GetString("MDXDsgn_RprtDsgnCtrl_SttAnlCntr", resourceCulture);
            }
        }
        
        public static string MDXDsgn_RprtDsgnCtrl_SvAll {
            get {
                return ResourceManager.GetString("MDXDsgn_RprtDsgnCtrl_SvAll", resourceCulture);
            }
        }
        
        public static string MDXDsgn_RprtDsgnCtrl_SvStaticDsk {
            get {
                return ResourceManager.GetString("MDXDsgn_RprtDsgnCtrl_SvStaticDsk", resourceCulture);
            }
        }
        
        public static string MDXDsgn_RprtDsgnCtrl_SvStaticRepo {
            get {
                return ResourceManager.GetString("MDXDsgn_RprtDsgnCtrl_SvStaticRepo", resourceCulture);
            }
        }
        
        public static string MDXDsgn_RprtDsgnCtrl_SvToDsk {
            get {
                return ResourceManager.GetString("MDXDsgn_RprtDsgnCtrl_SvToDsk", resourceCulture);
            }
        }
        
        public static string MDXDsgn_RprtDsgnCtrl_SvToRepo {
            get {
                return ResourceManager.GetString("MDXDsgn_RprtDsgnCtrl_SvToRepo", resourceCulture);
            }
        }
        
        public static string MDXDsgn_RprtDsgnCtrl_TblSty {
            get {
                return ResourceManager.GetString("MDXDsgn_RprtDsgnCtrl_TblSty", resourceCulture);
            }
        }
        
        public static string MDXDsgn_RprtDsgnCtrl_TblVw {
            get {
                return ResourceManager.GetString("MDXDsgn_RprtDsgnCtrl_TblVw", resourceCulture);
            }
        }
        
        public static string MDXDsgn_RprtDsgnCtrl_Trend {
            get {
                return ResourceManager.GetString("MDXDsgn_RprtDsgnCtrl_Trend", resourceCulture);
            }
        }
        
        public static string MDXDsgn_RprtDsgnCtrl_TrndPrd {
            get {
                return ResourceManager.GetString("MDXDsgn_RprtDsgnCtrl_TrndPrd", resourceCulture);
            }
        }
        
        public static string MDXDsgn_RprtDsgnCtrl_tsDesigner {
            get {
                return ResourceManager.GetString("MDXDsgn_RprtDsgnCtrl_tsDesigner", resourceCulture);
            }
        }
        
        public static string MDXDsgn_RprtDsgnCtrl_tsFileAndPrint {
            get {
                return ResourceManager.GetString("MDXDsgn_RprtDsgnCtrl_tsFileAndPrint", resourceCulture);
            }
        }
        
        public static string MDXDsgn_RprtDsgnCtrl_tsGraphZaSve {
            get {
                return ResourceManager.GetString("MDXDsgn_RprtDsgnCtrl_tsGraphZaSve", resourceCulture);
            }
        }
        
        public static string MDXDsgn_RprtDsgnCtrl_tsTableZaSve {
            get {
                return ResourceManager.GetString("MDXDsgn_RprtDsgnCtrl_tsTableZaSve", resourceCulture);
            }
        }
        
        public static string MDXDsgn_RprtDsgnCtrl_Undo {
            get {
                return ResourceManager.GetString("MDXDsgn_RprtDsgnCtrl_Undo", resourceCulture);
            }
        }
        
        public static string MDXDsgn_RprtDsgnCtrl_UsRegSet {
            get {
                return ResourceManager.GetString("MDXDsgn_RprtDsgnCtrl_UsRegSet", resourceCulture);
            }
        }
        
        public static string MDXDsgn_RprtDsgnCtrl_UsRegSet2 {
            get {
                return ResourceManager.GetString("MDXDsgn_RprtDsgnCtrl_UsRegSet2", resourceCulture);
            }
        }
        
        public static string MDXDsgn_RprtDsgnCtrl_UsRegSet3 {
            get {
                return ResourceManager.GetString("MDXDsgn_RprtDsgnCtrl_UsRegSet3", resourceCulture);
            }
        }
        
        public static string MDXDsgn_RprtDsgnCtrl_ValFrmt {
            get {
                return ResourceManager.GetString("MDXDsgn_RprtDsgnCtrl_ValFrmt", resourceCulture);
            }
        }
        
        public static string MDXDsgn_RprtDsgnCtrl_Vertical {
            get {
                return ResourceManager.GetString("MDXDsgn_RprtDsgnCtrl_Vertical", resourceCulture);
            }
        }
        
        public static string MDXDsgn_RprtDsgnCtrl_VrtVarHgh {
            get {
                return ResourceManager.GetString("MDXDsgn_RprtDsgnCtrl_VrtVarHgh", resourceCulture);
            }
        }
        
        public static string MDXDsgn_RprtDsgnCtrl_West {
            get {
                return ResourceManager.GetString("MDXDsgn_RprtDsgnCtrl_West", resourceCulture);
            }
        }
        
        public static string SCH_EnterSrv_BtnAdd {
            get {
                return ResourceManager.GetString("SCH_EnterSrv_BtnAdd", resourceCulture);
            }
        }
        
        public static string SCH_EnterSrv_BtnTst {
            get {
                return ResourceManager.GetString("SCH_EnterSrv_BtnTst", resourceCulture);
            }
        }
        
        public static string SCH_EnterSrv_StatLbl {
            get {
                return ResourceManager.GetString("SCH_EnterSrv_StatLbl", resourceCulture);
            }
        }
        
        public static string SCH_EnterSrv_Title {
            get {
                return ResourceManager.GetString("SCH_EnterSrv_Title", resourceCulture);
            }
        }
        
        public static string SCH_EnterSrv_TstFail {
            get {
                return ResourceManager.GetString("SCH_EnterSrv_TstFail", resourceCulture);
            }
        }
        
        public static string SCH_EnterSrv_TstPass {
            get {
                return ResourceManager.GetString("SCH_EnterSrv_TstPass", resourceCulture);
            }
        }
        
        public static string SCH_FrmTsk_btnAdd {
            get {
                return ResourceManager.GetString("SCH_FrmTsk_btnAdd", resourceCulture);
            }
        }
    }
}
