/*
 * A sales-person report page: the user picks a project, currency and date range in a side drawer,
 * then runs a header report and sees it listed. OnAppearing fills the project and currency pickers
 * from the service. The picker handlers keep the current choice in SelectProject and SelectForex,
 * and the run button reads their IDs. Each run stores its filter in Filter, which the report item
 * handler later reuses to open the detail page.
 */
using Mivenia.Mobil.Model;
using Mivenia.Mobil.Model.Data;
using Mivenia.Mobil.Model.PostModel;
using Mivenia.Mobil.Service;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Mivenia.Mobil
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SalesPersonReportPage : ContentPage
    {
        public RprSalesPersonFilter  Filter { get; set; }
        ManageService service = new ManageService();
        /// <summary>
        /// Starts as an empty item, so a run with no project chosen sends the default ProjectId,
        /// which the run handler labels as all projects when it is 0.
        /// </summary>
        public ProjectItem SelectProject { get; set; } = new ProjectItem();
        public Forex SelectForex { get; set; } = new Forex();
        public SalesPersonReportPage()
        {
            InitializeComponent();
            
        }

        protected override async void OnAppearing()
        {
            filterDrawer.ToggleDrawer();
            // The start date defaults to the first day of the current month, e.g. any day in June
            // gives June 1.
            DateTime date = new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1);
            picStartDate.Date = date;
            // Projects load before currencies, one after the other, and base.OnAppearing runs only
            // after both requests finish.
            await GetProject(); await GetForex();
            base.OnAppearing();
        }
        private void filterDrawer_Toggled(object sender, Syncfusion.SfNavigationDrawer.XForms.ToggledEventArgs e)
        {
            
        }

        public async Task GetProject()
        {
            var result = await service.GetProjectList();
            if (result.IsSuccess)
            {
                picProject.ItemsSource = result.Data;
            }
        }
        public async Task GetForex()
        {
            var result = await service.GetForexList();          
            if (result.IsSuccess)
            {
                picForex.ItemsSource = result.Data;
            }
            
        }

        private async void btnReportRun_Clicked(object sender, EventArgs e)
        {
            loadings.IsRunning = true;
            DefaultUser user = await App.Database.GetDefaultUser();
            RprSalesPersonFilter filter = new RprSalesPersonFilter();
            filter.UserId = user.DefultID;
            filter.ProjectId = SelectProject.ProjectId;
            filter.ForexId = SelectForex.RecId;
            filter.StarDate = picStartDate.Date;
            filter.EndDate = picEndDate.Date;
            // Saved before the request, so Filter holds this run's values even when the request
            // fails.
            Filter = filter;
            var result = await service.ReportSalesPersonHeader(filter);
            if (result.IsSuccess)
            {
                if (SelectProject.ProjectId != 0)
                {
                    lblProjeName.Text = "Proje Adı: " + SelectProject.ProjectName;
                }
                else
                {
                    lblProjeName.Text = "Proje Adı: " + "Tüm Projeler";
                }
                // The service returns a single header object, so it is wrapped in a one-item list
                // for ItemsSource.
                List<RpSalesPersonHeader> rprList = new List<RpSalesPersonHeader>();
                rprList.Add(result.Data);
                ReportList.ItemsSource = rprList;
                // Toggling the drawer again after a successful run lets the result list show.
                filterDrawer.ToggleDrawer();
            }
            else
            {
                await DisplayAlert(result.Message, result.ErrorMessage, "Tamam");
            }
            loadings.IsRunning = false;
        }

        private void picProject_SelectedIndexChanged(object sender, EventArgs e)
        {
            ProjectItem project = (sender as Picker).SelectedItem as ProjectItem;
            // A reload of the list clears the choice, which goes back to the empty item.
            SelectProject = project ?? new ProjectItem();
            // Once a project is chosen, both date pickers are disabled and keep their current
            // dates.
            picEndDate.IsEnabled = false;
            picStartDate.IsEnabled = false;
        }

        private void picForex_SelectedIndexChanged(object sender, EventArgs e)
        {
            Forex forex = (sender as Picker).SelectedItem as Forex;
            SelectForex = forex ?? new Forex();
        }

        private void reportItem_Invoked(object sender, EventArgs e)
        {
            
        }

        private async void reportItem_Clicked(object sender, EventArgs e)
        {
            // Uses the saved Filter rather than the current picker values, so the detail page
            // matches the last run.
            SalesPersonReportPageDetail detailPage = new SalesPersonReportPageDetail(Filter.ProjectId,Filter.UserId,Filter.StarDate,Filter.EndDate, Filter.ForexId);
            await this.Navigation.PushModalAsync(detailPage);
        }
    }
}
