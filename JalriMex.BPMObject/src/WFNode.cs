/*
 * Describes one node of a workflow: its template task ID, name, processor name and type, instance
 * type, current-node and has-instance flags, and an optional finish time. The class has no
 * [DataContract], and its attributes target XmlSerializer, which writes FinishedTime through the
 * string property FinishedTimeX.
 */
using System;
using System.Xml.Serialization;


namespace JalriMex.BPMObject
{
    public class WFNode
    {
	    public string SuccessMsg 
	    {
		    get;
		    set;
	    }

        /// <summary>
        /// 模板节点ParentTaskTemplateID
        /// </summary>
        public string TaskTmpId
        {
            get;
            set;
        }

        /// <summary>
        /// 节点名称
        /// </summary>
        public string Name
        {
            get;
            set;
        }

        public string ProcessorName
        {
            get;
            set;
        }

        public string ProcessorType
        {
            get;
            set;
        }

        public string TaskInsType
        {
            get;
            set;
        }

        /// <summary>
        /// 是否是当前节点
        /// </summary>
        public bool State
        {
            get;
            set;
        }
        public bool HasInstance
        {
            get;
            set;
        }

        /// <summary>
        /// 移动结束时间
        /// </summary>
        private DateTime? finishedTime;
        [XmlIgnore]
        public DateTime? FinishedTime
        {
            get
            {
                return finishedTime;
            }
            set
            {
                finishedTime = value;
            }
        }
        /// <summary>
        /// Returns an empty string when no finish time is set. There is no FinishedTimeXSpecified,
        /// so an empty FinishedTime element is still written in that case.
        /// </summary>
        [XmlElement("FinishedTime")]
        public string FinishedTimeX
        {
            get
            {
                if (finishedTime.HasValue)
                {
                    return finishedTime.Value.ToString("yyyy-MM-dd HH:mm:ss");
                }
                return string.Empty;
            }
            set
            {
                DateTime v;
                // Reading that empty element back makes TryParse fail, so finishedTime stays null
                // and a missing time round-trips as null. Any other unparsable text is dropped the
                // same way, keeping whatever value was there before.
                if (DateTime.TryParse(value, out v))
                {
                    this.finishedTime = v;
                }
            }
        }
    }
}
