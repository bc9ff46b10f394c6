/*
 * Tokenizes a text into a tree of expressions and then checks that tree against ordered rules.
 * GetArguments walks the text with a 1-based CharIndex and turns each token into a child
 * expression: words, @-parameters, operators, brackets, strings, comments, whitespace and member
 * chains. It appends each child to CurrentArgument, which only the root stores, so nested function
 * expressions take over as the target while their bracket is open. The shared DocumentRuleSet
 * keeps a stack of open brackets that closing characters are matched against, plus the list of
 * error messages. CheckRules then walks the arguments through Rules, following optional rules and
 * GotoRule jumps. TryParse and TryParse2 run the whole sequence and raise the first error as an
 * exception.
 */
using System;
using System.Collections.Generic;
using Calrivex.Lib;
using Calrivex.Lib.Expressions;

namespace Calrivex.Lib.Expressions
{
	/// <summary>
	/// A node whose children are held in Arguments; the same class serves as the parse root and as
	/// the base for nested nodes that have children.
	/// </summary>
	[Serializable()]
	/// <summary>
	/// An expression like word(arg1, arg2, un = 4.0, zwei = "zwei") is derived from this.
  /// Arguments are enumerated in the Arguments collection
	/// </summary>
	public class ExpressionWithArguments : PrimaryExpression
	{
		
		/// <summary>
		/// Ordered rule list read by CheckRulesOfExpressionWithArguments; a rule's GotoRule refers
		/// to a position in this list, so reordering it changes the jumps.
		/// </summary>
		public List<Rule> Rules {
			get { return mvarRules; }
		}
		/// <summary>
		/// GetArguments reads this flag only on the instance it runs on, once per token, so a
		/// cancel takes effect before the next token is read.
		/// </summary>
		public void Cancel()
		{
			mvarCancel = true;
		}
		
		private bool mvarCancel = false;
		
		private List<Rule> mvarRules = new List<Rule>();
		
		/// <summary>
		/// Only the root's value is used; nested nodes read the rule set through their
		/// ParentExpression chain.
		/// </summary>
		private DocumentRuleSet mvarDocumentRuleSet = null;
		
		/// <summary>
		/// Constructor
		/// </summary>
		public ExpressionWithArguments() {
			m_New();
		}
		
		/// <summary>
		/// Root constructor: it makes itself the initial CurrentArgument, so parsed tokens land in
		/// its own Arguments until a bracket opens a nested function.
		/// </summary>
		public ExpressionWithArguments(DocumentRuleSet RuleSet) {
			
			mvarDocumentRuleSet = RuleSet;
			mvarCurrentArgument = this;
			m_New();
		}
		private void m_New()
		{
            mvarArguments = new Arguments(this);
		}
		/// <summary>
		/// Derived expressions may overwrite Value
		/// </summary>
		/// <remarks>This function in base class returns 
		/// an expression built from Arguments property.
		/// </remarks>
		public override string Value {
			// The value is the concatenation of the children's values in order, so on a root it
			// rebuilds the text from the parsed tokens.
			get {
				string functionionValue = "";
				foreach (Expression argument in mvarArguments) {
					functionionValue += argument.Value;
				}
				return functionionValue;
			}
			set {
				// Stores into the base class, but the getter above ignores that stored value.
				base.Value = value;
			}
		}
		
		
		/// <summary>
		/// Uses the runtime type's parameterless constructor and copies each argument deeply;
		/// Rules, the rule set and CurrentArgument are not carried over.
		/// </summary>
		public override Expression Copy()
		{
			ExpressionWithArguments functionReturnValue = (ExpressionWithArguments)Activator.CreateInstance(this.GetType());
			foreach (Expression argument in this.Arguments) {
				Expression newArgument = argument.Copy();
				newArgument.ParentExpression = this;
				functionReturnValue.Arguments.Add(newArgument);
			}
			return functionReturnValue;
		}
		
        /// <summary>
        /// Resolved by climbing to the root, so every node in one parse shares one rule set and one
        /// message list.
        /// </summary>
        public DocumentRuleSet DocumentRuleSet {
			get {
				if ((ParentExpression == null)) {
					return mvarDocumentRuleSet;
				} else {
                    return ParentExpression.DocumentRuleSet;
				}
			}
		}
		
		public override bool CheckRules()
		{
			return CheckRulesOfExpressionWithArguments(this);
		}

