/*
 * Converts workflow definitions between designer XAML and ActivityBuilder objects, and strips
 * designer view state from them. ActivityBuilderFromXaml reads XAML through a builder reader into
 * an ActivityBuilder. RemoveViewState writes a builder back out as XAML, then deletes every
 * element and attribute in either presentation namespace. EmptyWorkflow is the starting XAML for a
 * new, empty template.
 */
using System.Activities;
using System.Activities.XamlIntegration;
using System.IO;
using System.Linq;
using System.Xaml;
using System.Xml.Linq;

namespace JalriMex.Utility
{
    /// <summary>
    /// 流程文件帮助类
    /// </summary>
    public static class FileHelper
    {
        /// <summary>
        /// 设计器视图状态（sap、sap2010）的命名空间
        /// </summary>
        private static readonly string[] viewStateNamespaces =
        {
            "http://schemas.microsoft.com/netfx/2009/xaml/activities/presentation",
            "http://schemas.microsoft.com/netfx/2010/xaml/activities/presentation"
        };

        /// <summary>
        /// 空流程：设计器保存的空ActivityBuilder，从工具箱拖入RootPanel作为流程的根
        /// </summary>
        public const string EmptyWorkflow = "<Activity mc:Ignorable=\"sap\" x:Class=\"ActivityBuilder\" xmlns=\"http://schemas.microsoft.com/netfx/2009/xaml/activities\" "
            + "xmlns:mc=\"http://schemas.openxmlformats.org/markup-compatibility/2006\" xmlns:sap=\"http://schemas.microsoft.com/netfx/2009/xaml/activities/presentation\" "
            + "xmlns:x=\"http://schemas.microsoft.com/winfx/2006/xaml\" />";

        /// <summary>
        /// 由设计器的Xaml得到ActivityBuilder
        /// </summary>
        public static ActivityBuilder ActivityBuilderFromXaml(string xaml)
        {
            // CreateBuilderReader turns the x:Class root into an ActivityBuilder node rather than
            // a compiled activity type, which is what the cast below relies on.
            using (var reader = ActivityXamlServices.CreateBuilderReader(new XamlXmlReader(new StringReader(xaml))))
            {
                return (ActivityBuilder)XamlServices.Load(reader);
            }
        }

        /// <summary>
        /// 得到去掉视图状态（位置、大小等）的流程Xaml
        /// </summary>
        public static string RemoveViewState(ActivityBuilder builder)
        {
            var text = new StringWriter();
            using (var writer = ActivityXamlServices.CreateBuilderWriter(new XamlXmlWriter(text, new XamlSchemaContext())))
            {
                // The text is read only after the using block ends, so the writer has finished the
                // document first.
                XamlServices.Save(writer, builder);
            }
            var doc = XDocument.Parse(text.ToString());
            // Removing a view-state element whole also takes its nested children with it.
            doc.Descendants().Where(e => viewStateNamespaces.Contains(e.Name.NamespaceName)).Remove();
            // Namespace declarations such as xmlns:sap are kept, because a prefix named in
            // mc:Ignorable must stay declared for the XAML to load.
            doc.Descendants().Attributes().Where(a => !a.IsNamespaceDeclaration && viewStateNamespaces.Contains(a.Name.NamespaceName)).Remove();
            return doc.ToString();
        }
    }
}
