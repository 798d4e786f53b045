/*
 * Carries one budget dimension as plain strings: its ID, code, name, value column, description,
 * AsstSortNO and a BudgeIndicatorID, each exposed through DataContract and XmlRoot serialization.
 */
using System.Xml.Serialization;
using System.Runtime.Serialization;

namespace LORROVAN.Model
{
	[XmlRoot("BudgeDim")]
	[DataContract]
	public class BudgeDim
	{
		[DataMember]
		public string BudgeDimID { get; set; }

		[DataMember]
		public string BudgeDimCode { get; set; }

		[DataMember]
		public string BudgeDimName { get; set; }

		[DataMember]
		public string BudgeValueCol { get; set; }

		[DataMember]
		public string Description { get; set; }

		[DataMember]
		public string AsstSortNO { get; set; }

		[DataMember]
		public string BudgeIndicatorID { get; set; }
	}
}
