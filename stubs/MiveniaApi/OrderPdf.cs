// Part of the back-end stand-in (stubs/MiveniaApi): the order PDF its share link points at.
using System.Globalization;
using System.Text;
using UglyToad.PdfPig.Content;
using UglyToad.PdfPig.Core;
using UglyToad.PdfPig.Fonts.Standard14Fonts;
using UglyToad.PdfPig.Writer;

namespace MiveniaApi
{
    /// <summary>The order document the PDF link points at: header, lines and totals.</summary>
    public static class OrderPdf
    {
        public static byte[] Write(Store s, Order o, Routes.OrderTotals t)
        {
            var builder = new PdfDocumentBuilder();
            var font = builder.AddStandard14Font(Standard14Font.Helvetica);
            var page = builder.AddPage(PageSize.A4);
            double y = 800;
            void Line(string text, double size = 10)
            {
                page.AddText(Plain(text), size, new PdfPoint(40, y), font);
                y -= size + 6;
            }
            var c = CultureInfo.InvariantCulture;
            Line($"Siparis {o.OrderNumber}", 16);
            Line($"Tarih: {o.Date:dd.MM.yyyy}   Cari: {s.Account(o.AccountId)?.AccCode} {s.Account(o.AccountId)?.AccDesc}");
            y -= 8;
            foreach (var l in o.Lines)
            {
                var item = s.Item(l.ItemId);
                Line($"{l.ItemOrderNo}. {item?.Code} {item?.Name}   {l.Qty.ToString("0.##", c)} x {l.Price.ToString("0.00", c)} = {(l.Qty * l.Price).ToString("0.00", c)}");
            }
            y -= 8;
            Line($"Toplam Miktar: {t.TotalQty.ToString("0.##", c)}");
            Line($"Ara Toplam: {t.TotalPrice.ToString("0.00", c)} TL");
            Line($"KDV: {t.TaxTotal.ToString("0.00", c)} TL");
            Line($"Genel Toplam: {t.GrandTotal.ToString("0.00", c)} TL", 12);
            return builder.Build();
        }

        /// <summary>The standard font writes plain ASCII only: letters lose their marks.</summary>
        static string Plain(string text)
        {
            var sb = new StringBuilder();
            foreach (var ch in (text ?? "").Replace('ı', 'i').Normalize(NormalizationForm.FormD))
                if (CharUnicodeInfo.GetUnicodeCategory(ch) != UnicodeCategory.NonSpacingMark)
                    sb.Append(ch < 128 ? ch : '?');
            return sb.ToString();
        }
    }
}
