/*
 * Gives an MDX editor built on Actipro SyntaxEditor's dynamic outlining language its code folding,
 * IntelliPrompt member list and folded-node labels. The editor asks GetTokenOutliningAction about
 * each token, which maps lexer token keys onto outlining keys with a Start or End action.
 * SetOutliningNodeCollapsedText later reads the first token of a folded node to build the text
 * shown in its place. Line comments use "--", and region nodes are collapsed once automatic
 * outlining finishes after a programmatic text replacement.
 */
using System;

namespace Calrivex.Lib.WinControls.Editors.Mdx {
	class MdxDynamicSyntaxLanguage : ActiproSoftware.SyntaxEditor.Addons.Dynamic.DynamicOutliningSyntaxLanguage {
		private ActiproSoftware.SyntaxEditor.IToken tk;
		private ActiproSoftware.SyntaxEditor.IToken LastToken;
		private bool HaveAx0 = false;
		private bool HaveAx1 = false;
		private string LastOLkey = "";

        public MdxDynamicSyntaxLanguage()
            : base() {

		}

        public MdxDynamicSyntaxLanguage(string key, bool secure)
            : base(key, secure) {

		}

        /// <summary>
        /// A Start and an End pair into one node only when they report the same outlining key, so
        /// the 0 and 1 axis tokens use different keys and each closes only its own kind of node. A
        /// token whose key is not listed leaves outliningKey and tokenAction as they came in, so it
        /// neither opens nor closes a node.
        /// </summary>
        public override void GetTokenOutliningAction(ActiproSoftware.SyntaxEditor.TokenStream tokenStream, ref string outliningKey, ref ActiproSoftware.SyntaxEditor.OutliningNodeAction tokenAction) {
			// Peek reads the current token without moving the stream forward.
			ActiproSoftware.SyntaxEditor.IToken token = tokenStream.Peek();
			
			switch (token.Key) {
				case "Axis_Node0":
					outliningKey = "Axis_Node";
					tokenAction = ActiproSoftware.SyntaxEditor.OutliningNodeAction.Start;
					break;
				
				case "End_Axis_Node0":
					outliningKey = "Axis_Node";
					tokenAction = ActiproSoftware.SyntaxEditor.OutliningNodeAction.End;
					break;
				
				case "Axis_Node1":
					outliningKey = "Axis1_Node";
					tokenAction = ActiproSoftware.SyntaxEditor.OutliningNodeAction.Start;
					break;
				
				case "End_Axis_Node1":
					outliningKey = "Axis1_Node";
					tokenAction = ActiproSoftware.SyntaxEditor.OutliningNodeAction.End;
					break;
				
				case "Start_Node":
					outliningKey = "MDX_Node";
					tokenAction = ActiproSoftware.SyntaxEditor.OutliningNodeAction.Start;
					break;
				
				case "End_Node":
					outliningKey = "MDX_Node";
					tokenAction = ActiproSoftware.SyntaxEditor.OutliningNodeAction.End;
					break;
				
				case "Start_Node_Main":
					outliningKey = "MDX_Node_Main";
					tokenAction = ActiproSoftware.SyntaxEditor.OutliningNodeAction.Start;
					break;
				
				case "End_Node_Main":
					outliningKey = "MDX_Node_Main";
					tokenAction = ActiproSoftware.SyntaxEditor.OutliningNodeAction.End;
					break;
				
				// This token carries an axis-1 name but ends an MDX_Node_Main node, closing what
				// Start_Node_Main opened rather than an Axis1_Node.
				case "End_Axis_Node1X":
					outliningKey = "MDX_Node_Main";
					tokenAction = ActiproSoftware.SyntaxEditor.OutliningNodeAction.End;
					break;
				
				case "OpenCurlyBraceToken":
					outliningKey = "CodeBlock";
					tokenAction = ActiproSoftware.SyntaxEditor.OutliningNodeAction.Start;
					break;
				
				case "CloseCurlyBraceToken":
					outliningKey = "CodeBlock";
					tokenAction = ActiproSoftware.SyntaxEditor.OutliningNodeAction.End;
					break;
				
				case "MultiLineCommentStartToken":
					outliningKey = "MultiLineComment";
					tokenAction = ActiproSoftware.SyntaxEditor.OutliningNodeAction.Start;
					break;
				
				case "MultiLineCommentEndToken":
					outliningKey = "MultiLineComment";
					tokenAction = ActiproSoftware.SyntaxEditor.OutliningNodeAction.End;
					break;
				
				case "RegionPreProcessorDirectiveStartToken":
					outliningKey = "RegionPreProcessorDirective";
					tokenAction = ActiproSoftware.SyntaxEditor.OutliningNodeAction.Start;
					break;
				
				case "EndRegionPreProcessorDirectiveEndToken":
					outliningKey = "RegionPreProcessorDirective";
					tokenAction = ActiproSoftware.SyntaxEditor.OutliningNodeAction.End;
					break;
			}
		}

