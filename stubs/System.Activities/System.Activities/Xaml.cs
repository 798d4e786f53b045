// Stand-in for System.Activities (see Activities.cs): ActivityXamlServices.Load for the XAML that the
// JalriMex designer writes. An x:Class document gives a DynamicActivity (x:Members are its arguments,
// the one activity element its implementation, built anew on each call); elements name types through
// the activities namespace, clr-namespaces and x:TypeArguments; attributes and property elements set
// properties, other children go to the content property (collections and dictionaries with x:Key get
// them added); "[...]" is a VB expression; x:Name and x:Reference (also forward) join flowchart nodes.
// Ignorable namespaces (mc:Ignorable), attached properties and designer settings are skipped.
using System.Activities.Statements;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml;
using System.Xml.Linq;
using Microsoft.VisualBasic.Activities;

namespace System.Activities.XamlIntegration
{
    public static class ActivityXamlServices
    {
        public static Activity Load(Stream stream) { return XamlActivityLoader.Load(XDocument.Load(stream).Root); }
        public static Activity Load(TextReader textReader) { return XamlActivityLoader.Load(XDocument.Load(textReader).Root); }
        public static Activity Load(XmlReader xmlReader) { return XamlActivityLoader.Load(XDocument.Load(xmlReader).Root); }
    }

    internal sealed class XamlActivityLoader
    {
        sealed class Ref { internal string Name; }

        static readonly XNamespace X = "http://schemas.microsoft.com/winfx/2006/xaml";
        static readonly XNamespace Activities = "http://schemas.microsoft.com/netfx/2009/xaml/activities";
        static readonly XNamespace Mc = "http://schemas.openxmlformats.org/markup-compatibility/2006";
        /// <summary>
        /// Only these three CLR namespaces stand behind the activities XAML namespace in this stub.
        /// The public library also maps System.Activities.Expressions there, so a type from that
        /// namespace is reported as not known here.
        /// </summary>
        static readonly string[] ActivitiesNamespaces = { "System.Activities", "System.Activities.Statements", "Microsoft.VisualBasic.Activities" };
        /// <summary>
        /// The public loader finds a type's content property through its ContentPropertyAttribute.
        /// This stub knows only these eight types from the activities assembly. For example, the
        /// children of a Sequence, whose content property is Activities in the public library,
        /// throw XmlException here.
        /// </summary>
        static readonly Dictionary<string, string> ContentProperties = new Dictionary<string, string>
        {
            { "Flowchart", "Nodes" }, { "FlowStep", "Action" }, { "FlowSwitch`1", "Cases" }, { "ForEach`1", "Body" },
            { "ParallelForEach`1", "Body" }, { "ActivityAction`1", "Handler" }, { "InArgument`1", "Expression" }, { "OutArgument`1", "Expression" },
        };

        readonly HashSet<XNamespace> ignorable = new HashSet<XNamespace> { Mc };
        readonly Dictionary<string, object> names = new Dictionary<string, object>();
        readonly List<Action> fixups = new List<Action>();

        XamlActivityLoader(XElement root)
        {
            foreach (var prefix in ((string)root.Attribute(Mc + "Ignorable") ?? "").Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries))
            {
                var ns = root.GetNamespaceOfPrefix(prefix);
                if (ns != null) ignorable.Add(ns);
            }
        }

        internal static Activity Load(XElement root)
        {
            var className = (string)root.Attribute(X + "Class");
            if (className == null) return new XamlActivityLoader(root).BuildAll(root);
            var loader = new XamlActivityLoader(root);
            var result = new DynamicActivity { Name = className };
            var members = root.Element(X + "Members");
            if (members != null)
                foreach (var p in members.Elements(X + "Property"))
                    result.Properties.Add(new DynamicActivityProperty { Name = (string)p.Attribute("Name"), Type = loader.ParseType((string)p.Attribute("Type"), p) });
            result.Imports = root.Attributes().Where(a => a.IsNamespaceDeclaration && a.Value.StartsWith("clr-namespace:"))
                .Select(a => { var ns = a.Value.Substring(14).Split(';'); LoadAssembly(ns); return ns[0]; }).Distinct().ToArray();
            var body = root.Elements().FirstOrDefault(e => e.Name.Namespace != X && !e.Name.LocalName.Contains(".") && !loader.ignorable.Contains(e.Name.Namespace));
            if (body != null) result.Implementation = () => new XamlActivityLoader(root).BuildAll(body);
            return result;
        }