		/// <summary>
		/// Checks the arguments of an expression against its rules and
		/// adds messages for invalid or missing expressions.
		/// </summary>
		public static bool CheckRulesOfExpressionWithArguments(ExpressionWithArguments Expression)
		{
			// Example: rules R0 = word "select", R1 = optional parameter, R2 = word with an empty
			// value, and arguments "SELECT a". "SELECT" matches R0 without regard to case, giving
			// index 1; "a" fails R1, which is optional, so the index moves to 2, where the empty
			// value matches any word, giving index 3, and the loop stops.
			bool result = true;
			int ruleCount = Expression.Rules.Count;
			bool matched;
			int ruleIndex = 0;
			bool errorRaised = false;

			// Only PrimaryExpression arguments consume rules; all other arguments are skipped.
			foreach (Expression argument in Expression.Arguments) {
				if (argument is PrimaryExpression) {
					if (ruleCount > ruleIndex) {
						matched = false;
						while (!matched) {
							// A rule is a set of alternatives, and the first one that matches
							// wins.
							foreach (Expression ruleExpression in Expression.Rules[ruleIndex]) {
								// A match needs the exact runtime type. A parameter matches any
								// alternative of its type, an alternative with an empty value
								// matches any text, and otherwise the values must be equal
								// ignoring case.
								if (argument.GetType() == ruleExpression.GetType()) {
									if (argument is ParameterExpression) {
										matched = true;
										break;
									}
									if (!string.IsNullOrEmpty(ruleExpression.Value)) {
										if (argument.Value.ToLower() == ruleExpression.Value.ToLower()) {
											matched = true;
											break;
										}
									} else {
										matched = true;
										break;
									}
								}
							}
							if (matched) {
								Expression.OnRuleOk(ruleIndex, argument);
								// With GotoRule at -1 the index moves to the next rule. Otherwise
								// it jumps to GotoRule, and a jump back to an earlier rule lets a
								// rule sequence repeat.
								if (Expression.Rules[ruleIndex].GotoRule == -1) {
									ruleIndex++;
								} else {
									// The jump target becomes required or optional according to
									// the MakeNextNecessary flag of the rule that matched.
									Expression.Rules[Expression.Rules[ruleIndex].GotoRule].IsOptional = !Expression.Rules[ruleIndex].MakeNextNecessary;
									ruleIndex = Expression.Rules[ruleIndex].GotoRule;
								}
								// A matched argument is checked against its own rules,
								// recursively.
								result = result && argument.CheckRules();
							} else if (Expression.Rules[ruleIndex].IsOptional) {
								ruleIndex++;
								// If skipping runs past the last rule, the error names the last
								// rule that was tried.
								if (!(ruleIndex < ruleCount)) {
									Expression.DocumentRuleSet.Messages.Add(new ErrorInvalidExpression(argument.Value, Expression.Rules[ruleIndex - 1].RuleName, argument.Start + 1,
										Calrivex.Lib.Expressions.Expression.Mid(Expression.Value, argument.Start + 1, 100), argument));
									errorRaised = true;
								}
							} else {
								// A required rule that does not match fails the check and ends the
								// loop for this argument, while the outer loop goes on with the
								// next argument.
								Expression.DocumentRuleSet.Messages.Add(new ErrorInvalidExpression(argument.Value, Expression.Rules[ruleIndex].RuleName, argument.Start + 1,
									Calrivex.Lib.Expressions.Expression.Mid(Expression.Value, argument.Start + 1, 100), argument));
								errorRaised = true;
								ruleIndex++;
								result = false;
								break;
							}
							// Stops once every rule is used up, since indexing Rules again would
							// go out of range.
							if (ruleCount < ruleIndex + 1) {
								break;
							}
						}
						result = result && matched;
					} else {
						// The argument has no rule left to match, so it is reported as surplus.
						Expression.DocumentRuleSet.Messages.Add(new ErrorInvalidExpression(argument.Value, argument.Start + 1, argument.Value, argument));
						errorRaised = true;
					}
				}
			}
			// After the last argument, any required rule still ahead is reported, but only once
			// and only when no earlier error was raised. The position points just past the
			// expression's text.
			while (ruleIndex < ruleCount && !errorRaised) {
				if (!Expression.Rules[ruleIndex].IsOptional) {
					Expression.DocumentRuleSet.Messages.Add(new ErrorExpressionIsMissing(Expression.Rules[ruleIndex].RuleName,
						Expression.Start + (1 + Expression.Value.Length), "", Expression));
					errorRaised = true;
					result = false;
				}
				ruleIndex++;
			}
			return result;
		}

		/// <summary>
		/// Returns the next expression in document order: the next sibling, or else the next
		/// sibling of the nearest ancestor that has one. It returns null past the root's last
		/// child.
		/// </summary>
		internal Expression NextOfChild(Expression Child)
		{
			if (mvarArguments.IndexOf(Child) < this.Arguments.Count - 1) {
				return mvarArguments[Child.Index + 1];
			} else if (ParentExpression == null) {
				return null;
			} else {
				return ParentExpression.NextOfChild(this);
			}
		}
		
