// Part of the back-end stand-in (stubs/MiveniaApi): users, settings, tasks, the sales report and accounts.
using System.Globalization;

namespace MiveniaApi
{
    public static partial class Routes
    {
        public static void Map(WebApplication app, Store store)
        {
            MapUsers(app, store);
            MapAccounts(app, store);
            MapWarehouse(app, store);
            MapSerials(app, store);
            MapOrders(app, store);
        }

        /// <summary>A quantity as the phone sends it: with a comma or a point for decimals.</summary>
        static decimal Dec(string value) => decimal.Parse((value ?? "0").Replace(',', '.'), NumberStyles.Number, CultureInfo.InvariantCulture);

        /// <summary>The phone's culture: Turkish letters and a decimal comma, whatever culture this process has.</summary>
        static readonly CultureInfo Tr = new CultureInfo("tr-TR");

        static bool Has(string text, string part) => Tr.CompareInfo.IndexOf(text ?? "", part, CompareOptions.IgnoreCase) >= 0;

        static void MapUsers(WebApplication app, Store s)
        {
            app.MapGet("api/User/Login", (string username, string pass) =>
            {
                lock (s)
                {
                    var user = s.Users.FirstOrDefault(u => string.Equals(u.UserName, username, StringComparison.OrdinalIgnoreCase) && u.Password == pass);
                    return user == null
                        ? Envelope.Fail("Kullanıcı adı veya şifre hatalı")
                        : Envelope.Ok(new { user.UserId, user.UserName, user.UserCode, user.EmployeeId });
                }
            });
            app.MapGet("api/User/Employee/List", () =>
            {
                lock (s) return Envelope.Ok(s.SalesEmployees.Select(e => new { e.RecId, FullName = e.Name }).ToList());
            });
            app.MapGet("api/Setting/Shelf/Control", () => Envelope.Ok(s.Settings.ShelfControl));
            app.MapGet("api/Order/Project/Control", () => s.Settings.ProjectControl);
            app.MapGet("api/Order/Salesperson/Control", () => s.Settings.SalesControl);
            app.MapGet("api/Order/Keyboard/Numeric", () => s.Settings.NumericKeyboard);
            app.MapGet("api/Order/Order/Keyboard", () => s.Settings.BarcodeText);

            app.MapGet("api/Sample/List", (int userId, bool type) =>
            {
                lock (s) return Envelope.Ok(s.Tasks.Where(t => t.UserId == userId && t.Sample == type && !t.Finished).ToList());
            });
            app.MapGet("api/Sample/List/Approved", (int userId, bool type) =>
            {
                lock (s) return Envelope.Ok(s.Tasks.Where(t => t.UserId == userId && t.Sample == type && t.Finished).ToList());
            });
            app.MapPut("api/Sample/Update", (int lineId, int updateType) =>
            {
                lock (s)
                {
                    var task = s.Tasks.FirstOrDefault(t => t.LineId == lineId && !t.Finished);
                    if (task == null) return Envelope.Fail("Görev bulunamadı");
                    var started = task.ActualDate != TaskLine.NotStarted;
                    switch (updateType)
                    {
                        case 1 when !started:
                            task.ActualDate = DateTime.Now;
                            task.Status = 1;
                            break;
                        case 1:
                            return Envelope.Fail("Görev zaten başlatılmış");
                        case 2 when started:
                        case 3 when !started:
                            if (!started) task.ActualDate = DateTime.Now;
                            task.ActualEndDate = DateTime.Now;
                            task.Status = 0;
                            task.Finished = true;
                            break;
                        default:
                            return Envelope.Fail(started ? "Görev başlatılmış, başlamadan bitirilemez" : "Görev başlatılmadan bitirilemez");
                    }
                    return Envelope.Ok(lineId);
                }
            });

            app.MapPost("api/Report/SalesPerson/Header", (Filter f) =>
            {
                lock (s)
                {
                    var rows = ReportRows(s, f);
                    return Envelope.Ok(new { SubTotal = rows.Sum(r => r.SubTotal), TaxAmonut = rows.Sum(r => r.TaxTotal), GrandTotal = rows.Sum(r => r.GrandTotal) });
                }
            });
            app.MapPost("api/Report/SalesPerson/Detail", (Filter f) =>
            {
                lock (s) return Envelope.Ok(ReportRows(s, f));
            });
        }

        public record Filter(int UserId, int ProjectId, int ForexId, DateTime StarDate, DateTime EndDate);