        Activity BuildAll(XElement element)
        {
            var activity = (Activity)Build(element);
            foreach (var fixup in fixups) fixup();
            return activity;
        }

        object Build(XElement e)
        {
            if (e.Name == X + "Null") return null;
            if (e.Name == X + "Reference")
                return new Ref { Name = (string)e.Attribute("Name") ?? string.Concat(e.Nodes().OfType<XText>().Select(t => t.Value)).Trim() };
            if (e.Name.Namespace == X) return ConvertText(e.Value, XamlType(e.Name.LocalName));
            var type = ResolveType(e.Name.Namespace, e.Name.LocalName, ParseTypes((string)e.Attribute(X + "TypeArguments"), e));
            var obj = typeof(Argument).IsAssignableFrom(type) && !e.HasElements ? ConvertText(e.Value.Trim(), type) : Activator.CreateInstance(type);
            var name = (string)e.Attribute(X + "Name");
            if (name != null) names[name] = obj;
            foreach (var a in e.Attributes())
            {
                if (a.IsNamespaceDeclaration || a.Name.Namespace != XNamespace.None || a.Name.LocalName.Contains(".")) continue;
                var property = PropertyOf(type, a.Name.LocalName);
                Later(ConvertText(a.Value, property.PropertyType), v => property.SetValue(obj, v, null));
            }
            foreach (var c in e.Elements())
            {
                if (ignorable.Contains(c.Name.Namespace) || c.Name == X + "Key") continue;
                int dot = c.Name.LocalName.IndexOf('.');
                if (dot < 0)
                {
                    string content;
                    if (type.Assembly != typeof(Activity).Assembly || !ContentProperties.TryGetValue(type.Name, out content))
                        throw new XmlException("'" + type.Name + "' takes no content ('" + c.Name.LocalName + "').");
                    Assign(obj, PropertyOf(type, content), c);
                }
                else if (OwnedBy(type, c.Name.LocalName.Substring(0, dot)))
                {
                    var property = PropertyOf(type, c.Name.LocalName.Substring(dot + 1));
                    if (!c.HasElements && c.Value.Trim().Length > 0) property.SetValue(obj, ConvertText(c.Value.Trim(), property.PropertyType), null);
                    foreach (var v in c.Elements().Where(x => !ignorable.Contains(x.Name.Namespace))) Assign(obj, property, v);
                }
            }
            return obj;
        }

        /// <summary>Sets the property, or adds to the collection or dictionary it holds.</summary>
        void Assign(object obj, PropertyInfo property, XElement child)
        {
            var key = (string)child.Attribute(X + "Key") ?? (string)child.Element(X + "Key");
            var value = Build(child);
            var current = property.GetValue(obj, null);
            var dictionary = current as IDictionary;
            var list = current as IList;
            if (dictionary != null && !(value is IDictionary))
                Later(value, v => dictionary.Add(ConvertText(key, current.GetType().GetGenericArguments()[0]), v));
            else if (list != null && (!property.CanWrite || !property.PropertyType.IsInstanceOfType(value)))
                Later(value, v => list.Add(v));
            else
                Later(value, v => property.SetValue(obj, v, null));
        }

        void Later(object value, Action<object> apply)
        {
            var r = value as Ref;
            if (r == null) { apply(value); return; }
            fixups.Add(() =>
            {
                object target;
                if (!names.TryGetValue(r.Name, out target)) throw new XmlException("x:Reference '" + r.Name + "' names nothing.");
                apply(target);
            });
        }

        object ConvertText(string s, Type type)
        {
            // Only {x:Reference ...} and {x:Null} are read as markup extensions in this stub, and
            // any other braced value such as {x:Static ...} is converted as plain text. The public
            // XAML reader evaluates markup extensions.
            if (s.StartsWith("{x:Reference ")) return new Ref { Name = s.Substring(13).TrimEnd('}').Trim() };
            if (s == "{x:Null}") return null;
            bool expression = s.StartsWith("[") && s.EndsWith("]");
            if (s.StartsWith("{}")) s = s.Substring(2);
            var g = type.IsGenericType ? type.GetGenericTypeDefinition() : null;
            if (g == typeof(InArgument<>) || g == typeof(OutArgument<>) || g == typeof(Activity<>))
            {
                var valueType = type.GetGenericArguments()[0];
                object e;
                if (g == typeof(OutArgument<>))
                    e = Activator.CreateInstance(typeof(VisualBasicReference<>).MakeGenericType(valueType), s.Trim('[', ']'));
                else if (expression)
                    e = Activator.CreateInstance(typeof(VisualBasicValue<>).MakeGenericType(valueType), s.Substring(1, s.Length - 2));
                else
                    e = Activator.CreateInstance(typeof(ConstValue<>).MakeGenericType(valueType), ConvertText(s, valueType));
                if (g == typeof(Activity<>)) return e;
                var argument = (Argument)Activator.CreateInstance(type);
                argument.Expr = (ActivityWithResult)e;
                return argument;
            }
            if (type == typeof(string) || type == typeof(object)) return s;
            var u = Nullable.GetUnderlyingType(type) ?? type;
            if (u.IsEnum) return Enum.Parse(u, s, true);
            return TypeDescriptor.GetConverter(u).ConvertFromInvariantString(s);
        }