		internal bool Canceled {
			get { return mvarCancel; }
		}
		
		/// <summary>
		/// Collection of arguments like myFunction(arg1, arg2, arg3)
		/// </summary>
        private Arguments mvarArguments;
        public virtual Arguments Arguments {
			get {
				return mvarArguments;
			}
		}

        /// <summary>
        /// Only meaningful on the root; see CurrentArgument.
        /// </summary>
        private ExpressionWithArguments mvarCurrentArgument;

		/// <summary>
		/// Every read and write goes up to the root, so any node can redirect where the parser
		/// appends the next token.
		/// </summary>
		internal ExpressionWithArguments CurrentArgument {
			get {
				if ((ParentExpression == null)) {
					return mvarCurrentArgument;
				} else {
					return ParentExpression.CurrentArgument;
				}
			}
			set {
				if ((ParentExpression == null)) {
					mvarCurrentArgument = value;
				} else {
					ParentExpression.CurrentArgument = value;
				}
			}
		}
		
		/// <summary>
		/// Derived Expressions may overwrite this
		/// </summary>
		public virtual void OnArgument(Expression Argument)
		{
			
			
			// Hook through which every parsed token is added to a node; derived nodes can
			// intercept tokens here.
			this.Arguments.Add(Argument);
			
		}
		/// <summary>
		/// Derived Expressions may overwrite this
		/// </summary>
		public virtual bool OnRuleOk(int RuleIndex, Expression Expression)
		{
			// Called by the rule check for each argument that matches; this base version does
			// nothing.
			return true;
		}
		