        /// <summary>
        /// Works together with ShouldSerializeLineCommentDelimiter below, so "--" acts as the
        /// default delimiter.
        /// </summary>
        public override void ResetLineCommentDelimiter() {
			this.LineCommentDelimiter = "--";
		}
		
        /// <summary>
        /// Returns true only when the delimiter differs from "--", so the default value is not
        /// serialized.
        /// </summary>
        public override bool ShouldSerializeLineCommentDelimiter() {
			return (this.LineCommentDelimiter != "--");
		}

		/// <summary>
		/// Only programmatic replacements, such as setting the text from code, fold region nodes.
		/// Edits typed by the user leave the current folding as it is.
		/// </summary>
		protected override void OnDocumentAutomaticOutliningComplete(ActiproSoftware.SyntaxEditor.Document document, ActiproSoftware.SyntaxEditor.DocumentModificationEventArgs e) {
			if (e.IsProgrammaticTextReplacement)
				document.Outlining.RootNode.CollapseDescendants("RegionPreProcessorDirective");
		}

        protected override void OnSyntaxEditorTriggerActivated(ActiproSoftware.SyntaxEditor.SyntaxEditor syntaxEditor, ActiproSoftware.SyntaxEditor.TriggerEventArgs e) {
			switch (e.Trigger.Key) {
				case "MemberListTrigger":
					// The member list is shared by the editor and may still hold items from an
					// earlier trigger, so it is reset and cleared before being filled.
					ActiproSoftware.SyntaxEditor.IntelliPromptMemberList memberList = syntaxEditor.IntelliPrompt.MemberList;
				
					memberList.ResetAllowedCharacters();
				
					memberList.CaseSensitiveMatch = false;
					memberList.ImageList = ActiproSoftware.SyntaxEditor.SyntaxEditor.ReflectionImageList;
					// The same image index from the reflection image list is used for every item
					// added below.
					int maskedColorIndex = 51;
					
					memberList.Clear();
					memberList.Add(new ActiproSoftware.SyntaxEditor.IntelliPromptMemberListItem("crossjoinXXXXXXX", maskedColorIndex, Calrivex.i18n.Language.WINCTRL_MdxDynSynLang_crossjoinXXXXXXXDes));
					memberList.Add(new ActiproSoftware.SyntaxEditor.IntelliPromptMemberListItem("code", maskedColorIndex, Calrivex.i18n.Language.WINCTRL_MdxDynSynLang_codeDes));
					memberList.Add(new ActiproSoftware.SyntaxEditor.IntelliPromptMemberListItem("example", maskedColorIndex, Calrivex.i18n.Language.WINCTRL_MdxDynSynLang_exampleDes));
					// When an item has two trailing strings, choosing it inserts that text on
					// either side of the caret instead of the bare name. For example, "param"
					// completes as param name=" and "/>.
					memberList.Add(new ActiproSoftware.SyntaxEditor.IntelliPromptMemberListItem("exception", maskedColorIndex, Calrivex.i18n.Language.WINCTRL_MdxDynSynLang_exceptionDes, "exception cref=\"", "\""));
					memberList.Add(new ActiproSoftware.SyntaxEditor.IntelliPromptMemberListItem("include", maskedColorIndex, Calrivex.i18n.Language.WINCTRL_MdxDynSynLang_includeDes, "include file='", "' path='[@name=\"\"]'/>"));
					memberList.Add(new ActiproSoftware.SyntaxEditor.IntelliPromptMemberListItem("list", maskedColorIndex, Calrivex.i18n.Language.WINCTRL_MdxDynSynLang_listDes, "list type=\"", "\""));
					memberList.Add(new ActiproSoftware.SyntaxEditor.IntelliPromptMemberListItem("listheader", maskedColorIndex, Calrivex.i18n.Language.WINCTRL_MdxDynSynLang_listheaderDes));
					memberList.Add(new ActiproSoftware.SyntaxEditor.IntelliPromptMemberListItem("item", maskedColorIndex, Calrivex.i18n.Language.WINCTRL_MdxDynSynLang_itemDes));
					memberList.Add(new ActiproSoftware.SyntaxEditor.IntelliPromptMemberListItem("term", maskedColorIndex, Calrivex.i18n.Language.WINCTRL_MdxDynSynLang_termDes));
					memberList.Add(new ActiproSoftware.SyntaxEditor.IntelliPromptMemberListItem("description", maskedColorIndex, Calrivex.i18n.Language.WINCTRL_MdxDynSynLang_descriptionDes));
					memberList.Add(new ActiproSoftware.SyntaxEditor.IntelliPromptMemberListItem("para", maskedColorIndex, Calrivex.i18n.Language.WINCTRL_MdxDynSynLang_paraDes));
					memberList.Add(new ActiproSoftware.SyntaxEditor.IntelliPromptMemberListItem("param", maskedColorIndex, Calrivex.i18n.Language.WINCTRL_MdxDynSynLang_paramDes, "param name=\"", "\"/>"));
					memberList.Add(new ActiproSoftware.SyntaxEditor.IntelliPromptMemberListItem("paramref", maskedColorIndex, Calrivex.i18n.Language.WINCTRL_MdxDynSynLang_paramrefDes, "paramref name=\"", "\"/>"));
					memberList.Add(new ActiproSoftware.SyntaxEditor.IntelliPromptMemberListItem("permission", maskedColorIndex, Calrivex.i18n.Language.WINCTRL_MdxDynSynLang_permissionDes, "permission cref=\"", "\""));
					memberList.Add(new ActiproSoftware.SyntaxEditor.IntelliPromptMemberListItem("remarks", maskedColorIndex, Calrivex.i18n.Language.WINCTRL_MdxDynSynLang_remarksDes));
					memberList.Add(new ActiproSoftware.SyntaxEditor.IntelliPromptMemberListItem("returns", maskedColorIndex, Calrivex.i18n.Language.WINCTRL_MdxDynSynLang_returnsDes));
					memberList.Add(new ActiproSoftware.SyntaxEditor.IntelliPromptMemberListItem("see", maskedColorIndex, Calrivex.i18n.Language.WINCTRL_MdxDynSynLang_seeDes, "see cref=\"", "\"/>"));
					memberList.Add(new ActiproSoftware.SyntaxEditor.IntelliPromptMemberListItem("seealso", maskedColorIndex, Calrivex.i18n.Language.WINCTRL_MdxDynSynLang_seealsoDes, "seealso cref=\"", "\"/>"));
					memberList.Add(new ActiproSoftware.SyntaxEditor.IntelliPromptMemberListItem("summary", maskedColorIndex, Calrivex.i18n.Language.WINCTRL_MdxDynSynLang_summaryDes));
					memberList.Add(new ActiproSoftware.SyntaxEditor.IntelliPromptMemberListItem("value", maskedColorIndex, Calrivex.i18n.Language.WINCTRL_MdxDynSynLang_valueDes));

					// The list is shown only when it has items. After the adds above, this branch
					// always has them.
					if (memberList.Count > 0)
						memberList.Show();
					break;
				
				// The list is cleared and no items are added, so the Count check below keeps the
				// popup hidden.
				case "FunctionListTrigger":
					memberList = syntaxEditor.IntelliPrompt.MemberList;
				
					memberList.ResetAllowedCharacters();
				
					memberList.CaseSensitiveMatch = false;
					memberList.ImageList = ActiproSoftware.SyntaxEditor.SyntaxEditor.ReflectionImageList;
					maskedColorIndex = 51;
					
					memberList.Clear();

					if (memberList.Count > 0)
						memberList.Show();
					break;
			}
		}

