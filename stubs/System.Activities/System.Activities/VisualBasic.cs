// Stand-in for System.Activities (see Activities.cs): VB expressions ([...] in XAML). Not a compiler: a
// small evaluator for what the designer writes: names (arguments, variables, "item"), member access and
// calls, enum and static members of imported types, literals (strings, numbers, True, False, Nothing),
// + - * / &, = <> < > <= >=, Is, IsNot, Not, And, Or, AndAlso, OrElse and parentheses. A reference
// (l-value) is a single name.
using System;
using System.Activities;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;

namespace Microsoft.VisualBasic.Activities
{
    /// <summary>
    /// Values are computed by a hand-written recursive-descent evaluator, not by compiling VB.
    /// VbExpression reads one token ahead with Next and descends from Or through And, Not,
    /// comparison, &amp;, + and -, * and /, and unary minus down to member access and primary
    /// terms. A name that is not found stays a NameRef or TypeRef, so a dotted path can still
    /// resolve to a type or static member; it becomes an error only when a plain value is needed.
    /// Results then pass through ConvertTo to reach the target type.
    /// </summary>
    public sealed class VisualBasicValue<TResult> : CodeActivity<TResult>
    {
        public VisualBasicValue() { }
        public VisualBasicValue(string expressionText) { ExpressionText = expressionText; }
        public string ExpressionText { get; set; }

        protected override TResult Execute(CodeActivityContext context)
        {
            return (TResult)VbExpression.ConvertTo(VbExpression.Evaluate(ExpressionText, context), typeof(TResult));
        }
    }

    public sealed class VisualBasicReference<TResult> : CodeActivity<Location<TResult>>
    {
        public VisualBasicReference() { }
        public VisualBasicReference(string expressionText) { ExpressionText = expressionText; }
        public string ExpressionText { get; set; }

        protected override Location<TResult> Execute(CodeActivityContext context)
        {
            string name = (ExpressionText ?? "").Trim().TrimStart('[').TrimEnd(']');
            ActivityInstance owner;
            string key;
            if (!context.Executor.TryResolve(context.Instance, name, context.OwnScope, out owner, out key))
                throw new InvalidOperationException("'" + name + "' is not declared. It may be inaccessible due to its protection level.");
            return new Location<TResult>(owner.Locals, key);
        }
    }

    internal sealed class VbExpression
    {
        sealed class TypeRef { internal Type Type; }
        sealed class NameRef { internal string Name; }

        readonly string text;
        readonly ActivityContext context;
        int pos;
        char kind;      // s string, n number, i identifier, o operator, \0 end
        string token;
        object literal;

        VbExpression(string text, ActivityContext context)
        {
            this.text = text ?? "";
            this.context = context;
        }

        internal static object Evaluate(string text, ActivityContext context)
        {
            var e = new VbExpression(text, context);
            e.Next();
            var value = e.Or();
            if (e.kind != '\0') throw e.Error();
            return Value(value);
        }

        internal static object ConvertTo(object value, Type type)
        {
            value = Value(value);
            if (value == null) return type.IsValueType ? Activator.CreateInstance(type) : null;
            if (type.IsInstanceOfType(value)) return value;
            var u = Nullable.GetUnderlyingType(type) ?? type;
            if (u == typeof(string)) return Str(value);
            if (u.IsEnum) return value is string ? Enum.Parse(u, (string)value, true) : Enum.ToObject(u, value);
            if (u == typeof(Guid)) return Guid.Parse(Str(value));
            return Convert.ChangeType(value, u, CultureInfo.InvariantCulture);
        }

        static object Value(object v)
        {
            if (v is NameRef) throw new InvalidOperationException("'" + ((NameRef)v).Name + "' is not declared. It may be inaccessible due to its protection level.");
            if (v is TypeRef) throw new InvalidOperationException("'" + ((TypeRef)v).Type.Name + "' is a type and cannot be used as an expression.");
            return v;
        }

        Exception Error() { return new FormatException("Cannot read the expression \"" + text + "\" at " + pos + "."); }