		/// <summary>
		/// True only when the argument's text is exactly "&amp;"; null gives false.
		/// </summary>
		private bool IsMemberFunction(Expression Argument)
		{
			
			if (Argument == null) {
				return false;
			} else {
				return Argument.Value == "&";
			}
		}
		/// <summary>
		/// This function is used by the parser. It
		/// may be overloaded for other purpose.
		/// </summary>
        /// <returns>Index after last character which is assigned to
        /// some expression</returns>
		public int GetArguments(int CharIndex, string Expression)
		{
			int Start;
			char b;
			bool val;
			int endPos;
			
            SequenceDeclaration sequ = null;
			
            QuotedFunctionExpression quotedFunction = null;
			
			// CharIndex is 1-based and the loop runs until it passes the end. Each branch must
			// advance CharIndex, or the loop repeats on the same character.
			while (!(CharIndex > Expression.Length)) {
				if ((mvarCancel)) {
					break;
				}
				
				// Branch order matters: word characters, then comma, then closing characters, then
				// line breaks, then blanks, then the dot, and finally sequence starts, operators
				// and invalid characters.
				b = Expression[CharIndex - 1];
				if(b == '@')
					val = true;
				else
					val = DocumentRuleSet.IsAlphaNumeric(b);

				if ((val)) {
					
                    Expression parmA;

                    Start = CharIndex;
					
					// Leaves CharIndex one past the run of word characters; the token is
					// Mid(Expression, Start, CharIndex - Start).
					while (val && !(CharIndex > Expression.Length)) {
						CharIndex += 1;
						if (!(CharIndex > Expression.Length)) {
							val = DocumentRuleSet.IsAlphaNumeric(Calrivex.Lib.Expressions.Expression.Mid(Expression, CharIndex, 1));
						}
					}
					// A token that starts with '@' becomes a parameter, which in the rule check
					// matches any parameter alternative.
					if (Calrivex.Lib.Expressions.Expression.Mid(Expression, Start, 1) == "@") {
						parmA = new ParameterExpression(Calrivex.Lib.Expressions.Expression.Mid(Expression, Start, CharIndex - Start));
						CurrentArgument.OnArgument(parmA);
					} else if (DocumentRuleSet.SequenceDeclarations.Contains(Calrivex.Lib.Expressions.Expression.Mid(Expression, Start, CharIndex - Start))) {
						
						// The word itself opens a sequence, and the text from the start tag to the
						// end of the sequence becomes a single commentary expression.
						SequenceDeclaration oSequence = 
							DocumentRuleSet.SequenceDeclarations[Calrivex.Lib.Expressions.Expression.Mid(Expression, Start, CharIndex - Start)];
						
						Expression s = new CommentaryExpression("");
						
						// Steps back by the start tag's length from the end of the word, so the
						// search begins where the tag starts.
						endPos = FindSequenceEnd(s, oSequence, Expression, CharIndex - oSequence.StartTag.Length);
						
						s.Value = Calrivex.Lib.Expressions.Expression.Mid(Expression, CharIndex - oSequence.StartTag.Length, endPos - CharIndex + oSequence.StartTag.Length);
						
						CurrentArgument.OnArgument(s);
						CharIndex = endPos;
                    } else if (DocumentRuleSet.Operators2Functions.Contains(Calrivex.Lib.Expressions.Expression.Mid(Expression, Start, CharIndex - Start)))
					{
						//an operator like "MOD" alias "%"

						Operator2Function oFunction = DocumentRuleSet.Operators2Functions[Calrivex.Lib.Expressions.Expression.Mid(Expression, Start, CharIndex - Start)];
																
						// A word operator such as MOD becomes an operator expression and is also
						// recorded in that operator's Occurance list.
						parmA = new OperatorExpression(Calrivex.Lib.Expressions.Expression.Mid(Expression, Start, CharIndex - Start), oFunction.IsUnary);
						CurrentArgument.OnArgument(parmA);

                        oFunction.Occurance.Add((OperatorExpression)parmA);
					} else {
                        // Right after a member dot a plain word is appended directly; any other
                        // word goes to HandleKeywordArgument, whose returned index replaces
                        // CharIndex.
                        if (CurrentArgument is MemberExpression)
                        {
                            if (((MemberExpression)CurrentArgument).WordExpected)
                                CurrentArgument.OnArgument(
                                        new WordExpression(Calrivex.Lib.Expressions.Expression.Mid(Expression, Start, CharIndex - Start)));
                            else
                                CharIndex = DocumentRuleSet.HandleKeywordArgument(CurrentArgument,
                                Calrivex.Lib.Expressions.Expression.Mid(Expression, Start, CharIndex - Start),
                                Expression,
                                CharIndex);
                        }
                        else
                            CharIndex = DocumentRuleSet.HandleKeywordArgument(CurrentArgument,
                            Calrivex.Lib.Expressions.Expression.Mid(Expression, Start, CharIndex - Start),
                            Expression,
                            CharIndex);
					}
				}
                else if (b == ',')
                {
                    // The comma is handled through the same keyword path, and the returned index
                    // must lie past the comma.
                    CharIndex = DocumentRuleSet.HandleKeywordArgument(CurrentArgument,
                                ",",
                                Expression,
                                CharIndex);
                }
                else if (b == ')' || b == '}' || (b == '\'' && quotedFunction != null))
                {
                    // A quote counts as a closing character only while a quoted function is open;
                    // otherwise it falls through to the sequence-start branch.
                    SequenceDeclaration oSequence = DocumentRuleSet.GetSequenceFromEndTag(Convert.ToString (b));
                    if (DocumentRuleSet.Stack.Count > 0)
                    {
                        StackEntry oEntry = DocumentRuleSet.Stack.Peek();
                        
                        // The closing character matches only if the innermost open bracket on the
                        // stack has the same start tag.
                        if (oSequence.StartTag == oEntry.StartTag)
                        {
                            oEntry = DocumentRuleSet.Stack.Pop();
                            // Climbs from the current target to find the function that holds the
                            // opening bracket; if that function does not enclose the current
                            // position, oe ends as null.
                            ExpressionWithArguments oe = CurrentArgument;
                            while (oe != null)
                            {
                                if (oe == oEntry.Argument.ParentExpression)
                                {
                                    break;
                                }
                                oe = oe.ParentExpression;
                            }
                            // The bracket was closed outside the block that opened it: two errors
                            // are added, the bracket stays with the current target, and the stack
                            // entry has already been removed.
                            if (oe == null)
                            {
                                Expression bracketA = new BracketExpression(Convert.ToString(b));
                                CurrentArgument.OnArgument(bracketA);
                                DocumentRuleSet.Messages.Add(
                                    new ErrorUnclosedSequence("bracket", oEntry.StartTag, oEntry.Argument.Start + 1,
                                    Calrivex.Lib.Expressions.Expression.Mid(Expression, oEntry.Argument.Start + 1, 100), bracketA));
                                DocumentRuleSet.Messages.Add(
                                new ErrorSequenceClosedInInvalidBlock(oEntry.StartTag, CharIndex + 1,
                                    Calrivex.Lib.Expressions.Expression.Mid(Expression, this.Start + 1, 100), bracketA));
                                CharIndex++;
                            }
                            else
                            {
                                // The closing bracket joins the function that holds the opening
                                // one, and the target returns to that function's parent, so the
                                // tokens after it are siblings of the call.
                                oEntry.Argument.ParentExpression.OnArgument(new BracketExpression(Convert.ToString(b)));
                                if (b == '\'')
                                    quotedFunction = null;
                                CurrentArgument = oEntry.Argument.ParentExpression.ParentExpression;
                                CharIndex++;
                            }
                        }
                        else
                        {
                            // The closing character does not match the innermost open bracket; the
                            // stack is left as it is and the error is reported.
                            Expression bracketA = new BracketExpression(Convert.ToString(b));
                            CurrentArgument.OnArgument(bracketA);
                            DocumentRuleSet.Messages.Add(new ErrorSequenceEndWithoutSequenceStart(Convert.ToString(b), CharIndex,
                            Calrivex.Lib.Expressions.Expression.Mid(Expression, CharIndex + 1, 100), bracketA));
							CharIndex++;
						}
					}
                    else
                    {
                        // A closing character with no open bracket at all is kept as a word token
                        // so that its text is not lost.
                        Expression bracketA = new WordExpression(Convert.ToString(b));
                        CurrentArgument.OnArgument(bracketA);
                        DocumentRuleSet.Messages.Add(new ErrorSequenceEndWithoutSequenceStart(Convert.ToString(b), CharIndex,
                            Calrivex.Lib.Expressions.Expression.Mid(Expression, CharIndex + 1, 100), bracketA));
						CharIndex++;
					}
				} else if (b == Calrivex.Lib.Expressions.Expression.vbLf || b == Calrivex.Lib.Expressions.Expression.vbCr) {
					// A line feed or carriage return, together with the spaces, tabs and line
					// feeds after it, forms one space token; a further carriage return starts a
					// new token.
					Start = CharIndex;

					CharIndex++;

					while (true) {
						if (Calrivex.Lib.Expressions.Expression.Mid(Expression, CharIndex, 1) == " " 
							|| Calrivex.Lib.Expressions.Expression.Mid(Expression, CharIndex, 1) == System.Convert.ToString (Calrivex.Lib.Expressions.Expression.vbTab) 
							|| Calrivex.Lib.Expressions.Expression.Mid(Expression, CharIndex, 1) == System.Convert.ToString (Calrivex.Lib.Expressions.Expression.vbLf)) {
							CharIndex++;
						} else {
							break;
						}
						
					}
                    CurrentArgument.OnArgument(new SpaceExpression(Calrivex.Lib.Expressions.Expression.Mid(Expression, Start, CharIndex - Start)));
				} else if (b == ' ' 
					|| b == Calrivex.Lib.Expressions.Expression.vbTab
					|| b == Calrivex.Lib.Expressions.Expression.vbLf
					|| b == Calrivex.Lib.Expressions.Expression.vbCr) {
					
					// Line feeds and carriage returns are caught by the branch above, so only
					// spaces and tabs reach this one.
					Start = CharIndex;
					
					CharIndex++;
					while (Calrivex.Lib.Expressions.Expression.Mid(Expression, CharIndex, 1) == " " 
						|| Calrivex.Lib.Expressions.Expression.Mid(Expression, CharIndex, 1) == System.Convert.ToString (Calrivex.Lib.Expressions.Expression.vbTab) 
						|| Calrivex.Lib.Expressions.Expression.Mid(Expression, CharIndex, 1) == System.Convert.ToString (Calrivex.Lib.Expressions.Expression.vbLf)) {
						CharIndex++;
					}
                    CurrentArgument.OnArgument(new SpaceExpression(Calrivex.Lib.Expressions.Expression.Mid(Expression, Start, CharIndex - Start)));
				} else if (b == '.') {
					
                    // A dot starts or continues a member chain such as a.b.
                    ExpressionWithArguments p = CurrentArgument;
                    int j = 1;

                    MemberSeparatorExpression dot = new MemberSeparatorExpression(Convert.ToString(b));

					if (p is MemberExpression) {
						p.OnArgument(dot);
					} else if (p.Arguments.Count > 0) {
                        Expression lastArg = p.Arguments[p.Arguments.Count - 1];
                        // Skips trailing secondary expressions to find the last primary one; j
                        // stays below Count, so the index never drops below 0.
                        while ((lastArg is SecondaryExpression) && j < p.Arguments.Count) {
							j++;
							lastArg = p.Arguments[p.Arguments.Count - j];
						}

						// Example: the arguments are [word "a", space " "] and a dot is read. A
						// new member expression takes "a" and everything after it, the parent
						// receives the member, and the member receives the dot and becomes the
						// target.
						if (lastArg is WordExpression 
							|| lastArg is FunctionExpression) {
							
							MemberExpression m = new MemberExpression();
							Start = p.Arguments.IndexOf (lastArg);
							// Each item is added to the member before being removed from the
							// parent, and Count is read again on every pass, so everything from
							// Start to the end moves.
							while (Start <= p.Arguments.Count - 1)
							{
								m.OnArgument (p.Arguments[Start]);
								p.Arguments.RemoveAt(Start);
							}
							p.OnArgument(m);
                            m.OnArgument(dot);
							CurrentArgument = m;
						} else {

                            p.OnArgument(dot);
                            DocumentRuleSet.Messages.Add(new ErrorInvalidExpression(Convert.ToString(b), CharIndex,
                            Calrivex.Lib.Expressions.Expression.Mid(Expression, CharIndex, 100), dot));
                        }
                    } else {
                        p.OnArgument(dot);
                        DocumentRuleSet.Messages.Add(new ErrorInvalidExpression(Convert.ToString(b), CharIndex,
                        Calrivex.Lib.Expressions.Expression.Mid(Expression, CharIndex, 100), dot));
                    }
					CharIndex++;
				} else {
					bool found;
					found = false;
                    int i;
                    // The first declaration whose start tag matches wins, so a longer tag that
                    // shares a prefix with a shorter one must come earlier in the list.
                    for (i = 0; i < DocumentRuleSet.SequenceDeclarations.Count; i++)
                    {
                        sequ = DocumentRuleSet.SequenceDeclarations[i];
                        if (Calrivex.Lib.Expressions.Expression.Mid(Expression, CharIndex, sequ.StartTag.Length) == sequ.StartTag)
                        {
                            found = true;
							break;
						}
					}

                    Expression lastArgument;

                    if (found) {

                        // '(' and '{' always open a function. A quote opens one only when no
                        // quoted function is already open and the target is a WithBaseExpression.
                        if (sequ.StartTag == "(" || sequ.StartTag == "{" || (sequ.StartTag == "'" && quotedFunction == null && CurrentArgument is WithBaseExpression)) {
							// A function
							FunctionExpression literalFunction;
							
							// Looks back to the nearest primary argument; only a word or member
							// there counts as the function name, and any other primary means the
							// call has no name.
							i = CurrentArgument.Arguments.Count - 1;
							
							Expression functionName = null;
							while (!(i < 0)) {
								if ((CurrentArgument.Arguments[i] is PrimaryExpression)) {
									
									if ((CurrentArgument.Arguments[i] is WordExpression 
										|| CurrentArgument.Arguments[i] is MemberExpression)) {
										functionName = CurrentArgument.Arguments[i];
									}

                                    break;
                                }
                                i--;
                            }
							
							// With no name, '{' makes a set, a quote makes a quoted function that
							// is remembered until its closing quote, and '(' makes a plain group.
							if (functionName == null) {
								if (b == '{') {
									literalFunction = new SetFunctionExpression();
								} else if (b == '\'') {
                                    quotedFunction = new QuotedFunctionExpression();
                                    literalFunction = quotedFunction;
								} else {
									literalFunction = new FunctionExpression();
								}
							} else {
								// The name and everything after it, such as spaces before the
								// bracket, move into the new function.
								literalFunction = new FunctionExpression();

                                while (i <= CurrentArgument.Arguments.Count - 1)
                                {
									lastArgument = CurrentArgument.Arguments[i];
									literalFunction.OnArgument(lastArgument);
									i++;
								}
								foreach (Expression movedArgument in literalFunction.Arguments) {
									lastArgument = movedArgument;
									CurrentArgument.Arguments.Remove(lastArgument);
								}
							}
							BracketExpression brackA;
							// function bracket with arguments
							brackA = new BracketExpression(sequ.StartTag);
							literalFunction.OnArgument(brackA);
							
							CurrentArgument.OnArgument(literalFunction);

							// The stack entry holds the opening bracket, so a closing character
							// can find the function through the bracket's parent.
							DocumentRuleSet.Stack.Push(new StackEntry(sequ.StartTag, brackA));
							CurrentArgument = literalFunction;
							CharIndex++;
						} else {
							// Other sequences become one token each, whose value includes both
							// tags.
							if ((sequ.StartTag == "/*" || sequ.StartTag == "--" || sequ.StartTag == "//" || sequ.StartTag == "REM")) {
								lastArgument = new CommentaryExpression("");
							} else if ((sequ.StartTag == Calrivex.Lib.Expressions.Expression.vbQuote)) {
								lastArgument = new StringExpression();
							} else if ((sequ.StartTag == "'")) {
								lastArgument = new QuotedExpression();
							} else {
								lastArgument = new WordExpression("");
							}
							
							endPos = FindSequenceEnd(lastArgument, sequ, Expression, CharIndex);

                            lastArgument.Value = Calrivex.Lib.Expressions.Expression.Mid(Expression, CharIndex, endPos - CharIndex);
							// A bracketed identifier that follows a member chain joins the chain,
							// so a.[b] stays a single member.
							if ((lastArgument is WordExpression)) {
								ExpressionWithArguments p = CurrentArgument;
								if (p.Arguments.Count > 0) {
                                    Expression lastArg = p.Arguments[p.Arguments.Count - 1];
                                    
                                    if ((lastArg is MemberExpression)) {
										MemberExpression m = (MemberExpression)lastArg;
										m.OnArgument(lastArgument);
									} else {
										p.OnArgument(lastArgument);
									}
								} else {
									p.OnArgument(lastArgument);
								}
							} else {
								CurrentArgument.OnArgument(lastArgument);
							}
							CharIndex = endPos;
						}
					} else if ((DocumentRuleSet.Operators2Functions.Contains(Convert.ToString (b)))) {

                        Operator2Function oFunction;

                        // A two-character operator takes priority over its first character; the
                        // extra increment here consumes the second character.
                        if ((DocumentRuleSet.Operators2Functions.Contains(Calrivex.Lib.Expressions.Expression.Mid(Expression, CharIndex, 2)))) {
							
							oFunction = DocumentRuleSet.Operators2Functions[Calrivex.Lib.Expressions.Expression.Mid(Expression, CharIndex, 2)];
													
							lastArgument = new OperatorExpression(Calrivex.Lib.Expressions.Expression.Mid(Expression, CharIndex, 2), oFunction.IsUnary);
							CharIndex++;
						} else {
							oFunction = DocumentRuleSet.Operators2Functions[Convert.ToString (b)];
													
							lastArgument = new OperatorExpression(Convert.ToString (b), oFunction.IsUnary);
						}

						CurrentArgument.OnArgument(lastArgument);
						oFunction.Occurance.Add((OperatorExpression)lastArgument);
						CharIndex++;
					} else {
						// A character that no branch recognizes becomes its own token and an
						// error, so parsing continues.
						lastArgument = new InvalidCharacterExpression(Calrivex.Lib.Expressions.Expression.Mid(Expression, CharIndex, 1));
						CurrentArgument.OnArgument(lastArgument);
						DocumentRuleSet.Messages.Add(new ErrorInvalidCharacter(Calrivex.Lib.Expressions.Expression.Mid(Expression, CharIndex, 1), CharIndex,
						Calrivex.Lib.Expressions.Expression.Mid(Expression, CharIndex + 1, 100), lastArgument));
						CharIndex++;
					}
				}
			}
			
			// Normally one past the end of the text, or the index reached when the parse was
			// cancelled.
			return CharIndex;
        }

