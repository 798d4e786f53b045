/*
 * Plain data classes that describe a flowchart: a chart holds a begin node, an end node, a node
 * list and a line list, and each line refers to its two nodes by id string and carries its bend
 * points. A freshly constructed instance has all its lists and nested objects already created, so
 * callers can add to them without null checks.
 */
namespace JalriMex.BPM.WorkflowStruct
{
    using System;
using System.Collections.Generic;

 
    public class flowcharStruct
    {
        public flowcharStruct(){
            nodeList = new List<node>();
            lineList = new List<line>();
            // The begin and end nodes are objects of their own, and nothing here adds them to
            // nodeList.
            beginNode = new node();
            endNode = new node();
        }

        public node beginNode { get; set; }

        public node endNode { get; set; }

        public List<node> nodeList { get; set; }

        public List<line> lineList { get; set; }
    }
    public class line
    {
        public line()
        {
            connectorPoint = new List<point>();
        }


        public List<point> connectorPoint { get; set; }

        /// <summary>
        /// This links by id rather than by reference, and nothing here checks that a node with this
        /// id exists.
        /// </summary>
        public string beginNodeID { get; set; }

        public string endNodeID { get; set; }

        public string text { get; set; }
    }

    public class point
    {
        public Double x { get; set; }

        public Double y { get; set; }
    }

    public class node 
    {
        public node()
        {
            ShapeSize = new nodeSize();
        }

        public nodeSize ShapeSize { get; set; }

        public string DisplayName { get; set; }
        public string Content { get; set; }  

        public string id{get;set;}
    }

    public class nodeSize
    {
        public Double width { get; set; }

        public Double height { get; set; }
    }

    public class switchNode : node 
    {
        /// <summary>
        /// The base constructor runs first, so a switchNode also gets its ShapeSize.
        /// </summary>
        public switchNode()
        {
            switchCaseList = new List<string>();
        }
        public List<string> switchCaseList { get; set; }

        public string switchDefault { get; set; }
    }

}
