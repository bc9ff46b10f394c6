namespace Calrivex.i18n {
    using System;
    
    
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    public partial class Language {
        
        /// <summary>
        ///   Looks up a localized string similar to Move Dimension to:.
        /// </summary>
        public static string WINCTRL_FrmConfig_MvDimTo {
            get {
                // Each getter looks up its text afresh on every read rather than caching it, so a
                // change to the UI culture shows up on the next read. The key literal has to match
                // the resource entry name exactly, letter case included, and renaming the property
                // leaves the key unchanged.
                return ResourceManager.GetString("WINCTRL_FrmConfig_MvDimTo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Normal.
        /// </summary>
        public static string WINCTRL_FrmConfig_Nrml {
            get {
                // When no entry exists for this key in the requested culture or any of its
                // fallbacks, GetString returns null rather than throwing. Callers that concatenate
                // or measure the text have to allow for that.
                return ResourceManager.GetString("WINCTRL_FrmConfig_Nrml", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Organize Members.
        /// </summary>
        public static string WINCTRL_FrmConfig_OrgMem {
            get {
                // The key is repeated as a string literal instead of being derived from the
                // property name, so a typo here compiles but makes the lookup come back empty.
                return ResourceManager.GetString("WINCTRL_FrmConfig_OrgMem", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Pie.
        /// </summary>
        public static string WINCTRL_FrmConfig_pie {
            get {
                return ResourceManager.GetString("WINCTRL_FrmConfig_pie", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Pyramid.
        /// </summary>
        public static string WINCTRL_FrmConfig_Plr {
            get {
                return ResourceManager.GetString("WINCTRL_FrmConfig_Plr", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Pivot &amp; Layout Options.
        /// </summary>
        public static string WINCTRL_FrmConfig_PnlOrt {
            get {
                return ResourceManager.GetString("WINCTRL_FrmConfig_PnlOrt", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Percentage in Series.
        /// </summary>
        public static string WINCTRL_FrmConfig_PrcntinSer {
            get {
                return ResourceManager.GetString("WINCTRL_FrmConfig_PrcntinSer", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Percentage in Stack.
        /// </summary>
        public static string WINCTRL_FrmConfig_PrcntinSt {
            get {
                return ResourceManager.GetString("WINCTRL_FrmConfig_PrcntinSt", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Permissions.
        /// </summary>
        public static string WINCTRL_FrmConfig_Prmsns {
            get {
                return ResourceManager.GetString("WINCTRL_FrmConfig_Prmsns", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Protect.
        /// </summary>
        public static string WINCTRL_FrmConfig_Prtct {
            get {
                // Protect and Unprotect (WINCTRL_FrmConfig_unPrtct) are separate entries that
                // differ only in the case of the first letter after the prefix. Keep that casing
                // intact when editing either key.
                return ResourceManager.GetString("WINCTRL_FrmConfig_Prtct", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Push to Filter &amp; Replace with:.
        /// </summary>
        public static string WINCTRL_FrmConfig_PshFltrRplc {
            get {
                return ResourceManager.GetString("WINCTRL_FrmConfig_PshFltrRplc", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Push Filter.
        /// </summary>
        public static string WINCTRL_FrmConfig_PshToFltr {
            get {
                return ResourceManager.GetString("WINCTRL_FrmConfig_PshToFltr", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Password.
        /// </summary>
        public static string WINCTRL_FrmConfig_Pwd {
            get {
                return ResourceManager.GetString("WINCTRL_FrmConfig_Pwd", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Passwords do not match! Please, try again.
        /// </summary>
        public static string WINCTRL_FrmConfig_PwdWarnMsg {
            get {
                // This message is paired with WINCTRL_FrmConfig_PwdWarnTtl as its caption.
                // Translations of the two should stay consistent with each other.
                return ResourceManager.GetString("WINCTRL_FrmConfig_PwdWarnMsg", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Warning!.
        /// </summary>
        public static string WINCTRL_FrmConfig_PwdWarnTtl {
            get {
                // This is the caption for the password mismatch message in
                // WINCTRL_FrmConfig_PwdWarnMsg.
                return ResourceManager.GetString("WINCTRL_FrmConfig_PwdWarnTtl", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Radar.
        /// </summary>
        public static string WINCTRL_FrmConfig_Rdr {
            get {
                return ResourceManager.GetString("WINCTRL_FrmConfig_Rdr", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to a.
        /// </summary>
        public static string WINCTRL_FrmConfig_RegSet {
            get {
                // The lookup depends only on the key, so the value returned is whatever the
                // resource file holds for this entry in the active culture.
                return ResourceManager.GetString("WINCTRL_FrmConfig_RegSet", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Reg Settings.
        /// </summary>
        public static string WINCTRL_FrmConfig_RegStCli {
            get {
                // The key is RegStCli, which is distinct from RegSet above. The two must not be
                // swapped when the keys are edited.
                return ResourceManager.GetString("WINCTRL_FrmConfig_RegStCli", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Remove &amp; Remember Dimension Filter.
        /// </summary>
        public static string WINCTRL_FrmConfig_RmvCbDim {
            get {
                return ResourceManager.GetString("WINCTRL_FrmConfig_RmvCbDim", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Remove All Members.
        /// </summary>
        public static string WINCTRL_FrmConfig_RmvMem {
            get {
                return ResourceManager.GetString("WINCTRL_FrmConfig_RmvMem", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Rank.
        /// </summary>
        public static string WINCTRL_FrmConfig_Rnk {
            get {
                return ResourceManager.GetString("WINCTRL_FrmConfig_Rnk", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Replace Dimension with:.
        /// </summary>
        public static string WINCTRL_FrmConfig_RplcDim {
            get {
                return ResourceManager.GetString("WINCTRL_FrmConfig_RplcDim", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Report Configuration.
        /// </summary>
        public static string WINCTRL_FrmConfig_RprtConf {
            get {
                return ResourceManager.GetString("WINCTRL_FrmConfig_RprtConf", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Report Objects.
        /// </summary>
        public static string WINCTRL_FrmConfig_RprtObj {
            get {
                return ResourceManager.GetString("WINCTRL_FrmConfig_RprtObj", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Row Colors.
        /// </summary>
        public static string WINCTRL_FrmConfig_RwClr {
            get {
                return ResourceManager.GetString("WINCTRL_FrmConfig_RwClr", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Row Headers Width.
        /// </summary>
        public static string WINCTRL_FrmConfig_RwHdrWth {
            get {
                return ResourceManager.GetString("WINCTRL_FrmConfig_RwHdrWth", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Scale for Filter:.
        /// </summary>
        public static string WINCTRL_FrmConfig_SclPerMes {
            get {
                return ResourceManager.GetString("WINCTRL_FrmConfig_SclPerMes", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Show Legend.
        /// </summary>
        public static string WINCTRL_FrmConfig_ShLgnd {
            get {
                return ResourceManager.GetString("WINCTRL_FrmConfig_ShLgnd", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Show Me Analyzer.
        /// </summary>
        public static string WINCTRL_FrmConfig_ShowMeAnal {
            get {
                return ResourceManager.GetString("WINCTRL_FrmConfig_ShowMeAnal", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Show Data Labels.
        /// </summary>
        public static string WINCTRL_FrmConfig_ShwDtLbl {
            get {
                return ResourceManager.GetString("WINCTRL_FrmConfig_ShwDtLbl", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Use Server Formatted Values.
        /// </summary>
        public static string WINCTRL_FrmConfig_SrvFrmt {
            get {
                return ResourceManager.GetString("WINCTRL_FrmConfig_SrvFrmt", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Stacked Bar.
        /// </summary>
        public static string WINCTRL_FrmConfig_StckBr {
            get {
                return ResourceManager.GetString("WINCTRL_FrmConfig_StckBr", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Substring to replace:.
        /// </summary>
        public static string WINCTRL_FrmConfig_StrRplc {
            get {
                return ResourceManager.GetString("WINCTRL_FrmConfig_StrRplc", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Sub-Title.
        /// </summary>
        public static string WINCTRL_FrmConfig_SubTtl {
            get {
                return ResourceManager.GetString("WINCTRL_FrmConfig_SubTtl", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Summary.
        /// </summary>
        public static string WINCTRL_FrmConfig_Sum {
            get {
                return ResourceManager.GetString("WINCTRL_FrmConfig_Sum", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Summary Columns.
        /// </summary>
        public static string WINCTRL_FrmConfig_SumClmns {
            get {
                return ResourceManager.GetString("WINCTRL_FrmConfig_SumClmns", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Summary Rows.
        /// </summary>
        public static string WINCTRL_FrmConfig_SumRows {
            get {
                return ResourceManager.GetString("WINCTRL_FrmConfig_SumRows", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Whether or not the configuration options are shown when pivot table is viewed..
        /// </summary>
        public static string WINCTRL_FrmConfig_T_OptThing01 {
            get {
                // This text spans a whole sentence, so it is presumably shown as help or a tooltip
                // rather than as a label. Its length varies by translation.
                return ResourceManager.GetString("WINCTRL_FrmConfig_T_OptThing01", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Table &amp; Grf..
        /// </summary>
        public static string WINCTRL_FrmConfig_TblAndGrf {
            get {
                return ResourceManager.GetString("WINCTRL_FrmConfig_TblAndGrf", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Table Style.
        /// </summary>
        public static string WINCTRL_FrmConfig_TblSty {
            get {
                return ResourceManager.GetString("WINCTRL_FrmConfig_TblSty", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Unprotect.
        /// </summary>
        public static string WINCTRL_FrmConfig_unPrtct {
            get {
                return ResourceManager.GetString("WINCTRL_FrmConfig_unPrtct", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Use Client Short Formatted Values.
        /// </summary>
        public static string WINCTRL_FrmConfig_UseCliShrtFrmVal {
            get {
                return ResourceManager.GetString("WINCTRL_FrmConfig_UseCliShrtFrmVal", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Use Client Short Formatted Values only when 1 decimal place.
        /// </summary>
        public static string WINCTRL_FrmConfig_UseCliShrtFrmValDec {
            get {
                return ResourceManager.GetString("WINCTRL_FrmConfig_UseCliShrtFrmValDec", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Use Captions.
        /// </summary>
        public static string WINCTRL_FrmConfig_UseCptns {
            get {
                return ResourceManager.GetString("WINCTRL_FrmConfig_UseCptns", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Use Server Formatted Values when available.
        /// </summary>
        public static string WINCTRL_FrmConfig_UseSrvFrmVal {
            get {
                return ResourceManager.GetString("WINCTRL_FrmConfig_UseSrvFrmVal", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Use Unique Names.
        /// </summary>
        public static string WINCTRL_FrmConfig_UseUnqNm {
            get {
                return ResourceManager.GetString("WINCTRL_FrmConfig_UseUnqNm", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to View Type.
        /// </summary>
        public static string WINCTRL_FrmConfig_ViewType {
            get {
                return ResourceManager.GetString("WINCTRL_FrmConfig_ViewType", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to This number is the height of table e.g. width:400px etc.
        ///You can change the value by typing the exact number/value in the textbox beside..
        /// </summary>
        public static string WINCTRL_FrmConfig_ViewTypeSize_h {
            get {
                // The value contains a line break. Whatever control displays it has to allow
                // multi-line text, or the second sentence will be cut off.
                return ResourceManager.GetString("WINCTRL_FrmConfig_ViewTypeSize_h", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to This number is the width of table e.g. height:700px etc.
        ///You can change the value by typing the exact number/value in the textbox beside..
        /// </summary>
        public static string WINCTRL_FrmConfig_ViewTypeSize_r {
            get {
                // Like WINCTRL_FrmConfig_ViewTypeSize_h, this value holds a line break, and the
                // two entries share the same second sentence.
                return ResourceManager.GetString("WINCTRL_FrmConfig_ViewTypeSize_r", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Vertical.
        /// </summary>
        public static string WINCTRL_FrmConfig_Vrtcl {
            get {
                return ResourceManager.GetString("WINCTRL_FrmConfig_Vrtcl", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Visualizations.
        /// </summary>
        public static string WINCTRL_FrmConfig_Vslztn {
            get {
                return ResourceManager.GetString("WINCTRL_FrmConfig_Vslztn", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to To Rename a Report:
        ///	- SELECT the CHANGE button above
        ///	- TYPE the new name PRESS enter
        ///
        ///	To Reorder Reports:
        ///	- CLICK, and hold, the mouse on the report icon
        ///	- Drag it over the menu items above
        ///		- To determine where the item is placed in the structure take note of the 
        /// &quot;HighLight&quot; hit &quot;line&quot;.
        ///		- The &quot;HighLight&quot; hit &quot;line&quot; is where, when you release the mouse button, 
        /// the item will be moved to..
        /// </summary>
        public static string WINCTRL_FrmConfig_wrnMsg01 {
            get {
                // This value is multi-line and uses embedded tab characters for indentation. Any
                // control that shows it has to keep both line breaks and tabs for the layout to
                // survive.
                return ResourceManager.GetString("WINCTRL_FrmConfig_wrnMsg01", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Click to Keep Existing Item.
        /// </summary>
        public static string WINCTRL_FrmCpRplc_ClkItmKp {
            get {
                return ResourceManager.GetString("WINCTRL_FrmCpRplc_ClkItmKp", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Copy and Replace.
        /// </summary>
        public static string WINCTRL_FrmCpRplc_CpRplc {
            get {
                return ResourceManager.GetString("WINCTRL_FrmCpRplc_CpRplc", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Copy Folder.
        /// </summary>
        public static string WINCTRL_FrmCpRplc_CpyFl {
            get {
                return ResourceManager.GetString("WINCTRL_FrmCpRplc_CpyFl", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Copy to this Folder.
        /// </summary>
        public static string WINCTRL_FrmCpRplc_CpyKp {
            get {
                return ResourceManager.GetString("WINCTRL_FrmCpRplc_CpyKp", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Click to Don&apos;t Copy.
        /// </summary>
        public static string WINCTRL_FrmCpRplc_DntCpy {
            get {
                return ResourceManager.GetString("WINCTRL_FrmCpRplc_DntCpy", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Do this for the next.
        /// </summary>
        public static string WINCTRL_FrmCpRplc_DoFrNConf {
            get {
                // The returned phrase is a fragment, so it is probably meant to be joined with
                // other text such as a count. Word order may differ between translations.
                return ResourceManager.GetString("WINCTRL_FrmCpRplc_DoFrNConf", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Folder will be renamed.
        /// </summary>
        public static string WINCTRL_FrmCpRplc_FlRnmd {
            get {
                return ResourceManager.GetString("WINCTRL_FrmCpRplc_FlRnmd", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to item already exists in.
        /// </summary>
        public static string WINCTRL_FrmCpRplc_ItmExsts {
            get {
                // This lowercase fragment is presumably meant to sit in the middle of a composed
                // message, with an item name before it and a folder name after it.
                return ResourceManager.GetString("WINCTRL_FrmCpRplc_ItmExsts", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to No Folders are changed!.
        /// </summary>
        public static string WINCTRL_FrmCpRplc_NoFlsChngd {
            get {
                return ResourceManager.GetString("WINCTRL_FrmCpRplc_NoFlsChngd", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Replace with Copy.
        /// </summary>
        public static string WINCTRL_FrmCpRplc_RplcWthCpy {
            get {
                return ResourceManager.GetString("WINCTRL_FrmCpRplc_RplcWthCpy", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Aggregate.
        /// </summary>
        public static string WINCTRL_FrmCrtMem_Agg {
            get {
                return ResourceManager.GetString("WINCTRL_FrmCrtMem_Agg", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Create New Member.
        /// </summary>
        public static string WINCTRL_FrmCrtMem_TtlTxt {
            get {
                return ResourceManager.GetString("WINCTRL_FrmCrtMem_TtlTxt", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Loading Document....
        /// </summary>
        public static string WINCTRL_FrmDoc_Ldng {
            get {
                return ResourceManager.GetString("WINCTRL_FrmDoc_Ldng", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to SELECTED WORKBOOK AND FILES COPIED TO INDICATED FOLDER.
        /// </summary>
        public static string WINCTRL_FrmDrpOptn_CpHr {
            get {
                return ResourceManager.GetString("WINCTRL_FrmDrpOptn_CpHr", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to A NEW FOLDER WILL BE CREATED AND COPIED SELECTED WORKBOOK AND FILES COPIED TO IT.
        /// </summary>
        public static string WINCTRL_FrmDrpOptn_CrtStctHr {
            get {
                return ResourceManager.GetString("WINCTRL_FrmDrpOptn_CrtStctHr", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to WHAT ACTION WOULD YOU LIKE DONE?.
        /// </summary>
        public static string WINCTRL_FrmDrpOptn_DrpOpt {
            get {
                return ResourceManager.GetString("WINCTRL_FrmDrpOptn_DrpOpt", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to SELECTED WORKBOOK AND FILES ALL MOVED TO INDICATED FOLDER.
        /// </summary>
        public static string WINCTRL_FrmDrpOptn_MvHr {
            get {
                return ResourceManager.GetString("WINCTRL_FrmDrpOptn_MvHr", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to My Reports.
        /// </summary>
        public static string WINCTRL_FrmDsktp_Repo {
            get {
                return ResourceManager.GetString("WINCTRL_FrmDsktp_Repo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Apply MDX.
        /// </summary>
        public static string WINCTRL_FrmEdtMdx_ApplyMdx {
            get {
                return ResourceManager.GetString("WINCTRL_FrmEdtMdx_ApplyMdx", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to MDX Editor.
        /// </summary>
        public static string WINCTRL_FrmEdtMdx_Mdx {
            get {
                return ResourceManager.GetString("WINCTRL_FrmEdtMdx_Mdx", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Parse MDX.
        /// </summary>
        public static string WINCTRL_FrmEdtMdx_PrsMdx {
            get {
                return ResourceManager.GetString("WINCTRL_FrmEdtMdx_PrsMdx", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Currency.
        /// </summary>
        public static string WINCTRL_FrmFrmtStr_Crncy {
            get {
                return ResourceManager.GetString("WINCTRL_FrmFrmtStr_Crncy", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Format Strings.
        /// </summary>
        public static string WINCTRL_FrmFrmtStr_FrmtStr {
            get {
                return ResourceManager.GetString("WINCTRL_FrmFrmtStr_FrmtStr", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Percent.
        /// </summary>
        public static string WINCTRL_FrmFrmtStr_Prcnt {
            get {
                return ResourceManager.GetString("WINCTRL_FrmFrmtStr_Prcnt", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Short Date.
        /// </summary>
        public static string WINCTRL_FrmFrmtStr_SrtDt {
            get {
                return ResourceManager.GetString("WINCTRL_FrmFrmtStr_SrtDt", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Short Time.
        /// </summary>
        public static string WINCTRL_FrmFrmtStr_SrtTm {
            get {
                return ResourceManager.GetString("WINCTRL_FrmFrmtStr_SrtTm", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Standard.
        /// </summary>
        public static string WINCTRL_FrmFrmtStr_Standard {
            get {
                return ResourceManager.GetString("WINCTRL_FrmFrmtStr_Standard", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to User D..
        /// </summary>
        public static string WINCTRL_FrmFrmtStr_UsrDef {
            get {
                return ResourceManager.GetString("WINCTRL_FrmFrmtStr_UsrDef", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Choose Icon.
        /// </summary>
        public static string WINCTRL_FrmIcns_ChngIcn {
            get {
                return ResourceManager.GetString("WINCTRL_FrmIcns_ChngIcn", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Filter:.
        /// </summary>
        public static string WINCTRL_FrmIcns_Fl {
            get {
                return ResourceManager.GetString("WINCTRL_FrmIcns_Fl", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Load From Repository.
        /// </summary>
        public static string WINCTRL_FrmLdFrmRepo_Ttl {
            get {
                return ResourceManager.GetString("WINCTRL_FrmLdFrmRepo_Ttl", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Application.
        /// </summary>
        public static string WINCTRL_FrmLic_App {
            get {
                return ResourceManager.GetString("WINCTRL_FrmLic_App", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to ENTER LICENSE KEY.
        /// </summary>
        public static string WINCTRL_FrmLic_EntrLicKey {
            get {
                return ResourceManager.GetString("WINCTRL_FrmLic_EntrLicKey", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Error Opening Link....
        /// </summary>
        public static string WINCTRL_FrmLic_exMsg01 {
            get {
                return ResourceManager.GetString("WINCTRL_FrmLic_exMsg01", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Get Trial License.
        /// </summary>
        public static string WINCTRL_FrmLic_GtTrlLic {
            get {
                return ResourceManager.GetString("WINCTRL_FrmLic_GtTrlLic", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up the localized link to the first-time setup help page.
        /// </summary>
        public static string WINCTRL_FrmLic_HlpLnkTxt {
            get {
                // The value of this entry is a link target rather than a plain caption. Changing
                // it in a translation changes where the link opens.
                return ResourceManager.GetString("WINCTRL_FrmLic_HlpLnkTxt", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Import License.
        /// </summary>
        public static string WINCTRL_FrmLic_ImprtLic {
            get {
                return ResourceManager.GetString("WINCTRL_FrmLic_ImprtLic", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The key is valid.
        /// </summary>
        public static string WINCTRL_FrmLic_KeyVld {
            get {
                return ResourceManager.GetString("WINCTRL_FrmLic_KeyVld", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to License.
        /// </summary>
        public static string WINCTRL_FrmLic_Lic {
            get {
                return ResourceManager.GetString("WINCTRL_FrmLic_Lic", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to License Edition.
        /// </summary>
        public static string WINCTRL_FrmLic_LicEdtn {
            get {
                return ResourceManager.GetString("WINCTRL_FrmLic_LicEdtn", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to CalrivexWM	license information.
        /// </summary>
        public static string WINCTRL_FrmLic_LicInfo {
            get {
                // The value contains a tab character between the product name and the rest of the
                // text.
                return ResourceManager.GetString("WINCTRL_FrmLic_LicInfo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to License Key.
        /// </summary>
        public static string WINCTRL_FrmLic_LicKey {
            get {
                return ResourceManager.GetString("WINCTRL_FrmLic_LicKey", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Please wait....
        /// </summary>
        public static string WINCTRL_FrmLic_PlsWait {
            get {
                return ResourceManager.GetString("WINCTRL_FrmLic_PlsWait", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Unlicensed.
        /// </summary>
        public static string WINCTRL_FrmLic_Unlcncd {
            get {
                return ResourceManager.GetString("WINCTRL_FrmLic_Unlcncd", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Validate.
        /// </summary>
        public static string WINCTRL_FrmLic_Validate {
            get {
                return ResourceManager.GetString("WINCTRL_FrmLic_Validate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Validated.
        /// </summary>
        public static string WINCTRL_FrmLic_VldKeyAst {
            get {
                return ResourceManager.GetString("WINCTRL_FrmLic_VldKeyAst", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Add Axis Function.
        /// </summary>
        public static string WINCTRL_FrmMngMdxFunc_AddAxFunc {
            get {
                return ResourceManager.GetString("WINCTRL_FrmMngMdxFunc_AddAxFunc", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Add Elements Function.
        /// </summary>
        public static string WINCTRL_FrmMngMdxFunc_AddEleFunc {
            get {
                return ResourceManager.GetString("WINCTRL_FrmMngMdxFunc_AddEleFunc", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Add Hierarchize Function.
        /// </summary>
        public static string WINCTRL_FrmMngMdxFunc_AddHrrcFunc {
            get {
                return ResourceManager.GetString("WINCTRL_FrmMngMdxFunc_AddHrrcFunc", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Add Member Function.
        /// </summary>
        public static string WINCTRL_FrmMngMdxFunc_AddMemFunc {
            get {
                return ResourceManager.GetString("WINCTRL_FrmMngMdxFunc_AddMemFunc", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Axis Function.
        /// </summary>
        public static string WINCTRL_FrmMngMdxFunc_AxFunc {
            get {
                return ResourceManager.GetString("WINCTRL_FrmMngMdxFunc_AxFunc", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Columns.
        /// </summary>
        public static string WINCTRL_FrmMngMdxFunc_Clmns {
            get {
                return ResourceManager.GetString("WINCTRL_FrmMngMdxFunc_Clmns", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Elements (elem).
        /// </summary>
        public static string WINCTRL_FrmMngMdxFunc_Elmnts {
            get {
                return ResourceManager.GetString("WINCTRL_FrmMngMdxFunc_Elmnts", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to FROM.
        /// </summary>
        public static string WINCTRL_FrmMngMdxFunc_From {
            get {
                return ResourceManager.GetString("WINCTRL_FrmMngMdxFunc_From", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Hierarchize Function.
        /// </summary>
        public static string WINCTRL_FrmMngMdxFunc_HrrcyFunc {
            get {
                return ResourceManager.GetString("WINCTRL_FrmMngMdxFunc_HrrcyFunc", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Manage MDX Functions.
        /// </summary>
        public static string WINCTRL_FrmMngMdxFunc_MngFunc {
            get {
                return ResourceManager.GetString("WINCTRL_FrmMngMdxFunc_MngFunc", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Down.
        /// </summary>
        public static string WINCTRL_FrmMngMdxFunc_MvDwn {
            get {
                return ResourceManager.GetString("WINCTRL_FrmMngMdxFunc_MvDwn", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Up.
        /// </summary>
        public static string WINCTRL_FrmMngMdxFunc_MvUp {
            get {
                return ResourceManager.GetString("WINCTRL_FrmMngMdxFunc_MvUp", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Rows.
        /// </summary>
        public static string WINCTRL_FrmMngMdxFunc_Rws {
            get {
                return ResourceManager.GetString("WINCTRL_FrmMngMdxFunc_Rws", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to WHERE.
        /// </summary>
        public static string WINCTRL_FrmMngMdxFunc_Whr {
            get {
                return ResourceManager.GetString("WINCTRL_FrmMngMdxFunc_Whr", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to WITH.
        /// </summary>
        public static string WINCTRL_FrmMngMdxFunc_WITH {
            get {
                return ResourceManager.GetString("WINCTRL_FrmMngMdxFunc_WITH", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to To map Map + the selected Hierarchy. E.g. Country, Province, City or just a City. E.g. Paris, Prague, Johannesburg.
        /// </summary>
        public static string WINCTRL_FrmMpTbl_MapMbrToLoc {
            get {
                // The example place names are part of the translatable text, so a translation may
                // change them.
                return ResourceManager.GetString("WINCTRL_FrmMpTbl_MapMbrToLoc", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Select Geo. Hyr..
        /// </summary>
        public static string WINCTRL_FrmMpTbl_SelGeoHyr {
            get {
                return ResourceManager.GetString("WINCTRL_FrmMpTbl_SelGeoHyr", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Map Members to Locations.
        /// </summary>
        public static string WINCTRL_FrmMpTbl_Ttl {
            get {
                return ResourceManager.GetString("WINCTRL_FrmMpTbl_Ttl", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to New.
        /// </summary>
        public static string WINCTRL_FrmNwAnal_btnNew {
            get {
                return ResourceManager.GetString("WINCTRL_FrmNwAnal_btnNew", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Connection Name.
        /// </summary>
        public static string WINCTRL_FrmNwAnal_ConnectionName {
            get {
                return ResourceManager.GetString("WINCTRL_FrmNwAnal_ConnectionName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Document Type.
        /// </summary>
        public static string WINCTRL_FrmNwAnal_DocumentType {
            get {
                return ResourceManager.GetString("WINCTRL_FrmNwAnal_DocumentType", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Start Time cannot be more than End Time.
        /// </summary>
        public static string WINCTRL_FrmNwAnal_ErrMsg01 {
            get {
                // This message and WINCTRL_FrmNwAnal_ErrMsg02 describe the same start/end rule
                // from opposite sides. Both should stay in step if the rule's wording changes.
                return ResourceManager.GetString("WINCTRL_FrmNwAnal_ErrMsg01", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to End Time cannot be less than Start Time.
        /// </summary>
        public static string WINCTRL_FrmNwAnal_ErrMsg02 {
            get {
                // This message is the counterpart of WINCTRL_FrmNwAnal_ErrMsg01 and is shown when
                // the end time is the value being checked.
                return ResourceManager.GetString("WINCTRL_FrmNwAnal_ErrMsg02", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Server type.
        /// </summary>
        public static string WINCTRL_FrmNwAnal_ServerType {
            get {
                return ResourceManager.GetString("WINCTRL_FrmNwAnal_ServerType", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to New analysis.
        /// </summary>
        public static string WINCTRL_FrmNwAnal_Title {
            get {
                return ResourceManager.GetString("WINCTRL_FrmNwAnal_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Print Preview.
        /// </summary>
        public static string WINCTRL_FrmPrntPrvw_Title {
            get {
                return ResourceManager.GetString("WINCTRL_FrmPrntPrvw_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Change Icon.
        /// </summary>
        public static string WINCTRL_FrmProp_ChnIcn {
            get {
                return ResourceManager.GetString("WINCTRL_FrmProp_ChnIcn", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Container.
        /// </summary>
        public static string WINCTRL_FrmProp_Cntnr {
            get {
                return ResourceManager.GetString("WINCTRL_FrmProp_Cntnr", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Custom Back Ground Image.
        /// </summary>
        public static string WINCTRL_FrmProp_CstmBckImg {
            get {
                return ResourceManager.GetString("WINCTRL_FrmProp_CstmBckImg", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Default Back Ground Image.
        /// </summary>
        public static string WINCTRL_FrmProp_DefBckImg {
            get {
                return ResourceManager.GetString("WINCTRL_FrmProp_DefBckImg", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Location.
        /// </summary>
        public static string WINCTRL_FrmProp_Loc {
            get {
                return ResourceManager.GetString("WINCTRL_FrmProp_Loc", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to No Image.
        /// </summary>
        public static string WINCTRL_FrmProp_NoImg {
            get {
                return ResourceManager.GetString("WINCTRL_FrmProp_NoImg", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Open File Location.
        /// </summary>
        public static string WINCTRL_FrmProp_OpnFlLoc {
            get {
                return ResourceManager.GetString("WINCTRL_FrmProp_OpnFlLoc", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Open With System.
        /// </summary>
        public static string WINCTRL_FrmProp_OpnSys {
            get {
                return ResourceManager.GetString("WINCTRL_FrmProp_OpnSys", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Shortcut.
        /// </summary>
        public static string WINCTRL_FrmProp_Srtct {
            get {
                return ResourceManager.GetString("WINCTRL_FrmProp_Srtct", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Target.
        /// </summary>
        public static string WINCTRL_FrmProp_Trgt {
            get {
                return ResourceManager.GetString("WINCTRL_FrmProp_Trgt", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to User Defined.
        /// </summary>
        public static string WINCTRL_FrmProp_UsrDef {
            get {
                return ResourceManager.GetString("WINCTRL_FrmProp_UsrDef", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Company Name.
        /// </summary>
        public static string WINCTRL_FrmReg_Cmpny {
            get {
                return ResourceManager.GetString("WINCTRL_FrmReg_Cmpny", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Country.
        /// </summary>
        public static string WINCTRL_FrmReg_Cntry {
            get {
                return ResourceManager.GetString("WINCTRL_FrmReg_Cntry", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Email.
        /// </summary>
        public static string WINCTRL_FrmReg_Eml {
            get {
                return ResourceManager.GetString("WINCTRL_FrmReg_Eml", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Please enter valid email address!.
        /// </summary>
        public static string WINCTRL_FrmReg_EmlErrMsg {
            get {
                return ResourceManager.GetString("WINCTRL_FrmReg_EmlErrMsg", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to First Name.
        /// </summary>
        public static string WINCTRL_FrmReg_FlNm {
            get {
                return ResourceManager.GetString("WINCTRL_FrmReg_FlNm", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Please enter your full name including initials!.
        /// </summary>
        public static string WINCTRL_FrmReg_FullNmErrMsg {
            get {
                return ResourceManager.GetString("WINCTRL_FrmReg_FullNmErrMsg", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Get Trial License.
        /// </summary>
        public static string WINCTRL_FrmReg_GtTrlLic {
            get {
                return ResourceManager.GetString("WINCTRL_FrmReg_GtTrlLic", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to I agree to the terms of service.
        /// </summary>
        public static string WINCTRL_FrmReg_IAgr {
            get {
                return ResourceManager.GetString("WINCTRL_FrmReg_IAgr", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Phone Number.
        /// </summary>
        public static string WINCTRL_FrmReg_Phn {
            get {
                return ResourceManager.GetString("WINCTRL_FrmReg_Phn", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Registration.
        /// </summary>
        public static string WINCTRL_FrmReg_RegNewLic {
            get {
                return ResourceManager.GetString("WINCTRL_FrmReg_RegNewLic", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Terms of Service.
        /// </summary>
        public static string WINCTRL_FrmReg_ToU {
            get {
                return ResourceManager.GetString("WINCTRL_FrmReg_ToU", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Report.
        /// </summary>
        public static string WINCTRL_FrmRepo_Title {
            get {
                return ResourceManager.GetString("WINCTRL_FrmRepo_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Click to copy connection string to clipboard.
        /// </summary>
        public static string WINCTRL_FrmRepoConfWzrd_Msg01 {
            get {
                return ResourceManager.GetString("WINCTRL_FrmRepoConfWzrd_Msg01", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Connection string copied to clipboard.
        /// </summary>
        public static string WINCTRL_FrmRepoConfWzrd_Msg02 {
            get {
                return ResourceManager.GetString("WINCTRL_FrmRepoConfWzrd_Msg02", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to To Use Client	Menu Navigation Add Ons
        ///	- Calrivex.Prnt	- For Printing from any OLAP  browser
        ///	- Calrivex.Mtr	- For Importing Data from text files into Microsoft PerformancePoint Server.
        ///
        ///To Use Server Menu Navigation Add-Ons
        ///	- See Class:  Calrivex.Easy.Lib.ServerMenu
        ///	..
        /// </summary>
        public static string WINCTRL_FrmRepoConfWzrd_Msg03 {
            get {
                // The value is long and multi-line, with tab-indented entries. It is cut short in
                // the summary above, so the full text lives only in the resource file.
                return ResourceManager.GetString("WINCTRL_FrmRepoConfWzrd_Msg03", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Paste the connection string and press the &quot;Test Connection&quot; button: &quot;Next&quot; button will be enabled if connection is successful.
        /// </summary>
        public static string WINCTRL_FrmRepoConfWzrd_Msg04 {
            get {
                // The value contains double quotes around button names. Those names should match
                // the actual button captions in each translation.
                return ResourceManager.GetString("WINCTRL_FrmRepoConfWzrd_Msg04", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Test Connection....
        /// </summary>
        public static string WINCTRL_FrmRepoConfWzrd_TstSet {
            get {
                return ResourceManager.GetString("WINCTRL_FrmRepoConfWzrd_TstSet", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Wizard for report setup.
        /// </summary>
        public static string WINCTRL_FrmRepoConfWzrd_Ttl {
            get {
                return ResourceManager.GetString("WINCTRL_FrmRepoConfWzrd_Ttl", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to You cannot have the same names in the same folder..
        /// </summary>
        public static string WINCTRL_FrmRnm_ErrMsg01 {
            get {
                // This message and WINCTRL_FrmRnm_ErrMsg02 are the two rename rejections: a
                // duplicate name in the same folder, and disallowed characters.
                return ResourceManager.GetString("WINCTRL_FrmRnm_ErrMsg01", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to No special characters are allowed (for excel exports)..
        /// </summary>
        public static string WINCTRL_FrmRnm_ErrMsg02 {
            get {
                return ResourceManager.GetString("WINCTRL_FrmRnm_ErrMsg02", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to New.
        /// </summary>
        public static string WINCTRL_FrmRnm_NwNm {
            get {
                return ResourceManager.GetString("WINCTRL_FrmRnm_NwNm", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Existing.
        /// </summary>
        public static string WINCTRL_FrmRnm_OldNm {
            get {
                return ResourceManager.GetString("WINCTRL_FrmRnm_OldNm", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Rename.
        /// </summary>
        public static string WINCTRL_FrmRnm_Rnm {
            get {
                return ResourceManager.GetString("WINCTRL_FrmRnm_Rnm", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Copy Folder.
        /// </summary>
        public static string WINCTRL_FrmSbFldrs_CpFldr {
            get {
                return ResourceManager.GetString("WINCTRL_FrmSbFldrs_CpFldr", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Destination folder is a sub folder of the selected folder.
        ///
        ///You cannot copy a folder to it&apos;s children..
        /// </summary>
        public static string WINCTRL_FrmSbFldrs_DestFldIsSub {
            get {
                // The value spans a blank line between two sentences, so the control that displays
                // it has to show multi-line text.
                return ResourceManager.GetString("WINCTRL_FrmSbFldrs_DestFldIsSub", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Do for all.
        /// </summary>
        public static string WINCTRL_FrmSbFldrs_DoForAll {
            get {
                return ResourceManager.GetString("WINCTRL_FrmSbFldrs_DoForAll", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Skip.
        /// </summary>
        public static string WINCTRL_FrmSbFldrs_Skip {
            get {
                return ResourceManager.GetString("WINCTRL_FrmSbFldrs_Skip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Return Element.
        /// </summary>
        public static string WINCTRL_FrmSelEle_RetEle {
            get {
                return ResourceManager.GetString("WINCTRL_FrmSelEle_RetEle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Select.
        /// </summary>
        public static string WINCTRL_FrmSelEle_Slct {
            get {
                return ResourceManager.GetString("WINCTRL_FrmSelEle_Slct", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Save and  Close.
        /// </summary>
        public static string WINCTRL_FrmSelSch_BtnSvCls {
            get {
                // The value contains two spaces between "and" and "Close". The lookup returns the
                // text unchanged.
                return ResourceManager.GetString("WINCTRL_FrmSelSch_BtnSvCls", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Connection from removable media.
        /// </summary>
        public static string WINCTRL_FrmSqlRepLgin_LnkAcc {
            get {
                // This is the last lookup in the class. Like every other one, it returns null if
                // the resource entry is missing.
                return ResourceManager.GetString("WINCTRL_FrmSqlRepLgin_LnkAcc", resourceCulture);
            }
        }
    }
}