        /// <summary>
        /// Returns the nearest primary argument before the operator, or the first argument if there
        /// is none.
        /// </summary>
        internal Expression FindLeftOperand(int OperatorIndex)
        {
            
            int i = OperatorIndex - 1;
            
            while (!(i < 0)) {
                if ((mvarArguments[i] is PrimaryExpression)) {
                    return mvarArguments[i];
                }
                i -= 1;
            }
            return mvarArguments[0];
            
        }

        /// <summary>
        /// Returns the nearest primary argument after the operator, or the last argument if there
        /// is none.
        /// </summary>
        internal Expression FindRightOperand(int OperatorIndex)
        {
            
            int i = OperatorIndex + 1;
            
            while (!(i > mvarArguments.Count - 1)) {
                if (mvarArguments[i] is PrimaryExpression) {
                    return mvarArguments[i];
                }
                i += 1;
            }
            return mvarArguments[mvarArguments.Count - 1];
        }

        private int FindSequenceEnd(Expression MyExpression, SequenceDeclaration Sequence, string Expression, int Start)
        {
            int Level = 1;
            int p = Start + Sequence.StartTag.Length;

            string sequenceType;

            // This label only names the kind of sequence in error messages.
            if (Sequence.StartTag == "/*" || Sequence.StartTag == "--" || Sequence.StartTag == "//") {
                sequenceType = "commentary";
            } else if (Sequence.StartTag == "'") {
                sequenceType = "quotation";
            } else if (Sequence.StartTag == "[") {
                sequenceType = "identifier";
            } else {
                sequenceType = "bracket";
            }
            // A start tag at the very end of the text is unclosed, except for the line-comment
            // tags listed here.
            if (p > Expression.Length) {
                if (!(Sequence.StartTag == "//" || Sequence.StartTag == "--" || Sequence.StartTag == "rem"))
                    DocumentRuleSet.Messages.Add(new ErrorUnclosedSequence(sequenceType, Sequence.StartTag, Start + Sequence.StartTag.Length,
                Calrivex.Lib.Expressions.Expression.Mid(Expression, Start + Sequence.StartTag.Length, 100), MyExpression));
            }

            // Example: in "[a]]b]" the pair "]]" is skipped as an escaped bracket, and the final
            // "]" ends the identifier with p = 7.
            if (Sequence.StartTag == "[") {
                bool mustBreak = false;
                while (!(p > Expression.Length)) {
                    
                    if (Expression.Substring(p - 1, 1) == "]")
                    {
                        if (Expression.Length > p && Expression.Substring(p - 1, 2) == "]]")
                        {
                            p += 2;                         
                            } else
                            {
                            p++;
                            mustBreak = true;
                            break;
                        }      
                    } else
                        p++;
                }
                if (!mustBreak) DocumentRuleSet.Messages.Add(new ErrorUnclosedSequence(sequenceType, Sequence.StartTag, Start + Sequence.StartTag.Length,
                Calrivex.Lib.Expressions.Expression.Mid(Expression, Start + Sequence.StartTag.Length, 100), MyExpression));
            } else {
                // Level counts open start tags; the loop ends when the matching end tag brings it
                // back to 0.
                while (Level != 0 && !(p > Expression.Length)) {
                    // With Stack nesting an inner start tag raises the level and is skipped; with
                    // RaiseError it is reported instead.
                    if (Sequence.NestingBehaviour == SequenceDeclaration.NestingBehaviourEnum.Stack) {
                        if (Calrivex.Lib.Expressions.Expression.Mid(Expression, p, Sequence.StartTag.Length) == Sequence.StartTag) {
                            Level += 1;
                            p = p + Sequence.StartTag.Length - 1;
                        }
                    } else if (Sequence.NestingBehaviour == SequenceDeclaration.NestingBehaviourEnum.RaiseError) {
                        if (Calrivex.Lib.Expressions.Expression.Mid(Expression, p, Sequence.StartTag.Length) == Sequence.StartTag) {
                            DocumentRuleSet.Messages.Add(new ErrorUnclosedSequence(sequenceType, Sequence.StartTag, Start + Sequence.StartTag.Length,
                        Calrivex.Lib.Expressions.Expression.Mid(Expression, Start + Sequence.StartTag.Length, 100), MyExpression));
                        }
                    }

                    // After a match p is set to the end tag's last character, so the increment
                    // below moves it just past the tag.
                    if (Calrivex.Lib.Expressions.Expression.Mid(Expression, p, Sequence.EndTag.Length) == Sequence.EndTag)
                    {
                        Level -= 1;
                        p = p + Sequence.EndTag.Length - 1;
                    }
                    p += 1;
                    // Reports the sequence as unclosed when the text runs out while a start tag is
                    // still open.
                    if (p > Expression.Length && Level > 0) {
                        DocumentRuleSet.Messages.Add(new ErrorUnclosedSequence(sequenceType, Sequence.StartTag, Start,
                        Calrivex.Lib.Expressions.Expression.Mid(Expression, Start + Sequence.StartTag.Length, 100), MyExpression));
                    }
                }
            }
            return p;
        }

