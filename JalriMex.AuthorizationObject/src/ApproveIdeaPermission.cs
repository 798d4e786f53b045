/*
 * Pairs a workflow task template's ID and name with a checked flag, as a data contract in the
 * shared AuthorizationObject namespace.
 */
using System.Runtime.Serialization;

namespace JalriMex.AuthorizationObject
{
	[DataContract(Namespace = "http://JalriMex.Services/AuthorizationObject")]
	public class ApproveIdeaPermission
	{
		[DataMember]
		public bool IsChecked { get; set; }
		[DataMember]
		public string WFTaskTemplateName { get; set; }
		[DataMember]
		public string WFTaskTemplateID { get; set; }
	}
}