        void Next()
        {
            while (pos < text.Length && char.IsWhiteSpace(text[pos])) pos++;
            if (pos >= text.Length) { kind = '\0'; token = ""; return; }
            int start = pos;
            char c = text[pos];
            if (c == '"')
            {
                var sb = new StringBuilder();
                for (pos++; ; pos++)
                {
                    if (pos >= text.Length) throw Error();
                    if (text[pos] == '"')
                    {
                        if (pos + 1 < text.Length && text[pos + 1] == '"') { sb.Append('"'); pos++; continue; }
                        pos++;
                        break;
                    }
                    sb.Append(text[pos]);
                }
                kind = 's';
                literal = sb.ToString();
            }
            else if (char.IsDigit(c))
            {
                while (pos < text.Length && (char.IsDigit(text[pos]) || text[pos] == '.')) pos++;
                var s = text.Substring(start, pos - start);
                long l;
                kind = 'n';
                literal = s.Contains(".") ? (object)double.Parse(s, CultureInfo.InvariantCulture)
                    : long.TryParse(s, NumberStyles.None, CultureInfo.InvariantCulture, out l) && l <= int.MaxValue ? (object)(int)l : decimal.Parse(s, CultureInfo.InvariantCulture);
            }
            else if (char.IsLetter(c) || c == '_' || c == '[')
            {
                if (c == '[') { pos = text.IndexOf(']', pos); if (pos < 0) throw Error(); pos++; }
                else while (pos < text.Length && (char.IsLetterOrDigit(text[pos]) || text[pos] == '_')) pos++;
                kind = 'i';
                token = text.Substring(start, pos - start).Trim('[', ']');
            }
            else
            {
                var two = pos + 1 < text.Length ? text.Substring(pos, 2) : "";
                token = two == "<>" || two == "<=" || two == ">=" ? two : c.ToString();
                pos += token.Length;
                kind = 'o';
            }
        }

        bool Keyword(string k) { return kind == 'i' && string.Equals(token, k, StringComparison.OrdinalIgnoreCase); }
        bool Op(string o) { return kind == 'o' && token == o; }

        object Or()
        {
            var l = And();
            // Or and OrElse both evaluate the right side before combining, so OrElse never skips
            // it as VB does once the left side is True; a right side that throws or has effects
            // still runs. AndAlso below behaves the same way.
            while (Keyword("Or") || Keyword("OrElse")) { Next(); var r = And(); l = Bool(l) | Bool(r); }
            return l;
        }

        object And()
        {
            var l = Not();
            while (Keyword("And") || Keyword("AndAlso")) { Next(); var r = Not(); l = Bool(l) & Bool(r); }
            return l;
        }

        object Not()
        {
            if (Keyword("Not")) { Next(); return !Bool(Not()); }
            return Compare();
        }

        object Compare()
        {
            var l = Concat();
            while (true)
            {
                string op = kind == 'o' && new[] { "=", "<>", "<", ">", "<=", ">=" }.Contains(token) ? token : Keyword("Is") ? "Is" : Keyword("IsNot") ? "IsNot" : null;
                if (op == null) return l;
                Next();
                l = Compare(op, Value(l), Value(Concat()));
            }
        }

        object Concat()
        {
            var l = Add();
            while (Op("&")) { Next(); l = Str(Value(l)) + Str(Value(Add())); }
            return l;
        }

        object Add()
        {
            var l = Mul();
            while (Op("+") || Op("-"))
            {
                var op = token;
                Next();
                var r = Value(Mul());
                l = Value(l);
                l = op == "+" && (l is string || r is string || l == null || r == null) ? Str(l) + Str(r) : Arith(op, l, r);
            }
            return l;
        }

        object Mul()
        {
            var l = Unary();
            while (Op("*") || Op("/")) { var op = token; Next(); l = Arith(op, Value(l), Value(Unary())); }
            return l;
        }

        object Unary()
        {
            if (Op("-")) { Next(); return Arith("-", 0, Value(Unary())); }
            return Postfix();
        }

        object Postfix()
        {
            var v = Primary();
            while (Op("."))
            {
                Next();
                if (kind != 'i') throw Error();
                var name = token;
                Next();
                List<object> args = null;
                if (Op("(")) args = Args();
                v = Member(v, name, args);
            }
            return v;
        }

        List<object> Args()
        {
            var args = new List<object>();
            Next();
            if (Op(")")) { Next(); return args; }
            while (true)
            {
                args.Add(Value(Or()));
                if (Op(")")) { Next(); return args; }
                if (!Op(",")) throw Error();
                Next();
            }
        }

