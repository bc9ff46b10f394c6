/*
 * Selects objects from an object graph. Starting at a root, it tests each object against every
 * targeting rule, then recurses into any IEnumerable, returning matches parent first. Rules
 * compare the object, or a property reached through a path, by type name, equality or regular
 * expression. An OR rule or an unknown condition throws.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Calrivex.Lib;
using Calrivex.Lib.Objects;
using Calrivex.Orion.Objects.Processing.Rules.Targeting;

namespace Calrivex.Orion.Objects.Processing.Engine{
    public class SimpleTargetingEngine{
        private ITargetingRuleList targetingRules;
        private object rootObject;

        public SimpleTargetingEngine(ITargetingRuleList targetingRules, object rootObject){
            this.rootObject = rootObject;
            this.targetingRules = targetingRules;
        }

        public object[] GetTargets(){
            List<object> candidateTargets = GetTargets(rootObject);
            return candidateTargets.ToArray();
        }

        /// <summary>
        /// Each rule is checked separately, so an object matching two rules is returned twice; its
        /// children are walked once.
        /// </summary>
        private List<object> GetTargets(object o){
            List<object> targets = new List<object>();

            foreach (ITargetingRule r in targetingRules){
                if (IsMatch(r, o))
                    targets.Add(o);
            }

            // Strings are IEnumerable too, so a string is tested and then each of its characters
            // is tested as a boxed char.
            if (o is System.Collections.IEnumerable){
                System.Collections.IEnumerable oEnum = (System.Collections.IEnumerable) o;

                foreach (var obj in oEnum){
                    targets.AddRange(GetTargets(obj));
                }
            }

            return targets;
        }

        private bool IsMatch(ITargetingRule r, object o){
            if (r.Ili) throw new Exception("TargetingEngine: unsuported request to use 'OR' in targeting'");
            object oPropertyValue;
            String oPropertyValueStr;
            Boolean match = false;

            // A null Putanja tests the object itself; otherwise the value is read through Putanje.
            // A null value becomes the empty string for the text conditions.
            if (r.Putanja == null){
                oPropertyValue = o;
            } else{
                oPropertyValue = Poly.GetPropertyValue(o, r.Putanje);
            }

            oPropertyValueStr = oPropertyValue == null ? "" : oPropertyValue.ToString();

            switch (r.Uvjet){
                case UvjetKomparacije.PremaTipu:
                    // PremaTipu checks the object's own full type name, not the property value. A
                    // string matches only when Vrijednost prints as System.String, and a null
                    // element throws here.
                    match = o.GetType().FullName == r.Vrijednost.ToString();
                    break;
                case UvjetKomparacije.Jednako:
                    // Jednako and Različito use value equality, so equal boxed values or
                    // separate equal strings count as equal.
                    match = object.Equals(oPropertyValue, r.Vrijednost);
                    break;
                case UvjetKomparacije.Različito:
                    match = !object.Equals(oPropertyValue, r.Vrijednost);
                    break;
                case UvjetKomparacije.NeSadrži:
                    // Sadrži and NeSadrži use the value after Utility.RexEscape as a
                    // case-sensitive pattern found anywhere in the text.
                    string re = string.Format("{0}", Utility.RexEscape(r.Vrijednost));
                    match = !IsMatch(re, oPropertyValueStr);
                    break;
                case UvjetKomparacije.Sadrži:
                    re = string.Format("{0}", Utility.RexEscape(r.Vrijednost));
                    match = IsMatch(re, oPropertyValueStr);
                    break;
                case UvjetKomparacije.NaPočetku:
                    // NaPočetku requires a word boundary before the pattern, so "bar" matches "foo
                    // bar" but not "foobar".
                    re = string.Format("\\b{0}", Utility.RexEscape(r.Vrijednost));
                    match = IsMatch(re, oPropertyValueStr);
                    break;
                case UvjetKomparacije.RegExp:
                    match = IsMatch(r.Vrijednost, oPropertyValueStr);
                    break;
                default:
                    throw new Exception(string.Format("TargetingEngine: unsuported request to use condition '{0}' in targeting", r.Uvjet));
            }

            return match;
        }

        /// <summary>
        /// A null expression becomes the empty pattern, which matches every text, so a RegExp rule
        /// with null Vrijednost selects everything.
        /// </summary>
        private bool IsMatch(object searchExpression, String text){
            Regex re = new Regex(searchExpression == null ? "" : searchExpression.ToString());
            return re.IsMatch(text);
        }
    }
}
