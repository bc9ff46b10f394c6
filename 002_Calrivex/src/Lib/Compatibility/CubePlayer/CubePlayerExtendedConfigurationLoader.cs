/*
 * Copies values from a CubePlayer key/value configuration into the first presentation of a
 * document, adding settings objects, styles and style rules. FillExtendedConfiguration is the only
 * public entry. When a configuration is given, it runs the private Fill methods in a fixed order
 * against the same settings, styles and rules collections. Most settings groups are added only
 * when at least one of their keys exists. Color, range and mini-graph entries each become a style
 * plus a rule whose StyleID points at that style. Measure and cell-size settings are looked up by
 * UniqueName, so later steps update objects that earlier steps created.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Calrivex.Lib.Compatibility.CubePlayer;
using Calrivex.Meta.Presentation;
using Calrivex.Meta.Document;
using Calrivex.Lib.Configuration;

namespace Calrivex.Lib.Compatibility.CubePlayer
{
	/// <summary>
	/// Holds no state of its own; every method works only on the document and configuration passed
	/// in.
	/// </summary>
	public static class CubePlayerExtendedConfigurationLoader
	{
		/// <summary>
		/// Fill extended configuration
		/// </summary>
		/// <param name="DB">Document</param>
		/// <param name="cfg">Xml configuration</param>
		public static void FillExtendedConfiguration(DocumentBase DB, GenericConfiguration cfg)
		{
			// Precondition: DB.Presentation must yield a first element whose members can be read,
			// even when cfg is null, because these reads come before the null check. Later
			// presentations are never touched.
			PresentationSettings pSettings = DB.Presentation.FirstOrDefault().Settings;
			PresentationStyles pStyles = DB.Presentation.FirstOrDefault().Styles;
			PresentationRules pRules = DB.Presentation.FirstOrDefault().StyleRules;
			// A null configuration leaves the document unchanged.
			if (cfg != null)
			{
				// Colors run first because they create MeasureSettings for [Measures] rows.
				// FillMeasureSettingsFormat further down finds those by UniqueName and updates
				// them instead of adding a second object for the same measure. Swapping the two
				// calls changes which step creates the object and whether DisplayType is set to an
				// empty string.
				FillExtendedConfigurationColors(DB, cfg);
				FillStringReplacement(pSettings, cfg);
				FillFormats(pSettings, cfg);
				FillGeneralSettings(pSettings, cfg);
				FillAutosizeSetting(pSettings, cfg);
				FillToolTipsSettings(pSettings, cfg);
				FillNotesSettings(pSettings, cfg);
				FillSubTotalsSettings(pSettings, cfg);
				FillSecuritySettings(pSettings, cfg);
				FillFreezingSettings(pSettings, cfg);
				// If the settings list already holds an OtherTableSettings, this call overwrites
				// it rather than adding another.
				FillExtCfgOtherTableSettings(pSettings, cfg);
				FillMeasureSettingsFormat(pSettings, cfg);
				FillCellSizeSettings(pSettings, cfg);
                FillUserGroupsSettings(pSettings, cfg);
                FillMiniGraphSettings(pSettings, cfg);
                // Each style call follows its settings call and writes to the shared pStyles and
                // pRules. Unlike the color rules, the mini-graph and range rules are given no
                // Ordinal here.
                FillMiniGraphStyles(pStyles, cfg, pRules);
                FillRangeSettings(pSettings, cfg);
                FillRangeStyles(pStyles, cfg, pRules);
                FillTrendSettings(pSettings, cfg);
                FillMeasurePairSettings(pSettings, cfg);
			}
				
		}
		/// <summary>
		/// Loads column colors, then row colors, into styles and rules. It keeps one running
		/// ordinal, so every new color rule is numbered after the value SortStylesFromXML returns.
		/// </summary>
		private static void FillExtendedConfigurationColors(DocumentBase DB, GenericConfiguration cfg)
		{
			PresentationStyles pStyles = DB.Presentation.FirstOrDefault().Styles;
			PresentationSettings pSettings = DB.Presentation.FirstOrDefault().Settings;
			PresentationRules pRules = DB.Presentation.FirstOrDefault().StyleRules;

			// The returned value seeds the counter. For example, if it returns 7 and there are two
			// column rows and one row row, the new rules get ordinals 8, 9 and 10.
			int biggestRuleOrdinal = AnalysisDocumentHelperFunctions.SortStylesFromXML(DB);

			// Column rules are numbered before row rules. The "Columns" and "Rows" strings passed
			// here are the names FillExtendedConfigurationStyle later tests against
			// row.Table.TableName, so they must stay in step.
			if (cfg.GetValue<bool>("DoIHaveColumnColors"))
				biggestRuleOrdinal = FillColors(CubePlayerParsingHelper.ParseExtendedConfigurationColors(cfg.GetValue<string>("ColumnColors"), "Columns"), biggestRuleOrdinal, pStyles, pSettings, pRules);
			if (cfg.GetValue<bool>("DoIHaveRowColors"))
				biggestRuleOrdinal = FillColors(CubePlayerParsingHelper.ParseExtendedConfigurationColors(cfg.GetValue<string>("RowColors"), "Rows"), biggestRuleOrdinal, pStyles, pSettings, pRules);
		}

		/// <summary>
		/// Turns each row of the parsed table into one style and one rule, and returns the last
		/// ordinal used so the caller can continue the sequence. An empty table returns biggest
		/// unchanged.
		/// </summary>
		private static int FillColors(DataTable rowColumnTable, int biggest, PresentationStyles styles, PresentationSettings settings, PresentationRules rules)
		{
			BasicStyle pStyle;
			StyleRule pRule;

			foreach (DataRow row in rowColumnTable.Rows)
			{
				pStyle = new BasicStyle();
				pRule = new StyleRule();

				//Set identity, ordinal and rule conditions list
				pRule.StyleID = pStyle.Identification;
				// The list must exist before FillExtendedConfigurationStyle adds conditions to it.
				pRule.Conditions = new List<ICondition>();

				// Increments biggest and gives the new value to the rule, so ordinals stay
				// consecutive within this load; for example, 7 becomes 8.
				pRule.Ordinal = biggest = biggest + 1;

				FillExtendedConfigurationStyle(pStyle, row, pRule);

				styles.Add(pStyle);
				rules.Add(pRule);
				// Rows of the [Measures] hierarchy also carry a caption for the measure named in
				// "Member", which is stored in a MeasureSettings.
				if (row["Hierarchy"].ToString() == "[Measures]")
					FillExtendedConfigurationMeasureSettings(settings, row);
			}
			return biggest;
		}

		/// <summary>
		/// Extension on BasicStyle that fills one rule's conditions and the style's colors from a
		/// single row. Every rule starts with MergeWithPreviousStyles set to true. A row with a
		/// condition function gets a table-part condition (for Rows or Columns tables) plus a
		/// condition built from the parsed function. A row without one is pinned to its exact
		/// hierarchy, member and table part.
		/// </summary>
		private static void FillExtendedConfigurationStyle(this BasicStyle btps, DataRow row, StyleRule rule)
		{
			rule.Conditions.Add(
						new RuleCondition(ConditionFunctionEnum.MergeWithPreviousStyles, true)
						);

			//844: Special columns and rows
			TablePartEnum cbTablepart = TablePartEnum.None;
			// [Measures] takes precedence over the table name, so a measure row from the Columns
			// table gets Measure, not SpecialColumn. The result is used only in the branch without
			// a condition function; a table named neither way keeps None.
			if (row["Hierarchy"].ToString() == "[Measures]")
			{
				cbTablepart = TablePartEnum.Measure;
			}
			else if (row.Table.TableName == "Columns")
			{
				cbTablepart = TablePartEnum.SpecialColumn;
			}
			else if (row.Table.TableName == "Rows")
			{
				cbTablepart = TablePartEnum.SpecialRow;
			}//

			// A DBNull cell turns into an empty string through ToString, so the second test is the
			// one that filters it out.
			if (row["Condition function"] != null && row["Condition function"].ToString() != "")
			{
				
				// Default survives only when the table is neither "Rows" nor "Columns". In that
				// case no table-part condition is added, and the default case below adds Default
				// with the condition value.
				ConditionFunctionEnum cb1FunctionGlobal = ConditionFunctionEnum.Default;
				if (row.Table.TableName == "Rows")
				{
					// The parser receives "row" or "column" (lowercase, singular), not the table
					// name.
					cb1FunctionGlobal = CubePlayerParsingHelper.ParseConditionFunction(row["Condition function"].ToString(), "row");
					rule.Conditions.Add(
						new RuleCondition(ConditionFunctionEnum.TablePart, TablePartEnum.SpecialRow)
						);
				}
				else if (row.Table.TableName == "Columns")
				{
					cb1FunctionGlobal = CubePlayerParsingHelper.ParseConditionFunction(row["Condition function"].ToString(), "column");
					rule.Conditions.Add(
						new RuleCondition(ConditionFunctionEnum.TablePart, TablePartEnum.SpecialColumn)
						);
				}

				//844: Special columns and rows Stripes dimension member rule
				if (cb1FunctionGlobal == ConditionFunctionEnum.StripesHierarchy)
				{
					// Hierarchy stripes are limited to the row's own hierarchy and include its
					// header.
					rule.Conditions.Add(
						new RuleCondition(ConditionFunctionEnum.HierarchyUniqueName, row["Hierarchy"].ToString())
						);
					rule.Conditions.Add(
						new RuleCondition(ConditionFunctionEnum.IncludeHeader, true)
						);
				}

				
				// Stripe functions act as flags and get true; every other function is compared
				// against the row's "Condition value" text.
				switch (cb1FunctionGlobal)
				{
					case ConditionFunctionEnum.StripesDataColumn:
					case ConditionFunctionEnum.StripesDataRow:
					case ConditionFunctionEnum.StripesHierarchy:
						rule.Conditions.Add(
							new RuleCondition(cb1FunctionGlobal, true)
							);
						break;
					default:
						rule.Conditions.Add(
							new RuleCondition(cb1FunctionGlobal, row["Condition value"].ToString())
							);
						break;
				}
			}
			else
			{
				//844: Special columns and rows - all values.
				rule.Conditions.Add(
					new RuleCondition(ConditionFunctionEnum.HierarchyUniqueName, row["Hierarchy"].ToString())
					);
				// Together with the hierarchy condition above, this limits the rule to one member
				// of one hierarchy.
				rule.Conditions.Add(
					new RuleCondition(ConditionFunctionEnum.MemberUniqueName, row["Member"].ToString())
					);

				//844: Special columns and rows - inlude table part (measure, normal, special)
				rule.Conditions.Add(
								new RuleCondition(ConditionFunctionEnum.TablePart, cbTablepart)
							);
			}

			// Both colors are set for every row, parsed from the row's ARGB text cells.
			btps.ForeColor = CubePlayerParsingHelper.ParseARGBColorEx(row["Fore color"].ToString());
			btps.BackColor = CubePlayerParsingHelper.ParseARGBColorEx(row["Back color"].ToString());
		}

		/// <summary>
		/// Finds the MeasureSettings whose UniqueName equals the row's Member, or creates one with
		/// an empty DisplayType, then stores the row's Caption on it. Matching uses string
		/// equality, so it is exact and case-sensitive.
		/// </summary>
		private static void FillExtendedConfigurationMeasureSettings(PresentationSettings settings, DataRow row)
		{
			MeasureSettings mSettings;
			if (settings.Where(w => w is MeasureSettings).Cast<MeasureSettings>().Any(w => w.UniqueName == row["Member"].ToString()))
			{
				mSettings = settings.Where(w => w is MeasureSettings).Cast<MeasureSettings>().Where(w => w.UniqueName == row["Member"].ToString()).FirstOrDefault();

				mSettings.UniqueName = row["Member"].ToString();

				mSettings.MeasureCaption = row["Caption"].ToString();
			}
			else
			{
				mSettings = new MeasureSettings();
				mSettings.DisplayType = "";
				mSettings.UniqueName = row["Member"].ToString();

				mSettings.MeasureCaption = row["Caption"].ToString();

				settings.Add(mSettings);
			}
		}

		/// <summary>
		/// Reads measure formats from two key families: keys starting "DoWeHaveMeasureFormat" hold
		/// a flag, and keys starting "MeasureFormat" hold the format text. The measure's UniqueName
		/// is the text after the last underscore, so "DoWeHaveMeasureFormat_Sales" gives "Sales". A
		/// key without an underscore yields the whole key.
		/// </summary>
		private static void FillMeasureSettingsFormat(PresentationSettings settings, GenericConfiguration cfg)
		{
			// Any exception ends the method silently. Measures already handled keep their changes,
			// and the rest are skipped.
			try{
				//Get measure settings name/value pair + check for null + count
				Dictionary<string, Object> DoWeHaveMeasureFormat =
				cfg.Values.Where(w => w.Key.StartsWith("DoWeHaveMeasureFormat"))
				.ToDictionary(t => t.Key, t => t.Value);

				Dictionary<string, Object> MeasureFormat =
				cfg.Values.Where(w => w.Key.StartsWith("MeasureFormat"))
				.ToDictionary(t => t.Key, t => t.Value);
				// Nothing is applied unless both a flag key and a format key exist.
				if (DoWeHaveMeasureFormat == null || DoWeHaveMeasureFormat.Count == 0 || MeasureFormat == null || MeasureFormat.Count == 0)
					return;

				MeasureSettings mSetting;
				foreach (KeyValuePair<string,object> cfgMSformatting in DoWeHaveMeasureFormat)
				{
					string uniqueName = cfgMSformatting.Key.Split('_').LastOrDefault();

					// Reuses a MeasureSettings created earlier, for example by a [Measures] color
					// row, instead of adding a duplicate.
					if (settings.Where(w => w is MeasureSettings).Cast<MeasureSettings>().Any(w => w.UniqueName == uniqueName))
						mSetting = settings.Where(w => w is MeasureSettings).Cast<MeasureSettings>().Where(w => w.UniqueName == uniqueName).FirstOrDefault();
					else
					{
						mSetting = new MeasureSettings();
						mSetting.UniqueName = uniqueName;
						settings.Add(mSetting);
					}
					mSetting.FormatExists = CubePlayerParsingHelper.ParseBool(cfgMSformatting.Value.ToString());
					// The format key is found by substring, so the first MeasureFormat key
					// containing the name is taken. If no key contains it, the default pair's
					// Value is null, ToString throws, and the catch ends the method.
					var cfgMSformat = MeasureFormat.Where(w => w.Key.Contains(uniqueName)).FirstOrDefault();
					mSetting.Format = cfgMSformat.Value.ToString();
				}
			}catch
			{}
		}

		/// <summary>
		/// Reads keys starting "colum_width" or "row_height". The pair from ParseCellSizeKey
		/// supplies the UniqueName (its Key) and the key kind (its Value). A width and a height for
		/// the same name end up on one CellSizeSettings.
		/// </summary>
		private static void FillCellSizeSettings(PresentationSettings settings, GenericConfiguration cfg)
		{
			// As in FillMeasureSettingsFormat, any exception silently stops the loop, and entries
			// already applied are kept.
			try
			{
				//Get cell size and position settings name/value pair + check for null + count
				Dictionary<string, object> cSizeAndPos = cfg.Values.Where(w => w.Key.StartsWith("colum_width") || w.Key.StartsWith("row_height")).ToDictionary(t => t.Key, t => t.Value);

				if (cSizeAndPos.Count == 0 || cSizeAndPos == null)
					return;
				CellSizeSettings cSetting;
				foreach (KeyValuePair<string, object> cfgCellSizePosition in cSizeAndPos)
				{
					
					// The unboxing cast needs the stored value to be a boxed int. Anything else
					// throws InvalidCastException and ends the method through the catch.
					var parsedCellSize = new KeyValuePair<KeyValuePair<string,string>, int>(CubePlayerParsingHelper.ParseCellSizeKey(cfgCellSizePosition.Key), (int)cfgCellSizePosition.Value);

					if (settings.Where(w => w is CellSizeSettings).Cast<CellSizeSettings>().Any(w => w.UniqueName == parsedCellSize.Key.Key))
						cSetting = settings.Where(w => w is CellSizeSettings).Cast<CellSizeSettings>().Where(w => w.UniqueName == parsedCellSize.Key.Key).FirstOrDefault();
					else
					{
						cSetting = new CellSizeSettings();
						cSetting.UniqueName = parsedCellSize.Key.Key;
						settings.Add(cSetting);
					}

					// A kind matching neither string still creates or reuses the CellSizeSettings
					// but sets no size on it.
					if (parsedCellSize.Key.Value == "colum_width")
						cSetting.ColumnWidth = parsedCellSize.Value;
					else if (parsedCellSize.Key.Value == "row_height")
						cSetting.RowHeight = parsedCellSize.Value;					
				}
			}catch
			{}
		}

		/// <summary>
		/// Adds one UserGroupsSettings when any user-group key exists. When groups are enabled, it
		/// also adds one UserGroupsMappingSettings per entry of UserGroupsCollection, mapping a
		/// UniqueName to a group number. The mappings are added to the list before the
		/// UserGroupsSettings object.
		/// </summary>
		private static void FillUserGroupsSettings(PresentationSettings settings, GenericConfiguration cfg)
		{
			if (cfg.Values.ContainsKey("DoIHaveUserGroups") || cfg.Values.ContainsKey("UserGroupsName") || cfg.Values.ContainsKey("UserGroupsHierarchy") || cfg.Values.ContainsKey("UserGroupsCollection"))
			{
				UserGroupsSettings ugsSettings = new UserGroupsSettings();
				ugsSettings.UserGroupsEnabled = cfg.GetValue<bool>("DoIHaveUserGroups");
				if (cfg.GetValue<bool>("DoIHaveUserGroups"))
				{
					ugsSettings.Name = cfg.GetValue<string>("UserGroupsName");
					ugsSettings.Hierarchy = cfg.GetValue<string>("UserGroupsHierarchy");

					Dictionary<string, string> cfgValuesUPs = cfg.GetValue<Dictionary<string,string>>("UserGroupsCollection");
					foreach (KeyValuePair<string, string> kvpUP in cfgValuesUPs)
					{
						UserGroupsMappingSettings ugmSettings = new UserGroupsMappingSettings();
						ugmSettings.UniqueName = kvpUP.Key;
						// TryParse overwrites the -1 either way. Text that is not an integer
						// leaves GroupNumber unassigned rather than storing -1 or 0.
						int groupNumber = -1;
						if (int.TryParse(kvpUP.Value.ToString(), out groupNumber))
							ugmSettings.GroupNumber = groupNumber;
						settings.Add(ugmSettings);
					}
				}
				settings.Add(ugsSettings);
			}
		}

		/// <summary>
		/// Builds one RangeSettings for the measure named in "range_measure_". The per-interval
		/// keys embed that name and the interval index. For example, measure "M" with 2 intervals
		/// reads "range_M_0_low_", "range_M_0_high_", "range_M_1_low_" and "range_M_1_high_".
		/// </summary>
		private static void FillRangeSettings(PresentationSettings settings, GenericConfiguration cfg)
		{
			if (cfg.Values.ContainsKey("range_do_I_have_ranges_") || cfg.Values.ContainsKey("range_measure_") || cfg.Values.ContainsKey("range_measure_direction_") || cfg.Values.ContainsKey("range_number_"))
			{
				RangeSettings rSettings = new RangeSettings();
				rSettings.NumberOfIntervals = cfg.GetValue<int>("range_number_");
				rSettings.RangesEnabled = cfg.GetValue<bool>("range_do_I_have_ranges_");
				rSettings.UniqueName = cfg.GetValue<string>("range_measure_");
				rSettings.MeasureDirection = cfg.GetValue<bool>("range_measure_direction_");
				Tuple<string, string> tupleRelations = null;
				string xmlRangeDescriptionKey = "range_" + rSettings.UniqueName + "_description_";
				// LowerRelation and UpperRelation are set only when the description key exists and
				// parses to a tuple; otherwise they stay unset.
				if (cfg.Values.ContainsKey(xmlRangeDescriptionKey))
					tupleRelations = CubePlayerParsingHelper.ParseRangeRelations(cfg.GetValue<string>(xmlRangeDescriptionKey));
				if (tupleRelations != null)
				{
					rSettings.LowerRelation = tupleRelations.Item1;
					rSettings.UpperRelation = tupleRelations.Item2;
				}
				rSettings.Endpoints = new List<BasicInterval>();
				for (int i = 0; i < rSettings.NumberOfIntervals; i++)
				{
					string highKey = "range_" + rSettings.UniqueName + "_" + i.ToString() + "_high_";
					string lowKey = "range_" + rSettings.UniqueName + "_" + i.ToString() + "_low_";
					// An interval is added only when both its endpoints exist. Endpoints can
					// therefore hold fewer items than NumberOfIntervals, and its positions then no
					// longer match the key indexes.
					if (cfg.Values.ContainsKey(highKey) && cfg.Values.ContainsKey(lowKey))
						rSettings.Endpoints.Add(new BasicInterval() { LowerEndpoint = cfg.GetValue<double>(lowKey), UpperEndpoint = cfg.GetValue<double>(highKey) });
				}
				settings.Add(rSettings);
			}
		}

		/// <summary>
		/// Creates one style and rule per interval index, whether or not range_do_I_have_ranges_ is
		/// true and whether or not the endpoint keys exist. Its trigger keys omit
		/// range_measure_direction_, so that key alone adds settings in FillRangeSettings but no
		/// styles here.
		/// </summary>
		private static void FillRangeStyles(PresentationStyles styles,  GenericConfiguration cfg, PresentationRules rules)
		{
			if (cfg.Values.ContainsKey("range_do_I_have_ranges_") || cfg.Values.ContainsKey("range_measure_") || cfg.Values.ContainsKey("range_number_"))
			{
				string cubePlayerUniqueName = cfg.GetValue<string>("range_measure_");
				int numberOfIntervals = cfg.GetValue<int>("range_number_");
				for (int j = 0; j < numberOfIntervals; j++)
				{
					string backColorKey = "range_" + cubePlayerUniqueName + "_" + j.ToString() + "_back_";
					string foreColorKey = "range_" + cubePlayerUniqueName + "_" + j.ToString() + "_fore_";
					string highKey = "range_" + cubePlayerUniqueName + "_" + j.ToString() + "_high_";
					string lowKey = "range_" + cubePlayerUniqueName + "_" + j.ToString() + "_low_";

					BasicStyle pStyle = new BasicStyle();
					StyleRule pRule = new StyleRule();

					pRule.Conditions = new List<ICondition>();
					pRule.StyleID = pStyle.Identification;
					// Each interval rule merges with earlier styles and applies to the Interval
					// table part of the range measure. The endpoint conditions below give its
					// bounds.
					pRule.Conditions.Add(
							new RuleCondition(ConditionFunctionEnum.MergeWithPreviousStyles, true)
							);
					pRule.Conditions.Add(
						new RuleCondition(ConditionFunctionEnum.TablePart, TablePartEnum.Interval)
						);
					pRule.Conditions.Add(
						new RuleCondition(ConditionFunctionEnum.MemberUniqueName, cubePlayerUniqueName)
						);
					// A missing low or high key leaves that side of the rule without a bound
					// condition.
					if (cfg.Values.ContainsKey(lowKey))
						pRule.Conditions.Add(new RuleCondition(ConditionFunctionEnum.LowerEndpoint, cfg.GetValue<double>(lowKey)));
					if (cfg.Values.ContainsKey(highKey))
						pRule.Conditions.Add(new RuleCondition(ConditionFunctionEnum.UpperEndpoint, cfg.GetValue<double>(highKey)));
					// Colors are read as System.Drawing.Color values and converted with
					// TranslateColorEx. A missing key leaves that color of the style unset.
					if (cfg.Values.ContainsKey(foreColorKey))
						pStyle.ForeColor = CubePlayerParsingHelper.TranslateColorEx(cfg.GetValue<System.Drawing.Color>(foreColorKey));
					if (cfg.Values.ContainsKey(backColorKey))
						pStyle.BackColor = CubePlayerParsingHelper.TranslateColorEx(cfg.GetValue<System.Drawing.Color>(backColorKey));
					styles.Add(pStyle);
					rules.Add(pRule);
				}
			}
		}

		/// <summary>
		/// Adds a MiniGraphSettings when either mini-graph key exists, even if the other is absent.
		/// </summary>
		private static void FillMiniGraphSettings(PresentationSettings settings, GenericConfiguration cfg)
		{
			if (cfg.Values.ContainsKey("DoWeHaveAddMGconfig") || cfg.Values.ContainsKey("bDoNotSortMeasuresMiniGraph"))
			{
                MiniGraphSettings mgSettings = new MiniGraphSettings();
                mgSettings.UnsortedMeasures = cfg.GetValue<bool>("bDoNotSortMeasuresMiniGraph");
                mgSettings.AdditionalStyleEnabled = cfg.GetValue<bool>("DoWeHaveAddMGconfig");
                settings.Add(mgSettings);
			}
		}

		/// <summary>
		/// Runs only when DoWeHaveAddMGconfig is true. Each entry of the AddMGconfig dictionary
		/// becomes one MiniGraphStyle and one rule.
		/// </summary>
		private static void FillMiniGraphStyles(PresentationStyles styles, GenericConfiguration cfg, PresentationRules rules)
		{
			if (cfg.GetValue<bool>("DoWeHaveAddMGconfig"))
			{
				Dictionary<string, string> cfgAddMGconfigParsed = cfg.GetValue<Dictionary<string, string>>("AddMGconfig");
				foreach (var kvpMGaddConfig in cfgAddMGconfigParsed)
				{
					FillMiniGraphAdditionalStyle(styles, kvpMGaddConfig, rules);
					
				}
			}
		}

		/// <summary>
		/// The entry's key names the row and column. The part before the first ';' becomes the row
		/// condition and the part after the last ';' the column condition, so "R;C" gives row "R"
		/// and column "C". A key with no ';' uses the same name for both. Unlike color and range
		/// rules, this rule has no MergeWithPreviousStyles condition.
		/// </summary>
		private static void FillMiniGraphAdditionalStyle(PresentationStyles styles, KeyValuePair<string, string> additionalConfiguration, PresentationRules rules)
		{
			// GetData splits the value on ";" and "=" into a name-to-text dictionary. Each lookup
			// below uses its exact spelling, including the mixed case of XFontSize versus
			// YfontSize. Absent names leave the style's property as constructed.
			Dictionary<string, string> configurationValues = CubePlayerParsingHelper.GetData(additionalConfiguration.Value, ";", "=");

			MiniGraphStyle mgStyle = new MiniGraphStyle();
			StyleRule rule = new StyleRule();
			rule.Conditions = new List<ICondition>();
			rule.StyleID = mgStyle.Identification;
			rule.Conditions.Add(
				new RuleCondition(ConditionFunctionEnum.RowUniqueName, (additionalConfiguration.Key.Split(';')).FirstOrDefault())
				);
			rule.Conditions.Add(
				new RuleCondition(ConditionFunctionEnum.ColumnUniqueName, (additionalConfiguration.Key.Split(';')).LastOrDefault())
				);
			// TYPE is parsed to a mini-graph type, and the boolean options that follow all go
			// through ParseBool.
			if (configurationValues.ContainsKey("TYPE"))
				mgStyle.Type = CubePlayerParsingHelper.ParseMiniGraphTypeEnum(configurationValues["TYPE"]);
			if (configurationValues.ContainsKey("single_serie_negative_points_in_red"))
				mgStyle.InRed = CubePlayerParsingHelper.ParseBool(configurationValues["single_serie_negative_points_in_red"]);
			if (configurationValues.ContainsKey("exception_use"))
				mgStyle.UseException = CubePlayerParsingHelper.ParseBool(configurationValues["exception_use"]);
			if (configurationValues.ContainsKey("manual_background"))
				mgStyle.ManualBackground = CubePlayerParsingHelper.ParseBool(configurationValues["manual_background"]);

			if (configurationValues.ContainsKey("Srafure"))
				mgStyle.Srafure = CubePlayerParsingHelper.ParseBool(configurationValues["Srafure"]);
			if (configurationValues.ContainsKey("Srafure1"))
				mgStyle.Srafure1 = CubePlayerParsingHelper.ParseBool(configurationValues["Srafure1"]);
			if (configurationValues.ContainsKey("Srafure2"))
				mgStyle.Srafure2 = CubePlayerParsingHelper.ParseBool(configurationValues["Srafure2"]);
			if (configurationValues.ContainsKey("Srafure3"))
				mgStyle.Srafure3 = CubePlayerParsingHelper.ParseBool(configurationValues["Srafure3"]);
			if (configurationValues.ContainsKey("outline"))
				mgStyle.Outline = CubePlayerParsingHelper.ParseBool(configurationValues["outline"]);
			if (configurationValues.ContainsKey("stacked"))
				mgStyle.Stacked = CubePlayerParsingHelper.ParseBool(configurationValues["stacked"]);
			if (configurationValues.ContainsKey("inverted"))
				mgStyle.Inverted = CubePlayerParsingHelper.ParseBool(configurationValues["inverted"]);
			if (configurationValues.ContainsKey("minmax_dots"))
				mgStyle.MinMaxDots = CubePlayerParsingHelper.ParseBool(configurationValues["minmax_dots"]);
			if (configurationValues.ContainsKey("MinMaxDefinition"))
				mgStyle.MinMaxDefinition = CubePlayerParsingHelper.ParseBool(configurationValues["MinMaxDefinition"]);
			if (configurationValues.ContainsKey("Xaxis"))
				mgStyle.AxisX = CubePlayerParsingHelper.ParseBool(configurationValues["Xaxis"]);
			if (configurationValues.ContainsKey("Yaxis"))
				mgStyle.AxisY = CubePlayerParsingHelper.ParseBool(configurationValues["Yaxis"]);
			if (configurationValues.ContainsKey("Ynumbers"))
				mgStyle.NumbersY = CubePlayerParsingHelper.ParseBool(configurationValues["Ynumbers"]);
			if (configurationValues.ContainsKey("Xlabels"))
				mgStyle.LabelsX = CubePlayerParsingHelper.ParseBool(configurationValues["Xlabels"]);
			if (configurationValues.ContainsKey("avg_values"))
				mgStyle.AverageValues = CubePlayerParsingHelper.ParseBool(configurationValues["avg_values"]);
			if (configurationValues.ContainsKey("min_max_values"))
				mgStyle.MinMaxValues = CubePlayerParsingHelper.ParseBool(configurationValues["min_max_values"]);
			if (configurationValues.ContainsKey("pin_relative"))
				mgStyle.PinRelative = CubePlayerParsingHelper.ParseBool(configurationValues["pin_relative"]);
			// Min and max colors are parsed from ARGB text, like the color table rows.
			if (configurationValues.ContainsKey("Min_color"))
				mgStyle.MinColor = CubePlayerParsingHelper.ParseARGBColorEx(configurationValues["Min_color"]);
			if (configurationValues.ContainsKey("Max_color"))
				mgStyle.MaxColor = CubePlayerParsingHelper.ParseARGBColorEx(configurationValues["Max_color"]);
			// One out variable serves all four integer options. Each option is assigned only when
			// its text parses, so a bad number leaves the property as constructed.
			int intParsed;
			if (configurationValues.ContainsKey("XFontSize"))
				if (Int32.TryParse(configurationValues["XFontSize"], out intParsed))
					mgStyle.FontSizeX = intParsed;
			if (configurationValues.ContainsKey("YfontSize"))
				if (Int32.TryParse(configurationValues["YfontSize"], out intParsed))
					mgStyle.FontSizeY = intParsed;
			if (configurationValues.ContainsKey("Xrotation"))
				if (Int32.TryParse(configurationValues["Xrotation"], out intParsed))
					mgStyle.RotationX = intParsed;
			if (configurationValues.ContainsKey("Yrotation"))
				if (Int32.TryParse(configurationValues["Yrotation"], out intParsed))
					mgStyle.RotationY = intParsed;
			styles.Add(mgStyle);
			rules.Add(rule);
		}

		/// <summary>
		/// If an OtherTableSettings already exists, the first one has all six values overwritten,
		/// taking whatever GetValue returns for absent keys. Otherwise a new one is added only when
		/// at least one key exists. Key spellings such as ColapsExpandExtraColumns and
		/// DoWeHaveRowhight must match the configuration exactly.
		/// </summary>
		private static void FillExtCfgOtherTableSettings(PresentationSettings settings, GenericConfiguration cfg)
		{
			OtherTableSettings otSettings;
			if (settings.Any(s => s is OtherTableSettings))
			{
				otSettings = settings.Where(w => w is OtherTableSettings).Cast<OtherTableSettings>().FirstOrDefault();
				otSettings.ColapseExpandExtraColumns = cfg.GetValue<bool>("ColapsExpandExtraColumns");
				otSettings.RowNumbersVisible = cfg.GetValue<bool>("DoIHaveRowNumbers");
				otSettings.BarsVisible = cfg.GetValue<bool>("DoWeHaveBars");
				otSettings.RowHeight = cfg.GetValue<int>("RowHeight");
				otSettings.RowHeightEnabled = cfg.GetValue<bool>("DoWeHaveRowhight");
				// MergeRows is read as text and converted with ParseBool, unlike the other flags
				// here.
				otSettings.MergeRows = CubePlayerParsingHelper.ParseBool(cfg.GetValue<string>("MergeRows"));
			}
			else
				if (cfg.Values.ContainsKey("ColapsExpandExtraColumns") ||
					cfg.Values.ContainsKey("DoIHaveRowNumbers") ||
					cfg.Values.ContainsKey("DoWeHaveBars") ||
					cfg.Values.ContainsKey("RowHeight") ||
					cfg.Values.ContainsKey("DoWeHaveRowhight") ||
					cfg.Values.ContainsKey("MergeRows"))
			{
				otSettings = new OtherTableSettings();
				otSettings.ColapseExpandExtraColumns = cfg.GetValue<bool>("ColapsExpandExtraColumns");
				otSettings.RowNumbersVisible = cfg.GetValue<bool>("DoIHaveRowNumbers");
				otSettings.BarsVisible = cfg.GetValue<bool>("DoWeHaveBars");
				otSettings.RowHeight = cfg.GetValue<int>("RowHeight");
				otSettings.RowHeightEnabled = cfg.GetValue<bool>("DoWeHaveRowhight");
				otSettings.MergeRows = CubePlayerParsingHelper.ParseBool(cfg.GetValue<string>("MergeRows")); ;

				settings.Add(otSettings);
			}
		}

		/// <summary>
		/// Adds one StringReplacementSettings when any of its six keys exists. Absent keys still
		/// receive whatever GetValue returns.
		/// </summary>
		private static void FillStringReplacement(PresentationSettings settings, GenericConfiguration cfg)
		{
			if (cfg.Values.ContainsKey("bIsBlanksColumns") ||
					cfg.Values.ContainsKey("bIsBlanksRows") ||
					cfg.Values.ContainsKey("sNewStringBlanks") ||
					cfg.Values.ContainsKey("bOverrideBlanks") ||
					cfg.Values.ContainsKey("bIsShortHierarchyName") ||
					cfg.Values.ContainsKey("bOverrideHierarchyName"))
			{
				StringReplacementSettings strRepSettings = new StringReplacementSettings();
				strRepSettings.BlanksColumns = cfg.GetValue<bool>("bIsBlanksColumns");
				strRepSettings.BlanksRows = cfg.GetValue<bool>("bIsBlanksRows");
				strRepSettings.NewStringBlanks = cfg.GetValue<string>("sNewStringBlanks");
				strRepSettings.OverrideBlanks = cfg.GetValue<bool>("bOverrideBlanks");
				strRepSettings.ShortHierarchyName = cfg.GetValue<bool>("bIsShortHierarchyName");
				strRepSettings.OverrideHierarchyName = cfg.GetValue<bool>("bOverrideHierarchyName");

				settings.Add(strRepSettings);
			}
		}

		/// <summary>
		/// sIsNonFormatedValuet is read as text and converted with ParseBool, while the other three
		/// flags are read directly as bool.
		/// </summary>
		private static void FillFormats(PresentationSettings settings, GenericConfiguration cfg)
		{
			if (cfg.Values.ContainsKey("bIsFormaShort") ||
					cfg.Values.ContainsKey("bIsOverrideCPSettings") ||
					cfg.Values.ContainsKey("bIsFormatShortNoZeros") ||
					cfg.Values.ContainsKey("sIsNonFormatedValuet"))
			{
				FormatsSettings formSettings = new FormatsSettings();
				formSettings.ShortFormat = cfg.GetValue<bool>("bIsFormaShort");
				formSettings.OverrideCPSetting = cfg.GetValue<bool>("bIsOverrideCPSettings");
				formSettings.NoZerosShortFormat = cfg.GetValue<bool>("bIsFormatShortNoZeros");
				formSettings.NonFormattedValue = CubePlayerParsingHelper.ParseBool(cfg.GetValue<string>("sIsNonFormatedValuet"));

				settings.Add(formSettings);
			}
		}

		/// <summary>
		/// Maps seven general CubePlayer keys onto one GeneralSettings. The autosize thresholds
		/// here are ints stored separately from the AutosizeSettings filled next.
		/// </summary>
		private static void FillGeneralSettings(PresentationSettings settings, GenericConfiguration cfg)
		{
			if (cfg.Values.ContainsKey("CubePlayer_AutosizeCols") ||
				cfg.Values.ContainsKey("CubePlayer_AutosizeRows") ||
				cfg.Values.ContainsKey("CubePlayer_SubTotalsAtTop") ||
				cfg.Values.ContainsKey("CubePlayerReplacementString") ||
				cfg.Values.ContainsKey("bUseDM_PlaceHolders") ||
				cfg.Values.ContainsKey("bIsItDAmode")||
				cfg.Values.ContainsKey("CubePlayer_UseNonFormattedValue"))
			{
				GeneralSettings genSettings = new GeneralSettings();
				genSettings.ColumnAutosizeTreshold = cfg.GetValue<int>("CubePlayer_AutosizeCols");
				genSettings.RowAutosizeTreshold = cfg.GetValue<int>("CubePlayer_AutosizeRows");
				genSettings.SubTotalsAtTop = cfg.GetValue<bool>("CubePlayer_SubTotalsAtTop");
				genSettings.ReplacementString = cfg.GetValue<string>("CubePlayerReplacementString");
				genSettings.PlaceHolders = cfg.GetValue<bool>("bUseDM_PlaceHolders");
				genSettings.DataAnalyzerMode = cfg.GetValue<bool>("bIsItDAmode");
				genSettings.NonFormattedValue = cfg.GetValue<bool>("CubePlayer_UseNonFormattedValue");

				settings.Add(genSettings);
			}
		}

		/// <summary>
		/// The thresholds and skip flags are read only when bDoWeHaveTreshold is true. Otherwise
		/// the object is added with only TresholdEnabled assigned, as false.
		/// </summary>
		private static void FillAutosizeSetting(PresentationSettings settings, GenericConfiguration cfg)
		{
			if (cfg.Values.ContainsKey("bDoWeHaveTreshold") ||
					cfg.Values.ContainsKey("iAutosizeColsTreshold") ||
					cfg.Values.ContainsKey("iAutosizeRowsTreshold") ||
					cfg.Values.ContainsKey("bSkipColsAutosize") ||
					cfg.Values.ContainsKey("bSkipRowsAutosize"))
			{
				AutosizeSettings asSettings = new AutosizeSettings();
				asSettings.TresholdEnabled = cfg.GetValue<bool>("bDoWeHaveTreshold");
				if (cfg.GetValue<bool>("bDoWeHaveTreshold"))
				{
					asSettings.ColumnAutosizeTreshold = cfg.GetValue<int>("iAutosizeColsTreshold");
					asSettings.RowAutosizeTreshold = cfg.GetValue<int>("iAutosizeRowsTreshold");
					asSettings.SkipColumnAutosize = cfg.GetValue<bool>("bSkipColsAutosize");
					asSettings.SkipRowAutosize = cfg.GetValue<bool>("bSkipRowsAutosize");
				}
				settings.Add(asSettings);
			}
		}

		/// <summary>
		/// Both tooltip values are stored as read, as strings.
		/// </summary>
		private static void FillToolTipsSettings(PresentationSettings settings, GenericConfiguration cfg)
		{
			if (cfg.Values.ContainsKey("MPselected") ||
					cfg.Values.ContainsKey("ToolTipHierarchiesString"))
			{
				ToolTipsSettings tpsSettings = new ToolTipsSettings();
				tpsSettings.MemberPropetiesSelected = cfg.GetValue<string>("MPselected");
				tpsSettings.ToolTipHierarchiesString = cfg.GetValue<string>("ToolTipHierarchiesString");

				settings.Add(tpsSettings);
			}
		}

		/// <summary>
		/// The notes flag is text parsed by ParseBool, and NotesText is stored only when notes are
		/// enabled.
		/// </summary>
		private static void FillNotesSettings(PresentationSettings settings, GenericConfiguration cfg)
		{
			if (cfg.Values.ContainsKey("DoWeHaveNotes") ||
					cfg.Values.ContainsKey("NotesText"))
			{
				NotesSettings notesSettings = new NotesSettings();
				notesSettings.NotesEnabled = CubePlayerParsingHelper.ParseBool(cfg.GetValue<string>("DoWeHaveNotes"));
				if (notesSettings.NotesEnabled)
					notesSettings.NotesText = cfg.GetValue<string>("NotesText");

				settings.Add(notesSettings);
			}
		}

		/// <summary>
		/// SubTotalsSelected is text parsed by ParseBool, while the position string is stored as
		/// read.
		/// </summary>
		private static void FillSubTotalsSettings(PresentationSettings settings, GenericConfiguration cfg)
		{
			if (cfg.Values.ContainsKey("SubTotalsAtTheTopString") ||
					cfg.Values.ContainsKey("bIsNormalPlusSubTotal") ||
					cfg.Values.ContainsKey("SubTotalsSelected"))
			{
				SubTotalsSettings stsSettings = new SubTotalsSettings();
				stsSettings.SubTotalsAt = cfg.GetValue<string>("SubTotalsAtTheTopString");
				stsSettings.NormalPlusSubTotal = cfg.GetValue<bool>("bIsNormalPlusSubTotal");
				stsSettings.SubTotalsVisible= CubePlayerParsingHelper.ParseBool(cfg.GetValue<string>("SubTotalsSelected"));
				settings.Add(stsSettings);
			}
		}

		/// <summary>
		/// Adds one SecuritySettings when any permission key exists. The password string and every
		/// bool flag are stored as read, and sDoWeHaveRestrictions is text parsed by ParseBool.
		/// </summary>
		private static void FillSecuritySettings(PresentationSettings settings, GenericConfiguration cfg)
		{
			if (cfg.Values.ContainsKey("sPswd") ||
					cfg.Values.ContainsKey("sDoWeHaveRestrictions") ||
					cfg.Values.ContainsKey("bAddDimension") ||
					cfg.Values.ContainsKey("bAddFunction") ||
					cfg.Values.ContainsKey("bAddRemoveMembers") ||
					cfg.Values.ContainsKey("bCreateMeasure") ||
					cfg.Values.ContainsKey("bDrillDown") ||
					cfg.Values.ContainsKey("bDrillThrough") ||
					cfg.Values.ContainsKey("bDrillUp") ||
					cfg.Values.ContainsKey("bFilter") ||
					cfg.Values.ContainsKey("bHowMany") ||
					cfg.Values.ContainsKey("bIsolate") ||
					cfg.Values.ContainsKey("bMoveToAxis") ||
					cfg.Values.ContainsKey("bOrganizeMembers") ||
					cfg.Values.ContainsKey("bPushAndReplace") ||
					cfg.Values.ContainsKey("bPushToFilter") ||
					cfg.Values.ContainsKey("bRemove") ||
					cfg.Values.ContainsKey("bRemoveDimension") ||
					cfg.Values.ContainsKey("bReplaceDimension") ||
					cfg.Values.ContainsKey("bShowMe"))
			{
				SecuritySettings ssSetings = new SecuritySettings();
				ssSetings.Password = cfg.GetValue<string>("sPswd");
				ssSetings.RestrictionsEnabled = CubePlayerParsingHelper.ParseBool(cfg.GetValue<string>("sDoWeHaveRestrictions"));
				ssSetings.AddDimension = cfg.GetValue<bool>("bAddDimension");
				ssSetings.AddFunction = cfg.GetValue<bool>("bAddFunction");
				ssSetings.AddRemoveMembers = cfg.GetValue<bool>("bAddRemoveMembers");
				ssSetings.CreateMeasures = cfg.GetValue<bool>("bCreateMeasure");
				ssSetings.DrillDown = cfg.GetValue<bool>("bDrillDown");
				ssSetings.DrillThrough = cfg.GetValue<bool>("bDrillThrough");
				ssSetings.DrillUp = cfg.GetValue<bool>("bDrillUp");
				ssSetings.Filter = cfg.GetValue<bool>("bFilter");
				ssSetings.HowMany = cfg.GetValue<bool>("bHowMany");
				ssSetings.Isolate = cfg.GetValue<bool>("bIsolate");
				ssSetings.MoveToAxis = cfg.GetValue<bool>("bMoveToAxis");
				ssSetings.OrganizeMembers = cfg.GetValue<bool>("bOrganizeMembers");
				ssSetings.PushAndReplace = cfg.GetValue<bool>("bPushAndReplace");
				ssSetings.PushToFilter = cfg.GetValue<bool>("bPushToFilter");
				ssSetings.Remove = cfg.GetValue<bool>("bRemove");
				ssSetings.RemoveDimension = cfg.GetValue<bool>("bRemoveDimension");
				ssSetings.ReplaceDimension = cfg.GetValue<bool>("bReplaceDimension");
				ssSetings.ShowMe = cfg.GetValue<bool>("bShowMe");

				settings.Add(ssSetings);
			}
		}

		/// <summary>
		/// Enable flags and counts are read independently, so a count is stored even when its flag
		/// is false.
		/// </summary>
		private static void FillFreezingSettings(PresentationSettings settings, GenericConfiguration cfg)
		{
			if (cfg.Values.ContainsKey("bDoWeHaveFrozenColumns") ||
					cfg.Values.ContainsKey("bDoWeHaveFrozenRows") ||
					cfg.Values.ContainsKey("iFrozenColumnNumber") ||
					cfg.Values.ContainsKey("iFrozenRowNumber"))
			{
				FreezingSettings fSettings = new FreezingSettings();
				fSettings.FrozenColumnsEnabled = cfg.GetValue<bool>("bDoWeHaveFrozenColumns");
				fSettings.FrozenRowsEnabled = cfg.GetValue<bool>("bDoWeHaveFrozenRows");
				fSettings.NumberOfFrozenColumns = cfg.GetValue<int>("iFrozenColumnNumber");
				fSettings.NumberOfFrozenRows = cfg.GetValue<int>("iFrozenRowNumber");

				settings.Add(fSettings);
			}
		}

        /// <summary>
        /// Adds one TrendSettings when any trend key exists.
        /// </summary>
        private static void FillTrendSettings(PresentationSettings settings, GenericConfiguration cfg)
        {
            if (cfg.Values.ContainsKey("DoWeHaveTrends") ||
                    cfg.Values.ContainsKey("ForecastType") ||
                    cfg.Values.ContainsKey("ForecastPeriods") ||
                    cfg.Values.ContainsKey("IfStacked") ||
                    cfg.Values.ContainsKey("DoWeHaveAverage") ||
                    cfg.Values.ContainsKey("DoWeHaveMin") ||
                    cfg.Values.ContainsKey("DoWeHaveMax"))
            {
                TrendSettings tSettings = new TrendSettings();
                // Trends follow "DoWeHaveTrends" when it is present; otherwise they are marked
                // enabled whenever any other trend key exists.
                tSettings.TrendEnabled = !cfg.Values.ContainsKey("DoWeHaveTrends") || CubePlayerParsingHelper.ParseBool(Convert.ToString(cfg.Values["DoWeHaveTrends"]));
                tSettings.TrendForecastType = cfg.GetValue<string>("ForecastType");
                // ForecastPeriods is read as a decimal and cast to int, which truncates toward
                // zero; for example, 3.9 gives 3.
                tSettings.TrendPeriods = (int)cfg.GetValue<decimal>("ForecastPeriods");
                tSettings.TrendStacked = cfg.GetValue<bool>("IfStacked");
                tSettings.ShowAverage = cfg.GetValue<bool>("DoWeHaveAverage");
                tSettings.ShowMin = cfg.GetValue<bool>("DoWeHaveMin");
                tSettings.ShowMax = cfg.GetValue<bool>("DoWeHaveMax");

                settings.Add(tSettings);
            }
        }

        /// <summary>
        /// Adds one MeasurePairSettings when any pair key exists. Both measure names and both
        /// formats are stored as read.
        /// </summary>
        private static void FillMeasurePairSettings(PresentationSettings settings, GenericConfiguration cfg)
        {
            if (cfg.Values.ContainsKey("DoWeHavePairs") ||
                    cfg.Values.ContainsKey("PairsM1UN") ||
                    cfg.Values.ContainsKey("PairsM2UN") ||
                    cfg.Values.ContainsKey("PairsM1Format") ||
                    cfg.Values.ContainsKey("PairsM2Format"))
            {
                MeasurePairSettings mpSetting = new MeasurePairSettings();
                // Pairs likewise follow "DoWeHavePairs" when it is present; otherwise they are
                // enabled whenever any other pair key is present.
                mpSetting.MeasurePairEnabled = !cfg.Values.ContainsKey("DoWeHavePairs") || CubePlayerParsingHelper.ParseBool(Convert.ToString(cfg.Values["DoWeHavePairs"]));
                mpSetting.MeasurePair1 = cfg.GetValue<string>("PairsM1UN");
                mpSetting.MeasurePair2 = cfg.GetValue<string>("PairsM2UN");
                mpSetting.MeasurePair1Format = cfg.GetValue<string>("PairsM1Format");
                mpSetting.MeasurePair2Format = cfg.GetValue<string>("PairsM2Format");

                settings.Add(mpSetting);
            }
        }
	}
}