        public override void SetOutliningNodeCollapsedText(ActiproSoftware.SyntaxEditor.OutliningNode node) {
			// Add text suffix to the outlining node being collapsed
			ActiproSoftware.SyntaxEditor.TokenCollection tokens = node.Document.Tokens;
			// IndexOf with an offset returns the index of the token at the node's start offset.
			int startTokenIndex = tokens.IndexOf(node.StartOffset);
			string token_key = tokens[startTokenIndex].Key;
			string AutoCaseCorrectText, s;
			ActiproSoftware.SyntaxEditor.IToken tok;
			bool first;
			int i;
			
			switch (tokens[startTokenIndex].Key) {
				case "MultiLineCommentStartToken":
				case "XMLCommentStartToken":
					node.CollapsedText = "/**/";
					return;
				
				case "OpenCurlyBraceToken":
				case "Start_Node":
				case "Start_Node_Main":
				case "Axis_Node0":
				case "Axis_Node1":
					AutoCaseCorrectText = string.Empty;
					AutoCaseCorrectText = tokens[startTokenIndex].AutoCaseCorrectText;
					
					switch (token_key) {
						case "OpenCurlyBraceToken":
							// For example, a "{" token gives "SET { ...".
							node.CollapsedText = string.Format("SET {0} ...", AutoCaseCorrectText.Trim());
							break;
						
						case "Start_Node":
							// A start token longer than one character after trimming gets the
							// following tokens appended. The loop adds tokens up to and including
							// the second line terminator, so the label holds the rest of the start
							// line and the whole next line. For example, SELECT followed by " x",
							// newline, "y", newline gives "SELECT x⏎y⏎ ...". If there are fewer
							// terminators, it runs to the last token.
							if (AutoCaseCorrectText.Trim().Length > 1) {
								s = "";
								first = true;
								try {
									for (i = startTokenIndex + 1; i < tokens.Count; i++) {
										tok = tokens[i];
										// Null entries are skipped without counting toward the two
										// terminators.
										if (tok != null) {
											// The first terminator only clears the flag and then
											// falls through to the append below. The second
											// terminator is appended and ends the loop.
											if (tok.Key == "LineTerminatorToken")
												if (first) {
													first = false;
												} else {
													s = s + tokens.Document.GetTokenText(tokens[i]);
													break;
												}
											s = s + tokens.Document.GetTokenText(tokens[i]);
										}
									}
								} catch {
									// If reading tokens throws, the appended text is dropped and
									// the label becomes just the token text plus " ...".
									s = "";
								}


								AutoCaseCorrectText = AutoCaseCorrectText + s;

								node.CollapsedText = AutoCaseCorrectText + " ...";
							} else {
								node.CollapsedText = string.Format("{0} ...", AutoCaseCorrectText.Trim());
							}
							break;

						case "Start_Node_Main":
							if (AutoCaseCorrectText.Trim().Length > 1) {
								// Long main-node tokens keep their untrimmed text, while short
								// ones are trimmed by the else branch.
								node.CollapsedText = string.Format(AutoCaseCorrectText + " ...", AutoCaseCorrectText.Trim());
							} else {
								node.CollapsedText = string.Format("{0} ...", AutoCaseCorrectText.Trim());
							}
							break;

						case "Axis_Node0":
							if (AutoCaseCorrectText.Trim().Length > 1) {
								// The format string has no placeholder, so a long axis token
								// always shows the fixed "AXIS (0) ..." and its own text is
								// ignored. Tokens of one character or less show their trimmed text
								// instead.
								node.CollapsedText = string.Format("AXIS (0) ...", AutoCaseCorrectText.Trim());
							} else {
								node.CollapsedText = string.Format("{0} ...", AutoCaseCorrectText.Trim());
							}
							break;

						case "Axis_Node1":
							if (AutoCaseCorrectText.Trim().Length > 1) {
								// Same rule as axis 0, with the fixed label "AXIS (1) ...".
								node.CollapsedText = string.Format("AXIS (1) ...", AutoCaseCorrectText.Trim());
							} else {
								node.CollapsedText = string.Format("{0} ...", AutoCaseCorrectText.Trim());
							}
							break;
					}

					break;
				
				case "RegionPreProcessorDirectiveStartToken":
					// Get the text that follows the region start
					AutoCaseCorrectText = string.Empty;
					// Starts after the region start token and joins the text of every token up to
					// PreProcessorDirectiveEndToken, or up to the last token if that end token
					// never appears.
					startTokenIndex = startTokenIndex + 1;
					while (startTokenIndex < tokens.Count) {
						if (tokens[startTokenIndex].Key == "PreProcessorDirectiveEndToken")
							break;
						AutoCaseCorrectText = AutoCaseCorrectText + tokens.Document.GetTokenText(tokens[startTokenIndex]);
						startTokenIndex = startTokenIndex + 1;
					}
					
					// Remove quotes from the string
					AutoCaseCorrectText = AutoCaseCorrectText.Trim();
					// Only one leading and one trailing quote are removed. For example, ' "Totals"
					// ' trims to "Totals" with quotes and then to Totals.
					if (AutoCaseCorrectText.StartsWith("\""))
						AutoCaseCorrectText = AutoCaseCorrectText.Substring(1);
					if (AutoCaseCorrectText.EndsWith("\""))
						AutoCaseCorrectText = AutoCaseCorrectText.Substring(0, AutoCaseCorrectText.Length - 1);
					// If nothing is left after stripping, "..." is used so the folded node still
					// shows visible text.
					if (AutoCaseCorrectText.Length == 0)
						AutoCaseCorrectText = "...";
					node.CollapsedText = AutoCaseCorrectText.Trim();
					break;
			}
		}
	}
}
