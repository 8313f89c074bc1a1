/*
 * Shows a sales-person detail report: the constructor stores the project, user, date range and
 * forex id, and each time the page appears they are packed into a filter, sent to the service's
 * detail report call, and the returned data is bound to the list.
 */
using Mivenia.Mobil.Model;
using Mivenia.Mobil.Model.PostModel;
using Mivenia.Mobil.Service;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Mivenia.Mobil
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SalesPersonReportPageDetail : ContentPage
    {
        public int ProjectId { get; set; } = 0;
        public int UserId { get; set; } = 0;
        public DateTime StartDate { get; set; } 
        public DateTime EndDate { get; set; }
        public int ForexId { get; set; } = 0;
        public ManageService service = new ManageService();
        public SalesPersonReportPageDetail(int projectId, int userId, DateTime startDate, DateTime endDate, int forexId)
        {
            ProjectId = projectId;
            UserId = userId;
            StartDate = startDate;
            EndDate = endDate;
            ForexId = forexId;
            InitializeComponent();
        }

        /// <summary>
        /// Runs on every appearance, so returning to the page queries the service again.
        /// </summary>
        protected override async void OnAppearing()
        {
            var data = new RprSalesPersonFilter()
            {
                StarDate = StartDate,
                EndDate = EndDate,
                ForexId = ForexId,
                ProjectId = ProjectId,
                UserId = UserId
            };
            var detailResult = await service.ReportSalesPersonDetail(data);
            // On failure nothing is shown or reported, and the list keeps whatever items it
            // already had.
            if(detailResult.IsSuccess)
            {
                reportLst.ItemsSource = detailResult.Data;
            }
        }
    }
}