        static PropertyInfo PropertyOf(Type type, string name)
        {
            for (var t = type; t != null; t = t.BaseType)
            {
                var p = t.GetProperty(name, BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly);
                if (p != null) return p;
            }
            throw new XmlException("'" + type.Name + "' has no property '" + name + "'.");
        }

        static bool OwnedBy(Type type, string owner)
        {
            for (var t = type; t != null; t = t.BaseType)
                if (t.Name.Split('`')[0] == owner) return true;
            return false;
        }

        static Assembly LoadAssembly(string[] clrNamespace)
        {
            if (clrNamespace.Length < 2) return null;
            try { return Assembly.Load(clrNamespace[1].Substring(clrNamespace[1].IndexOf('=') + 1)); }
            catch (IOException) { return null; }
        }

        Type ResolveType(XNamespace ns, string localName, Type[] typeArguments)
        {
            var clrName = typeArguments.Length > 0 ? localName + "`" + typeArguments.Length : localName;
            Type type = null;
            if (ns == X)
                type = XamlType(localName);
            else if (ns == Activities)
                type = ActivitiesNamespaces.Select(n => typeof(Activity).Assembly.GetType(n + "." + clrName)).FirstOrDefault(t => t != null);
            else if (ns.NamespaceName.StartsWith("clr-namespace:"))
            {
                var clr = ns.NamespaceName.Substring(14).Split(';');
                var asm = LoadAssembly(clr);
                type = asm != null ? asm.GetType(clr[0] + "." + clrName)
                    : AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(clr[0] + "." + clrName)).FirstOrDefault(t => t != null);
            }
            // Errors are XmlException in this stub, whereas the public loader reports XAML errors
            // with System.Xaml exception types such as XamlObjectWriterException.
            if (type == null) throw new XmlException("The type '" + localName + "' of '" + ns.NamespaceName + "' is not known.");
            return typeArguments.Length > 0 ? type.MakeGenericType(typeArguments) : type;
        }

        static Type XamlType(string name)
        {
            // This stub knows only these eight x: type names; the public XAML schema also has
            // others such as x:Int16, x:Single, x:Char and x:Byte.
            switch (name)
            {
                case "String": return typeof(string);
                case "Object": return typeof(object);
                case "Boolean": return typeof(bool);
                case "Int32": return typeof(int);
                case "Int64": return typeof(long);
                case "Double": return typeof(double);
                case "Decimal": return typeof(decimal);
                case "TimeSpan": return typeof(TimeSpan);
                default: return null;
            }
        }

        /// <summary>A XAML type name: "x:String", "scg:List(jb:WFStatus)", "InArgument(x:String)".</summary>
        Type ParseType(string s, XElement scope)
        {
            int i = 0;
            return ParseType(s, ref i, scope);
        }

        Type ParseType(string s, ref int i, XElement scope)
        {
            int start = i;
            while (i < s.Length && "(),".IndexOf(s[i]) < 0) i++;
            var qualified = s.Substring(start, i - start).Trim();
            var args = new List<Type>();
            if (i < s.Length && s[i] == '(')
            {
                do { i++; args.Add(ParseType(s, ref i, scope)); } while (s[i] == ',');
                i++;
            }
            int colon = qualified.IndexOf(':');
            var ns = colon < 0 ? scope.GetDefaultNamespace() : scope.GetNamespaceOfPrefix(qualified.Substring(0, colon));
            return ResolveType(ns, qualified.Substring(colon + 1), args.ToArray());
        }

        Type[] ParseTypes(string s, XElement scope)
        {
            var types = new List<Type>();
            for (int i = 0; s != null; i++)
            {
                types.Add(ParseType(s, ref i, scope));
                if (i >= s.Length) break;
            }
            return types.ToArray();
        }
    }
}
