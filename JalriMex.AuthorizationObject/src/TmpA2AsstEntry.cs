using System.Runtime.Serialization;
namespace JalriMex.AuthorizationObject
{
    /// <summary>
    /// A flat row with twenty fixed auxiliary item slots, AsstItemID1 through AsstItemID20. A
    /// twenty-first dimension needs a new member, not a list.
    /// </summary>
    [DataContract]
    public class TmpA2AsstEntry
    {


        [DataMember]
        public string AsstEntryID { get; set; }
      


        /// <summary>
        /// 机构id
        /// </summary>
        [DataMember]
        public string OrgnID { get; set; }

        [DataMember]
        public string VchEntryID { get; set; }

     
        /// <summary>
        /// Each amount is a decimal and defaults to 0 when absent, so a missing debit or credit
        /// reads the same as a real zero.
        /// </summary>
        [DataMember]
        public decimal RDMoney { get; set; }

   
        [DataMember]
        public decimal RCMoney { get; set; }

   
        [DataMember]
        public decimal ODMoney { get; set; }

         [DataMember]
        public decimal OCMoney { get; set; }

 
        /// <summary>
        /// Quantities are decimal, so fractional quantities are kept exactly.
        /// </summary>
        [DataMember]
        public decimal DQuantity { get; set; }

        [DataMember]
        public decimal CQuantity { get; set; }

        /// <summary>
        /// 辅助核算项
        /// </summary>
        [DataMember]
        public string AsstItemID1 { get; set; }
        /// <summary>
        /// 辅助核算项
        /// </summary>
        [DataMember]
        public string AsstItemID2 { get; set; }
        /// <summary>
        /// 辅助核算项
        /// </summary>
        [DataMember]
        public string AsstItemID3 { get; set; }
        /// <summary>
        /// 辅助核算项
        /// </summary>
        [DataMember]
        public string AsstItemID4 { get; set; }
        /// <summary>
        /// 辅助核算项
        /// </summary>
        [DataMember]
        public string AsstItemID5 { get; set; }
        /// <summary>
        /// 辅助核算项
        /// </summary>
        [DataMember]
        public string AsstItemID6 { get; set; }
        /// <summary>
        /// 辅助核算项
        /// </summary>
        [DataMember]
        public string AsstItemID7 { get; set; }
        /// <summary>
        /// 辅助核算项
        /// </summary>
        [DataMember]
        public string AsstItemID8 { get; set; }
        /// <summary>
        /// 辅助核算项
        /// </summary>
        [DataMember]
        public string AsstItemID9 { get; set; }
        /// <summary>
        /// 辅助核算项
        /// </summary>
        [DataMember]
        public string AsstItemID10 { get; set; }
        /// <summary>
        /// 辅助核算项
        /// </summary>
        [DataMember]
        public string AsstItemID11 { get; set; }
        /// <summary>
        /// 辅助核算项
        /// </summary>
        [DataMember]
        public string AsstItemID12 { get; set; }
        /// <summary>
        /// 辅助核算项
        /// </summary>
        [DataMember]
        public string AsstItemID13 { get; set; }
        /// <summary>
        /// 辅助核算项
        /// </summary>
        [DataMember]
        public string AsstItemID14 { get; set; }
        /// <summary>
        /// 辅助核算项
        /// </summary>
        [DataMember]
        public string AsstItemID15 { get; set; }
        /// <summary>
        /// 辅助核算项
        /// </summary>
        [DataMember]
        public string AsstItemID16 { get; set; }
        /// <summary>
        /// 辅助核算项
        /// </summary>
        [DataMember]
        public string AsstItemID17 { get; set; }
        /// <summary>
        /// 辅助核算项
        /// </summary>
        [DataMember]
        public string AsstItemID18 { get; set; }
        /// <summary>
        /// 辅助核算项
        /// </summary>
        [DataMember]
        public string AsstItemID19 { get; set; }
        /// <summary>
        /// 辅助核算项
        /// </summary>
        [DataMember]
        public string AsstItemID20 { get; set; }





    }
}