        /// <summary>The user's customer orders in the filter, one row each, converted to the chosen currency.</summary>
        static List<ReportRow> ReportRows(Store s, Filter f)
        {
            var rate = s.Forexes.FirstOrDefault(x => x.RecId == f.ForexId)?.Rate ?? 1;
            return s.Orders.Where(o => o.Kind == "136" && o.UserId == f.UserId && o.Lines.Count > 0
                    && (f.ProjectId != 0 ? o.ProjectId == f.ProjectId : o.Date.Date >= f.StarDate.Date && o.Date.Date <= f.EndDate.Date))
                .Select(o =>
                {
                    var t = Totals(s, o);
                    return new ReportRow(o.Date, o.OrderNumber, s.Account(o.AccountId)?.AccDesc, s.Account(o.ShipmentAccountId)?.AccDesc ?? "",
                        s.Projects.FirstOrDefault(p => p.RecId == o.ProjectId)?.Name ?? "",
                        Math.Round(t.TotalPrice / rate, 2), Math.Round(t.TaxTotal / rate, 2), Math.Round(t.GrandTotal / rate, 2));
                }).ToList();
        }

        public record ReportRow(DateTime OrderDate, string OrderNo, string AccName, string ShippingName, string ProjectName, decimal SubTotal, decimal TaxTotal, decimal GrandTotal);

        static void MapAccounts(WebApplication app, Store s)
        {
            app.MapGet("api/Account/Search", (string keyword) =>
            {
                lock (s)
                {
                    var k = keyword ?? "";
                    var rows = s.Accounts.Where(a => Has(a.AccCode, k) || Has(a.AccDesc, k))
                        .Select(a => new { a.RecId, a.AccCode, a.AccDesc, a.InvoiceDist, a.InvoiceCity }).ToList();
                    return rows.Count == 0 ? Envelope.Fail("Cari bulunamadı") : Envelope.Ok(rows);
                }
            });
            app.MapGet("api/Account/Control", (string accCode) =>
            {
                lock (s)
                {
                    var a = s.Accounts.FirstOrDefault(x => string.Equals(x.AccCode, accCode?.Trim(), StringComparison.OrdinalIgnoreCase));
                    return a == null ? Envelope.Fail("Cari bulunamadı") : Envelope.Ok(new { a.RecId, a.AccCode, a.AccDesc, a.ForexId, a.InvoiceDist, a.InvoiceCity });
                }
            });
            app.MapGet("api/Account/Adress/List", (int currAccId) =>
            {
                lock (s) return Envelope.Ok(s.Addresses.Where(a => a.AccountId == currAccId).ToList());
            });
            app.MapGet("api/Account/Group", () => Envelope.Ok(s.AccountGroups.Select(g => new { g.RecId, CompanyId = 1, GroupName = g.Name }).ToList()));
            app.MapGet("api/Account/TaxOffice", () => Envelope.Ok(s.TaxOffices.Select(t => new { t.RecId, TaxOfficeName = t.Name }).ToList()));
            app.MapGet("api/Account/City", () => Envelope.Ok(s.Cities.Select(c => new { c.RecId, CityName = c.Name }).ToList()));
            app.MapGet("api/Account/Distrinct", (int cityId) =>
                Envelope.Ok(s.Districts.Where(d => d.CityId == cityId).Select(d => new { d.RecId, DistrinctName = d.Name }).ToList()));
            app.MapPost("api/Account/Add", (NewAccount n) =>
            {
                lock (s)
                {
                    if (string.IsNullOrWhiteSpace(n.AccountName)) return Envelope.Fail("Kayıt Başarısız: cari adı boş");
                    if (n.IsIndival == 2 && string.IsNullOrWhiteSpace(n.IdentityNo)) return Envelope.Fail("Kayıt Başarısız: TC kimlik no boş");
                    var city = s.Cities.FirstOrDefault(c => c.RecId == n.CityId)?.Name ?? "";
                    var district = s.Districts.FirstOrDefault(d => d.RecId == n.DistrincId)?.Name ?? "";
                    var account = new Account
                    {
                        RecId = s.NextId(), AccDesc = n.AccountName.ToUpper(Tr), InvoiceCity = city, InvoiceDist = district,
                        IsIndival = n.IsIndival, TaxNo = n.TaxNo, TaxOfficeId = n.TaxOfficeId, IdentityNo = n.IdentityNo,
                        TelNo = n.TelNo, Email = n.Email, CreatedBy = n.UserId, BusinessCard = n.BusinessCard
                    };
                    account.AccCode = $"120.{account.RecId:00000}";
                    s.Accounts.Add(account);
                    s.Addresses.Add(new Address
                    {
                        RecId = s.NextId(), AccountId = account.RecId, AdressCode = $"{n.Adress1} {district}/{city}".Trim(),
                        Adress1 = n.Adress1, Adress2 = n.Adress2, CityId = n.CityId, DistrictId = n.DistrincId
                    });
                    return Envelope.Ok(account.AccCode);
                }
            });
        }

        public record NewAccount(string AccountName, int IsIndival, string TaxNo, int TaxOfficeId, string IdentityNo, string TelNo, string Email,
            string Adress1, string Adress2, int CityId, int DistrincId, int UserId, byte[] BusinessCard);
    }
}
