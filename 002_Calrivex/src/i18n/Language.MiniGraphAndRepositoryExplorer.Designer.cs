namespace Calrivex.i18n {
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    public partial class Language {
        
        public static string WINCTRL_MdxMenGen_LagX {
            get {
                return ResourceManager.GetString("WINCTRL_MdxMenGen_LagX", resourceCulture);
            }
        }
        
        public static string WINCTRL_MdxMenGen_LastChild {
            get {
                return ResourceManager.GetString("WINCTRL_MdxMenGen_LastChild", resourceCulture);
            }
        }
        
        public static string WINCTRL_MdxMenGen_LastPeriods {
            get {
                return ResourceManager.GetString("WINCTRL_MdxMenGen_LastPeriods", resourceCulture);
            }
        }
        
        public static string WINCTRL_MdxMenGen_LastSibling {
            get {
                return ResourceManager.GetString("WINCTRL_MdxMenGen_LastSibling", resourceCulture);
            }
        }
        
        public static string WINCTRL_MdxMenGen_LstN {
            get {
                return ResourceManager.GetString("WINCTRL_MdxMenGen_LstN", resourceCulture);
            }
        }
        
        public static string WINCTRL_MdxMenGen_Measure {
            get {
                return ResourceManager.GetString("WINCTRL_MdxMenGen_Measure", resourceCulture);
            }
        }
        
        public static string WINCTRL_MdxMenGen_Measure_Accumulated_Values {
            get {
                return ResourceManager.GetString("WINCTRL_MdxMenGen_Measure_Accumulated_Values", resourceCulture);
            }
        }
        
        public static string WINCTRL_MdxMenGen_Measure_Anual {
            get {
                return ResourceManager.GetString("WINCTRL_MdxMenGen_Measure_Anual", resourceCulture);
            }
        }
        
        public static string WINCTRL_MdxMenGen_Measure_Average_Values {
            get {
                return ResourceManager.GetString("WINCTRL_MdxMenGen_Measure_Average_Values", resourceCulture);
            }
        }
        
        public static string WINCTRL_MdxMenGen_Measure_Monthly {
            get {
                return ResourceManager.GetString("WINCTRL_MdxMenGen_Measure_Monthly", resourceCulture);
            }
        }
        
        public static string WINCTRL_MdxMenGen_Measure_ParallelTime {
            get {
                return ResourceManager.GetString("WINCTRL_MdxMenGen_Measure_ParallelTime", resourceCulture);
            }
        }
        
        public static string WINCTRL_MdxMenGen_Measure_Quarterly {
            get {
                return ResourceManager.GetString("WINCTRL_MdxMenGen_Measure_Quarterly", resourceCulture);
            }
        }
        
        public static string WINCTRL_MdxMenGen_Measure_Weekly {
            get {
                return ResourceManager.GetString("WINCTRL_MdxMenGen_Measure_Weekly", resourceCulture);
            }
        }
        
        public static string WINCTRL_MdxMenGen_MEasures_OneLevelUp {
            get {
                return ResourceManager.GetString("WINCTRL_MdxMenGen_MEasures_OneLevelUp", resourceCulture);
            }
        }
        
        public static string WINCTRL_MdxMenGen_NextMember {
            get {
                return ResourceManager.GetString("WINCTRL_MdxMenGen_NextMember", resourceCulture);
            }
        }
        
        public static string WINCTRL_MdxMenGen_Ordr {
            get {
                return ResourceManager.GetString("WINCTRL_MdxMenGen_Ordr", resourceCulture);
            }
        }
        
        public static string WINCTRL_MdxMenGen_OrdrByAlph {
            get {
                return ResourceManager.GetString("WINCTRL_MdxMenGen_OrdrByAlph", resourceCulture);
            }
        }
        
        public static string WINCTRL_MdxMenGen_OrdtByHrrchy {
            get {
                return ResourceManager.GetString("WINCTRL_MdxMenGen_OrdtByHrrchy", resourceCulture);
            }
        }
        
        public static string WINCTRL_MdxMenGen_ParallelPeriods {
            get {
                return ResourceManager.GetString("WINCTRL_MdxMenGen_ParallelPeriods", resourceCulture);
            }
        }
        
        public static string WINCTRL_MdxMenGen_Parent {
            get {
                return ResourceManager.GetString("WINCTRL_MdxMenGen_Parent", resourceCulture);
            }
        }
        
        public static string WINCTRL_MdxMenGen_PrevMember {
            get {
                return ResourceManager.GetString("WINCTRL_MdxMenGen_PrevMember", resourceCulture);
            }
        }
        
        public static string WINCTRL_MdxMenGen_PrllTmEle {
            get {
                return ResourceManager.GetString("WINCTRL_MdxMenGen_PrllTmEle", resourceCulture);
            }
        }
        
        public static string WINCTRL_MdxMenGen_PTD {
            get {
                return ResourceManager.GetString("WINCTRL_MdxMenGen_PTD", resourceCulture);
            }
        }
        
        public static string WINCTRL_MdxMenGen_RmvMem {
            get {
                return ResourceManager.GetString("WINCTRL_MdxMenGen_RmvMem", resourceCulture);
            }
        }
        
        public static string WINCTRL_MdxMenGen_VisTtl {
            get {
                return ResourceManager.GetString("WINCTRL_MdxMenGen_VisTtl", resourceCulture);
            }
        }
        
        public static string WINCTRL_MdxMenGen_WrstInN {
            get {
                return ResourceManager.GetString("WINCTRL_MdxMenGen_WrstInN", resourceCulture);
            }
        }
        
        public static string WINCTRL_MdxMenGen_WrstInSumN {
            get {
                return ResourceManager.GetString("WINCTRL_MdxMenGen_WrstInSumN", resourceCulture);
            }
        }
        
        public static string WINCTRL_MdxMenGen_WrstN {
            get {
                return ResourceManager.GetString("WINCTRL_MdxMenGen_WrstN", resourceCulture);
            }
        }
        
        public static string WINCTRL_MdxMenGen_WthtEmpt {
            get {
                return ResourceManager.GetString("WINCTRL_MdxMenGen_WthtEmpt", resourceCulture);
            }
        }
        
        public static string WINCTRL_MdxTransCom_Capt {
            get {
                return ResourceManager.GetString("WINCTRL_MdxTransCom_Capt", resourceCulture);
            }
        }
        
        public static string WINCTRL_MdxTransCom_Des {
            get {
                return ResourceManager.GetString("WINCTRL_MdxTransCom_Des", resourceCulture);
            }
        }
        
        public static string WINCTRL_MdxTree_lblInfo {
            get {
                return ResourceManager.GetString("WINCTRL_MdxTree_lblInfo", resourceCulture);
            }
        }
        
        public static string WINCTRL_MiniGrphCnfg_Appearance {
            get {
                return ResourceManager.GetString("WINCTRL_MiniGrphCnfg_Appearance", resourceCulture);
            }
        }
        
        public static string WINCTRL_MiniGrphCnfg_Automatic {
            get {
                return ResourceManager.GetString("WINCTRL_MiniGrphCnfg_Automatic", resourceCulture);
            }
        }
        
        public static string WINCTRL_MiniGrphCnfg_Average {
            get {
                return ResourceManager.GetString("WINCTRL_MiniGrphCnfg_Average", resourceCulture);
            }
        }
        
        public static string WINCTRL_MiniGrphCnfg_AvgVal {
            get {
                return ResourceManager.GetString("WINCTRL_MiniGrphCnfg_AvgVal", resourceCulture);
            }
        }
        
        public static string WINCTRL_MiniGrphCnfg_AxCtrl {
            get {
                return ResourceManager.GetString("WINCTRL_MiniGrphCnfg_AxCtrl", resourceCulture);
            }
        }
        
        public static string WINCTRL_MiniGrphCnfg_BckDgnl {
            get {
                return ResourceManager.GetString("WINCTRL_MiniGrphCnfg_BckDgnl", resourceCulture);
            }
        }
        
        public static string WINCTRL_MiniGrphCnfg_BckWht {
            get {
                return ResourceManager.GetString("WINCTRL_MiniGrphCnfg_BckWht", resourceCulture);
            }
        }
        
        public static string WINCTRL_MiniGrphCnfg_Behavior {
            get {
                return ResourceManager.GetString("WINCTRL_MiniGrphCnfg_Behavior", resourceCulture);
            }
        }
        
        public static string WINCTRL_MiniGrphCnfg_BrWllCvr {
            get {
                return ResourceManager.GetString("WINCTRL_MiniGrphCnfg_BrWllCvr", resourceCulture);
            }
        }
        
        public static string WINCTRL_MiniGrphCnfg_CellBarSize {
            get {
                return ResourceManager.GetString("WINCTRL_MiniGrphCnfg_CellBarSize", resourceCulture);
            }
        }
        
        public static string WINCTRL_MiniGrphCnfg_ClrGrd {
            get {
                return ResourceManager.GetString("WINCTRL_MiniGrphCnfg_ClrGrd", resourceCulture);
            }
        }
        
        public static string WINCTRL_MiniGrphCnfg_Display {
            get {
                return ResourceManager.GetString("WINCTRL_MiniGrphCnfg_Display", resourceCulture);
            }
        }
        
        public static string WINCTRL_MiniGrphCnfg_DtBr {
            get {
                return ResourceManager.GetString("WINCTRL_MiniGrphCnfg_DtBr", resourceCulture);
            }
        }
        
        public static string WINCTRL_MiniGrphCnfg_ErrLoad01 {
            get {
                return ResourceManager.GetString("WINCTRL_MiniGrphCnfg_ErrLoad01", resourceCulture);
            }
        }
        
        public static string WINCTRL_MiniGrphCnfg_Exponent {
            get {
                return ResourceManager.GetString("WINCTRL_MiniGrphCnfg_Exponent", resourceCulture);
            }
        }
        
        public static string WINCTRL_MiniGrphCnfg_FntSize {
            get {
                return ResourceManager.GetString("WINCTRL_MiniGrphCnfg_FntSize", resourceCulture);
            }
        }
        
        public static string WINCTRL_MiniGrphCnfg_Forecast {
            get {
                return ResourceManager.GetString("WINCTRL_MiniGrphCnfg_Forecast", resourceCulture);
            }
        }
        
        public static string WINCTRL_MiniGrphCnfg_Fourier {
            get {
                return ResourceManager.GetString("WINCTRL_MiniGrphCnfg_Fourier", resourceCulture);
            }
        }
        
        public static string WINCTRL_MiniGrphCnfg_FrcstPrd {
            get {
                return ResourceManager.GetString("WINCTRL_MiniGrphCnfg_FrcstPrd", resourceCulture);
            }
        }
        
        public static string WINCTRL_MiniGrphCnfg_Frst {
            get {
                return ResourceManager.GetString("WINCTRL_MiniGrphCnfg_Frst", resourceCulture);
            }
        }
        
        public static string WINCTRL_MiniGrphCnfg_FwdDgnl {
            get {
                return ResourceManager.GetString("WINCTRL_MiniGrphCnfg_FwdDgnl", resourceCulture);
            }
        }
        
        public static string WINCTRL_MiniGrphCnfg_GrphSpec {
            get {
                return ResourceManager.GetString("WINCTRL_MiniGrphCnfg_GrphSpec", resourceCulture);
            }
        }
        
        public static string WINCTRL_MiniGrphCnfg_GrphTyp {
            get {
                return ResourceManager.GetString("WINCTRL_MiniGrphCnfg_GrphTyp", resourceCulture);
            }
        }
        
        public static string WINCTRL_MiniGrphCnfg_Horizontal {
            get {
                return ResourceManager.GetString("WINCTRL_MiniGrphCnfg_Horizontal", resourceCulture);
            }
        }
        
        public static string WINCTRL_MiniGrphCnfg_Info {
            get {
                return ResourceManager.GetString("WINCTRL_MiniGrphCnfg_Info", resourceCulture);
            }
        }
        
        public static string WINCTRL_MiniGrphCnfg_InvrtAxis {
            get {
                return ResourceManager.GetString("WINCTRL_MiniGrphCnfg_InvrtAxis", resourceCulture);
            }
        }
        
        public static string WINCTRL_MiniGrphCnfg_KConvert1 {
            get {
                return ResourceManager.GetString("WINCTRL_MiniGrphCnfg_KConvert1", resourceCulture);
            }
        }
        
        public static string WINCTRL_MiniGrphCnfg_KConvert2 {
            get {
                return ResourceManager.GetString("WINCTRL_MiniGrphCnfg_KConvert2", resourceCulture);
            }
        }
        
        public static string WINCTRL_MiniGrphCnfg_LdConf {
            get {
                return ResourceManager.GetString("WINCTRL_MiniGrphCnfg_LdConf", resourceCulture);
            }
        }
        
        public static string WINCTRL_MiniGrphCnfg_LdSchm {
            get {
                return ResourceManager.GetString("WINCTRL_MiniGrphCnfg_LdSchm", resourceCulture);
            }
        }
        
        public static string WINCTRL_MiniGrphCnfg_LdSett {
            get {
                return ResourceManager.GetString("WINCTRL_MiniGrphCnfg_LdSett", resourceCulture);
            }
        }
        
        public static string WINCTRL_MiniGrphCnfg_LgndWdth {
            get {
                return ResourceManager.GetString("WINCTRL_MiniGrphCnfg_LgndWdth", resourceCulture);
            }
        }
        
        public static string WINCTRL_MiniGrphCnfg_Lst {
            get {
                return ResourceManager.GetString("WINCTRL_MiniGrphCnfg_Lst", resourceCulture);
            }
        }
        
        public static string WINCTRL_MiniGrphCnfg_Maximum {
            get {
                return ResourceManager.GetString("WINCTRL_MiniGrphCnfg_Maximum", resourceCulture);
            }
        }
        
        public static string WINCTRL_MiniGrphCnfg_MaxY {
            get {
                return ResourceManager.GetString("WINCTRL_MiniGrphCnfg_MaxY", resourceCulture);
            }
        }
        
        public static string WINCTRL_MiniGrphCnfg_Minimum {
            get {
                return ResourceManager.GetString("WINCTRL_MiniGrphCnfg_Minimum", resourceCulture);
            }
        }
        
        public static string WINCTRL_MiniGrphCnfg_MinMaxDots {
            get {
                return ResourceManager.GetString("WINCTRL_MiniGrphCnfg_MinMaxDots", resourceCulture);
            }
        }
        
        public static string WINCTRL_MiniGrphCnfg_MinMaxVal {
            get {
                return ResourceManager.GetString("WINCTRL_MiniGrphCnfg_MinMaxVal", resourceCulture);
            }
        }
        
        public static string WINCTRL_MiniGrphCnfg_Misc {
            get {
                return ResourceManager.GetString("WINCTRL_MiniGrphCnfg_Misc", resourceCulture);
            }
        }
        
        public static string WINCTRL_MiniGrphCnfg_MrgClmns {
            get {
                return ResourceManager.GetString("WINCTRL_MiniGrphCnfg_MrgClmns", resourceCulture);
            }
        }
        
        public static string WINCTRL_MiniGrphCnfg_MrgRws {
            get {
                return ResourceManager.GetString("WINCTRL_MiniGrphCnfg_MrgRws", resourceCulture);
            }
        }
        
        public static string WINCTRL_MiniGrphCnfg_MsrWdth {
            get {
                return ResourceManager.GetString("WINCTRL_MiniGrphCnfg_MsrWdth", resourceCulture);
            }
        }
        
        public static string WINCTRL_MiniGrphCnfg_MvngAvg {
            get {
                return ResourceManager.GetString("WINCTRL_MiniGrphCnfg_MvngAvg", resourceCulture);
            }
        }
        
        public static string WINCTRL_MiniGrphCnfg_Numeric {
            get {
                return ResourceManager.GetString("WINCTRL_MiniGrphCnfg_Numeric", resourceCulture);
            }
        }
        
        public static string WINCTRL_MiniGrphCnfg_Other {
            get {
                return ResourceManager.GetString("WINCTRL_MiniGrphCnfg_Other", resourceCulture);
            }
        }
        
        public static string WINCTRL_MiniGrphCnfg_Outline {
            get {
                return ResourceManager.GetString("WINCTRL_MiniGrphCnfg_Outline", resourceCulture);
            }
        }
        
        public static string WINCTRL_MiniGrphCnfg_Pin {
            get {
                return ResourceManager.GetString("WINCTRL_MiniGrphCnfg_Pin", resourceCulture);
            }
        }
        
        public static string WINCTRL_MiniGrphCnfg_pixel {
            get {
                return ResourceManager.GetString("WINCTRL_MiniGrphCnfg_pixel", resourceCulture);
            }
        }
        
        public static string WINCTRL_MiniGrphCnfg_Polynom {
            get {
                return ResourceManager.GetString("WINCTRL_MiniGrphCnfg_Polynom", resourceCulture);
            }
        }
        
        public static string WINCTRL_MiniGrphCnfg_PrcOfDefBrArea {
            get {
                return ResourceManager.GetString("WINCTRL_MiniGrphCnfg_PrcOfDefBrArea", resourceCulture);
            }
        }
        
        public static string WINCTRL_MiniGrphCnfg_Presentation {
            get {
                return ResourceManager.GetString("WINCTRL_MiniGrphCnfg_Presentation", resourceCulture);
            }
        }
        
        public static string WINCTRL_MiniGrphCnfg_Preview {
            get {
                return ResourceManager.GetString("WINCTRL_MiniGrphCnfg_Preview", resourceCulture);
            }
        }
        
        public static string WINCTRL_MiniGrphCnfg_RltSize {
            get {
                return ResourceManager.GetString("WINCTRL_MiniGrphCnfg_RltSize", resourceCulture);
            }
        }
        
        public static string WINCTRL_MiniGrphCnfg_RmvAsDefForMes {
            get {
                return ResourceManager.GetString("WINCTRL_MiniGrphCnfg_RmvAsDefForMes", resourceCulture);
            }
        }
        
        public static string WINCTRL_MiniGrphCnfg_RwHght {
            get {
                return ResourceManager.GetString("WINCTRL_MiniGrphCnfg_RwHght", resourceCulture);
            }
        }
        
        public static string WINCTRL_MiniGrphCnfg_SetAsDefForMes {
            get {
                return ResourceManager.GetString("WINCTRL_MiniGrphCnfg_SetAsDefForMes", resourceCulture);
            }
        }
        
        public static string WINCTRL_MiniGrphCnfg_ShwExcp {
            get {
                return ResourceManager.GetString("WINCTRL_MiniGrphCnfg_ShwExcp", resourceCulture);
            }
        }
        
        public static string WINCTRL_MiniGrphCnfg_ShwLbls {
            get {
                return ResourceManager.GetString("WINCTRL_MiniGrphCnfg_ShwLbls", resourceCulture);
            }
        }
        
        public static string WINCTRL_MiniGrphCnfg_ShwLgnd {
            get {
                return ResourceManager.GetString("WINCTRL_MiniGrphCnfg_ShwLgnd", resourceCulture);
            }
        }
        
        public static string WINCTRL_MiniGrphCnfg_ShwNegVal {
            get {
                return ResourceManager.GetString("WINCTRL_MiniGrphCnfg_ShwNegVal", resourceCulture);
            }
        }
        
        public static string WINCTRL_MiniGrphCnfg_ShwNum {
            get {
                return ResourceManager.GetString("WINCTRL_MiniGrphCnfg_ShwNum", resourceCulture);
            }
        }
        
        public static string WINCTRL_MiniGrphCnfg_ShwXAxis {
            get {
                return ResourceManager.GetString("WINCTRL_MiniGrphCnfg_ShwXAxis", resourceCulture);
            }
        }
        
        public static string WINCTRL_MiniGrphCnfg_ShwYAxis {
            get {
                return ResourceManager.GetString("WINCTRL_MiniGrphCnfg_ShwYAxis", resourceCulture);
            }
        }
        
        public static string WINCTRL_MiniGrphCnfg_SingSerClr {
            get {
                return ResourceManager.GetString("WINCTRL_MiniGrphCnfg_SingSerClr", resourceCulture);
            }
        }
        
        public static string WINCTRL_MiniGrphCnfg_SngBrSz {
            get {
                return ResourceManager.GetString("WINCTRL_MiniGrphCnfg_SngBrSz", resourceCulture);
            }
        }
        
        public static string WINCTRL_MiniGrphCnfg_Spread {
            get {
                return ResourceManager.GetString("WINCTRL_MiniGrphCnfg_Spread", resourceCulture);
            }
        }
        
        public static string WINCTRL_MiniGrphCnfg_Stacked {
            get {
                return ResourceManager.GetString("WINCTRL_MiniGrphCnfg_Stacked", resourceCulture);
            }
        }
        
        public static string WINCTRL_MiniGrphCnfg_Sum {
            get {
                return ResourceManager.GetString("WINCTRL_MiniGrphCnfg_Sum", resourceCulture);
            }
        }
        
        public static string WINCTRL_MiniGrphCnfg_SvConf {
            get {
                return ResourceManager.GetString("WINCTRL_MiniGrphCnfg_SvConf", resourceCulture);
            }
        }
        
        public static string WINCTRL_MiniGrphCnfg_Transformations {
            get {
                return ResourceManager.GetString("WINCTRL_MiniGrphCnfg_Transformations", resourceCulture);
            }
        }
        
        public static string WINCTRL_MiniGrphCnfg_Trend {
            get {
                return ResourceManager.GetString("WINCTRL_MiniGrphCnfg_Trend", resourceCulture);
            }
        }
        
        public static string WINCTRL_MiniGrphCnfg_TrndFrcst {
            get {
                return ResourceManager.GetString("WINCTRL_MiniGrphCnfg_TrndFrcst", resourceCulture);
            }
        }
        
        public static string WINCTRL_MiniGrphCnfg_Ttl {
            get {
                return ResourceManager.GetString("WINCTRL_MiniGrphCnfg_Ttl", resourceCulture);
            }
        }
        
        public static string WINCTRL_MiniGrphCnfg_TxtRot {
            get {
                return ResourceManager.GetString("WINCTRL_MiniGrphCnfg_TxtRot", resourceCulture);
            }
        }
        
        public static string WINCTRL_MiniGrphCnfg_ValPrct {
            get {
                return ResourceManager.GetString("WINCTRL_MiniGrphCnfg_ValPrct", resourceCulture);
            }
        }
        
        public static string WINCTRL_MiniGrphCnfg_Vertical {
            get {
                return ResourceManager.GetString("WINCTRL_MiniGrphCnfg_Vertical", resourceCulture);
            }
        }
        
        public static string WINCTRL_MiniGrphCnfg_XAxis {
            get {
                return ResourceManager.GetString("WINCTRL_MiniGrphCnfg_XAxis", resourceCulture);
            }
        }
        
        public static string WINCTRL_MiniGrphCnfg_YAxis {
            get {
                return ResourceManager.GetString("WINCTRL_MiniGrphCnfg_YAxis", resourceCulture);
            }
        }
        
        public static string WINCTRL_OlapTblCtrlMinGrps_Zoom {
            get {
                return ResourceManager.GetString("WINCTRL_OlapTblCtrlMinGrps_Zoom", resourceCulture);
            }
        }
        
        public static string WINCTRL_OlapTblCtrlTtps_ClFrmt {
            get {
                return ResourceManager.GetString("WINCTRL_OlapTblCtrlTtps_ClFrmt", resourceCulture);
            }
        }
        
        public static string WINCTRL_OlapTblCtrlTtps_Clmn {
            get {
                return ResourceManager.GetString("WINCTRL_OlapTblCtrlTtps_Clmn", resourceCulture);
            }
        }
        
        public static string WINCTRL_OlapTblCtrlTtps_Grd {
            get {
                return ResourceManager.GetString("WINCTRL_OlapTblCtrlTtps_Grd", resourceCulture);
            }
        }
        
        public static string WINCTRL_OlapTblCtrlTtps_PrcOfTtl {
            get {
                return ResourceManager.GetString("WINCTRL_OlapTblCtrlTtps_PrcOfTtl", resourceCulture);
            }
        }
        
        public static string WINCTRL_OlapTblCtrlTtps_Row {
            get {
                return ResourceManager.GetString("WINCTRL_OlapTblCtrlTtps_Row", resourceCulture);
            }
        }
        
        public static string WINCTRL_OlapTblCtrlTtps_Typ {
            get {
                return ResourceManager.GetString("WINCTRL_OlapTblCtrlTtps_Typ", resourceCulture);
            }
        }
        
        public static string WINCTRL_OlapTblCtrlTtps_Val {
            get {
                return ResourceManager.GetString("WINCTRL_OlapTblCtrlTtps_Val", resourceCulture);
            }
        }
        
        public static string WINCTRL_OpnDocCom_Capt {
            get {
                return ResourceManager.GetString("WINCTRL_OpnDocCom_Capt", resourceCulture);
            }
        }
        
        public static string WINCTRL_OpnDocCom_Des {
            get {
                return ResourceManager.GetString("WINCTRL_OpnDocCom_Des", resourceCulture);
            }
        }
        
        public static string WINCTRL_PrevAnalCom_Capt {
            get {
                return ResourceManager.GetString("WINCTRL_PrevAnalCom_Capt", resourceCulture);
            }
        }
        
        public static string WINCTRL_PrevAnalCom_Des {
            get {
                return ResourceManager.GetString("WINCTRL_PrevAnalCom_Des", resourceCulture);
            }
        }
        
        public static string WINCTRL_PrntDoc_CellTxtCb {
            get {
                return ResourceManager.GetString("WINCTRL_PrntDoc_CellTxtCb", resourceCulture);
            }
        }
        
        public static string WINCTRL_PrntDoc_CellTxtClmns {
            get {
                return ResourceManager.GetString("WINCTRL_PrntDoc_CellTxtClmns", resourceCulture);
            }
        }
        
        public static string WINCTRL_PrntDoc_CellTxtDb {
            get {
                return ResourceManager.GetString("WINCTRL_PrntDoc_CellTxtDb", resourceCulture);
            }
        }
        
        public static string WINCTRL_PrntDoc_CellTxtMsrs {
            get {
                return ResourceManager.GetString("WINCTRL_PrntDoc_CellTxtMsrs", resourceCulture);
            }
        }
        
        public static string WINCTRL_PrntDoc_CellTxtRws {
            get {
                return ResourceManager.GetString("WINCTRL_PrntDoc_CellTxtRws", resourceCulture);
            }
        }
        
        public static string WINCTRL_PrntDoc_CellTxtSrvr {
            get {
                return ResourceManager.GetString("WINCTRL_PrntDoc_CellTxtSrvr", resourceCulture);
            }
        }
        
        public static string WINCTRL_PrntPrevCom_Capt {
            get {
                return ResourceManager.GetString("WINCTRL_PrntPrevCom_Capt", resourceCulture);
            }
        }
        
        public static string WINCTRL_PrntPrevCom_Des {
            get {
                return ResourceManager.GetString("WINCTRL_PrntPrevCom_Des", resourceCulture);
            }
        }
        
        public static string WINCTRL_RepExpCtrl_Add {
            get {
                return ResourceManager.GetString("WINCTRL_RepExpCtrl_Add", resourceCulture);
            }
        }
        
        public static string WINCTRL_RepExpCtrl_Admn {
            get {
                return ResourceManager.GetString("WINCTRL_RepExpCtrl_Admn", resourceCulture);
            }
        }
        
        public static string WINCTRL_RepExpCtrl_CnfDelMsg {
            get {
                return ResourceManager.GetString("WINCTRL_RepExpCtrl_CnfDelMsg", resourceCulture);
            }
        }
        
        public static string WINCTRL_RepExpCtrl_CnfDelTtl {
            get {
                return ResourceManager.GetString("WINCTRL_RepExpCtrl_CnfDelTtl", resourceCulture);
            }
        }
        
        public static string WINCTRL_RepExpCtrl_ConfRepo {
            get {
                return ResourceManager.GetString("WINCTRL_RepExpCtrl_ConfRepo", resourceCulture);
            }
        }
        
        public static string WINCTRL_RepExpCtrl_ConnStr {
            get {
                return ResourceManager.GetString("WINCTRL_RepExpCtrl_ConnStr", resourceCulture);
            }
        }
        
        public static string WINCTRL_RepExpCtrl_Cptn {
            get {
                return ResourceManager.GetString("WINCTRL_RepExpCtrl_Cptn", resourceCulture);
            }
        }
        
        public static string WINCTRL_RepExpCtrl_CrtErr {
            get {
                return ResourceManager.GetString("WINCTRL_RepExpCtrl_CrtErr", resourceCulture);
            }
        }
        
        public static string WINCTRL_RepExpCtrl_CrtNwFld {
            get {
                return ResourceManager.GetString("WINCTRL_RepExpCtrl_CrtNwFld", resourceCulture);
            }
        }
        
        public static string WINCTRL_RepExpCtrl_DelErr {
            get {
                return ResourceManager.GetString("WINCTRL_RepExpCtrl_DelErr", resourceCulture);
            }
        }
        
        public static string WINCTRL_RepExpCtrl_Dmn {
            get {
                return ResourceManager.GetString("WINCTRL_RepExpCtrl_Dmn", resourceCulture);
            }
        }
        
        public static string WINCTRL_RepExpCtrl_EdtRoot {
            get {
                return ResourceManager.GetString("WINCTRL_RepExpCtrl_EdtRoot", resourceCulture);
            }
        }
        
        public static string WINCTRL_RepExpCtrl_FlRepo {
            get {
                return ResourceManager.GetString("WINCTRL_RepExpCtrl_FlRepo", resourceCulture);
            }
        }
        
        public static string WINCTRL_RepExpCtrl_LclShdFldr {
            get {
                return ResourceManager.GetString("WINCTRL_RepExpCtrl_LclShdFldr", resourceCulture);
            }
        }
        
        public static string WINCTRL_RepExpCtrl_LgnToRepo {
            get {
                return ResourceManager.GetString("WINCTRL_RepExpCtrl_LgnToRepo", resourceCulture);
            }
        }
        
        public static string WINCTRL_RepExpCtrl_Loc {
            get {
                return ResourceManager.GetString("WINCTRL_RepExpCtrl_Loc", resourceCulture);
            }
        }
        
        public static string WINCTRL_RepExpCtrl_MyDefLoc {
            get {
                return ResourceManager.GetString("WINCTRL_RepExpCtrl_MyDefLoc", resourceCulture);
            }
        }
        
        public static string WINCTRL_RepExpCtrl_NdNtFnd {
            get {
                return ResourceManager.GetString("WINCTRL_RepExpCtrl_NdNtFnd", resourceCulture);
            }
        }
        
        public static string WINCTRL_RepExpCtrl_OpnInExp {
            get {
                return ResourceManager.GetString("WINCTRL_RepExpCtrl_OpnInExp", resourceCulture);
            }
        }
        
        public static string WINCTRL_RepExpCtrl_Pwd {
            get {
                return ResourceManager.GetString("WINCTRL_RepExpCtrl_Pwd", resourceCulture);
            }
        }
        
        public static string WINCTRL_RepExpCtrl_RepoAdminTtl {
            get {
                return ResourceManager.GetString("WINCTRL_RepExpCtrl_RepoAdminTtl", resourceCulture);
            }
        }
        
        public static string WINCTRL_RepExpCtrl_repoConfWzrd {
            get {
                return ResourceManager.GetString("WINCTRL_RepExpCtrl_repoConfWzrd", resourceCulture);
            }
        }
        
        public static string WINCTRL_RepExpCtrl_repoNotConf1 {
            get {
                return ResourceManager.GetString("WINCTRL_RepExpCtrl_repoNotConf1", resourceCulture);
            }
        }
        
        public static string WINCTRL_RepExpCtrl_repoNotConf2 {
            get {
                return ResourceManager.GetString("WINCTRL_RepExpCtrl_repoNotConf2", resourceCulture);
            }
        }
        
        public static string WINCTRL_RepExpCtrl_RepoReconfMsg {
            get {
                return ResourceManager.GetString("WINCTRL_RepExpCtrl_RepoReconfMsg", resourceCulture);
            }
        }
        
        public static string WINCTRL_RepExpCtrl_RepoReconfTtl {
            get {
                return ResourceManager.GetString("WINCTRL_RepExpCtrl_RepoReconfTtl", resourceCulture);
            }
        }
        
        public static string WINCTRL_RepExpCtrl_Rnm {
            get {
                return ResourceManager.GetString("WINCTRL_RepExpCtrl_Rnm", resourceCulture);
            }
        }
        
        public static string WINCTRL_RepExpCtrl_RnmErr {
            get {
                return ResourceManager.GetString("WINCTRL_RepExpCtrl_RnmErr", resourceCulture);
            }
        }
        
        public static string WINCTRL_RepExpCtrl_ShrdWtMe {
            get {
                return ResourceManager.GetString("WINCTRL_RepExpCtrl_ShrdWtMe", resourceCulture);
            }
        }
    }
}