        /// <summary>
        /// Parses the text under a temporary root with an MDX rule set and returns the first
        /// top-level expression of type t or a subtype. It throws the first error if there is one,
        /// and throws "Invalid type" if no such expression is found.
        /// </summary>
        public static Expression TryParse(Type t, string expressionText)
        {
            ExpressionWithArguments ewa = new ExpressionWithArguments(new MDXDocumentRuleSet());
            Rule r = new Rule(t.Name, false, -1, false);
            r.Add((Expression)Activator.CreateInstance(t));
            ewa.Rules.Add(r);
            ewa.GetArguments(1, expressionText);
            ewa.DocumentRuleSet.ConvertOperators2Functions();
            if (ewa.DocumentRuleSet.Errors.Count > 0)
            {
                throw new Exception(ewa.DocumentRuleSet.Errors[0].Message);
            }
            foreach (Expression value in ewa.Arguments)
            {
                // Only direct children of the root are searched; nested expressions are not.
                if (value.GetType().IsSubclassOf(t) || value.GetType() == t)
                {
                    return value;
                }
            }
            throw new Exception("Invalid type");

        }

        /// <summary>
        /// t must derive from ExpressionWithArguments and have a constructor that takes a rule set.
        /// The text is parsed into that instance, checked against its rules, and the instance
        /// itself is returned unless an error occurred.
        /// </summary>
        public static Expression TryParse2(Type t, string expressionText)
        {
            ExpressionWithArguments ewa = (ExpressionWithArguments)Activator.CreateInstance(t, new MDXDocumentRuleSet());
            ewa.GetArguments(1, expressionText);
            ewa.DocumentRuleSet.ConvertOperators2Functions();
            ewa.CheckRules();
            if (ewa.DocumentRuleSet.Errors.Count > 0)
            {
                throw new Exception(ewa.DocumentRuleSet.Errors[0].Message);
            }
            return ewa;
        }
    }

}
