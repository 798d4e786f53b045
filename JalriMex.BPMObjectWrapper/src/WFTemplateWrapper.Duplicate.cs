/*
 * Adapts a WFTemplate to CalnoRixBase: the constructor stores it, OriginalWFTemplate returns it,
 * and ObjectType reports WorkFlowTemplate.
 */
using JalriMex.BPMObject;

namespace JalriMex.BPMObjectWrapper
{
    /// <summary>
    /// BPM流程模板对象的包装器
    /// </summary>
   public partial class WFTemplateWrapper:JalriMex.ObjectBase.CalnoRixBase
    {
       /// <summary>
       /// A null template is accepted and later returned unchanged.
       /// </summary>
       public WFTemplateWrapper(JalriMex.BPMObject.WFTemplate template) {

           this.template = template; }

       public JalriMex.BPMObject.WFTemplate OriginalWFTemplate
       {
           get
           {
               return this.template;
           }
       }

       public override JalriMex.ObjectBase.CalnoRixType ObjectType
       {
           get { return JalriMex.ObjectBase.CalnoRixType.WorkFlowTemplate; }
       }
    }
}