        object Primary()
        {
            if (kind == 's' || kind == 'n') { var v = literal; Next(); return v; }
            if (Op("(")) { Next(); var v = Or(); if (!Op(")")) throw Error(); Next(); return v; }
            if (kind != 'i') throw Error();
            var name = token;
            Next();
            if (string.Equals(name, "True", StringComparison.OrdinalIgnoreCase)) return true;
            if (string.Equals(name, "False", StringComparison.OrdinalIgnoreCase)) return false;
            if (string.Equals(name, "Nothing", StringComparison.OrdinalIgnoreCase)) return null;
            ActivityInstance owner;
            string key;
            if (context.Executor.TryResolve(context.Instance, name, context.OwnScope, out owner, out key)) return owner.Locals[key];
            var type = context.Executor.FindType(name);
            return type != null ? (object)new TypeRef { Type = type } : new NameRef { Name = name };
        }

        object Member(object target, string name, List<object> args)
        {
            var nameRef = target as NameRef;
            if (nameRef != null)
            {
                var full = nameRef.Name + "." + name;
                var t = context.Executor.FindType(full);
                return t != null ? (object)new TypeRef { Type = t } : new NameRef { Name = full };
            }
            var typeRef = target as TypeRef;
            if (typeRef == null && target == null) throw new NullReferenceException("Object reference not set to an instance of an object ('" + name + "').");
            var type = typeRef != null ? typeRef.Type : target.GetType();
            var flags = BindingFlags.Public | BindingFlags.IgnoreCase | BindingFlags.FlattenHierarchy | (typeRef != null ? BindingFlags.Static : BindingFlags.Instance);
            if (args == null)
            {
                var p = type.GetProperties(flags).FirstOrDefault(x => string.Equals(x.Name, name, StringComparison.OrdinalIgnoreCase) && x.GetIndexParameters().Length == 0);
                if (p != null) return p.GetValue(target, null);
                var f = type.GetField(name, flags);
                if (f != null) return f.GetValue(target);
                args = new List<object>();
            }
            // The first public method with a matching name and argument count is taken, without VB
            // overload resolution by argument types; the arguments are then converted to that
            // method's parameter types.
            var m = type.GetMethods(flags).FirstOrDefault(x => string.Equals(x.Name, name, StringComparison.OrdinalIgnoreCase) && x.GetParameters().Length == args.Count);
            if (m == null) throw new MissingMemberException(type.FullName, name);
            var ps = m.GetParameters();
            return m.Invoke(typeRef != null ? null : target, args.Select((a, i) => ConvertTo(a, ps[i].ParameterType)).ToArray());
        }

        static object Compare(string op, object l, object r)
        {
            if (op == "Is") return ReferenceEquals(l, r);
            if (op == "IsNot") return !ReferenceEquals(l, r);
            int c;
            if (l is string || r is string) c = string.CompareOrdinal(Str(l), Str(r));
            else if (l == null || r == null) c = l == null && r == null ? 0 : l == null ? -1 : 1;
            else if (IsNumber(l) && IsNumber(r)) c = Convert.ToDecimal(l).CompareTo(Convert.ToDecimal(r));
            else if (l.GetType() == r.GetType() && l is IComparable) c = ((IComparable)l).CompareTo(r);
            else c = Equals(l, r) ? 0 : 1;
            switch (op)
            {
                case "=": return c == 0;
                case "<>": return c != 0;
                case "<": return c < 0;
                case ">": return c > 0;
                case "<=": return c <= 0;
                default: return c >= 0;
            }
        }

        static bool IsNumber(object v) { return v is Enum || (v is IConvertible && !(v is string) && !(v is bool) && !(v is char) && !(v is DateTime)); }

        static object Arith(string op, object l, object r)
        {
            if (!(l is double || r is double || l is float || r is float || op == "/"))
            {
                decimal a = Convert.ToDecimal(l ?? 0), b = Convert.ToDecimal(r ?? 0);
                decimal d = op == "+" ? a + b : op == "-" ? a - b : a * b;
                // A whole result outside the Int32 range comes back as Decimal here, instead of
                // the OverflowException that VB raises for Integer arithmetic.
                return d == decimal.Truncate(d) && d >= int.MinValue && d <= int.MaxValue ? (object)(int)d : d;
            }
            double x = Convert.ToDouble(l ?? 0), y = Convert.ToDouble(r ?? 0);
            return op == "+" ? x + y : op == "-" ? x - y : op == "*" ? x * y : x / y;
        }

        static string Str(object v) { return v == null ? "" : Convert.ToString(v, CultureInfo.InvariantCulture); }
        static bool Bool(object v) { v = Value(v); return v != null && (v is string ? bool.Parse((string)v) : Convert.ToBoolean(v)); }
    }
}
