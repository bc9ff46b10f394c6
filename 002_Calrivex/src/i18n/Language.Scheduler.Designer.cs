namespace Calrivex.i18n {
    public partial class Language {

        public static string SCH_FrmTsk_cbxArch {
            get {
                return ResourceManager.GetString("SCH_FrmTsk_cbxArch", resourceCulture);
            }
        }
        
        public static string SCH_FrmTsk_cbxSendMail {
            get {
                return ResourceManager.GetString("SCH_FrmTsk_cbxSendMail", resourceCulture);
            }
        }
        
        public static string SCH_FrmTsk_Desc {
            get {
                return ResourceManager.GetString("SCH_FrmTsk_Desc", resourceCulture);
            }
        }
        
        public static string SCH_FrmTsk_From {
            get {
                return ResourceManager.GetString("SCH_FrmTsk_From", resourceCulture);
            }
        }
        
        public static string SCH_FrmTsk_lblName {
            get {
                return ResourceManager.GetString("SCH_FrmTsk_lblName", resourceCulture);
            }
        }
        
        public static string SCH_FrmTsk_llRep {
            get {
                return ResourceManager.GetString("SCH_FrmTsk_llRep", resourceCulture);
            }
        }
        
        public static string SCH_FrmTsk_StrtTime {
            get {
                return ResourceManager.GetString("SCH_FrmTsk_StrtTime", resourceCulture);
            }
        }
        
        public static string SCH_FrmTsk_Title {
            get {
                return ResourceManager.GetString("SCH_FrmTsk_Title", resourceCulture);
            }
        }
        
        public static string SCH_FrmTsk_To {
            get {
                return ResourceManager.GetString("SCH_FrmTsk_To", resourceCulture);
            }
        }
        
        public static string SCH_LstItmCtrl_CbxExpExc {
            get {
                return ResourceManager.GetString("SCH_LstItmCtrl_CbxExpExc", resourceCulture);
            }
        }
        
        public static string SCH_LstItmCtrl_CbxOldFormat {
            get {
                return ResourceManager.GetString("SCH_LstItmCtrl_CbxOldFormat", resourceCulture);
            }
        }
        
        public static string SCH_LstItmDtls_LblDst {
            get {
                return ResourceManager.GetString("SCH_LstItmDtls_LblDst", resourceCulture);
            }
        }
        
        public static string SCH_LstItmDtls_LblSrc {
            get {
                return ResourceManager.GetString("SCH_LstItmDtls_LblSrc", resourceCulture);
            }
        }
        
        public static string SCH_Msg_AccessDenied {
            get {
                return ResourceManager.GetString("SCH_Msg_AccessDenied", resourceCulture);
            }
        }
        
        public static string SCH_Msg_AddSrv {
            get {
                return ResourceManager.GetString("SCH_Msg_AddSrv", resourceCulture);
            }
        }
        
        public static string SCH_Msg_AddSrvTitle {
            get {
                return ResourceManager.GetString("SCH_Msg_AddSrvTitle", resourceCulture);
            }
        }
        
        public static string SCH_Msg_CantStart {
            get {
                return ResourceManager.GetString("SCH_Msg_CantStart", resourceCulture);
            }
        }
        
        public static string SCH_Msg_ConFail {
            get {
                return ResourceManager.GetString("SCH_Msg_ConFail", resourceCulture);
            }
        }
        
        public static string SCH_Msg_ConfirmDelMsg {
            get {
                return ResourceManager.GetString("SCH_Msg_ConfirmDelMsg", resourceCulture);
            }
        }
        
        public static string SCH_Msg_ConfirmDelTitle {
            get {
                return ResourceManager.GetString("SCH_Msg_ConfirmDelTitle", resourceCulture);
            }
        }
        
        public static string SCH_Msg_DelSuccess {
            get {
                return ResourceManager.GetString("SCH_Msg_DelSuccess", resourceCulture);
            }
        }
        
        public static string SCH_Msg_EditSuccess {
            get {
                return ResourceManager.GetString("SCH_Msg_EditSuccess", resourceCulture);
            }
        }
        
        public static string SCH_Msg_EmailErr {
            get {
                return ResourceManager.GetString("SCH_Msg_EmailErr", resourceCulture);
            }
        }

        public static string SCH_Msg_EmptyAfter {
            get {
                return ResourceManager.GetString("SCH_Msg_EmptyAfter", resourceCulture);
            }
        }
        
        public static string SCH_Msg_EnableLocalSrvc {
            get {
                return ResourceManager.GetString("SCH_Msg_EnableLocalSrvc", resourceCulture);
            }
        }
        
        public static string SCH_Msg_EnableLocalSrvcTitle {
            get {
                return ResourceManager.GetString("SCH_Msg_EnableLocalSrvcTitle", resourceCulture);
            }
        }
        
        public static string SCH_Msg_Error {
            get {
                return ResourceManager.GetString("SCH_Msg_Error", resourceCulture);
            }
        }
        
        public static string SCH_Msg_FldErr {
            get {
                return ResourceManager.GetString("SCH_Msg_FldErr", resourceCulture);
            }
        }

        public static string SCH_Msg_FridayPl {
            get {
                return ResourceManager.GetString("SCH_Msg_FridayPl", resourceCulture);
            }
        }
        
        public static string SCH_Msg_InstallInterupt {
            get {
                return ResourceManager.GetString("SCH_Msg_InstallInterupt", resourceCulture);
            }
        }
        
        public static string SCH_Msg_InvalidConfig {
            get {
                return ResourceManager.GetString("SCH_Msg_InvalidConfig", resourceCulture);
            }
        }
        
        public static string SCH_Msg_MailBody {
            get {
                return ResourceManager.GetString("SCH_Msg_MailBody", resourceCulture);
            }
        }
        
        public static string SCH_Msg_MailFail {
            get {
                return ResourceManager.GetString("SCH_Msg_MailFail", resourceCulture);
            }
        }
        
        public static string SCH_Msg_MailPass {
            get {
                return ResourceManager.GetString("SCH_Msg_MailPass", resourceCulture);
            }
        }
        
        public static string SCH_Msg_MailSub {
            get {
                return ResourceManager.GetString("SCH_Msg_MailSub", resourceCulture);
            }
        }
        
        public static string SCH_Msg_MondayPl {
            get {
                return ResourceManager.GetString("SCH_Msg_MondayPl", resourceCulture);
            }
        }
        
        public static string SCH_Msg_NoService {
            get {
                return ResourceManager.GetString("SCH_Msg_NoService", resourceCulture);
            }
        }
        
        public static string SCH_Msg_NoSettings {
            get {
                return ResourceManager.GetString("SCH_Msg_NoSettings", resourceCulture);
            }
        }
        
        public static string SCH_Msg_NotConfigured {
            get {
                return ResourceManager.GetString("SCH_Msg_NotConfigured", resourceCulture);
            }
        }
        
        public static string SCH_Msg_PostSuccess {
            get {
                return ResourceManager.GetString("SCH_Msg_PostSuccess", resourceCulture);
            }
        }
        
        public static string SCH_Msg_Rep_None {
            get {
                return ResourceManager.GetString("SCH_Msg_Rep_None", resourceCulture);
            }
        }
        
        public static string SCH_Msg_RepEnd_Never {
            get {
                return ResourceManager.GetString("SCH_Msg_RepEnd_Never", resourceCulture);
            }
        }
        
        public static string SCH_Msg_SaturdayPl {
            get {
                return ResourceManager.GetString("SCH_Msg_SaturdayPl", resourceCulture);
            }
        }
        
        public static string SCH_Msg_SelSrvcExeLoc {
            get {
                return ResourceManager.GetString("SCH_Msg_SelSrvcExeLoc", resourceCulture);
            }
        }
        
        public static string SCH_Msg_SetErr {
            get {
                return ResourceManager.GetString("SCH_Msg_SetErr", resourceCulture);
            }
        }
        
        public static string SCH_Msg_SetErrExeMch {
            get {
                return ResourceManager.GetString("SCH_Msg_SetErrExeMch", resourceCulture);
            }
        }
        
        public static string SCH_Msg_SetErrOutLoc {
            get {
                return ResourceManager.GetString("SCH_Msg_SetErrOutLoc", resourceCulture);
            }
        }
        
        public static string SCH_Msg_SetSrcFail {
            get {
                return ResourceManager.GetString("SCH_Msg_SetSrcFail", resourceCulture);
            }
        }
        
        public static string SCH_Msg_SetSrcPass {
            get {
                return ResourceManager.GetString("SCH_Msg_SetSrcPass", resourceCulture);
            }
        }
        
        public static string SCH_Msg_StartTimeout {
            get {
                return ResourceManager.GetString("SCH_Msg_StartTimeout", resourceCulture);
            }
        }
        
        public static string SCH_Msg_SundayPl {
            get {
                return ResourceManager.GetString("SCH_Msg_SundayPl", resourceCulture);
            }
        }
        
        public static string SCH_Msg_T_1st {
            get {
                return ResourceManager.GetString("SCH_Msg_T_1st", resourceCulture);
            }
        }
        
        public static string SCH_Msg_T_2nd {
            get {
                return ResourceManager.GetString("SCH_Msg_T_2nd", resourceCulture);
            }
        }
        
        public static string SCH_Msg_T_3rd {
            get {
                return ResourceManager.GetString("SCH_Msg_T_3rd", resourceCulture);
            }
        }
        
        public static string SCH_Msg_T_conj {
            get {
                return ResourceManager.GetString("SCH_Msg_T_conj", resourceCulture);
            }
        }
        
        public static string SCH_Msg_T_ExcelExportInfo {
            get {
                return ResourceManager.GetString("SCH_Msg_T_ExcelExportInfo", resourceCulture);
            }
        }
        
        public static string SCH_Msg_T_MailSendConfirm {
            get {
                return ResourceManager.GetString("SCH_Msg_T_MailSendConfirm", resourceCulture);
            }
        }
        
        public static string SCH_Msg_T_MailSendDeny {
            get {
                return ResourceManager.GetString("SCH_Msg_T_MailSendDeny", resourceCulture);
            }
        }
        
        public static string SCH_Msg_T_NoService {
            get {
                return ResourceManager.GetString("SCH_Msg_T_NoService", resourceCulture);
            }
        }
        
        public static string SCH_Msg_T_nth {
            get {
                return ResourceManager.GetString("SCH_Msg_T_nth", resourceCulture);
            }
        }
        
        public static string SCH_Msg_T_Rep_Day {
            get {
                return ResourceManager.GetString("SCH_Msg_T_Rep_Day", resourceCulture);
            }
        }
        
        public static string SCH_Msg_T_Rep_Month {
            get {
                return ResourceManager.GetString("SCH_Msg_T_Rep_Month", resourceCulture);
            }
        }
        
        public static string SCH_Msg_T_Rep_Week {
            get {
                return ResourceManager.GetString("SCH_Msg_T_Rep_Week", resourceCulture);
            }
        }
        
        public static string SCH_Msg_T_RepEnd_After {
            get {
                return ResourceManager.GetString("SCH_Msg_T_RepEnd_After", resourceCulture);
            }
        }
        
        public static string SCH_Msg_T_RepEnd_On {
            get {
                return ResourceManager.GetString("SCH_Msg_T_RepEnd_On", resourceCulture);
            }
        }
        
        public static string SCH_Msg_T_SrvStatus {
            get {
                return ResourceManager.GetString("SCH_Msg_T_SrvStatus", resourceCulture);
            }
        }
        
        public static string SCH_Msg_T_TargetLoc {
            get {
                return ResourceManager.GetString("SCH_Msg_T_TargetLoc", resourceCulture);
            }
        }
        
        public static string SCH_Msg_ThursdayPl {
            get {
                return ResourceManager.GetString("SCH_Msg_ThursdayPl", resourceCulture);
            }
        }

        public static string SCH_Msg_TuesdayPl {
            get {
                return ResourceManager.GetString("SCH_Msg_TuesdayPl", resourceCulture);
            }
        }
        
        public static string SCH_Msg_WednesdayPl {
            get {
                return ResourceManager.GetString("SCH_Msg_WednesdayPl", resourceCulture);
            }
        }
        
        public static string SCH_Overview_ConfigService {
            get {
                return ResourceManager.GetString("SCH_Overview_ConfigService", resourceCulture);
            }
        }
        
        public static string SCH_Overview_DelTaskLbl {
            get {
                return ResourceManager.GetString("SCH_Overview_DelTaskLbl", resourceCulture);
            }
        }
        
        public static string SCH_Overview_DescLbl {
            get {
                return ResourceManager.GetString("SCH_Overview_DescLbl", resourceCulture);
            }
        }
        
        public static string SCH_Overview_EditTaskLbl {
            get {
                return ResourceManager.GetString("SCH_Overview_EditTaskLbl", resourceCulture);
            }
        }
        
        public static string SCH_Overview_GbxBasicInfo {
            get {
                return ResourceManager.GetString("SCH_Overview_GbxBasicInfo", resourceCulture);
            }
        }
        
        public static string SCH_Overview_GbxExecInfo {
            get {
                return ResourceManager.GetString("SCH_Overview_GbxExecInfo", resourceCulture);
            }
        }
        
        public static string SCH_Overview_GbxFileInfo {
            get {
                return ResourceManager.GetString("SCH_Overview_GbxFileInfo", resourceCulture);
            }
        }
        
        public static string SCH_Overview_GbxOutInfo {
            get {
                return ResourceManager.GetString("SCH_Overview_GbxOutInfo", resourceCulture);
            }
        }
        
        public static string SCH_Overview_GbxTaskDtls {
            get {
                return ResourceManager.GetString("SCH_Overview_GbxTaskDtls", resourceCulture);
            }
        }
        
        public static string SCH_Overview_Lang {
            get {
                return ResourceManager.GetString("SCH_Overview_Lang", resourceCulture);
            }
        }
        
        public static string SCH_Overview_mailingLbl {
            get {
                return ResourceManager.GetString("SCH_Overview_mailingLbl", resourceCulture);
            }
        }
        
        public static string SCH_Overview_NameLbl {
            get {
                return ResourceManager.GetString("SCH_Overview_NameLbl", resourceCulture);
            }
        }
        
        public static string SCH_Overview_NewTaskLbl {
            get {
                return ResourceManager.GetString("SCH_Overview_NewTaskLbl", resourceCulture);
            }
        }
        
        public static string SCH_Overview_OutFilesLbl {
            get {
                return ResourceManager.GetString("SCH_Overview_OutFilesLbl", resourceCulture);
            }
        }

        public static string SCH_Overview_RefreshButton {
            get {
                return ResourceManager.GetString("SCH_Overview_RefreshButton", resourceCulture);
            }
        }
        
        public static string SCH_Overview_RepetitionLbl {
            get {
                return ResourceManager.GetString("SCH_Overview_RepetitionLbl", resourceCulture);
            }
        }
        
        public static string SCH_Overview_RibbonTitle {
            get {
                return ResourceManager.GetString("SCH_Overview_RibbonTitle", resourceCulture);
            }
        }
        
        public static string SCH_Overview_RunAtLbl {
            get {
                return ResourceManager.GetString("SCH_Overview_RunAtLbl", resourceCulture);
            }
        }
        
        public static string SCH_Overview_RunTaskLbl {
            get {
                return ResourceManager.GetString("SCH_Overview_RunTaskLbl", resourceCulture);
            }
        }

        public static string SCH_Overview_ServerLabel {
            get {
                return ResourceManager.GetString("SCH_Overview_ServerLabel", resourceCulture);
            }
        }
        
        public static string SCH_Overview_SettingsLbl {
            get {
                return ResourceManager.GetString("SCH_Overview_SettingsLbl", resourceCulture);
            }
        }
        
        public static string SCH_Overview_Title {
            get {
                return ResourceManager.GetString("SCH_Overview_Title", resourceCulture);
            }
        }
        
        public static string SCH_RepFrm_After {
            get {
                return ResourceManager.GetString("SCH_RepFrm_After", resourceCulture);
            }
        }
        
        public static string SCH_RepFrm_CbxIntrvl_Daily {
            get {
                return ResourceManager.GetString("SCH_RepFrm_CbxIntrvl_Daily", resourceCulture);
            }
        }
        
        public static string SCH_RepFrm_CbxIntrvl_Monthly {
            get {
                return ResourceManager.GetString("SCH_RepFrm_CbxIntrvl_Monthly", resourceCulture);
            }
        }
        
        public static string SCH_RepFrm_CbxIntrvl_Once {
            get {
                return ResourceManager.GetString("SCH_RepFrm_CbxIntrvl_Once", resourceCulture);
            }
        }
        
        public static string SCH_RepFrm_CbxIntrvl_Weekly {
            get {
                return ResourceManager.GetString("SCH_RepFrm_CbxIntrvl_Weekly", resourceCulture);
            }
        }
        
        public static string SCH_RepFrm_Ends {
            get {
                return ResourceManager.GetString("SCH_RepFrm_Ends", resourceCulture);
            }
        }
        
        public static string SCH_RepFrm_Friday {
            get {
                return ResourceManager.GetString("SCH_RepFrm_Friday", resourceCulture);
            }
        }
        
        public static string SCH_RepFrm_MnthRunDay {
            get {
                return ResourceManager.GetString("SCH_RepFrm_MnthRunDay", resourceCulture);
            }
        }
        
        public static string SCH_RepFrm_Monday {
            get {
                return ResourceManager.GetString("SCH_RepFrm_Monday", resourceCulture);
            }
        }
        
        public static string SCH_RepFrm_Never {
            get {
                return ResourceManager.GetString("SCH_RepFrm_Never", resourceCulture);
            }
        }
        
        public static string SCH_RepFrm_Occurrences {
            get {
                return ResourceManager.GetString("SCH_RepFrm_Occurrences", resourceCulture);
            }
        }
        
        public static string SCH_RepFrm_On {
            get {
                return ResourceManager.GetString("SCH_RepFrm_On", resourceCulture);
            }
        }
        
        public static string SCH_RepFrm_Repeats {
            get {
                return ResourceManager.GetString("SCH_RepFrm_Repeats", resourceCulture);
            }
        }
        
        public static string SCH_RepFrm_RunOn {
            get {
                return ResourceManager.GetString("SCH_RepFrm_RunOn", resourceCulture);
            }
        }
        
        public static string SCH_RepFrm_Saturday {
            get {
                return ResourceManager.GetString("SCH_RepFrm_Saturday", resourceCulture);
            }
        }
        
        public static string SCH_RepFrm_Sunday {
            get {
                return ResourceManager.GetString("SCH_RepFrm_Sunday", resourceCulture);
            }
        }
        
        public static string SCH_RepFrm_Thursday {
            get {
                return ResourceManager.GetString("SCH_RepFrm_Thursday", resourceCulture);
            }
        }
        
        public static string SCH_RepFrm_Tuesday {
            get {
                return ResourceManager.GetString("SCH_RepFrm_Tuesday", resourceCulture);
            }
        }
        
        public static string SCH_RepFrm_Wednesday {
            get {
                return ResourceManager.GetString("SCH_RepFrm_Wednesday", resourceCulture);
            }
        }
        
        public static string SCH_SchItmDet_Title {
            get {
                return ResourceManager.GetString("SCH_SchItmDet_Title", resourceCulture);
            }
        }

        public static string SCH_Settings_AllowDataUp {
            get {
                return ResourceManager.GetString("SCH_Settings_AllowDataUp", resourceCulture);
            }
        }
        
        public static string SCH_Settings_AuthType {
            get {
                return ResourceManager.GetString("SCH_Settings_AuthType", resourceCulture);
            }
        }
        
        public static string SCH_Settings_btnSendTest {
            get {
                return ResourceManager.GetString("SCH_Settings_btnSendTest", resourceCulture);
            }
        }
        
        public static string SCH_Settings_cbxDefFrmFld {
            get {
                return ResourceManager.GetString("SCH_Settings_cbxDefFrmFld", resourceCulture);
            }
        }
        
        public static string SCH_Settings_cbxUseSSL {
            get {
                return ResourceManager.GetString("SCH_Settings_cbxUseSSL", resourceCulture);
            }
        }
        
        public static string SCH_Settings_DefExeMach {
            get {
                return ResourceManager.GetString("SCH_Settings_DefExeMach", resourceCulture);
            }
        }
        
        public static string SCH_Settings_gbxTstSet {
            get {
                return ResourceManager.GetString("SCH_Settings_gbxTstSet", resourceCulture);
            }
        }

        public static string SCH_Settings_lblSMTPPrt {
            get {
                return ResourceManager.GetString("SCH_Settings_lblSMTPPrt", resourceCulture);
            }
        }
        
        public static string SCH_Settings_lblSMTPSrv {
            get {
                return ResourceManager.GetString("SCH_Settings_lblSMTPSrv", resourceCulture);
            }
        }
        
        public static string SCH_Settings_lblTstTo {
            get {
                return ResourceManager.GetString("SCH_Settings_lblTstTo", resourceCulture);
            }
        }
        
        public static string SCH_Settings_Sender {
            get {
                return ResourceManager.GetString("SCH_Settings_Sender", resourceCulture);
            }
        }
        
        public static string SCH_Settings_SMTPPw {
            get {
                return ResourceManager.GetString("SCH_Settings_SMTPPw", resourceCulture);
            }
        }
        
        public static string SCH_Settings_SMTPUn {
            get {
                return ResourceManager.GetString("SCH_Settings_SMTPUn", resourceCulture);
            }
        }
        
        public static string SCH_Settings_SslMode {
            get {
                return ResourceManager.GetString("SCH_Settings_SslMode", resourceCulture);
            }
        }
        
        public static string SCH_Settings_TabGen {
            get {
                return ResourceManager.GetString("SCH_Settings_TabGen", resourceCulture);
            }
        }
        
        public static string SCH_Settings_TabMail {
            get {
                return ResourceManager.GetString("SCH_Settings_TabMail", resourceCulture);
            }
        }
        
        public static string SCH_Settings_Title {
            get {
                return ResourceManager.GetString("SCH_Settings_Title", resourceCulture);
            }
        }
        
        public static string SCH_Settings_UseDefOutLoc {
            get {
                return ResourceManager.GetString("SCH_Settings_UseDefOutLoc", resourceCulture);
            }
        }

        public static string SCH_SrvcConf_cbxDataUp {
            get {
                return ResourceManager.GetString("SCH_SrvcConf_cbxDataUp", resourceCulture);
            }
        }
        
        public static string SCH_SrvcConf_gbxConf {
            get {
                return ResourceManager.GetString("SCH_SrvcConf_gbxConf", resourceCulture);
            }
        }
        
        public static string SCH_SrvcConf_gbxFS {
            get {
                return ResourceManager.GetString("SCH_SrvcConf_gbxFS", resourceCulture);
            }
        }
        
        public static string SCH_SrvcConf_gbxMSSQL {
            get {
                return ResourceManager.GetString("SCH_SrvcConf_gbxMSSQL", resourceCulture);
            }
        }
        
        public static string SCH_SrvcConf_gbxWD {
            get {
                return ResourceManager.GetString("SCH_SrvcConf_gbxWD", resourceCulture);
            }
        }

        public static string SCH_SrvcConf_lblAddrs {
            get {
                return ResourceManager.GetString("SCH_SrvcConf_lblAddrs", resourceCulture);
            }
        }
        
        public static string SCH_SrvcConf_lblConStr {
            get {
                return ResourceManager.GetString("SCH_SrvcConf_lblConStr", resourceCulture);
            }
        }
        
        public static string SCH_SrvcConf_lblDom {
            get {
                return ResourceManager.GetString("SCH_SrvcConf_lblDom", resourceCulture);
            }
        }
        
        public static string SCH_SrvcConf_lblPth {
            get {
                return ResourceManager.GetString("SCH_SrvcConf_lblPth", resourceCulture);
            }
        }
        
        public static string SCH_SrvcConf_lblPw {
            get {
                return ResourceManager.GetString("SCH_SrvcConf_lblPw", resourceCulture);
            }
        }

        public static string SCH_SrvcConf_lblSetPth {
            get {
                return ResourceManager.GetString("SCH_SrvcConf_lblSetPth", resourceCulture);
            }
        }
        
        public static string SCH_SrvcConf_lblStore {
            get {
                return ResourceManager.GetString("SCH_SrvcConf_lblStore", resourceCulture);
            }
        }
        
        public static string SCH_SrvcConf_lblUn {
            get {
                return ResourceManager.GetString("SCH_SrvcConf_lblUn", resourceCulture);
            }
        }
        
        public static string SCH_SrvcConf_Title {
            get {
                return ResourceManager.GetString("SCH_SrvcConf_Title", resourceCulture);
            }
        }
        
        public static string SCH_SrvcConfMin_ConStr {
            get {
                return ResourceManager.GetString("SCH_SrvcConfMin_ConStr", resourceCulture);
            }
        }
        
        public static string SCH_SrvcConfMin_Loc {
            get {
                return ResourceManager.GetString("SCH_SrvcConfMin_Loc", resourceCulture);
            }
        }
        
        public static string SCH_SrvcConfMin_RepPw {
            get {
                return ResourceManager.GetString("SCH_SrvcConfMin_RepPw", resourceCulture);
            }
        }
        
        public static string SCH_SrvcConfMin_RepUn {
            get {
                return ResourceManager.GetString("SCH_SrvcConfMin_RepUn", resourceCulture);
            }
        }
        
        public static string SCH_SrvcConfMin_SetLoc {
            get {
                return ResourceManager.GetString("SCH_SrvcConfMin_SetLoc", resourceCulture);
            }
        }

        public static string SCH_SrvcConfMin_SPAdr {
            get {
                return ResourceManager.GetString("SCH_SrvcConfMin_SPAdr", resourceCulture);
            }
        }
        
        public static string SCH_SrvcConfMin_Title {
            get {
                return ResourceManager.GetString("SCH_SrvcConfMin_Title", resourceCulture);
            }
        }
        
        public static string SCH_SrvcConfMin_WinDmn {
            get {
                return ResourceManager.GetString("SCH_SrvcConfMin_WinDmn", resourceCulture);
            }
        }
        
        public static string SCH_SrvcConfMin_WinPw {
            get {
                return ResourceManager.GetString("SCH_SrvcConfMin_WinPw", resourceCulture);
            }
        }
        
        public static string SCH_SrvcConfMin_WinUn {
            get {
                return ResourceManager.GetString("SCH_SrvcConfMin_WinUn", resourceCulture);
            }
        }
        
        public static string WINCTRL_AnalCntrCtrl_CbExp {
            get {
                return ResourceManager.GetString("WINCTRL_AnalCntrCtrl_CbExp", resourceCulture);
            }
        }
        
        public static string WINCTRL_AnalCntrCtrl_ClsAll {
            get {
                return ResourceManager.GetString("WINCTRL_AnalCntrCtrl_ClsAll", resourceCulture);
            }
        }
        
        public static string WINCTRL_AnalCntrCtrl_EdtMDX {
            get {
                return ResourceManager.GetString("WINCTRL_AnalCntrCtrl_EdtMDX", resourceCulture);
            }
        }
        
        public static string WINCTRL_AnalCntrCtrl_NwWin {
            get {
                return ResourceManager.GetString("WINCTRL_AnalCntrCtrl_NwWin", resourceCulture);
            }
        }
        
        public static string WINCTRL_AnalCntrCtrl_Rnm {
            get {
                return ResourceManager.GetString("WINCTRL_AnalCntrCtrl_Rnm", resourceCulture);
            }
        }

        public static string WINCTRL_AnalCnvsCtrl_ClsAll {
            get {
                return ResourceManager.GetString("WINCTRL_AnalCnvsCtrl_ClsAll", resourceCulture);
            }
        }
        
        public static string WINCTRL_AnalCnvsCtrl_EdtMDX {
            get {
                return ResourceManager.GetString("WINCTRL_AnalCnvsCtrl_EdtMDX", resourceCulture);
            }
        }
        
        public static string WINCTRL_AnalCnvsCtrl_NoDoc {
            get {
                return ResourceManager.GetString("WINCTRL_AnalCnvsCtrl_NoDoc", resourceCulture);
            }
        }
        
        public static string WINCTRL_AnalVwCtrl_AddCbEle {
            get {
                return ResourceManager.GetString("WINCTRL_AnalVwCtrl_AddCbEle", resourceCulture);
            }
        }
        
        public static string WINCTRL_AnalVwCtrl_Conf {
            get {
                return ResourceManager.GetString("WINCTRL_AnalVwCtrl_Conf", resourceCulture);
            }
        }
        
        public static string WINCTRL_AnalVwCtrl_DrlDwnLvl {
            get {
                return ResourceManager.GetString("WINCTRL_AnalVwCtrl_DrlDwnLvl", resourceCulture);
            }
        }
        
        public static string WINCTRL_AnalVwCtrl_DrlDwnMem {
            get {
                return ResourceManager.GetString("WINCTRL_AnalVwCtrl_DrlDwnMem", resourceCulture);
            }
        }

        public static string WINCTRL_AnalVwCtrl_DrlDwnSt {
            get {
                return ResourceManager.GetString("WINCTRL_AnalVwCtrl_DrlDwnSt", resourceCulture);
            }
        }
        
        public static string WINCTRL_AnalVwCtrl_DrlUpMem {
            get {
                return ResourceManager.GetString("WINCTRL_AnalVwCtrl_DrlUpMem", resourceCulture);
            }
        }
        
        public static string WINCTRL_AnalVwCtrl_DrlUpSt {
            get {
                return ResourceManager.GetString("WINCTRL_AnalVwCtrl_DrlUpSt", resourceCulture);
            }
        }
        
        public static string WINCTRL_AnalVwCtrl_ExtWrCom {
            get {
                return ResourceManager.GetString("WINCTRL_AnalVwCtrl_ExtWrCom", resourceCulture);
            }
        }
        
        public static string WINCTRL_AnalVwCtrl_InfoStr {
            get {
                return ResourceManager.GetString("WINCTRL_AnalVwCtrl_InfoStr", resourceCulture);
            }
        }
        
        public static string WINCTRL_AnalVwCtrl_Islt {
            get {
                return ResourceManager.GetString("WINCTRL_AnalVwCtrl_Islt", resourceCulture);
            }
        }
        
        public static string WINCTRL_AnalVwCtrl_LdDoc {
            get {
                return ResourceManager.GetString("WINCTRL_AnalVwCtrl_LdDoc", resourceCulture);
            }
        }
        
        public static string WINCTRL_AnalVwCtrl_Ldng {
            get {
                return ResourceManager.GetString("WINCTRL_AnalVwCtrl_Ldng", resourceCulture);
            }
        }
        
        public static string WINCTRL_AnalVwCtrl_LdngRep {
            get {
                return ResourceManager.GetString("WINCTRL_AnalVwCtrl_LdngRep", resourceCulture);
            }
        }
        
        public static string WINCTRL_AnalVwCtrl_OpnDoc {
            get {
                return ResourceManager.GetString("WINCTRL_AnalVwCtrl_OpnDoc", resourceCulture);
            }
        }
        
        public static string WINCTRL_AnalVwCtrl_OtrOpt {
            get {
                return ResourceManager.GetString("WINCTRL_AnalVwCtrl_OtrOpt", resourceCulture);
            }
        }
        
        public static string WINCTRL_AnalVwCtrl_PshToFltr {
            get {
                return ResourceManager.GetString("WINCTRL_AnalVwCtrl_PshToFltr", resourceCulture);
            }
        }
        
        public static string WINCTRL_AnalVwCtrl_Rmv {
            get {
                return ResourceManager.GetString("WINCTRL_AnalVwCtrl_Rmv", resourceCulture);
            }
        }
        
        public static string WINCTRL_AnalVwCtrl_RmvDim {
            get {
                return ResourceManager.GetString("WINCTRL_AnalVwCtrl_RmvDim", resourceCulture);
            }
        }
        
        public static string WINCTRL_AnalVwCtrl_SwpAxs {
            get {
                return ResourceManager.GetString("WINCTRL_AnalVwCtrl_SwpAxs", resourceCulture);
            }
        }
        
        public static string WINCTRL_CbBrwsCtrl_BldStrucTree {
            get {
                return ResourceManager.GetString("WINCTRL_CbBrwsCtrl_BldStrucTree", resourceCulture);
            }
        }
        
        public static string WINCTRL_CbBrwsCtrl_DfltGrp {
            get {
                return ResourceManager.GetString("WINCTRL_CbBrwsCtrl_DfltGrp", resourceCulture);
            }
        }
        
        public static string WINCTRL_CbBrwsCtrl_Fnd {
            get {
                return ResourceManager.GetString("WINCTRL_CbBrwsCtrl_Fnd", resourceCulture);
            }
        }
        
        public static string WINCTRL_CbBrwsCtrl_KPIs {
            get {
                return ResourceManager.GetString("WINCTRL_CbBrwsCtrl_KPIs", resourceCulture);
            }
        }
        
        public static string WINCTRL_CbBrwsCtrl_LdChldrn {
            get {
                return ResourceManager.GetString("WINCTRL_CbBrwsCtrl_LdChldrn", resourceCulture);
            }
        }
    }
}
