/*
 * Evaluator for route expressions, used through one shared instance. Split tokenizes the text, and
 * ToRPN reorders the tokens into postfix with the shunting-yard method and the precedence table.
 * Calculate runs the postfix list on a stack and resolves #field# tokens through a lookup the
 * caller supplies. ValidateExpression walks the same postfix list but only tracks whether each
 * stack entry is a condition. Operate compares as numbers when both sides parse as decimals, and
 * as text otherwise.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace JalriMex.CustomExpression.Kernels
{
    /// <summary>
    /// 逆波兰式：路由表达式的拆分、转换与计算
    /// 运算符：+ - × ÷ ( ) = > ≥ < ≤ In NotIn And Or；#字段# 为表单项，其余为常量
    /// </summary>
    public class RPN
    {
        /// <summary>
        /// The shared instance keeps no state between calls; every stack and list is local to a
        /// method.
        /// </summary>
        private static readonly RPN instance = new RPN();

        /// <summary>
        /// 运算符及其优先级
        /// </summary>
        private static readonly Dictionary<string, int> operators = new Dictionary<string, int>
        {
            { "Or", 1 }, { "And", 2 },
            { "=", 3 }, { ">", 3 }, { "≥", 3 }, { "<", 3 }, { "≤", 3 }, { "In", 3 }, { "NotIn", 3 },
            { "+", 4 }, { "-", 4 }, { "×", 5 }, { "÷", 5 }
        };

        /// <summary>
        /// Single-character operators and parentheses, each a token of its own. And, Or, In and
        /// NotIn are not listed here, so they must be set off by spaces or symbols. A leading '-'
        /// is split off, so "-5" becomes two tokens.
        /// </summary>
        private const string symbols = "+-×÷()=>≥<≤";

        public static RPN Instance
        {
            get { return instance; }
        }

        /// <summary>
        /// 拆分表达式为 #字段#、运算符、括号和常量
        /// </summary>
        public List<string> Split(string expression)
        {
            List<string> tokens = new List<string>();
            int i = 0;
            while (i < expression.Length)
            {
                // By default a token is one character, which covers every symbol in the list
                // above.
                int end = i + 1;
                if (char.IsWhiteSpace(expression[i]))
                {
                    i++;
                    continue;
                }
                if (expression[i] == '#')
                {
                    // A field token runs up to and including the next '#', so field names may
                    // contain spaces or symbols.
                    end = expression.IndexOf('#', i + 1) + 1;
                    // IndexOf returns -1 when no closing '#' exists, and -1 + 1 gives 0.
                    if (end == 0)
                    {
                        throw new FormatException(expression);
                    }
                }
                else if (symbols.IndexOf(expression[i]) < 0)
                {
                    // A constant or word runs until whitespace, a symbol or '#'. For example,
                    // "#金额#≥100 And #类型# In A,B" splits into #金额#, ≥, 100, And, #类型#, In and A,B.
                    while (end < expression.Length && !char.IsWhiteSpace(expression[end]) && (symbols + "#").IndexOf(expression[end]) < 0)
                    {
                        end++;
                    }
                }
                tokens.Add(expression.Substring(i, end - i));
                i = end;
            }
            return tokens;
        }

        /// <summary>
        /// 中缀表达式转为逆波兰式
        /// </summary>
        public List<string> ToRPN(IEnumerable<string> tokens)
        {
            List<string> output = new List<string>();
            Stack<string> stack = new Stack<string>();
            foreach (string token in tokens)
            {
                if (token == "(")
                {
                    stack.Push(token);
                }
                else if (token == ")")
                {
                    // Operators are popped back to the matching '('. An unmatched ')' empties the
                    // stack, and Peek then throws InvalidOperationException.
                    while (stack.Peek() != "(")
                    {
                        output.Add(stack.Pop());
                    }
                    stack.Pop();
                }
                else if (operators.ContainsKey(token))
                {
                    // Operators of equal or higher precedence are popped first, which makes
                    // operators left-associative. For example, "1 - 2 - 3" becomes 1 2 - 3 -, and
                    // "#a# = 1 And #b# > 2" becomes #a# 1 = #b# 2 > And.
                    while (stack.Count > 0 && stack.Peek() != "(" && operators[stack.Peek()] >= operators[token])
                    {
                        output.Add(stack.Pop());
                    }
                    stack.Push(token);
                }
                else
                {
                    output.Add(token);
                }
            }
            // An unmatched '(' left on the stack also lands in the output, where
            // ValidateExpression rejects it.
            while (stack.Count > 0)
            {
                output.Add(stack.Pop());
            }
            return output;
        }

        /// <summary>
        /// 计算表达式，#字段# 的值由 fieldValue 给出（参数为字段的显示名）
        /// </summary>
        public object Calculate(string expression, Func<string, string> fieldValue)
        {
            Stack<object> stack = new Stack<object>();
            foreach (string token in ToRPN(Split(expression)))
            {
                if (!operators.ContainsKey(token))
                {
                    // The lookup receives the name without its '#' marks and may return null. All
                    // other operands stay as strings.
                    stack.Push(token.StartsWith("#") ? fieldValue(token.Trim('#')) : token);
                    continue;
                }
                // Right is popped before left because the stack reverses order. A missing operand
                // makes Pop throw InvalidOperationException.
                object right = stack.Pop();
                object left = stack.Pop();
                stack.Push(Operate(token, left, right));
            }
            // Leftover operands, as in "1 2", leave more than one value on the stack.
            if (stack.Count != 1)
            {
                throw new FormatException(expression);
            }
            return stack.Pop();
        }

        /// <summary>
        /// 验证表达式：括号成对，每个运算符两侧各有一个操作数，比较（= > ≥ < ≤ In NotIn）的两侧是值，
        /// And、Or的两侧是比较，整个表达式是一个比较
        /// </summary>
        public bool ValidateExpression(string expression)
        {
            Stack<bool> isCondition = new Stack<bool>();
            try
            {
                foreach (string token in ToRPN(Split(expression)))
                {
                    // A parenthesis in the postfix output means the brackets did not balance.
                    if (token == "(" || token == ")")
                    {
                        return false;
                    }
                    if (!operators.ContainsKey(token))
                    {
                        isCondition.Push(false);
                        continue;
                    }
                    bool right = isCondition.Pop();
                    bool left = isCondition.Pop();
                    // Precedence below 3 means And or Or, which need conditions on both sides.
                    // Every other operator needs plain values on both sides.
                    bool logic = operators[token] < 3;
                    if (left != logic || right != logic)
                    {
                        return false;
                    }
                    // Comparisons (precedence 3) and And/Or produce a condition; arithmetic
                    // produces a value. So "#a# + 1 > 2 And #b# = x" passes, but "1 + 2" fails at
                    // the end.
                    isCondition.Push(operators[token] <= 3);
                }
            }
            catch (Exception)
            {
                // A missing operand makes Pop throw, and an unmatched ')' makes Peek throw. Both
                // are reported as invalid.
                return false;
            }
            // The expression is valid only if exactly one entry remains and it is a condition.
            return isCondition.Count == 1 && isCondition.Pop();
        }

        private static object Operate(string oper, object left, object right)
        {
            string l = Convert.ToString(left, CultureInfo.InvariantCulture);
            string r = Convert.ToString(right, CultureInfo.InvariantCulture);
            decimal a, b;
            // Using & rather than && runs both parses, so a and b are always assigned.
            // NumberStyles.Number accepts sign, decimal point and thousands separators, so "1,000"
            // reads as 1000.
            bool isNumber = decimal.TryParse(l, NumberStyles.Number, CultureInfo.InvariantCulture, out a)
                & decimal.TryParse(r, NumberStyles.Number, CultureInfo.InvariantCulture, out b);
            // For example, "10" > "9" is true when compared as numbers. But "10a" > "9" compares
            // as text and is false, since '1' sorts before '9'.
            int compare = isNumber ? a.CompareTo(b) : string.CompareOrdinal(l, r);
            switch (oper)
            {
                // And and Or cast their operands to bool, so a non-bool operand throws
                // InvalidCastException.
                case "And": return (bool)left && (bool)right;
                case "Or": return (bool)left || (bool)right;
                // In splits the right side on ASCII or full-width commas and matches exactly
                // without trimming. "B In A,B" is true, but "B In A, B" is false.
                case "In": return r.Split(',', '，').Contains(l);
                case "NotIn": return !r.Split(',', '，').Contains(l);
                case "=": return compare == 0;
                case ">": return compare > 0;
                case "≥": return compare >= 0;
                case "<": return compare < 0;
                case "≤": return compare <= 0;
            }
            // Arithmetic needs both sides to be numbers. Text operands reach this line only with
            // +, -, × or ÷.
            if (!isNumber)
            {
                throw new FormatException(l + " " + oper + " " + r);
            }
            switch (oper)
            {
                case "+": return a + b;
                case "-": return a - b;
                case "×": return a * b;
                // The default case is ÷; a zero divisor throws DivideByZeroException.
                default: return a / b;
            }
        }
    }
}
