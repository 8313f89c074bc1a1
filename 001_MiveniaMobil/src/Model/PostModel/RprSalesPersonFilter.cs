using System;

namespace Mivenia.Mobil.Model.PostModel
{
   /// <summary>
   /// Filter sent to the sales-person report service; also carries the same values to the detail
   /// page.
   /// </summary>
   public class RprSalesPersonFilter
    {
        public int UserId { get; set; }
        public int ProjectId { get; set; }
        public int ForexId { get; set; }
        public DateTime StarDate { get; set; }
        public DateTime EndDate { get; set; }
    }
}
