/*
 * Builds a workflow designer toolbox from an XML configuration file on a background task and
 * places it into the supplied user control. The constructor starts this load at once. The toolbox
 * control itself is created on the dispatcher thread, while the XML is read and node types are
 * loaded from assemblies off that thread. Each category is added to the toolbox through the
 * dispatcher once its items are built, and the control's content is set only after every category
 * has been added.
 */
using System;
using System.Threading.Tasks;
using System.Activities.Presentation.Toolbox;
using System.Xml;
using System.Reflection;
using System.Windows.Controls;

using JalriMex.BPM.Base.TaskLib.ViewModels;

namespace JalriMex.BPM.WFDesigner.ViewModels
{
    class ToolBoxViewModel : BaseViewModel
    {
        UserControl control;

        private ToolboxControl toolBox;

        public ToolBoxViewModel(UserControl control)
        {
            this.control = control;
            InitToolBox();
        }

        void InitToolBox()
        {
            Task.Factory.StartNew(() =>
            {
                // Invoke blocks until the UI thread has created the ToolboxControl, so toolBox is
                // already set when GetToolboxControl starts adding categories to it.
                this.Dispatcher.Invoke(new Action(()=> toolBox = new ToolboxControl()));
                GetToolboxControl();
            });
        }

        void GetToolboxControl()
        {
            string xmlFile = Domain.BaseDirectory + "WFNodeConfiguration.xml";

            XmlDocument xDoc = new XmlDocument();
            // With the resolver set to null, external resources referenced by the XML file are not
            // fetched while loading.
            xDoc.XmlResolver = null;
            xDoc.Load(xmlFile);
            
            var xmlNodeList = xDoc.SelectNodes("Nodes/Category");
            foreach (XmlNode node in xmlNodeList)
            {
                // 分类
                ToolboxCategory category = new ToolboxCategory();
                // A Category element without a Name attribute throws here, and the background task
                // stops at that category.
                category.CategoryName = node.Attributes["Name"].InnerText;
                // 节点集合
                var nodeList = node.SelectNodes("Node");
                foreach (XmlNode item in nodeList)
                {
                    string assemblyLocation = item.SelectSingleNode("Location").InnerText;
                    string nodeName = item.SelectSingleNode("Name").InnerText;
                    string displayName = item.SelectSingleNode("DisplayName").InnerText;
                    string iconLocation = item.SelectSingleNode("Icon").InnerText;
                    
                    // 加载 自定义 子流程（子节点）
                    Assembly nodeAssembly = Assembly.Load(assemblyLocation);
                    // The Name element must hold the full type name inside the assembly named by
                    // Location.
                    Type nodeType= nodeAssembly.GetType(nodeName);

                    // An empty Icon element selects the constructor without a bitmap; otherwise
                    // the icon path is taken relative to the base directory.
                    ToolboxItemWrapper toolItem = iconLocation.Length > 0 ?
                    new ToolboxItemWrapper(nodeType, Domain.BaseDirectory + iconLocation, displayName) :
                    new ToolboxItemWrapper(nodeType, displayName);

                    category.Tools.Add(toolItem);
                }
                Dispatcher.Invoke(new Action(()=> toolBox.Categories.Add(category)));
            }

            Dispatcher.Invoke(new Action(()=> control.Content = toolBox));
        }

    }
}
