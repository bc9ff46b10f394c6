namespace Calrivex.i18n {
    using System;
    
    
    public partial class Language {

        /// <summary>
        ///   Looks up a localized string similar to Query was successfully executed..
        /// </summary>
        public static string WINCTRL_FrmSqlRepLgin_Msg01 {
            get {
                return ResourceManager.GetString("WINCTRL_FrmSqlRepLgin_Msg01", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Enter Password.
        /// </summary>
        public static string WINCTRL_FrmSqlRepLgin_Pwd {
            get {
                return ResourceManager.GetString("WINCTRL_FrmSqlRepLgin_Pwd", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to  .
        /// </summary>
        public static string WINCTRL_FrmSqlRepLgin_Ttl {
            get {
                return ResourceManager.GetString("WINCTRL_FrmSqlRepLgin_Ttl", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Enter Username.
        /// </summary>
        public static string WINCTRL_FrmSqlRepLgin_UsrNm {
            get {
                return ResourceManager.GetString("WINCTRL_FrmSqlRepLgin_UsrNm", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Browse file from disk.
        /// </summary>
        public static string WINCTRL_FrmSvToDlg_LocDsk {
            get {
                return ResourceManager.GetString("WINCTRL_FrmSvToDlg_LocDsk", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Browse file from repository.
        /// </summary>
        public static string WINCTRL_FrmSvToDlg_Repo {
            get {
                return ResourceManager.GetString("WINCTRL_FrmSvToDlg_Repo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Save to ....
        /// </summary>
        public static string WINCTRL_FrmSvToDlg_SvTo {
            get {
                return ResourceManager.GetString("WINCTRL_FrmSvToDlg_SvTo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Where will you save the query?.
        /// </summary>
        public static string WINCTRL_FrmSvToDlg_WhrSave {
            get {
                return ResourceManager.GetString("WINCTRL_FrmSvToDlg_WhrSave", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Choose Location.
        /// </summary>
        public static string WINCTRL_FrmSvToRepo_ChsLoc {
            get {
                return ResourceManager.GetString("WINCTRL_FrmSvToRepo_ChsLoc", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Files that are saved in restricted folders level must have an update code for it to be saved in the specified folder as well as module for the file to be viewed under respective module..
        /// </summary>
        public static string WINCTRL_FrmSvToRepo_Msg01 {
            get {
                return ResourceManager.GetString("WINCTRL_FrmSvToRepo_Msg01", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Update Code / Module.
        /// </summary>
        public static string WINCTRL_FrmSvToRepo_Msg02 {
            get {
                return ResourceManager.GetString("WINCTRL_FrmSvToRepo_Msg02", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Enter Update Code.
        /// </summary>
        public static string WINCTRL_FrmSvToRepo_Msg03 {
            get {
                return ResourceManager.GetString("WINCTRL_FrmSvToRepo_Msg03", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Enter Filename.
        /// </summary>
        public static string WINCTRL_FrmSvToRepo_Msg04 {
            get {
                return ResourceManager.GetString("WINCTRL_FrmSvToRepo_Msg04", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Select Folder.
        /// </summary>
        public static string WINCTRL_FrmSvToRepo_Msg05 {
            get {
                return ResourceManager.GetString("WINCTRL_FrmSvToRepo_Msg05", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Select Module.
        /// </summary>
        public static string WINCTRL_FrmSvToRepo_Msg06 {
            get {
                return ResourceManager.GetString("WINCTRL_FrmSvToRepo_Msg06", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Successfully saved.
        /// </summary>
        public static string WINCTRL_FrmSvToRepo_Msg07 {
            get {
                return ResourceManager.GetString("WINCTRL_FrmSvToRepo_Msg07", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Filename.
        /// </summary>
        public static string WINCTRL_FrmSvToRepo_Nm {
            get {
                return ResourceManager.GetString("WINCTRL_FrmSvToRepo_Nm", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Save to Repository.
        /// </summary>
        public static string WINCTRL_FrmSvToRepo_SvToRepo {
            get {
                return ResourceManager.GetString("WINCTRL_FrmSvToRepo_SvToRepo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Application Updater.
        /// </summary>
        public static string WINCTRL_FrmUpdt_FrmTtl {
            get {
                return ResourceManager.GetString("WINCTRL_FrmUpdt_FrmTtl", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Update Details.
        /// </summary>
        public static string WINCTRL_FrmUpdt_infoLbl {
            get {
                return ResourceManager.GetString("WINCTRL_FrmUpdt_infoLbl", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Show More.
        /// </summary>
        public static string WINCTRL_FrmUpdt_ShwMr {
            get {
                return ResourceManager.GetString("WINCTRL_FrmUpdt_ShwMr", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Domain.
        /// </summary>
        public static string WINCTRL_FrmUsrPass_Dmn {
            get {
                return ResourceManager.GetString("WINCTRL_FrmUsrPass_Dmn", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to CalriVex Login.
        /// </summary>
        public static string WINCTRL_FrmUsrPass_FrmTtl {
            get {
                return ResourceManager.GetString("WINCTRL_FrmUsrPass_FrmTtl", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Enter Username and Password.
        /// </summary>
        public static string WINCTRL_FrmUsrPass_LblMsg01 {
            get {
                return ResourceManager.GetString("WINCTRL_FrmUsrPass_LblMsg01", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Password.
        /// </summary>
        public static string WINCTRL_FrmUsrPass_Pwd {
            get {
                return ResourceManager.GetString("WINCTRL_FrmUsrPass_Pwd", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Username.
        /// </summary>
        public static string WINCTRL_FrmUsrPass_Un {
            get {
                return ResourceManager.GetString("WINCTRL_FrmUsrPass_Un", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Zoom Editor.
        /// </summary>
        public static string WINCTRL_FrmZoom_Title {
            get {
                return ResourceManager.GetString("WINCTRL_FrmZoom_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to History.
        /// </summary>
        public static string WINCTRL_HstryCom_Capt {
            get {
                return ResourceManager.GetString("WINCTRL_HstryCom_Capt", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to view connection backup..
        /// </summary>
        public static string WINCTRL_HstryCom_Des {
            get {
                return ResourceManager.GetString("WINCTRL_HstryCom_Des", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Connection.
        /// </summary>
        public static string WINCTRL_LoadCom_Capt {
            get {
                return ResourceManager.GetString("WINCTRL_LoadCom_Capt", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Open view manage connections..
        /// </summary>
        public static string WINCTRL_LoadCom_Des {
            get {
                return ResourceManager.GetString("WINCTRL_LoadCom_Des", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to *Give priority to Current-Zoom for allowing user to change the zoom location to a specific location based on the users desired location*.
        /// </summary>
        public static string WINCTRL_MapVwrCtrl_ChgLoc {
            get {
                return ResourceManager.GetString("WINCTRL_MapVwrCtrl_ChgLoc", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Zoom location saved on database and web does not match! Please assign a zoom center location..
        /// </summary>
        public static string WINCTRL_MapVwrCtrl_ErrMsg01 {
            get {
                return ResourceManager.GetString("WINCTRL_MapVwrCtrl_ErrMsg01", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to *Show layers from earliest known date till latest..
        /// </summary>
        public static string WINCTRL_MapVwrCtrl_ZoomAll {
            get {
                return ResourceManager.GetString("WINCTRL_MapVwrCtrl_ZoomAll", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to *Show layers up to specific date onwards..
        /// </summary>
        public static string WINCTRL_MapVwrCtrl_Zoomin {
            get {
                return ResourceManager.GetString("WINCTRL_MapVwrCtrl_Zoomin", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Code.
        /// </summary>
        public static string WINCTRL_MdxDynSynLang_codeDes {
            get {
                return ResourceManager.GetString("WINCTRL_MdxDynSynLang_codeDes", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Only xxxxxxxx attribute.
        /// </summary>
        public static string WINCTRL_MdxDynSynLang_crossjoinXXXXXXXDes {
            get {
                return ResourceManager.GetString("WINCTRL_MdxDynSynLang_crossjoinXXXXXXXDes", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Description.
        /// </summary>
        public static string WINCTRL_MdxDynSynLang_descriptionDes {
            get {
                return ResourceManager.GetString("WINCTRL_MdxDynSynLang_descriptionDes", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Example.
        /// </summary>
        public static string WINCTRL_MdxDynSynLang_exampleDes {
            get {
                return ResourceManager.GetString("WINCTRL_MdxDynSynLang_exampleDes", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Exception.
        /// </summary>
        public static string WINCTRL_MdxDynSynLang_exceptionDes {
            get {
                return ResourceManager.GetString("WINCTRL_MdxDynSynLang_exceptionDes", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Include.
        /// </summary>
        public static string WINCTRL_MdxDynSynLang_includeDes {
            get {
                return ResourceManager.GetString("WINCTRL_MdxDynSynLang_includeDes", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Item.
        /// </summary>
        public static string WINCTRL_MdxDynSynLang_itemDes {
            get {
                return ResourceManager.GetString("WINCTRL_MdxDynSynLang_itemDes", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to list of  deptrptlocation.
        /// </summary>
        public static string WINCTRL_MdxDynSynLang_listDes {
            get {
                return ResourceManager.GetString("WINCTRL_MdxDynSynLang_listDes", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to List header.
        /// </summary>
        public static string WINCTRL_MdxDynSynLang_listheaderDes {
            get {
                return ResourceManager.GetString("WINCTRL_MdxDynSynLang_listheaderDes", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Paramaeter.
        /// </summary>
        public static string WINCTRL_MdxDynSynLang_paraDes {
            get {
                return ResourceManager.GetString("WINCTRL_MdxDynSynLang_paraDes", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Parameter.
        /// </summary>
        public static string WINCTRL_MdxDynSynLang_paramDes {
            get {
                return ResourceManager.GetString("WINCTRL_MdxDynSynLang_paramDes", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Parameter reference.
        /// </summary>
        public static string WINCTRL_MdxDynSynLang_paramrefDes {
            get {
                return ResourceManager.GetString("WINCTRL_MdxDynSynLang_paramrefDes", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Permission.
        /// </summary>
        public static string WINCTRL_MdxDynSynLang_permissionDes {
            get {
                return ResourceManager.GetString("WINCTRL_MdxDynSynLang_permissionDes", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Remarks.
        /// </summary>
        public static string WINCTRL_MdxDynSynLang_remarksDes {
            get {
                return ResourceManager.GetString("WINCTRL_MdxDynSynLang_remarksDes", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Returns.
        /// </summary>
        public static string WINCTRL_MdxDynSynLang_returnsDes {
            get {
                return ResourceManager.GetString("WINCTRL_MdxDynSynLang_returnsDes", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to See also.
        /// </summary>
        public static string WINCTRL_MdxDynSynLang_seealsoDes {
            get {
                return ResourceManager.GetString("WINCTRL_MdxDynSynLang_seealsoDes", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to See.
        /// </summary>
        public static string WINCTRL_MdxDynSynLang_seeDes {
            get {
                return ResourceManager.GetString("WINCTRL_MdxDynSynLang_seeDes", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Summary.
        /// </summary>
        public static string WINCTRL_MdxDynSynLang_summaryDes {
            get {
                return ResourceManager.GetString("WINCTRL_MdxDynSynLang_summaryDes", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Term.
        /// </summary>
        public static string WINCTRL_MdxDynSynLang_termDes {
            get {
                return ResourceManager.GetString("WINCTRL_MdxDynSynLang_termDes", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Value.
        /// </summary>
        public static string WINCTRL_MdxDynSynLang_valueDes {
            get {
                return ResourceManager.GetString("WINCTRL_MdxDynSynLang_valueDes", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to You are free to use the cell propeties MSAS 2000 extensions ACTION_TYPE like Drill thru in your Direct MDX..
        /// </summary>
        public static string WINCTRL_MdxEdtrCtrl_ACTION_TYPEDes {
            get {
                return ResourceManager.GetString("WINCTRL_MdxEdtrCtrl_ACTION_TYPEDes", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to You are free to use the Add Calculated Members function in your Direct MDX if you studied the calculations inside the cube..
        /// </summary>
        public static string WINCTRL_MdxEdtrCtrl_AddCalculatedMembersDes {
            get {
                return ResourceManager.GetString("WINCTRL_MdxEdtrCtrl_AddCalculatedMembersDes", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to You are free to use the AFTER Key in your Direct MDX functions..
        /// </summary>
        public static string WINCTRL_MdxEdtrCtrl_AFTERDes {
            get {
                return ResourceManager.GetString("WINCTRL_MdxEdtrCtrl_AFTERDes", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to You are free to use the Aggregate function in your Direct MDX..
        /// </summary>
        public static string WINCTRL_MdxEdtrCtrl_AggregateDes {
            get {
                return ResourceManager.GetString("WINCTRL_MdxEdtrCtrl_AggregateDes", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to You are free to use the All Member function in your Direct MDX..
        /// </summary>
        public static string WINCTRL_MdxEdtrCtrl_AllMembersDes {
            get {
                return ResourceManager.GetString("WINCTRL_MdxEdtrCtrl_AllMembersDes", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to You are free to use the Ancestor function in your Direct MDX..
        /// </summary>
        public static string WINCTRL_MdxEdtrCtrl_AncestorDes {
            get {
                return ResourceManager.GetString("WINCTRL_MdxEdtrCtrl_AncestorDes", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to You are free to use the Ancestors function in your Direct MDX..
        /// </summary>
        public static string WINCTRL_MdxEdtrCtrl_AncestorsDes {
            get {
                return ResourceManager.GetString("WINCTRL_MdxEdtrCtrl_AncestorsDes", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to You are free to use the AND Key in your Direct MDX mostly for cube slicer and mult filtering..
        /// </summary>
        public static string WINCTRL_MdxEdtrCtrl_ANDDes {
            get {
                return ResourceManager.GetString("WINCTRL_MdxEdtrCtrl_ANDDes", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Apply query.
        /// </summary>
        public static string WINCTRL_MdxEdtrCtrl_AppQry {
            get {
                return ResourceManager.GetString("WINCTRL_MdxEdtrCtrl_AppQry", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to You are free to use the ASC function in your Direct MDX..
        /// </summary>
        public static string WINCTRL_MdxEdtrCtrl_ASCDes {
            get {
                return ResourceManager.GetString("WINCTRL_MdxEdtrCtrl_ASCDes", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to You are free to use the Ascendants function in your Direct MDX to get all the ancestors of a employee id..
        /// </summary>
        public static string WINCTRL_MdxEdtrCtrl_AscendantsDes {
            get {
                return ResourceManager.GetString("WINCTRL_MdxEdtrCtrl_AscendantsDes", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to You are free to use the ASDes function in your Direct MDX..
        /// </summary>
        public static string WINCTRL_MdxEdtrCtrl_ASDes {
            get {
                return ResourceManager.GetString("WINCTRL_MdxEdtrCtrl_ASDes", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to You are free to use the AtPos functions supported by the MS AS OLAP in your Direct MDX..
        /// </summary>
        public static string WINCTRL_MdxEdtrCtrl_AtPos {
            get {
                return ResourceManager.GetString("WINCTRL_MdxEdtrCtrl_AtPos", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to You are free to use the Avg function in your Direct MDX..
        /// </summary>
        public static string WINCTRL_MdxEdtrCtrl_AvgDes {
            get {
                return ResourceManager.GetString("WINCTRL_MdxEdtrCtrl_AvgDes", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to You are free to use the Axis MDX function in your Direct MDX script. Just make sure that the axis number is valid..
        /// </summary>
        public static string WINCTRL_MdxEdtrCtrl_AxisDes {
            get {
                return ResourceManager.GetString("WINCTRL_MdxEdtrCtrl_AxisDes", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to You are free to use the cell propeties MSAS 2000 extensions BACK_COLOR in your Direct MDX..
        /// </summary>
        public static string WINCTRL_MdxEdtrCtrl_BACK_COLORDes {
            get {
                return ResourceManager.GetString("WINCTRL_MdxEdtrCtrl_BACK_COLORDes", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to You are free to use the BASC extended function in your Direct MDX..
        /// </summary>
        public static string WINCTRL_MdxEdtrCtrl_BASCDes {
            get {
                return ResourceManager.GetString("WINCTRL_MdxEdtrCtrl_BASCDes", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to You are free to use the BDESC extended function in your Direct MDX..
        /// </summary>
        public static string WINCTRL_MdxEdtrCtrl_BDESCDes {
            get {
                return ResourceManager.GetString("WINCTRL_MdxEdtrCtrl_BDESCDes", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to You are free to use the BEFOREDES key in your Direct MDX functions..
        /// </summary>
        public static string WINCTRL_MdxEdtrCtrl_BEFORE_AND_AFTERDes {
            get {
                return ResourceManager.GetString("WINCTRL_MdxEdtrCtrl_BEFORE_AND_AFTERDes", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to You are free to use the BEFOREDES key in your Direct MDX functions..
        /// </summary>
        public static string WINCTRL_MdxEdtrCtrl_BEFOREDes {
            get {
                return ResourceManager.GetString("WINCTRL_MdxEdtrCtrl_BEFOREDes", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to You are free to use the BottomCount function in your Direct MDX..
        /// </summary>
        public static string WINCTRL_MdxEdtrCtrl_BottomCountDes {
            get {
                return ResourceManager.GetString("WINCTRL_MdxEdtrCtrl_BottomCountDes", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to You are free to use the Bottom Percent function in your Direct MDX..
        /// </summary>
        public static string WINCTRL_MdxEdtrCtrl_BottomPercentDes {
            get {
                return ResourceManager.GetString("WINCTRL_MdxEdtrCtrl_BottomPercentDes", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to You are free to use the Bottom Sum function in your Direct MDX..
        /// </summary>
        public static string WINCTRL_MdxEdtrCtrl_BottomSum {
            get {
                return ResourceManager.GetString("WINCTRL_MdxEdtrCtrl_BottomSum", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Please add {} brackets to your query..
        /// </summary>
        public static string WINCTRL_MdxEdtrCtrl_BrcktCntMsg {
            get {
                return ResourceManager.GetString("WINCTRL_MdxEdtrCtrl_BrcktCntMsg", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Open Brackets Count.
        /// </summary>
        public static string WINCTRL_MdxEdtrCtrl_BrcktCount {
            get {
                return ResourceManager.GetString("WINCTRL_MdxEdtrCtrl_BrcktCount", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to You are free to use the Curly brackes in your Direct MDX. You can use () and [] as well..
        /// </summary>
        public static string WINCTRL_MdxEdtrCtrl_BrcktMsgDes {
            get {
                return ResourceManager.GetString("WINCTRL_MdxEdtrCtrl_BrcktMsgDes", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Brackets Count.
        /// </summary>
        public static string WINCTRL_MdxEdtrCtrl_BrctCount {
            get {
                return ResourceManager.GetString("WINCTRL_MdxEdtrCtrl_BrctCount", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Calculation Pass Value.
        /// </summary>
        public static string WINCTRL_MdxEdtrCtrl_CalculationPassValueDes {
            get {
                return ResourceManager.GetString("WINCTRL_MdxEdtrCtrl_CalculationPassValueDes", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Calculation Current Pass.
        /// </summary>
        public static string WINCTRL_MdxEdtrCtrl_CalculattionCurrentPassDes {
            get {
                return ResourceManager.GetString("WINCTRL_MdxEdtrCtrl_CalculattionCurrentPassDes", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to You are free to use the CASE key in your Direct MDX.  CASE SELF expression without any values.  So SELF CASE WHEN THEN END only..
        /// </summary>
        public static string WINCTRL_MdxEdtrCtrl_CASEDes {
            get {
                return ResourceManager.GetString("WINCTRL_MdxEdtrCtrl_CASEDes", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to You are free to use the CELL_ORDINAL property key word in your MDX functions.  Not that important but you see it on the destination cell calculations and etc..
        /// </summary>
        public static string WINCTRL_MdxEdtrCtrl_CELL_ORDINALDes {
            get {
                return ResourceManager.GetString("WINCTRL_MdxEdtrCtrl_CELL_ORDINALDes", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to You are free to use the Cell Properties MDX function in your Direct MDX..
        /// </summary>
        public static string WINCTRL_MdxEdtrCtrl_CELL_PROPERTIESDes {
            get {
                return ResourceManager.GetString("WINCTRL_MdxEdtrCtrl_CELL_PROPERTIESDes", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to You are free to use the Children function in your Direct MDX..
        /// </summary>
        public static string WINCTRL_MdxEdtrCtrl_ChildrenDes {
            get {
                return ResourceManager.GetString("WINCTRL_MdxEdtrCtrl_ChildrenDes", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Change the MDX for.
        /// </summary>
        public static string WINCTRL_MdxEdtrCtrl_ChngMdxFor {
            get {
                return ResourceManager.GetString("WINCTRL_MdxEdtrCtrl_ChngMdxFor", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Column.
        /// </summary>
        public static string WINCTRL_MdxEdtrCtrl_Clmn {
            get {
                return ResourceManager.GetString("WINCTRL_MdxEdtrCtrl_Clmn", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to You are free to use the ClosingPeriodDes MDX function in your Direct MDX..
        /// </summary>
        public static string WINCTRL_MdxEdtrCtrl_ClosingPeriodDes {
            get {
                return ResourceManager.GetString("WINCTRL_MdxEdtrCtrl_ClosingPeriodDes", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Curly Brackets Count.
        /// </summary>
        public static string WINCTRL_MdxEdtrCtrl_ClsngBrct {
            get {
                return ResourceManager.GetString("WINCTRL_MdxEdtrCtrl_ClsngBrct", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to You are free to use the /*MDX Comment*/ styled in your Direct MDX..
        /// </summary>
        public static string WINCTRL_MdxEdtrCtrl_CmntunCmnt {
            get {
                return ResourceManager.GetString("WINCTRL_MdxEdtrCtrl_CmntunCmnt", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to You are free to use the CoalesceEmptyDes function in your Direct MDX..
        /// </summary>
        public static string WINCTRL_MdxEdtrCtrl_CoalesceEmptyDes {
            get {
                return ResourceManager.GetString("WINCTRL_MdxEdtrCtrl_CoalesceEmptyDes", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to You are free to use the CorrelationDes function in your Direct MDX..
        /// </summary>
        public static string WINCTRL_MdxEdtrCtrl_CorrelationDes {
            get {
                return ResourceManager.GetString("WINCTRL_MdxEdtrCtrl_CorrelationDes", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to You are free to use the COUNT function in MDX..
        /// </summary>
        public static string WINCTRL_MdxEdtrCtrl_CountDes {
            get {
                return ResourceManager.GetString("WINCTRL_MdxEdtrCtrl_CountDes", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to You are free to use the CousinDes function in your Direct MDX..
        /// </summary>
        public static string WINCTRL_MdxEdtrCtrl_CousinDes {
            get {
                return ResourceManager.GetString("WINCTRL_MdxEdtrCtrl_CousinDes", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to You are free to use the CoupleOf function in your Direct MDX..
        /// </summary>
        public static string WINCTRL_MdxEdtrCtrl_CovarianceDes {
            get {
                return ResourceManager.GetString("WINCTRL_MdxEdtrCtrl_CovarianceDes", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to You are free to use the CovarianceN function in your Direct MDX..
        /// </summary>
        public static string WINCTRL_MdxEdtrCtrl_CovarianceNDes {
            get {
                return ResourceManager.GetString("WINCTRL_MdxEdtrCtrl_CovarianceNDes", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to You are free to use the CPGODes key in your Direct MDX functions..
        /// </summary>
        public static string WINCTRL_MdxEdtrCtrl_CPGODes {
            get {
                return ResourceManager.GetString("WINCTRL_MdxEdtrCtrl_CPGODes", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to You are free to use the CREATE GLOBAL CUBEDes multidimensional expression (MDX) function in your Direct MDX..
        /// </summary>
        public static string WINCTRL_MdxEdtrCtrl_CREATE_GLOBAL_CUBEDes {
            get {
                return ResourceManager.GetString("WINCTRL_MdxEdtrCtrl_CREATE_GLOBAL_CUBEDes", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to You are free to use the CREATE GLOBAL CUBE MDX function in your Direct MDX..
        /// </summary>
        public static string WINCTRL_MdxEdtrCtrl_CREATEDes {
            get {
                return ResourceManager.GetString("WINCTRL_MdxEdtrCtrl_CREATEDes", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to You are free to use the CrossJoinDes function in your Direct MDX..
        /// </summary>
        public static string WINCTRL_MdxEdtrCtrl_CrossJoinDes {
            get {
                return ResourceManager.GetString("WINCTRL_MdxEdtrCtrl_CrossJoinDes", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to You are free to use the Cube function in your Direct MDX to give what cube to query..
        /// </summary>
        public static string WINCTRL_MdxEdtrCtrl_CubeDes {
            get {
                return ResourceManager.GetString("WINCTRL_MdxEdtrCtrl_CubeDes", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to You are free to use the CurrentMember function in your Direct MDX..
        /// </summary>
        public static string WINCTRL_MdxEdtrCtrl_CurrentMemberDes {
            get {
                return ResourceManager.GetString("WINCTRL_MdxEdtrCtrl_CurrentMemberDes", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to You are free to use the CurrentOrdinalDes function in your Direct MDX..
        /// </summary>
        public static string WINCTRL_MdxEdtrCtrl_CurrentOrdinalDes {
            get {
                return ResourceManager.GetString("WINCTRL_MdxEdtrCtrl_CurrentOrdinalDes", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to You are free to use the CUSTOM DATA key in your Direct MDXDes.
        /// </summary>
        public static string WINCTRL_MdxEdtrCtrl_CustomDataDes {
            get {
                return ResourceManager.GetString("WINCTRL_MdxEdtrCtrl_CustomDataDes", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to You are free to use the DataMember function in your Direct MDX..
        /// </summary>
        public static string WINCTRL_MdxEdtrCtrl_DataMemberDes {
            get {
                return ResourceManager.GetString("WINCTRL_MdxEdtrCtrl_DataMemberDes", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to You are free to use the DefaultMember function in your Direct MDX. No Parameter is needed to pass..
        /// </summary>
        public static string WINCTRL_MdxEdtrCtrl_DefaultMemberDes {
            get {
                return ResourceManager.GetString("WINCTRL_MdxEdtrCtrl_DefaultMemberDes", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Description.
        /// </summary>
        public static string WINCTRL_MdxEdtrCtrl_Des {
            get {
                return ResourceManager.GetString("WINCTRL_MdxEdtrCtrl_Des", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to You are free to use the DESC extended function in your Direct MDX..
        /// </summary>
        public static string WINCTRL_MdxEdtrCtrl_DESCDes {
            get {
                return ResourceManager.GetString("WINCTRL_MdxEdtrCtrl_DESCDes", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to You are free to use the DescendantsDes extended function in your Direct MDX..
        /// </summary>
        public static string WINCTRL_MdxEdtrCtrl_DescendantsDes {
            get {
                return ResourceManager.GetString("WINCTRL_MdxEdtrCtrl_DescendantsDes", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to You are free to use the DIMENSION PROPERTIES key in your Direct MDXDes.
        /// </summary>
        public static string WINCTRL_MdxEdtrCtrl_DIMENSION_PROPERTIESDes {
            get {
                return ResourceManager.GetString("WINCTRL_MdxEdtrCtrl_DIMENSION_PROPERTIESDes", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to You are free to use the DIMENSIONDes key in your Direct MDXDes.  Most cases if cube has a dimension name it uses a prefix like [DIMENSIONDes] map.country..
        /// </summary>
        public static string WINCTRL_MdxEdtrCtrl_DIMENSIONDes {
            get {
                return ResourceManager.GetString("WINCTRL_MdxEdtrCtrl_DIMENSIONDes", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to You are free to use the Dimension function in your Direct MDX..
        /// </summary>
        public static string WINCTRL_MdxEdtrCtrl_DimensionDes1 {
            get {
                return ResourceManager.GetString("WINCTRL_MdxEdtrCtrl_DimensionDes1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to You are free to use the Dimensions function in your Direct MDX..
        /// </summary>
        public static string WINCTRL_MdxEdtrCtrl_DimensionsDes {
            get {
                return ResourceManager.GetString("WINCTRL_MdxEdtrCtrl_DimensionsDes", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to You are free to use the DISTINCTCOUNT in your Direct MDX..
        /// </summary>
        public static string WINCTRL_MdxEdtrCtrl_DistinctCountDes {
            get {
                return ResourceManager.GetString("WINCTRL_MdxEdtrCtrl_DistinctCountDes", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to You are free to use the Distinct function in your Direct MDX..
        /// </summary>
        public static string WINCTRL_MdxEdtrCtrl_DistinctDes {
            get {
                return ResourceManager.GetString("WINCTRL_MdxEdtrCtrl_DistinctDes", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to You are free to use the Drill Down Level Bottom function in your Direct MDX..
        /// </summary>
        public static string WINCTRL_MdxEdtrCtrl_DrillDownLevelBottomDes {
            get {
                return ResourceManager.GetString("WINCTRL_MdxEdtrCtrl_DrillDownLevelBottomDes", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to You are free to use the Drill Down Level function in your Direct MDX..
        /// </summary>
        public static string WINCTRL_MdxEdtrCtrl_DrillDownLevelDes {
            get {
                return ResourceManager.GetString("WINCTRL_MdxEdtrCtrl_DrillDownLevelDes", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to You are free to use the Drill Down Level Top funcion in your Direct MDX..
        /// </summary>
        public static string WINCTRL_MdxEdtrCtrl_DrillDownLevelTopDes {
            get {
                return ResourceManager.GetString("WINCTRL_MdxEdtrCtrl_DrillDownLevelTopDes", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to You are free to use the Drill Down Member function in your Direct MDX..
        /// </summary>
        public static string WINCTRL_MdxEdtrCtrl_DrillDownMemberBottomDes {
            get {
                return ResourceManager.GetString("WINCTRL_MdxEdtrCtrl_DrillDownMemberBottomDes", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to You are free to use the Drill Down Member function  in your Direct MDX..
        /// </summary>
        public static string WINCTRL_MdxEdtrCtrl_DrillDownMemberDes {
            get {
                return ResourceManager.GetString("WINCTRL_MdxEdtrCtrl_DrillDownMemberDes", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to You are free to use the Drill Down MemeberTop function in your Direct MDX..
        /// </summary>
        public static string WINCTRL_MdxEdtrCtrl_DrillDownMemberlTopDes {
            get {
                return ResourceManager.GetString("WINCTRL_MdxEdtrCtrl_DrillDownMemberlTopDes", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to You are free to use the Drill Up Level function in your Direct MDX..
        /// </summary>
        public static string WINCTRL_MdxEdtrCtrl_DrillupLevelDes {
            get {
                return ResourceManager.GetString("WINCTRL_MdxEdtrCtrl_DrillupLevelDes", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to You are free to use the Drill Up Member in your Direct MDX..
        /// </summary>
        public static string WINCTRL_MdxEdtrCtrl_DrillupMemberDes {
            get {
                return ResourceManager.GetString("WINCTRL_MdxEdtrCtrl_DrillupMemberDes", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to You are free to use the BottomCount function in your Direct MDX..
        /// </summary>
        public static string WINCTRL_MdxEdtrCtrl_Elmnts {
            get {
                return ResourceManager.GetString("WINCTRL_MdxEdtrCtrl_Elmnts", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Error.
        /// </summary>
        public static string WINCTRL_MdxEdtrCtrl_ErrorDes {
            get {
                return ResourceManager.GetString("WINCTRL_MdxEdtrCtrl_ErrorDes", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to You are free to use the EXCEPT key in your Direct MDXDes.
        /// </summary>
        public static string WINCTRL_MdxEdtrCtrl_ExceptDes {
            get {
                return ResourceManager.GetString("WINCTRL_MdxEdtrCtrl_ExceptDes", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Execute.
        /// </summary>
        public static string WINCTRL_MdxEdtrCtrl_Exe {
            get {
                return ResourceManager.GetString("WINCTRL_MdxEdtrCtrl_Exe", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Executing Direct MDX Please Wait.
        /// </summary>
        public static string WINCTRL_MdxEdtrCtrl_ExecQry {
            get {
                return ResourceManager.GetString("WINCTRL_MdxEdtrCtrl_ExecQry", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to You are free to use the EXECUTE functions in your Direct MDX to invoke another MDX or function..
        /// </summary>
        public static string WINCTRL_MdxEdtrCtrl_ExeInNwWin {
            get {
                return ResourceManager.GetString("WINCTRL_MdxEdtrCtrl_ExeInNwWin", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to You are free to use the ExecuteOne function supported by the MS AS OLAP in your Direct MDX..
        /// </summary>
        public static string WINCTRL_MdxEdtrCtrl_ExePrev {
            get {
                return ResourceManager.GetString("WINCTRL_MdxEdtrCtrl_ExePrev", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to You are free to use the Exists function in your Direct MDX..
        /// </summary>
        public static string WINCTRL_MdxEdtrCtrl_ExistsDes {
            get {
                return ResourceManager.GetString("WINCTRL_MdxEdtrCtrl_ExistsDes", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to You are free to use the ExtractDes function in your Direct MDX..
        /// </summary>
        public static string WINCTRL_MdxEdtrCtrl_ExtractDes {
            get {
                return ResourceManager.GetString("WINCTRL_MdxEdtrCtrl_ExtractDes", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to You are free to use the Filter function in your Direct MDX..
        /// </summary>
        public static string WINCTRL_MdxEdtrCtrl_FilterDes {
            get {
                return ResourceManager.GetString("WINCTRL_MdxEdtrCtrl_FilterDes", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Find.
        /// </summary>
        public static string WINCTRL_MdxEdtrCtrl_Find {
            get {
                return ResourceManager.GetString("WINCTRL_MdxEdtrCtrl_Find", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to You are free to use the First Chile function in your Direct MDX..
        /// </summary>
        public static string WINCTRL_MdxEdtrCtrl_FirstChildDes {
            get {
                return ResourceManager.GetString("WINCTRL_MdxEdtrCtrl_FirstChildDes", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to You are free to use the First Sibling function in your Direct MDX..
        /// </summary>
        public static string WINCTRL_MdxEdtrCtrl_FirstSiblingDes {
            get {
                return ResourceManager.GetString("WINCTRL_MdxEdtrCtrl_FirstSiblingDes", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Fld|Unfld.
        /// </summary>
        public static string WINCTRL_MdxEdtrCtrl_FldUnfld {
            get {
                return ResourceManager.GetString("WINCTRL_MdxEdtrCtrl_FldUnfld", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to You are free to use the cell propeties MSAS 2000 extensions FONT FLAGS in your Direct MDXDes.  Formatting set bits to set 1 is italic set bits 2 is bold and 3 is underline..
        /// </summary>
        public static string WINCTRL_MdxEdtrCtrl_FONT_FLAGSDes {
            get {
                return ResourceManager.GetString("WINCTRL_MdxEdtrCtrl_FONT_FLAGSDes", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to You are free to use the cell propeties MSAS 2000 extensions FONT NAME in your Direct MDX..
        /// </summary>
        public static string WINCTRL_MdxEdtrCtrl_FONT_NAMEDes {
            get {
                return ResourceManager.GetString("WINCTRL_MdxEdtrCtrl_FONT_NAMEDes", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to You are free to use the cell propeties MSAS 2000 extensions FONT SIZE in your Direct MDXDes.  Please use the interger values only..
        /// </summary>
        public static string WINCTRL_MdxEdtrCtrl_FONT_SIZEDes {
            get {
                return ResourceManager.GetString("WINCTRL_MdxEdtrCtrl_FONT_SIZEDes", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to You are free to use the cell propeties ISE 2000 extensions FORE COLOR in your Direct MDX..
        /// </summary>
        public static string WINCTRL_MdxEdtrCtrl_FORE_COLORDes {
            get {
                return ResourceManager.GetString("WINCTRL_MdxEdtrCtrl_FORE_COLORDes", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to You are free to use the cell propeties ISE 2000 extensions FROMAT STRING in your Direct MDX..
        /// </summary>
        public static string WINCTRL_MdxEdtrCtrl_FORMAT_STRINGDes {
            get {
                return ResourceManager.GetString("WINCTRL_MdxEdtrCtrl_FORMAT_STRINGDes", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to You are free to use the cell propeties ISE 2000 extensions FORMATTED_VALUE in your Direct MDX..
        /// </summary>
        public static string WINCTRL_MdxEdtrCtrl_FORMATTED_VALUEDes {
            get {
                return ResourceManager.GetString("WINCTRL_MdxEdtrCtrl_FORMATTED_VALUEDes", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to You are free to use the FROM Key in your Direct MDX mostly for cube slicer and mult filtering..
        /// </summary>
        public static string WINCTRL_MdxEdtrCtrl_FROMDes {
            get {
                return ResourceManager.GetString("WINCTRL_MdxEdtrCtrl_FROMDes", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to You are free to use the GenerateDes MDX function in your Direct MDXDes.. Infinite calculation is dangerous..
        /// </summary>
        public static string WINCTRL_MdxEdtrCtrl_GenerateDes {
            get {
                return ResourceManager.GetString("WINCTRL_MdxEdtrCtrl_GenerateDes", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to You are free to use the GLOBALDes key in your Direct MDX functions..
        /// </summary>
        public static string WINCTRL_MdxEdtrCtrl_GLOBALDes {
            get {
                return ResourceManager.GetString("WINCTRL_MdxEdtrCtrl_GLOBALDes", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to You are free to use the HEAD MDX function in your Direct MDX..
        /// </summary>
        public static string WINCTRL_MdxEdtrCtrl_HeadDes {
            get {
                return ResourceManager.GetString("WINCTRL_MdxEdtrCtrl_HeadDes", resourceCulture);
            }
        }
    }
}
