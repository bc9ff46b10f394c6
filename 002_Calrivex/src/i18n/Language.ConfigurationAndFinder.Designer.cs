namespace Calrivex.i18n {
    public partial class Language {
        
        public static string WINCTRL_CbBrwsCtrl_LdMem {
            get {
                return ResourceManager.GetString("WINCTRL_CbBrwsCtrl_LdMem", resourceCulture);
            }
        }
        
        public static string WINCTRL_CbBrwsCtrl_Msrs {
            get {
                return ResourceManager.GetString("WINCTRL_CbBrwsCtrl_Msrs", resourceCulture);
            }
        }
        
        public static string WINCTRL_CbBrwsCtrl_NmStInnQry {
            get {
                return ResourceManager.GetString("WINCTRL_CbBrwsCtrl_NmStInnQry", resourceCulture);
            }
        }
        
        public static string WINCTRL_CbBrwsCtrl_NthngToDsly {
            get {
                return ResourceManager.GetString("WINCTRL_CbBrwsCtrl_NthngToDsly", resourceCulture);
            }
        }
        
        public static string WINCTRL_CbBrwsCtrl_RldCbSch {
            get {
                return ResourceManager.GetString("WINCTRL_CbBrwsCtrl_RldCbSch", resourceCulture);
            }
        }
        
        public static string WINCTRL_CbBrwsCtrl_StdDim {
            get {
                return ResourceManager.GetString("WINCTRL_CbBrwsCtrl_StdDim", resourceCulture);
            }
        }
        
        public static string WINCTRL_CbBrwsCtrl_TlStrpTxt {
            get {
                return ResourceManager.GetString("WINCTRL_CbBrwsCtrl_TlStrpTxt", resourceCulture);
            }
        }
        
        public static string WINCTRL_CbBrwsCtrl_TmDim {
            get {
                return ResourceManager.GetString("WINCTRL_CbBrwsCtrl_TmDim", resourceCulture);
            }
        }
        
        public static string WINCTRL_ChngParamCom_Capt {
            get {
                return ResourceManager.GetString("WINCTRL_ChngParamCom_Capt", resourceCulture);
            }
        }
        
        public static string WINCTRL_ChngParamCom_Des {
            get {
                return ResourceManager.GetString("WINCTRL_ChngParamCom_Des", resourceCulture);
            }
        }
        
        public static string WINCTRL_ChngPnlOrtCom_Capt {
            get {
                return ResourceManager.GetString("WINCTRL_ChngPnlOrtCom_Capt", resourceCulture);
            }
        }
        
        public static string WINCTRL_ChngPnlOrtCom_Des {
            get {
                return ResourceManager.GetString("WINCTRL_ChngPnlOrtCom_Des", resourceCulture);
            }
        }
        
        public static string WINCTRL_ChngRepConfCom_Capt {
            get {
                return ResourceManager.GetString("WINCTRL_ChngRepConfCom_Capt", resourceCulture);
            }
        }
        
        public static string WINCTRL_ChngRepConfCom_Des {
            get {
                return ResourceManager.GetString("WINCTRL_ChngRepConfCom_Des", resourceCulture);
            }
        }
        
        public static string WINCTRL_ChrtCtrlConf_AllRows {
            get {
                return ResourceManager.GetString("WINCTRL_ChrtCtrlConf_AllRows", resourceCulture);
            }
        }
        
        public static string WINCTRL_CnclExeCom_Capt {
            get {
                return ResourceManager.GetString("WINCTRL_CnclExeCom_Capt", resourceCulture);
            }
        }
        
        public static string WINCTRL_CnclExeCom_Des {
            get {
                return ResourceManager.GetString("WINCTRL_CnclExeCom_Des", resourceCulture);
            }
        }
        
        public static string WINCTRL_ConnEdtrs_AnalName {
            get {
                return ResourceManager.GetString("WINCTRL_ConnEdtrs_AnalName", resourceCulture);
            }
        }
        
        public static string WINCTRL_ConnEdtrs_Connection {
            get {
                return ResourceManager.GetString("WINCTRL_ConnEdtrs_Connection", resourceCulture);
            }
        }
        
        public static string WINCTRL_ConnEdtrs_ConnName {
            get {
                return ResourceManager.GetString("WINCTRL_ConnEdtrs_ConnName", resourceCulture);
            }
        }
        
        public static string WINCTRL_ConnEdtrs_ConnStr {
            get {
                return ResourceManager.GetString("WINCTRL_ConnEdtrs_ConnStr", resourceCulture);
            }
        }
        
        public static string WINCTRL_ConnEdtrs_Cube {
            get {
                return ResourceManager.GetString("WINCTRL_ConnEdtrs_Cube", resourceCulture);
            }
        }
        
        public static string WINCTRL_ConnEdtrs_DbOrCtlg {
            get {
                return ResourceManager.GetString("WINCTRL_ConnEdtrs_DbOrCtlg", resourceCulture);
            }
        }
        
        public static string WINCTRL_ConnEdtrs_DsInfo {
            get {
                return ResourceManager.GetString("WINCTRL_ConnEdtrs_DsInfo", resourceCulture);
            }
        }
        
        public static string WINCTRL_ConnEdtrs_Dtbs {
            get {
                return ResourceManager.GetString("WINCTRL_ConnEdtrs_Dtbs", resourceCulture);
            }
        }
        
        public static string WINCTRL_ConnEdtrs_DtPrvdr {
            get {
                return ResourceManager.GetString("WINCTRL_ConnEdtrs_DtPrvdr", resourceCulture);
            }
        }
        
        public static string WINCTRL_ConnEdtrs_ExeTyp {
            get {
                return ResourceManager.GetString("WINCTRL_ConnEdtrs_ExeTyp", resourceCulture);
            }
        }
        
        public static string WINCTRL_ConnEdtrs_NwAnalPr {
            get {
                return ResourceManager.GetString("WINCTRL_ConnEdtrs_NwAnalPr", resourceCulture);
            }
        }
        
        public static string WINCTRL_ConnEdtrs_NwCon {
            get {
                return ResourceManager.GetString("WINCTRL_ConnEdtrs_NwCon", resourceCulture);
            }
        }
        
        public static string WINCTRL_ConnEdtrs_Proxy {
            get {
                return ResourceManager.GetString("WINCTRL_ConnEdtrs_Proxy", resourceCulture);
            }
        }
        
        public static string WINCTRL_ConnEdtrs_Pw {
            get {
                return ResourceManager.GetString("WINCTRL_ConnEdtrs_Pw", resourceCulture);
            }
        }
        
        public static string WINCTRL_ConnEdtrs_Query {
            get {
                return ResourceManager.GetString("WINCTRL_ConnEdtrs_Query", resourceCulture);
            }
        }
        
        public static string WINCTRL_ConnEdtrs_SrvAdrsUri {
            get {
                return ResourceManager.GetString("WINCTRL_ConnEdtrs_SrvAdrsUri", resourceCulture);
            }
        }
        
        public static string WINCTRL_ConnEdtrs_Srvr {
            get {
                return ResourceManager.GetString("WINCTRL_ConnEdtrs_Srvr", resourceCulture);
            }
        }
        
        public static string WINCTRL_ConnEdtrs_SrvTyp {
            get {
                return ResourceManager.GetString("WINCTRL_ConnEdtrs_SrvTyp", resourceCulture);
            }
        }
        
        public static string WINCTRL_ConnEdtrs_UseIntSec {
            get {
                return ResourceManager.GetString("WINCTRL_ConnEdtrs_UseIntSec", resourceCulture);
            }
        }
        
        public static string WINCTRL_ConnEdtrs_UsrNm {
            get {
                return ResourceManager.GetString("WINCTRL_ConnEdtrs_UsrNm", resourceCulture);
            }
        }
        
        public static string WINCTRL_CpRplcItm_Ln1 {
            get {
                return ResourceManager.GetString("WINCTRL_CpRplcItm_Ln1", resourceCulture);
            }
        }
        
        public static string WINCTRL_CpRplcItm_Ln2 {
            get {
                return ResourceManager.GetString("WINCTRL_CpRplcItm_Ln2", resourceCulture);
            }
        }
        
        public static string WINCTRL_CpRplcItm_SbTtl {
            get {
                return ResourceManager.GetString("WINCTRL_CpRplcItm_SbTtl", resourceCulture);
            }
        }
        
        public static string WINCTRL_CpRplcItm_Ttl {
            get {
                return ResourceManager.GetString("WINCTRL_CpRplcItm_Ttl", resourceCulture);
            }
        }
        
        public static string WINCTRL_CrtNewDocWndw_Capt {
            get {
                return ResourceManager.GetString("WINCTRL_CrtNewDocWndw_Capt", resourceCulture);
            }
        }
        
        public static string WINCTRL_CrtNewDocWndw_Des {
            get {
                return ResourceManager.GetString("WINCTRL_CrtNewDocWndw_Des", resourceCulture);
            }
        }
        
        public static string WINCTRL_CtrlPnlCtrl_Load {
            get {
                return ResourceManager.GetString("WINCTRL_CtrlPnlCtrl_Load", resourceCulture);
            }
        }
        
        public static string WINCTRL_DocAttEdtr_AddNw {
            get {
                return ResourceManager.GetString("WINCTRL_DocAttEdtr_AddNw", resourceCulture);
            }
        }
        
        public static string WINCTRL_DocAttEdtr_Des {
            get {
                return ResourceManager.GetString("WINCTRL_DocAttEdtr_Des", resourceCulture);
            }
        }
        
        public static string WINCTRL_DocAttEdtr_Kwrds {
            get {
                return ResourceManager.GetString("WINCTRL_DocAttEdtr_Kwrds", resourceCulture);
            }
        }
        
        public static string WINCTRL_DocAttEdtr_Ttl {
            get {
                return ResourceManager.GetString("WINCTRL_DocAttEdtr_Ttl", resourceCulture);
            }
        }
        
        public static string WINCTRL_Dsktp_Bck {
            get {
                return ResourceManager.GetString("WINCTRL_Dsktp_Bck", resourceCulture);
            }
        }
        
        public static string WINCTRL_Dsktp_DelMsg01 {
            get {
                return ResourceManager.GetString("WINCTRL_Dsktp_DelMsg01", resourceCulture);
            }
        }
        
        public static string WINCTRL_Dsktp_DelMsg02 {
            get {
                return ResourceManager.GetString("WINCTRL_Dsktp_DelMsg02", resourceCulture);
            }
        }
        
        public static string WINCTRL_Dsktp_Forward {
            get {
                return ResourceManager.GetString("WINCTRL_Dsktp_Forward", resourceCulture);
            }
        }
        
        public static string WINCTRL_Dsktp_Home {
            get {
                return ResourceManager.GetString("WINCTRL_Dsktp_Home", resourceCulture);
            }
        }
        
        public static string WINCTRL_Dsktp_LdCntnr {
            get {
                return ResourceManager.GetString("WINCTRL_Dsktp_LdCntnr", resourceCulture);
            }
        }
        
        public static string WINCTRL_Dsktp_New {
            get {
                return ResourceManager.GetString("WINCTRL_Dsktp_New", resourceCulture);
            }
        }
        
        public static string WINCTRL_Dsktp_Nvgt {
            get {
                return ResourceManager.GetString("WINCTRL_Dsktp_Nvgt", resourceCulture);
            }
        }
        
        public static string WINCTRL_Dsktp_NwAbcAnal {
            get {
                return ResourceManager.GetString("WINCTRL_Dsktp_NwAbcAnal", resourceCulture);
            }
        }
        
        public static string WINCTRL_Dsktp_NwAnal {
            get {
                return ResourceManager.GetString("WINCTRL_Dsktp_NwAnal", resourceCulture);
            }
        }
        
        public static string WINCTRL_Dsktp_NwAnalPr {
            get {
                return ResourceManager.GetString("WINCTRL_Dsktp_NwAnalPr", resourceCulture);
            }
        }
        
        public static string WINCTRL_Dsktp_NwCtrlPnl {
            get {
                return ResourceManager.GetString("WINCTRL_Dsktp_NwCtrlPnl", resourceCulture);
            }
        }
        
        public static string WINCTRL_Dsktp_NwDsgnr {
            get {
                return ResourceManager.GetString("WINCTRL_Dsktp_NwDsgnr", resourceCulture);
            }
        }
        
        public static string WINCTRL_Dsktp_NwDshbrd {
            get {
                return ResourceManager.GetString("WINCTRL_Dsktp_NwDshbrd", resourceCulture);
            }
        }
        
        public static string WINCTRL_Dsktp_NwDynDoc {
            get {
                return ResourceManager.GetString("WINCTRL_Dsktp_NwDynDoc", resourceCulture);
            }
        }
        
        public static string WINCTRL_Dsktp_NwFldr {
            get {
                return ResourceManager.GetString("WINCTRL_Dsktp_NwFldr", resourceCulture);
            }
        }
        
        public static string WINCTRL_Dsktp_NwSrtct {
            get {
                return ResourceManager.GetString("WINCTRL_Dsktp_NwSrtct", resourceCulture);
            }
        }
        
        public static string WINCTRL_Dsktp_PstSrtct {
            get {
                return ResourceManager.GetString("WINCTRL_Dsktp_PstSrtct", resourceCulture);
            }
        }
        
        public static string WINCTRL_Dsktp_SctTo {
            get {
                return ResourceManager.GetString("WINCTRL_Dsktp_SctTo", resourceCulture);
            }
        }
        
        public static string WINCTRL_DupCom_Capt {
            get {
                return ResourceManager.GetString("WINCTRL_DupCom_Capt", resourceCulture);
            }
        }
        
        public static string WINCTRL_DupCom_Des {
            get {
                return ResourceManager.GetString("WINCTRL_DupCom_Des", resourceCulture);
            }
        }
        
        public static string WINCTRL_DupDocCom_Capt {
            get {
                return ResourceManager.GetString("WINCTRL_DupDocCom_Capt", resourceCulture);
            }
        }
        
        public static string WINCTRL_DupDocCom_Des {
            get {
                return ResourceManager.GetString("WINCTRL_DupDocCom_Des", resourceCulture);
            }
        }
        
        public static string WINCTRL_ElmntFndr_All {
            get {
                return ResourceManager.GetString("WINCTRL_ElmntFndr_All", resourceCulture);
            }
        }
        
        public static string WINCTRL_ElmntFndr_BgnWth {
            get {
                return ResourceManager.GetString("WINCTRL_ElmntFndr_BgnWth", resourceCulture);
            }
        }
        
        public static string WINCTRL_ElmntFndr_Cntns {
            get {
                return ResourceManager.GetString("WINCTRL_ElmntFndr_Cntns", resourceCulture);
            }
        }
        
        public static string WINCTRL_ElmntFndr_Crit {
            get {
                return ResourceManager.GetString("WINCTRL_ElmntFndr_Crit", resourceCulture);
            }
        }
        
        public static string WINCTRL_ElmntFndr_Dmnsn {
            get {
                return ResourceManager.GetString("WINCTRL_ElmntFndr_Dmnsn", resourceCulture);
            }
        }
        
        public static string WINCTRL_ElmntFndr_EndsWt {
            get {
                return ResourceManager.GetString("WINCTRL_ElmntFndr_EndsWt", resourceCulture);
            }
        }
        
        public static string WINCTRL_ElmntFndr_Eq {
            get {
                return ResourceManager.GetString("WINCTRL_ElmntFndr_Eq", resourceCulture);
            }
        }
        
        public static string WINCTRL_ElmntFndr_Fnd0Ele {
            get {
                return ResourceManager.GetString("WINCTRL_ElmntFndr_Fnd0Ele", resourceCulture);
            }
        }
        
        public static string WINCTRL_ElmntFndr_Frst {
            get {
                return ResourceManager.GetString("WINCTRL_ElmntFndr_Frst", resourceCulture);
            }
        }
        
        public static string WINCTRL_ElmntFndr_Func {
            get {
                return ResourceManager.GetString("WINCTRL_ElmntFndr_Func", resourceCulture);
            }
        }
        
        public static string WINCTRL_ElmntFndr_FuncSng {
            get {
                return ResourceManager.GetString("WINCTRL_ElmntFndr_FuncSng", resourceCulture);
            }
        }
        
        public static string WINCTRL_ElmntFndr_Grt {
            get {
                return ResourceManager.GetString("WINCTRL_ElmntFndr_Grt", resourceCulture);
            }
        }
        
        public static string WINCTRL_ElmntFndr_Hrrcy {
            get {
                return ResourceManager.GetString("WINCTRL_ElmntFndr_Hrrcy", resourceCulture);
            }
        }
        
        public static string WINCTRL_ElmntFndr_Lmt {
            get {
                return ResourceManager.GetString("WINCTRL_ElmntFndr_Lmt", resourceCulture);
            }
        }
        
        public static string WINCTRL_ElmntFndr_Lss {
            get {
                return ResourceManager.GetString("WINCTRL_ElmntFndr_Lss", resourceCulture);
            }
        }
        
        public static string WINCTRL_ElmntFndr_Lst {
            get {
                return ResourceManager.GetString("WINCTRL_ElmntFndr_Lst", resourceCulture);
            }
        }
        
        public static string WINCTRL_ElmntFndr_Lvls {
            get {
                return ResourceManager.GetString("WINCTRL_ElmntFndr_Lvls", resourceCulture);
            }
        }
        
        public static string WINCTRL_ElmntFndr_Mem {
            get {
                return ResourceManager.GetString("WINCTRL_ElmntFndr_Mem", resourceCulture);
            }
        }
        
        public static string WINCTRL_ElmntFndr_Membrs {
            get {
                return ResourceManager.GetString("WINCTRL_ElmntFndr_Membrs", resourceCulture);
            }
        }
        
        public static string WINCTRL_ElmntFndr_MvDwn {
            get {
                return ResourceManager.GetString("WINCTRL_ElmntFndr_MvDwn", resourceCulture);
            }
        }
        
        public static string WINCTRL_ElmntFndr_MvUp {
            get {
                return ResourceManager.GetString("WINCTRL_ElmntFndr_MvUp", resourceCulture);
            }
        }
        
        public static string WINCTRL_ElmntFndr_RmvAll {
            get {
                return ResourceManager.GetString("WINCTRL_ElmntFndr_RmvAll", resourceCulture);
            }
        }
        
        public static string WINCTRL_ElmntFndr_Rst {
            get {
                return ResourceManager.GetString("WINCTRL_ElmntFndr_Rst", resourceCulture);
            }
        }
        
        public static string WINCTRL_ElmntFndr_SelAll {
            get {
                return ResourceManager.GetString("WINCTRL_ElmntFndr_SelAll", resourceCulture);
            }
        }
        
        public static string WINCTRL_ElmntFndr_tbAcptTxt {
            get {
                return ResourceManager.GetString("WINCTRL_ElmntFndr_tbAcptTxt", resourceCulture);
            }
        }
        
        public static string WINCTRL_ElmntFndr_tbRstTxt {
            get {
                return ResourceManager.GetString("WINCTRL_ElmntFndr_tbRstTxt", resourceCulture);
            }
        }
        
        public static string WINCTRL_ElmntFndr_tsLstVwTxt {
            get {
                return ResourceManager.GetString("WINCTRL_ElmntFndr_tsLstVwTxt", resourceCulture);
            }
        }
        
        public static string WINCTRL_ElmntFndr_tsTxt {
            get {
                return ResourceManager.GetString("WINCTRL_ElmntFndr_tsTxt", resourceCulture);
            }
        }
        
        public static string WINCTRL_ExeCom_Capt {
            get {
                return ResourceManager.GetString("WINCTRL_ExeCom_Capt", resourceCulture);
            }
        }
        
        public static string WINCTRL_ExeCom_Des {
            get {
                return ResourceManager.GetString("WINCTRL_ExeCom_Des", resourceCulture);
            }
        }
        
        public static string WINCTRL_ExeCom_Executing {
            get {
                return ResourceManager.GetString("WINCTRL_ExeCom_Executing", resourceCulture);
            }
        }
        
        public static string WINCTRL_FrmAnalProp_AnalDoc {
            get {
                return ResourceManager.GetString("WINCTRL_FrmAnalProp_AnalDoc", resourceCulture);
            }
        }
        
        public static string WINCTRL_FrmAnalProp_ScenDoc {
            get {
                return ResourceManager.GetString("WINCTRL_FrmAnalProp_ScenDoc", resourceCulture);
            }
        }
        
        public static string WINCTRL_FrmCellProp_CellProp {
            get {
                return ResourceManager.GetString("WINCTRL_FrmCellProp_CellProp", resourceCulture);
            }
        }
        
        public static string WINCTRL_FrmCellProp_UseCellProp {
            get {
                return ResourceManager.GetString("WINCTRL_FrmCellProp_UseCellProp", resourceCulture);
            }
        }
        
        public static string WINCTRL_FrmCnfgHtSpt_BckClr {
            get {
                return ResourceManager.GetString("WINCTRL_FrmCnfgHtSpt_BckClr", resourceCulture);
            }
        }
        
        public static string WINCTRL_FrmCnfgHtSpt_BrdrClr {
            get {
                return ResourceManager.GetString("WINCTRL_FrmCnfgHtSpt_BrdrClr", resourceCulture);
            }
        }
        
        public static string WINCTRL_FrmCnfgHtSpt_EnblHtSptMsg {
            get {
                return ResourceManager.GetString("WINCTRL_FrmCnfgHtSpt_EnblHtSptMsg", resourceCulture);
            }
        }
        
        public static string WINCTRL_FrmCnfgHtSpt_ExEmptCells {
            get {
                return ResourceManager.GetString("WINCTRL_FrmCnfgHtSpt_ExEmptCells", resourceCulture);
            }
        }
        
        public static string WINCTRL_FrmCnfgHtSpt_Font {
            get {
                return ResourceManager.GetString("WINCTRL_FrmCnfgHtSpt_Font", resourceCulture);
            }
        }
        
        public static string WINCTRL_FrmCnfgHtSpt_FrClr {
            get {
                return ResourceManager.GetString("WINCTRL_FrmCnfgHtSpt_FrClr", resourceCulture);
            }
        }
        
        public static string WINCTRL_FrmCnfgHtSpt_HtSptAnal {
            get {
                return ResourceManager.GetString("WINCTRL_FrmCnfgHtSpt_HtSptAnal", resourceCulture);
            }
        }
        
        public static string WINCTRL_FrmCnfgHtSpt_Max {
            get {
                return ResourceManager.GetString("WINCTRL_FrmCnfgHtSpt_Max", resourceCulture);
            }
        }
        
        public static string WINCTRL_FrmCnfgHtSpt_MaxErrMsg {
            get {
                return ResourceManager.GetString("WINCTRL_FrmCnfgHtSpt_MaxErrMsg", resourceCulture);
            }
        }
        
        public static string WINCTRL_FrmCnfgHtSpt_MaxVal {
            get {
                return ResourceManager.GetString("WINCTRL_FrmCnfgHtSpt_MaxVal", resourceCulture);
            }
        }
        
        public static string WINCTRL_FrmCnfgHtSpt_MaxVlInRes {
            get {
                return ResourceManager.GetString("WINCTRL_FrmCnfgHtSpt_MaxVlInRes", resourceCulture);
            }
        }
        
        public static string WINCTRL_FrmCnfgHtSpt_Min {
            get {
                return ResourceManager.GetString("WINCTRL_FrmCnfgHtSpt_Min", resourceCulture);
            }
        }
        
        public static string WINCTRL_FrmCnfgHtSpt_MinErrMsg {
            get {
                return ResourceManager.GetString("WINCTRL_FrmCnfgHtSpt_MinErrMsg", resourceCulture);
            }
        }
        
        public static string WINCTRL_FrmCnfgHtSpt_MinVal {
            get {
                return ResourceManager.GetString("WINCTRL_FrmCnfgHtSpt_MinVal", resourceCulture);
            }
        }
        
        public static string WINCTRL_FrmCnfgHtSpt_MinValInRes {
            get {
                return ResourceManager.GetString("WINCTRL_FrmCnfgHtSpt_MinValInRes", resourceCulture);
            }
        }
        
        public static string WINCTRL_FrmCnfgHtSpt_Select {
            get {
                return ResourceManager.GetString("WINCTRL_FrmCnfgHtSpt_Select", resourceCulture);
            }
        }
        
        public static string WINCTRL_FrmCnfgHtSpt_SelMsr {
            get {
                return ResourceManager.GetString("WINCTRL_FrmCnfgHtSpt_SelMsr", resourceCulture);
            }
        }
        
        public static string WINCTRL_FrmCnfgHtSpt_SelMsrMsg {
            get {
                return ResourceManager.GetString("WINCTRL_FrmCnfgHtSpt_SelMsrMsg", resourceCulture);
            }
        }
        
        public static string WINCTRL_FrmCnfgHtSpt_ValMstBeNum {
            get {
                return ResourceManager.GetString("WINCTRL_FrmCnfgHtSpt_ValMstBeNum", resourceCulture);
            }
        }
        
        public static string WINCTRL_FrmCon_Des {
            get {
                return ResourceManager.GetString("WINCTRL_FrmCon_Des", resourceCulture);
            }
        }
        
        public static string WINCTRL_FrmCon_Nm {
            get {
                return ResourceManager.GetString("WINCTRL_FrmCon_Nm", resourceCulture);
            }
        }
        
        public static string WINCTRL_FrmCon_RegCons {
            get {
                return ResourceManager.GetString("WINCTRL_FrmCon_RegCons", resourceCulture);
            }
        }
        
        public static string WINCTRL_FrmConfig_AddCbDim {
            get {
                return ResourceManager.GetString("WINCTRL_FrmConfig_AddCbDim", resourceCulture);
            }
        }
        
        public static string WINCTRL_FrmConfig_AddMdxFunc {
            get {
                return ResourceManager.GetString("WINCTRL_FrmConfig_AddMdxFunc", resourceCulture);
            }
        }
        
        public static string WINCTRL_FrmConfig_Analysis {
            get {
                return ResourceManager.GetString("WINCTRL_FrmConfig_Analysis", resourceCulture);
            }
        }
        
        public static string WINCTRL_FrmConfig_Avg {
            get {
                return ResourceManager.GetString("WINCTRL_FrmConfig_Avg", resourceCulture);
            }
        }
        
        public static string WINCTRL_FrmConfig_Bse {
            get {
                return ResourceManager.GetString("WINCTRL_FrmConfig_Bse", resourceCulture);
            }
        }
        
        public static string WINCTRL_FrmConfig_ChrtSty {
            get {
                return ResourceManager.GetString("WINCTRL_FrmConfig_ChrtSty", resourceCulture);
            }
        }
        
        public static string WINCTRL_FrmConfig_CliFrmtVal {
            get {
                return ResourceManager.GetString("WINCTRL_FrmConfig_CliFrmtVal", resourceCulture);
            }
        }
        
        public static string WINCTRL_FrmConfig_ClmnClr {
            get {
                return ResourceManager.GetString("WINCTRL_FrmConfig_ClmnClr", resourceCulture);
            }
        }
        
        public static string WINCTRL_FrmConfig_ClrRngAnalDt {
            get {
                return ResourceManager.GetString("WINCTRL_FrmConfig_ClrRngAnalDt", resourceCulture);
            }
        }
        
        public static string WINCTRL_FrmConfig_ClrSch {
            get {
                return ResourceManager.GetString("WINCTRL_FrmConfig_ClrSch", resourceCulture);
            }
        }
        
        public static string WINCTRL_FrmConfig_Colors {
            get {
                return ResourceManager.GetString("WINCTRL_FrmConfig_Colors", resourceCulture);
            }
        }
        
        public static string WINCTRL_FrmConfig_Conn {
            get {
                return ResourceManager.GetString("WINCTRL_FrmConfig_Conn", resourceCulture);
            }
        }
        
        public static string WINCTRL_FrmConfig_CrtMem {
            get {
                return ResourceManager.GetString("WINCTRL_FrmConfig_CrtMem", resourceCulture);
            }
        }
        
        public static string WINCTRL_FrmConfig_Def {
            get {
                return ResourceManager.GetString("WINCTRL_FrmConfig_Def", resourceCulture);
            }
        }
        
        public static string WINCTRL_FrmConfig_DefClrSch {
            get {
                return ResourceManager.GetString("WINCTRL_FrmConfig_DefClrSch", resourceCulture);
            }
        }
        
        public static string WINCTRL_FrmConfig_DefFrmt {
            get {
                return ResourceManager.GetString("WINCTRL_FrmConfig_DefFrmt", resourceCulture);
            }
        }
        
        public static string WINCTRL_FrmConfig_DfltChrtSty {
            get {
                return ResourceManager.GetString("WINCTRL_FrmConfig_DfltChrtSty", resourceCulture);
            }
        }
        
        public static string WINCTRL_FrmConfig_DfltTblSty {
            get {
                return ResourceManager.GetString("WINCTRL_FrmConfig_DfltTblSty", resourceCulture);
            }
        }
        
        public static string WINCTRL_FrmConfig_Dif {
            get {
                return ResourceManager.GetString("WINCTRL_FrmConfig_Dif", resourceCulture);
            }
        }
        
        public static string WINCTRL_FrmConfig_DrlDwn {
            get {
                return ResourceManager.GetString("WINCTRL_FrmConfig_DrlDwn", resourceCulture);
            }
        }
        
        public static string WINCTRL_FrmConfig_DrlThr {
            get {
                return ResourceManager.GetString("WINCTRL_FrmConfig_DrlThr", resourceCulture);
            }
        }
        
        public static string WINCTRL_FrmConfig_DrlUp {
            get {
                return ResourceManager.GetString("WINCTRL_FrmConfig_DrlUp", resourceCulture);
            }
        }
        
        public static string WINCTRL_FrmConfig_DsplLwVals {
            get {
                return ResourceManager.GetString("WINCTRL_FrmConfig_DsplLwVals", resourceCulture);
            }
        }
        
        public static string WINCTRL_FrmConfig_Dsptn {
            get {
                return ResourceManager.GetString("WINCTRL_FrmConfig_Dsptn", resourceCulture);
            }
        }
        
        public static string WINCTRL_FrmConfig_FltrOpr {
            get {
                return ResourceManager.GetString("WINCTRL_FrmConfig_FltrOpr", resourceCulture);
            }
        }
        
        public static string WINCTRL_FrmConfig_Frmtng {
            get {
                return ResourceManager.GetString("WINCTRL_FrmConfig_Frmtng", resourceCulture);
            }
        }
        
        public static string WINCTRL_FrmConfig_Gnrl {
            get {
                return ResourceManager.GetString("WINCTRL_FrmConfig_Gnrl", resourceCulture);
            }
        }
        
        public static string WINCTRL_FrmConfig_Grf {
            get {
                return ResourceManager.GetString("WINCTRL_FrmConfig_Grf", resourceCulture);
            }
        }
        
        public static string WINCTRL_FrmConfig_GrfTyp {
            get {
                return ResourceManager.GetString("WINCTRL_FrmConfig_GrfTyp", resourceCulture);
            }
        }
        
        public static string WINCTRL_FrmConfig_HowManyAnal {
            get {
                return ResourceManager.GetString("WINCTRL_FrmConfig_HowManyAnal", resourceCulture);
            }
        }
        
        public static string WINCTRL_FrmConfig_Hrznt {
            get {
                return ResourceManager.GetString("WINCTRL_FrmConfig_Hrznt", resourceCulture);
            }
        }
        
        public static string WINCTRL_FrmConfig_IncPwdWarnMsg {
            get {
                return ResourceManager.GetString("WINCTRL_FrmConfig_IncPwdWarnMsg", resourceCulture);
            }
        }
        
        public static string WINCTRL_FrmConfig_IsltMem {
            get {
                return ResourceManager.GetString("WINCTRL_FrmConfig_IsltMem", resourceCulture);
            }
        }
        
        public static string WINCTRL_FrmConfig_Ln {
            get {
                return ResourceManager.GetString("WINCTRL_FrmConfig_Ln", resourceCulture);
            }
        }
        
        public static string WINCTRL_FrmConfig_MapPrvd {
            get {
                return ResourceManager.GetString("WINCTRL_FrmConfig_MapPrvd", resourceCulture);
            }
        }
        
        public static string WINCTRL_FrmConfig_MapStngs {
            get {
                return ResourceManager.GetString("WINCTRL_FrmConfig_MapStngs", resourceCulture);
            }
        }
        
        public static string WINCTRL_FrmConfig_MaxMin {
            get {
                return ResourceManager.GetString("WINCTRL_FrmConfig_MaxMin", resourceCulture);
            }
        }
        
        public static string WINCTRL_FrmConfig_MrgClls {
            get {
                return ResourceManager.GetString("WINCTRL_FrmConfig_MrgClls", resourceCulture);
            }
        }
        
        public static string WINCTRL_FrmConfig_Msr {
            get {
                return ResourceManager.GetString("WINCTRL_FrmConfig_Msr", resourceCulture);
            }
        }
    }
}
